/*
 * JSON request to renew the tokens of one credential, with the shared client data block created up
 * front.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class UpdateTokenRequestDto
{
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new ClientDataRequestBaseDto();
}
