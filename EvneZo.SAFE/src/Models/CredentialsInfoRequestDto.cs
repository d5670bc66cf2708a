/*
 * JSON request for the details of one credential, with the client data block created up front.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class CredentialsInfoRequestDto
{
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    /// <summary>
    /// RegularExpression only applies when DataAnnotations validation runs; it must match the whole
    /// string, so "singlechain" fails, while null passes.
    /// </summary>
    [JsonPropertyName("certificates")]
    [RegularExpression("none|single|chain")]
    public string Certificates { get; set; }

    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new ClientDataRequestBaseDto();
}
