/*
 * Builds the errors the upgrade engine throws: each static factory pairs one DbUpgradeError code
 * with a fixed English message, and three of them (upgrader failure, new NOT NULL column without
 * default, unrecognized schema) also set a one-element Arguments array holding the upgrader name,
 * table name or statement text.
 */
using System;

namespace UpgradeEngine
{
    /// <summary>
    /// Error raised by the upgrade engine. Arguments is null when the error carries no detail.
    /// </summary>
    public class DbUpgradeException : Exception
    {
        /// <summary>
        /// The constructor is private, so these factories are the only way to make one, which keeps
        /// each Error code matched to its message.
        /// </summary>
        private DbUpgradeException(DbUpgradeError error, string message, object[] arguments = null)
            : base(message)
        {
            Error = error;
            Arguments = arguments;
        }

        public DbUpgradeError Error { get; private set; }

        public object[] Arguments { get; private set; }

        public static DbUpgradeException Cancelled()
        {
            return new DbUpgradeException(DbUpgradeError.Cancelled, "The database upgrade was cancelled.");
        }

        public static DbUpgradeException UpgraderModuleFailure(string upgraderName)
        {
            return new DbUpgradeException(DbUpgradeError.UpgraderModuleFailure, "The upgraded database does not match the target schema.", new object[] { upgraderName });
        }

        public static DbUpgradeException SchemaIsNotSupported()
        {
            return new DbUpgradeException(DbUpgradeError.SchemaIsNotSupported, "The schema change is not supported.");
        }

        public static DbUpgradeException InternalSoftwareError()
        {
            return new DbUpgradeException(DbUpgradeError.InternalSoftwareError, "Internal software error.");
        }

        public static DbUpgradeException CantAutoUpgradeATableWhenNotAllNewColumnsHaveDefaultValue(string tableName)
        {
            return new DbUpgradeException(DbUpgradeError.CantAutoUpgradeATableWhenNotAllNewColumnsHaveDefaultValue, "A new NOT NULL column has no default value.", new object[] { tableName });
        }

        /// <summary>
        /// The sql argument comes from SqlToken.Render, so it is the statement in the fixed
        /// rendered layout, with names in brackets, not the script's original spacing or quoting.
        /// </summary>
        public static DbUpgradeException UnrecognizedSchema(string sql)
        {
            return new DbUpgradeException(DbUpgradeError.UnrecognizedSchema, "The schema script has a statement that is not understood.", new object[] { sql });
        }
    }
}
