/*
 * Gives the program a local SQLite database through Dapper. The constructor resolves the database
 * path and connection string, turns on training mode when local settings ask for it, picks where
 * the commands database lives, and registers Dapper type handlers. InitConnection builds a new
 * SqliteConnection on every call. Flags choose its open mode and foreign keys, and may open it
 * early to bind custom SQL functions or load the JSON extension. Each public method takes its own
 * connection in a using block, runs one statement and disposes it, so no connection is shared
 * between calls.
 */
using CommunityToolkit.Mvvm.Messaging;
using Dapper;
using Microsoft.Data.Sqlite;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region members
        public bool IntrainingMode { get; private set; }
        private readonly ILoggerService log;
        private readonly ICacheService cacheService;
        private readonly IHashGenerator hashGenerator;
        private readonly IMainNotificationService mainNotificationService;
        private DbConnection cacheConnection;

        private readonly string DbPath;
        private readonly string localConnectionString;
        private readonly string DbSqlPath;

        /// <summary>
        /// UpdateDatabaseVersion stores this number in a new DatabaseVersion row, and
        /// DatabaseVersion() returns the highest number stored.
        /// </summary>
        public const int DATABASE_VERSION = 38;

        private LoyaltyAppOptions _appOptions;
        private LoyaltyOptions _options;

        #endregion
        public DatabaseService(IHashGenerator hashGenerator,ILocalSettingsManager localSettingsManager, ILoggerService log, ICacheService cacheService, IMainNotificationService mainNotificationService, DatabaseNames databaseName):base(localSettingsManager,log)
        {

            this.hashGenerator = hashGenerator;
            this.log = log;
            this.cacheService = cacheService;
            this.mainNotificationService = mainNotificationService;
            (DbPath, localConnectionString) = DatabaseConfiguration.GetConnectionString(localSettingsManager, databaseName);


            LocalSettings localSettings = localSettingsManager.GetLocalSettings();

            if (localSettings.IntrainingMode)
            {
                SetDbTrainingMode(localSettings);
            }


            log.LogInfo("Open the db: " + this.DbPath);


            // The copy under the user's personal folder wins when it exists; the fallback under
            // the current directory is used without checking that it exists.
            this.DbSqlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "SQLite", "evnezo_commands.db");
            if (!File.Exists(this.DbSqlPath)) this.DbSqlPath = Path.Combine(Environment.CurrentDirectory, "SQLite", "evnezo_commands.db");

            // Registers the Guid and TimeSpan handlers for Dapper so that their parameters and
            // columns map through SQLiteGuidHandler and SQLiteTimeSpanHandler.
            SqlMapper.AddTypeHandler(new SQLiteGuidHandler());
            // The handlers go into Dapper's static SqlMapper, so they apply to every Dapper call
            // in the process, not just this service's.
            SqlMapper.AddTypeHandler(new SQLiteTimeSpanHandler());

        }

        // Callers name the flags in several ways. readOnly/openReadOnly open the file read-only and
        // withForeignKeys turns foreign keys on. The calls that set attach, isAttachedInternalDB or
        // transactionInvolved to true, and a readOnly one, run SQL that needs the NULL-propagating
        // CONCAT or ROUND_ACCOUNTING, so those flags also bind the functions; no second database
        // exists to attach. The remaining names are only ever passed false: a plain connection.
        private DbConnection InitConnection(bool bindFunctions = false, bool loadExtensions = false, bool readOnly = false, bool withForeignKeys = false, bool attach = false, bool transaction = false, bool useConnectionWithTriggers = false, bool openPendingInvoices = false, bool openReadOnly = false, bool transactionInvolved = false, bool logQuery = false, bool isAttachedInternalDB = false, bool asyncConnection = false)
        {
            // Example: readOnly=true sets bindFunctions and the ReadOnly mode; openReadOnly=true
            // alone gives ReadOnly mode but binds no functions.
            bindFunctions |= readOnly || attach || transactionInvolved || isAttachedInternalDB;
            // A null ForeignKeys leaves the keyword out of the connection string, so SQLite's
            // default applies; true writes it in.
            SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder(localConnectionString) { Mode = readOnly || openReadOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWriteCreate, ForeignKeys = withForeignKeys ? true : null }.ToString());
            // Without functions or extensions the connection comes back closed, and Dapper opens
            // and closes it around each query.
            if (bindFunctions)
            {
                BindFunction(connection);
            }
            if (loadExtensions)
            {
                LoadExtensions(connection);
            }
            return connection;
        }
        private static void BindFunction(SqliteConnection connection)
        {
            // Opening here means the caller gets the connection back already open.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            // ROUND_ACCOUNTING takes two text arguments and returns a decimal.
            connection.CreateFunction<string, string, decimal>("ROUND_ACCOUNTING", SQLiteCustomFunctions.ROUND_ACCOUNTING);
            // These five registrations differ only in argument count, so SQL can call CONCAT with
            // two to six arguments; any other count has no matching function.
            connection.CreateFunction("CONCAT", (string p1, string p2, string p3, string p4, string p5, string p6) => SQLiteCustomFunctions.CONCAT(p1, p2, p3, p4, p5, p6));
            connection.CreateFunction("CONCAT", (string p1, string p2, string p3, string p4, string p5) => SQLiteCustomFunctions.CONCAT(p1, p2, p3, p4, p5));
            connection.CreateFunction("CONCAT", (string p1, string p2, string p3, string p4) => SQLiteCustomFunctions.CONCAT(p1, p2, p3, p4));
            connection.CreateFunction("CONCAT", (string p1, string p2, string p3) => SQLiteCustomFunctions.CONCAT(p1, p2, p3));
            connection.CreateFunction("CONCAT", (string p1, string p2) => SQLiteCustomFunctions.CONCAT(p1, p2));
        }
        private static void LoadExtensions(SqliteConnection connection)
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            // The JSON extension is loaded from the x86 native runtime folder under the current
            // directory when it is there; elsewhere the JSON functions are built into the SQLite
            // that Microsoft.Data.Sqlite ships.
            string path = Path.Combine(Environment.CurrentDirectory, "runtimes", "win-x86", "e_sqlite3.dll");
            // The extension is loaded through its sqlite3_json_init entry point, and only when the
            // file is present; otherwise nothing is loaded and no error is raised.
            if (File.Exists(path)) connection.LoadExtension(path, "sqlite3_json_init");
        }
        public int DatabaseVersion()
        {
            // Returning early matters because InitConnection opens in ReadWriteCreate mode, which
            // would create an empty database file at DbPath.
            if (!File.Exists(DbPath)) return 0;
            try
            {
                using (DbConnection connection = InitConnection())
                {
                    // With an empty table the scalar is null and Dapper yields 0, the same result
                    // as a missing table, whose exception the empty catch swallows.
                    return connection.ExecuteScalar<int>(@"SELECT Version FROM DatabaseVersion ORDER BY Version DESC LIMIT 1;");
                }
            }
            catch
            {
            }
            return 0;
        }

        public void UpdateDatabaseVersion()
        {
            using (DbConnection connection = InitConnection())
            {
                // AppVersion records the running assembly's version, while Version records
                // DATABASE_VERSION. Each call adds a row and never updates an existing one.
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                connection.Execute(@"INSERT INTO DatabaseVersion (AppVersion, UpgradeDate, Version) VALUES (@appVersion, @now, @version)", new { appVersion = version, now = DateTime.Now, version = DATABASE_VERSION });
            }
        }



        public bool DocumentExists(DocumentHeader document)
        {
            using (DbConnection connection = InitConnection())
            {
                // Id and DeviceId bind from the document's properties. When no row matches, the
                // scalar is null and becomes 0, so the method returns false, as it also does for a
                // matching row whose Id is not positive.
                return connection.ExecuteScalar<int>(@"SELECT Id FROM DocumentHeader WHERE Id=@Id AND DeviceId=@DeviceId;", document) > 0;
            }

        }


    }
}
