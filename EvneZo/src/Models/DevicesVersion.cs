namespace EvneZo.Models
{
    /// <summary>
    /// The latest app version the server offers (admin/GetLatestMobileAppVersion).
    /// ProductVersion is parsed with Version.Parse.
    /// </summary>
    public sealed class DevicesVersion
    {
        public string ProductVersion { get; set; }
        public string DownloadLink { get; set; }
        public string DownloadFileName { get; set; }
    }
}
