namespace EvneZo.Models.SAFE;

/// <summary>
/// Basic authentication needed to consumme the SAFE services.
/// </summary>
public sealed class BasicAuth
{
    /// <summary>
    /// Client Name.
    /// </summary>
    public string ClientName { get; set; }
    /// <summary>
    /// Username.
    /// </summary>
    public string Username { get; set; }
    /// <summary>
    /// Password.
    /// </summary>
    public string Password { get; set; }
}
