/*
 * Prepares the EvneZo ERP folders under the user's Personal folder and then brings each SQLite
 * database up to date. Main reads one optional argument, copies the commands database and unpacks
 * the zip-code data. For each database path it runs the schema upgrade through UpgradeMgr, using
 * the schema text and the update-script database from the Scripts folder. It then copies the .aps
 * file beside that database. Messages go through Log to the console and a log file, though some
 * lines are written only to the console.
 */
using Microsoft.Data.Sqlite;
using EvneZo.Erp.Mobile.DatabaseUpdate.DatabaseUpdater.Models;
using EvneZo.Service.Entities;
using System;
using System.ComponentModel.Design.Serialization;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UpgradeEngine;

namespace EvneZo.Erp.Mobile.DatabaseUpdate
{
    internal class Program
    {
        /// <summary>
        /// Set once in Main from the working directory; the Scripts and DataModel source files are
        /// looked up under it, so the working directory must contain them.
        /// </summary>
        private static string currentFolder;
        /// <summary>
        /// Any first argument other than "prod" stops the run before any file is touched, and extra
        /// arguments are ignored. Option 0 (no arguments) waits for Enter at the end; option 1
        /// ("prod") exits at once.
        /// </summary>
        static void Main(string[] args)
        {
            Log("######################################");
            Log("######################################");
            Log("###     EvneZo Database update     ###");
            Log("######################################");
            Log("######################################");
            try
            {
                var option = 0;
                if (args == null || args.Length == 0)
                {
                    option = 0;
                }
                else if (args[0] == "prod")
                {
                    option = 1;
                }
                else
                {
                    Log("Can't understand the arguments!!");
                    return;
                }

                currentFolder = Environment.CurrentDirectory;

                Log($"Option: {option}");
                Log($"Current folder: {currentFolder}");
                // Creates the SQLite folder if it is missing, so the commands database copy below
                // has a target.
                var databaseFolderPath = GetDatabaseFolder();
                if (!Directory.Exists(databaseFolderPath))
                {
                    Directory.CreateDirectory(databaseFolderPath);
                    Console.WriteLine("Creating the folder {0}", databaseFolderPath);
                }
                // Overwrites any existing copy; if the source is missing, CopyFile skips it
                // without logging.
                CopyFile(Path.Combine(currentFolder, "Scripts", "evnezo_commands.db"), Path.Combine(databaseFolderPath, "evnezo_commands.db"), true);
                // The archive is read from the working directory and unpacked into the DataModel
                // folder beside the SQLite folder, overwriting files of the same name. If
                // zipcodes.zip is missing, ZipFile.Open throws and the outer catch ends the run
                // before any database is updated.
                using (ZipArchive archive = ZipFile.Open(Path.Combine(currentFolder, "DataModel", "zipcodes.zip"), ZipArchiveMode.Read))
                {
                    var outputFolder = Path.Combine(GetEvnezoErpFolder(), "DataModel");
                    if (!Directory.Exists(outputFolder))
                    {
                        Directory.CreateDirectory(outputFolder);
                    }
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        Console.WriteLine("file name: {0}", entry.Name);
                        try
                        {
                            // Directory entries have an empty Name, so only file entries are
                            // extracted; FullName keeps the entry's relative path inside the
                            // archive. A failure on one entry is logged and the loop moves on to
                            // the next.
                            if (!string.IsNullOrEmpty(entry.Name))
                            {
                                entry.ExtractToFile(Path.Combine(outputFolder, entry.FullName), true);
                            }
                        }
                        catch (Exception)
                        {
                            Log("Error creating entry");
                        }
                    }
                }

                var databasesPath = GetDatabaseFullPath();
                var pathToSchemaSql = Path.Combine(currentFolder, "Scripts", "evnezo.txt");
                var pathToDbUpdate = Path.Combine(currentFolder, "Scripts", "evnezo_update.db");
                // Each database is upgraded in turn with the same schema text and update-script
                // database. A DbUpgradeException becomes a result string and the loop continues,
                // while any other exception reaches the outer catch and the remaining databases
                // are skipped. On success the logged result is an empty line.
                foreach (var databasePath in databasesPath)
                {
                    Console.WriteLine("A atualizar a base de dados: {0}", databasePath);
                    Log(UpdateDatabaseSchemaAsync(databasePath, pathToSchemaSql, pathToDbUpdate));
                    // The installation's .aps file sits beside each database; backups zip it with it.
                    CopyFile(Path.Combine(currentFolder, "Scripts", "evnezo.aps"), Path.ChangeExtension(databasePath, ".aps"), true);
                }

                // Only the interactive mode waits for Enter; in "prod" mode the process ends here.
                if (option == 0)
                {
                    Console.WriteLine();
                    Log("Pode permir a tecla enter para terminar.");
                    Console.ReadLine();
                }
            }
            catch (Exception ex)
            {
                // On any failure the full exception chain is logged and the tool waits for Enter,
                // even in "prod" mode.
                Log(ex);
                Log("Pode permir a tecla enter para terminar.");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Returns Personal/EvneZo ERP; the DataModel folder is unpacked below it.
        /// </summary>
        public static string GetEvnezoErpFolder()
        {
            var databaseFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                        Path.Combine(new[] { "EvneZo ERP" }));
            return databaseFolderPath;
        }

