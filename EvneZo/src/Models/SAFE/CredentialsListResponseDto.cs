using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Response to list credentials request.
/// </summary>
public sealed class CredentialsListResponseDto
{
    /// <summary>
    /// Collection with identifiers of credentials associated with agent.
    /// </summary>
    [JsonPropertyName("credentialIDs")]
    public ICollection<string> CredentialIDs { get; set; } = new Collection<string>();
}
