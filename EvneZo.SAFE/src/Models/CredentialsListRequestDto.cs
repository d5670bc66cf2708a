/*
 * JSON request for the list of credential ids; its only content is the client data block.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class CredentialsListRequestDto
{
    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new ClientDataRequestBaseDto();
}
