using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Request body for authorizing hash signing with a credential. Every hash in Hashes is a base64
/// string, and ClientData carries matching document names, which are required when several hashes
/// are signed in one authorization; NumSignatures says how often that authorization may be used.
/// </summary>
public sealed class SignHashAuthorizationRequestDto
{
    /// <summary>
    /// Number of times this authorization will be used in signatures using the credential.
    /// </summary>
    [JsonPropertyName("numSignatures")]
    public int NumSignatures { get; set; }

    /// <summary>
    /// Identifier of the credentials for which authorization is required.
    /// </summary>
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    /// <summary>
    /// List with base64 encoded hash values of the documents to sign and according to the RFC 4648. List with base64 encoded hash values of the documents to sign and according to the RFC 4648.
    /// </summary>
    [JsonPropertyName("hashes")]
    public ICollection<string> Hashes { get; set; } = new Collection<string>();

    /// <summary>
    /// Client name, process Id and lists of documents to sign.
    /// </summary>
    [JsonPropertyName("clientData")]
    public SignHashAuthorizationClientDataRequestDto ClientData { get; set; } = new();
}
