using System.IO;

namespace EvneZo.Models;

public sealed class LocalSettings
{
    /// <summary>
    /// The device's own code (a Guid in Base64), made when the settings are first created and kept
    /// with them.
    /// </summary>
    public string AppLocalCode { get; set; } = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
    public string AppServerCode { get; set; }
    /// <summary>
    /// Default is a "EvneZo backups" folder under the user's personal folder. It is not created
    /// here.
    /// </summary>
    public string DatabaseBackupFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo backups");
    public string DatabaseFolder { get; set; }
    public int NumMaxDocuments { get; set; }
    public bool IsDeviceAuth { get; set; }
    public Dictionary<int, string> DocumentsHash { get; set; } = new();
    public Dictionary<int, string> Devices { get; set; } = new();
    /// <summary>
    /// Default is a .db file in the user's temp folder, not a directory.
    /// </summary>
    public string DatabaseFolderTrainingMode { get; set; } = Path.Combine(path1: Path.GetTempPath(), "EvneZoTrainingDb.db");
    public bool IntrainingMode { get; set; }

    /// <summary>
    /// Only checks that the folder exists; null or empty input returns false.
    /// </summary>
    public static bool IsDatabaseBackupFolderValid(string databaseBackupFolder)
    {
        if (!Directory.Exists(databaseBackupFolder))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Determines whether a SQLite database at the specified <paramref name="databaseFolder"/> is valid by checking the existence of folder.
    /// </summary>
    /// <param name="databaseFolder">The folder path to the SQLite database file.</param>
    /// <returns><c>true</c> if the SQLite database is valid; otherwise, <c>false</c>.</returns>
    public static bool IsSQLiteValid(string databaseFolder)
    {
        // Checks for a directory, so a path to the database file itself returns false.
        bool result = Directory.Exists(databaseFolder);

        return result;
    }

    /// <summary>
    /// Copies six settings onto the given device in place and returns the same instance; null in
    /// gives null out. AppLocalCode, DocumentsHash, Devices and IntrainingMode are not copied.
    /// </summary>
    public LocalDevice UpdateLocalDeviceUpdate(LocalDevice ld)
    {
        if(ld is null)
        {
            return null;
        }
        ld.AppServerCode = this.AppServerCode;
        ld.DatabaseBackupFolder = this.DatabaseBackupFolder;
        ld.DatabaseFolder = this.DatabaseFolder;
        ld.DatabaseFolderTrainingMode = this.DatabaseFolderTrainingMode;
        ld.IsDeviceAuth = this.IsDeviceAuth;
        ld.NumMaxDocuments = this.NumMaxDocuments;
        return ld;
    }
    
}
