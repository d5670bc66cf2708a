using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Response to sign hash request.
/// </summary>
public sealed class SignHashAuthorizationResponseDto
{
    /// <summary>
    /// Signature Activation Data. It is the string representing the concatenation of authorization message and signature.
    /// </summary>
    [JsonPropertyName("sad")]
    public string Sad { get; set; }
}
