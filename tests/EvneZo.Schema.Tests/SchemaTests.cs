using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EvneZo.Sql;
using Microsoft.Data.Sqlite;
using UpgradeEngine;
using Xunit;

namespace EvneZo.Schema.Tests
{
    /// <summary>
    /// Builds a database from 003_UpgradeEngine/Scripts/evnezo.txt through the upgrade engine, as the
    /// update tool does, and runs the statements of EvneZo.Sql.Commands against it.
    /// </summary>
    public class SchemaTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "evnezo-schema-" + Guid.NewGuid().ToString("N"));

        public SchemaTests() => Directory.CreateDirectory(folder);

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private static string SchemaText()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "003_UpgradeEngine", "Scripts", "evnezo.txt")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return File.ReadAllText(Path.Combine(dir.FullName, "003_UpgradeEngine", "Scripts", "evnezo.txt"));
        }

        private string CreateDatabase()
        {
            var dbPath = Path.Combine(folder, "evnezo.db");
            new UpgradeMgr().UpgradeDB(dbPath, Path.Combine(folder, "evnezo_update.db"), DbSchema.ParseSql(SchemaText()));
            return dbPath;
        }

        [Fact]
        public void UpgradeOfEmptyFileGivesTheScriptSchema()
        {
            var target = DbSchema.ParseSql(SchemaText());
            var dbPath = CreateDatabase();

            Assert.True(DbSchema.Load(dbPath).Equals(target));
            Assert.True(target.Tables.ContainsKey("DatabaseVersion"));
            Assert.Contains("Id", target.Tables["DocumentHeader"].PrimaryKeys.Keys);
            Assert.Contains("DeviceId", target.Tables["DocumentHeader"].PrimaryKeys.Keys);

            // A second run finds nothing to change.
            new UpgradeMgr().UpgradeDB(dbPath, Path.Combine(folder, "evnezo_update.db"), target);
            Assert.True(DbSchema.Load(dbPath).Equals(target));
        }

        [Fact]
        public void EveryCommandRunsAgainstTheSchema()
        {
            var dbPath = CreateDatabase();
            using var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dbPath }.ConnectionString);
            connection.Open();

            var methods = typeof(Commands).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(string));
            // Inserts first, so that each update finds its row.
            foreach (var method in methods.OrderBy(m => m.Name.StartsWith("Insert") ? 0 : 1))
            {
                var sql = (string)method.Invoke(null, null);
                using var command = connection.CreateCommand();
                command.CommandText = sql;
                foreach (var name in Regex.Matches(sql, @"@\w+").Select(m => m.Value).Distinct())
                    command.Parameters.AddWithValue(name, 1);

                var changed = command.ExecuteNonQuery();
                Assert.True(changed == 1, method.Name);
            }
        }
    }
}
