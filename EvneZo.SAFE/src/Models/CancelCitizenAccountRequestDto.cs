/*
 * JSON request naming the credential to cancel; ClientData starts as an empty object, so it
 * serializes as an object, not null.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class CancelCitizenAccountRequestDto
{
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new ClientDataRequestBaseDto();
}
