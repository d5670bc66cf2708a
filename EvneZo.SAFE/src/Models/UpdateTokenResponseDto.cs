/*
 * JSON reply with the replacement access and refresh tokens, which match the two token arguments
 * of IDatabaseService.UpdateTokens.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class UpdateTokenResponseDto
{
    [JsonPropertyName("newAccessToken")]
    public string NewAccessToken { get; set; }

    [JsonPropertyName("newRefreshToken")]
    public string NewRefreshToken { get; set; }
}
