/*
 * Runs the update tool's entry point inside a throwaway HOME and checks what it leaves there. Main
 * is non-public, so it is reached by reflection. The main and training databases must match the
 * schema parsed from Scripts/evnezo.txt, the command database must exist, and the postal CSV files
 * must be unpacked. A second run must leave the main database byte for byte the same. Environment
 * variables and the current folder belong to the whole process, so they are saved and restored,
 * and parallel runs are turned off for the assembly.
 */
using System.Reflection;
using Microsoft.Data.Sqlite;
using UpgradeEngine;
using Xunit;

// Program.Main works on the process's HOME, TMPDIR and current folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvneZo.UpgradeEngine.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Main_CreatesTheDatabaseAndUnpacksPostalData_SecondRunChangesNothing()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            // On Linux the Documents folder is $HOME/Documents, and only when it exists.
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            // The old values are kept as a tuple so the finally block can restore them even when
            // an assertion fails.
            var old = (Environment.GetEnvironmentVariable("HOME"), Environment.GetEnvironmentVariable("TMPDIR"), Environment.CurrentDirectory);
            try
            {
                Environment.SetEnvironmentVariable("HOME", home);
                // TMPDIR points to the same folder, so the training database is expected directly
                // in home, as checked below.
                Environment.SetEnvironmentVariable("TMPDIR", home);
                // The relative Scripts path read below resolves against the test output folder.
                Environment.CurrentDirectory = AppContext.BaseDirectory;
                var main = typeof(UpgradeMgr).Assembly.GetType("EvneZo.Erp.Mobile.DatabaseUpdate.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

                main.Invoke(null, new object[] { new[] { "prod" } });

                var erp = Path.Combine(home, "Documents", "EvneZo ERP");
                var db = Path.Combine(erp, "SQLite", "evnezo.db");
                var target = DbSchema.ParseSql(File.ReadAllText(Path.Combine("Scripts", "evnezo.txt")));
                Assert.True(target.Tables.Count > 0);
                Assert.Equal(target, DbSchema.Load(db));
                Assert.Equal(target, DbSchema.Load(Path.Combine(home, "EvneZoTrainingDb.db")));
                Assert.True(File.Exists(Path.Combine(erp, "SQLite", "evnezo_commands.db")));
                foreach (var csv in new[] { "zipcodes.csv", "countries.csv", "districts.csv", "counties.csv" })
                    Assert.NotEmpty(File.ReadAllLines(Path.Combine(erp, "DataModel", csv)));
                // The first line of the zip code file must split into nine ';'-separated fields,
                // so a file with a different column layout fails here.
                Assert.Equal(9, File.ReadAllLines(Path.Combine(erp, "DataModel", "zipcodes.csv"))[0].Split(';').Length);

                // Bytes of the main database after the first run; the second run must leave them
                // unchanged.
                var before = File.ReadAllBytes(db);
                main.Invoke(null, new object[] { new[] { "prod" } });
                Assert.Equal(before, File.ReadAllBytes(db));
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", old.Item1);
                Environment.SetEnvironmentVariable("TMPDIR", old.Item2);
                Environment.CurrentDirectory = old.Item3;
                // Pooled SQLite connections can keep the database files open, so the pools are
                // cleared before the folder is deleted.
                SqliteConnection.ClearAllPools();
                Directory.Delete(home, true);
            }
        }
    }
}
