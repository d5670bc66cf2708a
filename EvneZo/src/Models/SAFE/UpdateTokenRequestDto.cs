using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Request of update token.
/// </summary>
public sealed class UpdateTokenRequestDto
{
    /// <summary>
    /// Identifier of the credentials.
    /// </summary>
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }

    /// <summary>
    /// Client name and process Id.
    /// </summary>
    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new();
}
