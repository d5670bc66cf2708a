using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Request of credentials.
/// </summary>
public sealed class CredentialsListRequestDto
{
    /// <summary>
    /// Client name and process Id.
    /// </summary>
    [JsonPropertyName("clientData")]
    public ClientDataRequestBaseDto ClientData { get; set; } = new();
}
