using EvneZo.Interfaces;
using EvneZo.Models;
using Microsoft.Data.Sqlite;
using System;
using System.IO;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Works out where a local database lives and how to open it, from the local settings.
    /// </summary>
    public static class DatabaseConfiguration
    {
        /// <summary>
        /// Documents\EvneZo ERP\SQLite, the folder 008's LaunchSettings and the upgrader use.
        /// </summary>
        public static readonly string DefaultDatabaseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "SQLite");

        /// <summary>
        /// In training mode the path is LocalSettings.DatabaseFolderTrainingMode (a file). Otherwise
        /// it is the database file inside LocalSettings.DatabaseFolder, or inside
        /// DefaultDatabaseFolder when no folder is set. Only the default folder is created here: a
        /// configured folder that is missing makes the connection fail rather than silently open
        /// another database.
        /// </summary>
        public static (string path, string connectionString) GetConnectionString(ILocalSettingsManager localSettingsManager, DatabaseNames databaseName)
        {
            LocalSettings settings = localSettingsManager.GetLocalSettings();
            string path;
            if (settings.IntrainingMode)
            {
                path = string.IsNullOrWhiteSpace(settings.DatabaseFolderTrainingMode)
                    ? new LocalSettings().DatabaseFolderTrainingMode
                    : settings.DatabaseFolderTrainingMode;
            }
            else if (string.IsNullOrWhiteSpace(settings.DatabaseFolder))
            {
                Directory.CreateDirectory(DefaultDatabaseFolder);
                path = Path.Combine(DefaultDatabaseFolder, GetFileName(databaseName));
            }
            else
            {
                path = Path.Combine(settings.DatabaseFolder, GetFileName(databaseName));
            }

            var builder = new SqliteConnectionStringBuilder { DataSource = path };
            return (path, builder.ToString());
        }

        private static string GetFileName(DatabaseNames databaseName) => databaseName switch
        {
            DatabaseNames.EvneZo => "evnezo.db",
            _ => throw new ArgumentOutOfRangeException(nameof(databaseName), databaseName, null)
        };
    }
}
