using System.Text.Json.Serialization;

namespace EvneZo.Models.SAFE;

/// <summary>
/// Response to update token request.
/// </summary>
public sealed class UpdateTokenResponseDto
{
    /// <summary>
    /// The new access JWT token for authentication in service invocation.
    /// </summary>
    [JsonPropertyName("newAccessToken")]
    public string NewAccessToken { get; set; }

    /// <summary>
    /// The new refresh token for renewing the access JWT token.
    /// </summary>
    [JsonPropertyName("newRefreshToken")]
    public string NewRefreshToken { get; set; }
}
