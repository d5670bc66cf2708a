/*
 * Client data block with a process id and client name, embedded as clientData by the cancel,
 * credentials and token-update requests.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class ClientDataRequestBaseDto
{
    [JsonPropertyName("processId")]
    public string ProcessId { get; set; }

    [JsonPropertyName("clientName")]
    public string ClientName { get; set; }
}
