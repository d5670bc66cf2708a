/*
 * Runs the upgrade engine on a database file in a new folder and checks that the resulting schema
 * equals the one parsed from the script. It then runs the engine again to check that the schema
 * stays the same. Each test instance gets its own temporary folder. The constructor creates it and
 * Dispose deletes it, so the database and its update file never outlast the test.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UpgradeEngine;
using Xunit;

namespace EvneZo.Schema.Tests
{
    /// <summary>
    /// Builds a database from EvneZo.Erp.Mobile.DatabaseUpdate/Scripts/evnezo.txt through the upgrade engine, as the
    /// update tool does. (EvneZo.Sql.Commands run against it with their model classes in
    /// tests/EvneZo.Data.Tests/CommandsTests.cs.)
    /// </summary>
    public class SchemaTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no dashes) makes the folder unique to each
        /// instance, and xUnit builds one instance per test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "evnezo-schema-" + Guid.NewGuid().ToString("N"));

        public SchemaTests() => Directory.CreateDirectory(folder);

        public void Dispose()
        {
            // Pooled SQLite connections can keep the database file open, so the pools are cleared
            // before the recursive delete removes the folder.
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private static string SchemaText()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the output directory until some parent holds the script, so the build
            // output's depth does not matter. Past the filesystem root dir becomes null and the
            // assert below fails.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "EvneZo.Erp.Mobile.DatabaseUpdate", "Scripts", "evnezo.txt")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return File.ReadAllText(Path.Combine(dir.FullName, "EvneZo.Erp.Mobile.DatabaseUpdate", "Scripts", "evnezo.txt"));
        }

        private string CreateDatabase()
        {
            var dbPath = Path.Combine(folder, "evnezo.db");
            // The update database sits in the same temporary folder, so Dispose removes it as
            // well.
            new UpgradeMgr().UpgradeDB(dbPath, Path.Combine(folder, "evnezo_update.db"), DbSchema.ParseSql(SchemaText()));
            return dbPath;
        }

        [Fact]
        public void UpgradeOfEmptyFileGivesTheScriptSchema()
        {
            var target = DbSchema.ParseSql(SchemaText());
            var dbPath = CreateDatabase();

            // The schema loaded back from the file must match the parsed script in full, not just
            // contain it.
            Assert.True(DbSchema.Load(dbPath).Equals(target));
            Assert.True(target.Tables.ContainsKey("DatabaseVersion"));
            Assert.Contains("Id", target.Tables["DocumentHeader"].PrimaryKeys.Keys);
            Assert.Contains("DeviceId", target.Tables["DocumentHeader"].PrimaryKeys.Keys);

            // A second run finds nothing to change.
            new UpgradeMgr().UpgradeDB(dbPath, Path.Combine(folder, "evnezo_update.db"), target);
            Assert.True(DbSchema.Load(dbPath).Equals(target));
        }
    }
}
