namespace EvneZo.Models
{
    /// <summary>
    /// Names of the device options kept in the Preferences table (used with nameof as the key).
    /// </summary>
    public enum SettingsOptions
    {
        OpenCashDrawerOnDocumentSave
    }
}
