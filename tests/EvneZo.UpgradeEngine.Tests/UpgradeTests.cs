/*
 * Tests UpgradeMgr.UpgradeDB on a small SQLite file created for each test in its own temp folder.
 * The file starts at version 1, with a Customer table and a Document table of one row each, and
 * sits next to a copy of the shipped evnezo_update.db that holds the scripts. Each test builds a
 * target schema with DbSchema.ParseSql and runs the upgrade. It then compares DbSchema.Load of the
 * file with that target and checks the rows, the recorded version or the DbUpgradeException
 * raised.
 */
using Dapper;
using Microsoft.Data.Sqlite;
using UpgradeEngine;
using Xunit;

namespace EvneZo.UpgradeEngine.Tests
{
    /// <summary>
    /// UpgradeMgr.UpgradeDB as Program calls it, on an older database of its own.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// Prefixed to both the starting database and every target, so the version table exists on
        /// both sides and is never seen as a difference.
        /// </summary>
        private const string VersionTable = "CREATE TABLE [DatabaseVersion] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Version] INTEGER, [UpgradeDate] DATETIME, [AppVersion] TEXT);";
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;
        private string DbPath => Path.Combine(dir, "evnezo.db");
        private string UpdatePath => Path.Combine(dir, "evnezo_update.db");

        public UpgradeTests()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Scripts", "evnezo_update.db"), UpdatePath);
            // Version 1 is the starting point that decides which scripts count as newer.
            Run(DbPath, VersionTable + @"INSERT INTO DatabaseVersion (Version) VALUES (1);
CREATE TABLE Customer (Id INTEGER NOT NULL, DeviceId INTEGER NOT NULL, Name TEXT, PRIMARY KEY (Id, DeviceId));
INSERT INTO Customer VALUES (1, 1, 'Ana');
CREATE TABLE Document (Id INTEGER PRIMARY KEY, Total NUMERIC);
INSERT INTO Document VALUES (7, 12.5);");
        }

