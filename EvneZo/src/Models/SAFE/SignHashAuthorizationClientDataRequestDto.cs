using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Client name and process Id.
/// </summary>
public sealed class SignHashAuthorizationClientDataRequestDto
{
    /// <summary>
    /// Identifies the client entity and must be a string with between 1 and 32 chars.
    /// </summary>
    [JsonPropertyName("processId")]
    public string ProcessId { get; set; }

    /// <summary>
    /// Identifies the client entity, its length must be between 1 and 32.
    /// </summary>
    [JsonPropertyName("clientName")]
    public string ClientName { get; set; }

    /// <summary>
    /// List with hashed names, required with Authorization User for signing with multiple hashes, in case of signate a single hash this field is optional.the list elements that can contain at least ten words representing a name to identify a document.
    /// </summary>
    [JsonPropertyName("documentNames")]
    public ICollection<string> DocumentNames { get; set; } = new Collection<string>();
}