        /// <summary>
        /// Returns Personal/EvneZo ERP/SQLite, which holds the default database and the copied
        /// commands database.
        /// </summary>
        public static string GetDatabaseFolder()
        {
            var databaseFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                        Path.Combine("EvneZo ERP", "SQLite"));
            return databaseFolderPath;
        }

        /// <summary>
        /// When the launch settings list at least one entry in Empresas, returns one path per entry
        /// from GetOrganizationDatabasePath. Otherwise returns two paths: evnezo.db in the SQLite
        /// folder and EvneZoTrainingDb.db in the temp folder.
        /// </summary>
        public static string[] GetDatabaseFullPath()
        {
            var databaseFilePath = Path.Combine(GetDatabaseFolder(), "evnezo.db");
            var launchSettings = LaunchSettings.GetConfig();
            if (launchSettings != null && launchSettings.Empresas != null && launchSettings.Empresas.Any())
            {
                Log("Found config");
                return launchSettings.Empresas.Select(e => launchSettings.GetOrganizationDatabasePath(e.Key)).ToArray();
            }

            return new[] { databaseFilePath, Path.Combine(Path.GetTempPath(), "EvneZoTrainingDb.db") };
        }

        /// <summary>
        /// Copies only when the source exists, and a missing source returns silently. With
        /// overrideFile false, an existing destination makes File.Copy throw.
        /// </summary>
        private static void CopyFile(string source, string dest, bool overrideFile = false)
        {
            if (!File.Exists(source)) return;

            File.Copy(source, dest, overrideFile);
            Log("File copied from " + source + " to " + dest);
        }

        /// <summary>
        /// Parses the schema text file, hooks the progress handler and hands the database, the
        /// update-script database and the schema to UpgradeMgr. Returns an empty string on success
        /// or a short error text for a DbUpgradeException; other exceptions propagate to the
        /// caller. A missing database file is only logged here.
        /// </summary>
        public static string UpdateDatabaseSchemaAsync(string dbPath, string sqlFile, string sqlUpdateDb)
        {
            if (!File.Exists(dbPath))
            {
                Log("Create database on: " + dbPath);
            }
            try
            {
                var schema = DbSchema.ParseSql(File.ReadAllText(sqlFile));
                var engine = new UpgradeMgr();
                engine.DbUpgradeProgress += UpgradeMgr_DbUpgradeProgress;
                engine.UpgradeDB(dbPath, sqlUpdateDb, schema);
                return string.Empty;
            }
            catch (DbUpgradeException ex)
            {
                Log(ex.Message);
                // When the exception carries arguments they are printed and the method waits for
                // Enter, whatever the run mode.
                if (ex.Arguments != null)
                {
                    Log("Arguments:");

                    foreach (var arg in ex.Arguments)
                        Console.WriteLine(" - {0}", arg);

                    Console.WriteLine();

                    Console.ReadLine();
                }


                // Cancellation gets a fixed message; any other error returns its DbUpgradeError
                // name.
                if (ex.Error == DbUpgradeError.Cancelled)
                    return "Upgrade was cancelled";
                else
                    return Enum.GetName(typeof(DbUpgradeError), ex.Error);
            }
        }

        /// <summary>
        /// The progress state and percentage go to the console only; only the event's arguments are
        /// also written to the log file.
        /// </summary>
        private static void UpgradeMgr_DbUpgradeProgress(object sender, DbUpgradeProgressEventArgs e)
        {
            Console.WriteLine($"{e.State}");
            Console.WriteLine(e.Progress);


            if (e.Arguments != null && e.Arguments.Length > 0)
            {
                foreach (var argument in e.Arguments)
                {
                    Log(argument.ToString());
                }
            }
        }

        /// <summary>
        /// Each message goes to the console and is appended, with a local timestamp, to
        /// EvneZoDatabaseUpdate.txt in the Documents folder.
        /// </summary>
        private static void Log(string message)
        {
            Console.WriteLine(message);
            File.AppendAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZoDatabaseUpdate.txt"),
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}: {message}{Environment.NewLine}", Encoding.UTF8);
        }

        /// <summary>
        /// Logs the message and stack trace of the exception and then of each inner exception,
        /// outermost first.
        /// </summary>
        private static void Log(Exception exception)
        {
            Log(exception.Message);
            Log(exception.StackTrace);
            exception = exception.InnerException;

            while (exception != null)
            {
                Log(exception.Message);
                Log(exception.StackTrace);
                exception = exception.InnerException;
            }
        }
    }
}
