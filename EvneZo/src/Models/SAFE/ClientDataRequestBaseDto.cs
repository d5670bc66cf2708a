using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Request of credentials.
/// </summary>
public sealed class ClientDataRequestBaseDto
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
}