        public void Dispose()
        {
            // Pooled connections keep the files open, so the pools are cleared before the folder
            // is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }

        private static void Run(string path, string sql, object param = null)
        {
            using var conn = new SqliteConnection($"Data Source={path}");
            // Dapper binds the parameter object's properties to the @ names in the SQL.
            conn.Execute(sql, param);
        }

        [Fact]
        public void UpgradeDB_AddsColumnsTablesAndFullTextTable_KeepsRows_RunsNewerScriptsInOrder()
        {
            // Every script gets Order 0, so they differ only by version and by the before/after
            // flag.
            const string insert = "INSERT INTO UpdateScripts (Sql, Version, RunBeforeShemaUpdate, [Order]) VALUES (@sql, @version, @before, 0);";
            // Version 1 equals the database's version, so this script must not run; the expected
            // rows below include no Id 9.
            Run(UpdatePath, insert, new { sql = "INSERT INTO Customer (Id, DeviceId, Name) VALUES (9, 1, 'old');", version = 1, before = 1 });
            // A before-script of version 2 inserts customer 2 while the table still has its old
            // columns.
            Run(UpdatePath, insert, new { sql = "INSERT INTO Customer (Id, DeviceId, Name) VALUES (2, 1, 'Rui');", version = 2, before = 1 });
            // Country exists only after the schema update.
            Run(UpdatePath, insert, new { sql = "UPDATE Customer SET Country = 'ES' WHERE Id = 2;", version = 3, before = 0 });
            // An after-script of version 2, which also has a before-script.
            Run(UpdatePath, insert, new { sql = "INSERT INTO Vat (Rate) VALUES (23);", version = 2, before = 0 });
            var target = DbSchema.ParseSql(VersionTable + @"
CREATE TABLE Customer (Id INTEGER NOT NULL, DeviceId INTEGER NOT NULL, Name TEXT, Country TEXT NOT NULL DEFAULT 'PT', Email TEXT, PRIMARY KEY (Id, DeviceId));
CREATE TABLE Document (Id INTEGER PRIMARY KEY, Created DATETIME DEFAULT CURRENT_TIMESTAMP, Total NUMERIC);
CREATE TABLE Vat (Id INTEGER PRIMARY KEY, Rate NUMERIC);
CREATE UNIQUE INDEX IX_Customer_Name ON Customer (Name);
CREATE VIRTUAL TABLE sss_Customer USING fts5(Id UNINDEXED, Name);");

            // Runs the version 2 and 3 scripts: the before-script on the old schema, and the
            // after-scripts once the new columns and tables exist.
            new UpgradeMgr().UpgradeDB(DbPath, UpdatePath, target);
            // The recorded version keeps a second run from running any script again.
            new UpgradeMgr().UpgradeDB(DbPath, UpdatePath, target);

            Assert.Equal(target, DbSchema.Load(DbPath));
            using var conn = new SqliteConnection($"Data Source={DbPath}");
            // Customer 1 takes the 'PT' default of the added NOT NULL column. Customer 2 gets 'ES'
            // from the version 3 after-script, so that script ran after Country was added.
            Assert.Equal(new[] { "1 Ana PT", "2 Rui ES" }, conn.Query<string>("SELECT Id || ' ' || Name || ' ' || Country FROM Customer ORDER BY Id"));
            // Document was rebuilt, since ALTER TABLE cannot add a CURRENT_TIMESTAMP default.
            Assert.Equal(12.5, conn.ExecuteScalar<double>("SELECT Total FROM Document WHERE Id = 7"));
            // Exactly one Vat row across both calls: the version 2 after-script ran once, after
            // Vat was created.
            Assert.Equal(1, conn.ExecuteScalar<int>("SELECT COUNT(*) FROM Vat"));
            // The last recorded version is 3, the highest script version.
            Assert.Equal(3, conn.ExecuteScalar<int>("SELECT Version FROM DatabaseVersion ORDER BY Id DESC LIMIT 1"));
            // Load reads the full-text table but not its shadow tables (sss_Customer_data, ...).
            conn.Execute("INSERT INTO sss_Customer VALUES (2, 'Rui')");
            // A prefix query finds row 2, so the table was created as a working fts5 table.
            Assert.Equal(2, conn.ExecuteScalar<int>("SELECT Id FROM sss_Customer WHERE sss_Customer MATCH 'Ru*'"));
        }

        [Fact]
        public void UpgradeDB_NewNotNullColumnWithoutDefault_FailsAndKeepsTheTable()
        {
            var target = DbSchema.ParseSql(VersionTable + @"
CREATE TABLE Customer (Id INTEGER NOT NULL, DeviceId INTEGER NOT NULL, Name TEXT, Country TEXT NOT NULL, PRIMARY KEY (Id, DeviceId));
CREATE TABLE Document (Id INTEGER PRIMARY KEY, Total NUMERIC);");

            // A NOT NULL column with no default cannot be filled for the existing rows, so the
            // upgrade stops and names the table.
            var ex = Assert.Throws<DbUpgradeException>(() => new UpgradeMgr().UpgradeDB(DbPath, UpdatePath, target));

            Assert.Equal(DbUpgradeError.CantAutoUpgradeATableWhenNotAllNewColumnsHaveDefaultValue, ex.Error);
            Assert.Equal(new object[] { "Customer" }, ex.Arguments);
            // Still three columns, so Customer was left as it was.
            Assert.Equal(3, DbSchema.Load(DbPath).Tables["Customer"].Columns.Count);
        }

        [Fact]
        public void UpgradeDB_TableWithNoSharedColumn_IsReplacedEmptyWithItsIndexes()
        {
            var target = DbSchema.ParseSql(VersionTable + @"
CREATE TABLE Customer (Id INTEGER NOT NULL, DeviceId INTEGER NOT NULL, Name TEXT, PRIMARY KEY (Id, DeviceId));
CREATE TABLE Document (Code TEXT NOT NULL, Amount NUMERIC);
CREATE INDEX IX_Document_Code ON Document (Code);");

            new UpgradeMgr().UpgradeDB(DbPath, UpdatePath, target);

            Assert.Equal(target, DbSchema.Load(DbPath));
            using var conn = new SqliteConnection($"Data Source={DbPath}");
            // The new Document shares no column with the old one (Id, Total), so no row is carried
            // over; its index is covered by the schema comparison above.
            Assert.Equal(0, conn.ExecuteScalar<int>("SELECT COUNT(*) FROM Document"));
        }
    }
}
