/*
 * JSON request to authorize signing of hashes with one credential, with its client data block and
 * hash list created up front.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class SignHashAuthorizationRequestDto
{
    /// <summary>
    /// Sent exactly as set; nothing here ties it to Hashes.Count, so a caller that adds two hashes
    /// must set 2 itself.
    /// </summary>
    [JsonPropertyName("numSignatures")]
    public int NumSignatures { get; set; }

    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    [JsonPropertyName("hashes")]
    public ICollection<string> Hashes { get; set; } = new Collection<string>();

    [JsonPropertyName("clientData")]
    public SignHashAuthorizationClientDataRequestDto ClientData { get; set; } = new SignHashAuthorizationClientDataRequestDto();
}
