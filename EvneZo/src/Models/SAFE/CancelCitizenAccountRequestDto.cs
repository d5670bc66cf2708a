using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Request of cancellation of a citizen account.
/// </summary>
public sealed class CancelCitizenAccountRequestDto
{
    /// <summary>
    /// Identifier of the credentials to be removed.
    /// </summary>
    [JsonPropertyName("credentialID")]
    public string CredentialID { get; set; }
    /// <summary>
    /// Client name and process Id.
    /// </summary>
    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new();
}
