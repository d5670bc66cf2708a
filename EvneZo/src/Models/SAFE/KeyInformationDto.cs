using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Information related with key.
/// </summary>
public sealed class KeyInformationDto
{
    /// <summary>
    /// Credential status PENDING or ENABLED.
    /// </summary>
    [JsonPropertyName("status")]
    public string Status { get; set; }
    /// <summary>
    /// Cryptographic algorithm of key associated with the credential.
    /// </summary>
    [JsonPropertyName("algo")]
    public string Algo { get; set; }
    /// <summary>
    /// Size of the key associated to the credential.
    /// </summary>
    [JsonPropertyName("len")]
    public string Len { get; set; }
}
