/*
 * JSON reply carrying only the sad string returned for a sign-hash authorization request.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class SignHashAuthorizationResponseDto
{
    [JsonPropertyName("sad")]
    public string Sad { get; set; }
}
