using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Response to info request of credentials.
/// </summary>
public sealed class CredentialsInfoResponseDto
{
    /// <summary>
    /// Authorization mode linked to users credential.
    /// </summary>
    [JsonPropertyName("authMode")]
    public string AuthMode { get; set; }
    /// <summary>
    /// Allowed number of signatures in a single authorization.
    /// </summary>
    [JsonPropertyName("multisign")]
    public int Multisign { get; set; }
    /// <summary>
    /// Information related with the credential key.
    /// </summary>
    [JsonPropertyName("key")]
    public KeyInformationDto Key { get; set; } = new();
    /// <summary>
    /// Information related with the credential certificate.
    /// </summary>
    [JsonPropertyName("cert")]
    public CertificateInformationDto Cert { get; set; } = new();
}
