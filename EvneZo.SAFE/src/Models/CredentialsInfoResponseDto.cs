/*
 * JSON reply describing a credential: auth mode, multisign count, key details and certificate
 * details; Key and Cert start as empty objects, so they stay non-null when the reply omits them.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class CredentialsInfoResponseDto
{
    [JsonPropertyName("authMode")]
    public string AuthMode { get; set; }

    [JsonPropertyName("multisign")]
    public int Multisign { get; set; }

    [JsonPropertyName("key")]
    public KeyInformationDto Key { get; set; } = new KeyInformationDto();

    [JsonPropertyName("cert")]
    public CertificateInformationDto Cert { get; set; } = new CertificateInformationDto();
}
