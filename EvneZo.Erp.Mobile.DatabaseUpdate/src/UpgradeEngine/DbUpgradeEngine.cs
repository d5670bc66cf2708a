/*
 * Defines the contract an upgrader module fulfils, the error and state codes, and the progress
 * payload it raises. Each static factory on the event args fixes the State and puts at most one
 * context value in Arguments: a path, table, index or upgrader name, or an exception. The Done,
 * Failed, Cancelled and NoUpgradePathFound factories set progress to 100. Progress stays settable
 * so a listener can rescale it before passing it on.
 */
using System;

using System.Data.Common;

namespace UpgradeEngine
{
    /// <summary>
    /// Upgraders and UpgradeMgr share this signature, so a manager can re-raise an upgrader's event
    /// args on its own event.
    /// </summary>
    public delegate void DbUpgradeProgressEventHandler(object sender, DbUpgradeProgressEventArgs e);

    /// <summary>
    /// UpgradeMgr reloads the schema after Upgrade and compares it with ToSchema, failing with
    /// UpgraderModuleFailure on a mismatch. Cancel may be called from UpgradeMgr.Cancel while
    /// Upgrade runs.
    /// </summary>
    public interface IDbUpgrader
    {
        event DbUpgradeProgressEventHandler DbUpgradeProgress;
        
        DbSchema FromSchema {get;}
        DbSchema ToSchema { get; }
        string Name { get; }

        void Upgrade(string dbPath, string dbUpdate);
        /// <summary>
        /// UpgradeMgr calls this only when the database schema already equals the target, and it
        /// logs any exception from here to the console instead of rethrowing it.
        /// </summary>
        void RunUpdateScripts(string dbPath, string dbUpdate);
        void Cancel();
    }

    /// <summary>
    /// Only None is pinned to 0; the rest take 1, 2, 3 and so on in declaration order, so inserting
    /// a member renumbers every later one.
    /// </summary>
    public enum DbUpgradeError
    {
        None = 0,

        // Upgrader errors
        UpgraderObjectSchemasAreInvalid,
        UnrecognizedSchema,
        InternalSoftwareError,
        SchemaIsNotSupported,
        InvalidPrimaryKeySection,
        Cancelled,
        UpgraderModuleFailure,
        NoUpgradePath,
        CantAutoUpgradeATableWhenNotAllNewColumnsHaveDefaultValue
    }

    /// <summary>
    /// Values follow declaration order, not run order: DefragmentingDB comes after Done, Failed and
    /// Cancelled, so comparing states with &lt; or &gt; tells nothing about progress.
    /// </summary>
    public enum DbUpgradeState
    {
        None = 0,
        ReadingSchema,
        ComputingUpgradePath,
        CreatingCloneDB,
        UpgradingDB,
        Done,
        Failed,
        Cancelled,
        DefragmentingDB,
        DroppingTable,
        DoingSimpleTableUpgrade,
        DoingComplexTableUpgrade,
        CreatingTable,
        ReplacingIndex,
        DroppingIndex,
        CreatingIndex,
        NoUpgradePathFound

    }

    public class DbUpgradeProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Private, so instances come only from the factories below; a factory that passes no extra
        /// value gets an empty Arguments array rather than null.
        /// </summary>
        private DbUpgradeProgressEventArgs(DbUpgradeState state, int progress, params object[] args)
        {
            this.State = state;
            this.Progress = progress;
            this.Arguments = args;
        }

        public DbUpgradeState State { get; private set; }
        /// <summary>
        /// UpgradeMgr rescales a child upgrader's value into its own band by writing here before
        /// re-raising the same instance; for example, 40 becomes 25 + 60 * 40 / 100 = 49.
        /// </summary>
        public int Progress { get; set;}

        /// <summary>
        /// Holds the factory's context value at index 0 when one was given, otherwise it is empty.
        /// </summary>
        public object[] Arguments {get; private set;}

        public static DbUpgradeProgressEventArgs ReadingSchema(int progress, string dbPath)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.ReadingSchema, progress, dbPath);    
        }

        public static DbUpgradeProgressEventArgs ComputingUpgradePath(int progress)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.ComputingUpgradePath, progress);
        }

        public static DbUpgradeProgressEventArgs CreatingCloneDB(int progress)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.CreatingCloneDB, progress);
        }

        public static DbUpgradeProgressEventArgs UpgradingDB(int progress, string upgraderName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.UpgradingDB, progress, upgraderName);
        }

        public static DbUpgradeProgressEventArgs DefragmentingDB(int progress, string dbPath)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.DefragmentingDB, progress, dbPath);
        }        
           
        public static DbUpgradeProgressEventArgs Done()
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.Done, 100);
        }

        /// <summary>
        /// Arguments[0] carries the exception, and progress reads 100 even though the run did not
        /// finish.
        /// </summary>
        public static DbUpgradeProgressEventArgs Failed(Exception ex)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.Failed, 100, ex);
        }

        public static DbUpgradeProgressEventArgs Cancelled()
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.Cancelled, 100);
        }
        
        public static DbUpgradeProgressEventArgs DoingSimpleTableUpgrade(int progress, string tableName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.DoingSimpleTableUpgrade, progress, tableName);
        }

        public static DbUpgradeProgressEventArgs DoingComplexTableUpgrade(int progress, string tableName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.DoingComplexTableUpgrade, progress, tableName);
        }

        public static DbUpgradeProgressEventArgs DroppingTable(int progress, string tableName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.DroppingTable, progress, tableName);
        }

        public static DbUpgradeProgressEventArgs CreatingTable(int progress, string tableName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.CreatingTable, progress, tableName);
        }

        public static DbUpgradeProgressEventArgs ReplacingIndex(int progress, string indexName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.ReplacingIndex, progress, indexName);
        }

        public static DbUpgradeProgressEventArgs DroppingIndex(int progress, string indexName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.DroppingIndex, progress, indexName);
        }

        public static DbUpgradeProgressEventArgs CreatingIndex(int progress, string indexName)
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.CreatingIndex, progress, indexName);
        }

        public static DbUpgradeProgressEventArgs NoUpgradePathFound()
        {
            return new DbUpgradeProgressEventArgs(DbUpgradeState.NoUpgradePathFound, 100);
        }
    }

    public enum DbSortOrder
    {
        None=0,
        Ascending = 1,
        Descending = 2
    }
}
