/*
 * JSON reply listing credential ids; the collection starts empty, so a reply without credentialIDs
 * yields zero ids rather than null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class CredentialsListResponseDto
{
    [JsonPropertyName("credentialIDs")]
    public ICollection<string> CredentialIDs { get; set; } = new Collection<string>();
}
