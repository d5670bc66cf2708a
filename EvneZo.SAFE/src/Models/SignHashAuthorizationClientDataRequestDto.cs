/*
 * Client data for a sign-hash authorization request: the process id and client name, plus the
 * names of the documents involved, which start as an empty collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class SignHashAuthorizationClientDataRequestDto
{
    [JsonPropertyName("processId")]
    public string ProcessId { get; set; }

    [JsonPropertyName("clientName")]
    public string ClientName { get; set; }

    [JsonPropertyName("documentNames")]
    public ICollection<string> DocumentNames { get; set; } = new Collection<string>();
}
