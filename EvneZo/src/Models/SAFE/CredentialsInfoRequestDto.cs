using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Request info of credentials.
/// </summary>
public sealed class CredentialsInfoRequestDto
{
    /// <summary>
    /// Identifier of the credentials.
    /// </summary>
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    /// <summary>
    /// Indicates the return type for the information about certificates.
    /// Allowed values:
    /// none; retorno do campo cert como null,
    /// single; retorno do campo cert com um array[], com informação apenas sobre o certificado principal,
    /// chain; retorno do campo cert com um array[], com informação sobre o certificado principal e a cadeia de certificação, caso existam(valor por defeito no caso da omissão do campo)
    /// </summary>
    [JsonPropertyName("certificates")]
    [RegularExpression("none|single|chain")]
    public string Certificates { get; set; }

    /// <summary>
    /// Client name and process Id.
    /// </summary>
    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new();
}
