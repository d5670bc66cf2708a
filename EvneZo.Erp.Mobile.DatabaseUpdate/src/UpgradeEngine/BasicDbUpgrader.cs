/*
 * Upgrades an SQLite database by comparing a from-schema with a to-schema, both parsed lazily from
 * SQL that a subclass supplies, and applying the difference. Upgrade opens one connection and
 * runs, in order, the before-schema scripts from a separate update database, the table pass, the
 * after-schema scripts with a DatabaseVersion record, and the index pass. The table pass fills
 * lists of created and dropped tables, and the index pass reads them to skip tables whose indexes
 * were already rebuilt or removed. The two script passes share the version read at the start.
 * Steps raise DbUpgradeProgress with a percentage, and Cancel makes the next notification throw.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using Dapper;
using Microsoft.Data.Sqlite;
using EvneZo.Erp.Mobile.DatabaseUpdate.DatabaseUpdater.Models;

namespace UpgradeEngine
{
    /// <summary>
    /// Subclasses supply the schema SQL by overriding GetFromSchemaSql and GetToSchemaSql, and can
    /// refuse single changes through the Allow hooks.
    /// </summary>
    public abstract class BasicDbUpgrader : IDbUpgrader
    {
        public event DbUpgradeProgressEventHandler DbUpgradeProgress;
        /// <summary>
        /// Cleared at the start of the table pass and filled during it; the index pass leaves alone
        /// the indexes of tables listed in either list.
        /// </summary>
        private readonly List<string> _createdTables = new List<string>();
        private readonly List<string> _droppedTables = new List<string>();


        /// <summary>
        /// Parsed on the first read of FromSchema and kept for the instance's lifetime, so later
        /// calls to Upgrade compare the same schemas.
        /// </summary>
        private DbSchema _fromSchema;
        public DbSchema FromSchema
        {
            get
            {
                if (_fromSchema == null)
                    _fromSchema = DbSchema.ParseSql(GetFromSchemaSql());

                return _fromSchema;
            }
        }

        private DbSchema _toSchema;
        public DbSchema ToSchema
        {
            get
            {
                if (_toSchema == null)
                    _toSchema = DbSchema.ParseSql(GetToSchemaSql());

                return _toSchema;
            }
        }

        private bool _cancelled;


        public virtual string Name => "EvneZo Db Upgrade ";

        /// <summary>
        /// _totalSteps is fixed before the table pass. _currStep rises by one for each table and
        /// index visited, including unchanged ones, so GetProgress reaches 100 only at the end of
        /// the index pass. Virtual tables add no steps.
        /// </summary>
        private int _totalSteps;
        private int _currStep;

        // The database's version, read once by the before pass, and the highest version selected
        // since; the after pass records the latter.
        private int _dbVersion;
        private int _newVersion;

        /// <summary>
        /// Resets the cancel flag and the step count, so a Cancel issued before this call has no
        /// effect.
        /// </summary>
        public void Upgrade(string dbPath, string dbUpdate)
        {
            _cancelled = false;
            _currStep = 0;

            var sqlBuilder = new SqliteConnectionStringBuilder { DataSource = dbPath };
            using (var conn = new SqliteConnection(sqlBuilder.ConnectionString))
            {
                conn.Open();

                DoSpecificUpgradesBeforeSchemaUpdate(conn, dbUpdate);

                // Reading FromSchema and ToSchema here also fills _fromSchema and _toSchema.
                // UpgradeTables, UpgradeIndexes, CreateTable and GetComplexUpgradeTableCommand
                // read those fields directly, so this line must come before them. Example: 3 old
                // and 4 new tables with 2 old and 3 new indexes give 12 steps.
                _totalSteps = FromSchema.Tables.Count + ToSchema.Tables.Count + FromSchema.Indexes.Count + ToSchema.Indexes.Count;

                UpgradeTables(conn);

                // After-schema scripts run once the new tables and columns exist but before any
                // index changes, and this pass also writes the DatabaseVersion row.
                DoSpecificUpgradesAfterSchemaUpdate(conn, dbUpdate);

                UpgradeIndexes(conn);

                // The final Done notification also throws if Cancel was called during the index
                // pass.
                NotifyProgress(DbUpgradeProgressEventArgs.Done());
            }
        }

        /// <summary>
        /// Runs only the two script passes and the version record, with no schema comparison and no
        /// progress events. The schema SQL getters are never called on this path.
        /// </summary>
        public void RunUpdateScripts(string dbPath, string dbUpdate)
        {
            var sqlBuilder = new SqliteConnectionStringBuilder { DataSource = dbPath };
            using (var conn = new SqliteConnection(sqlBuilder.ConnectionString))
            {
                conn.Open();
                DoSpecificUpgradesBeforeSchemaUpdate(conn, dbUpdate);
                DoSpecificUpgradesAfterSchemaUpdate(conn, dbUpdate);
            }
        }

        /// <summary>
        /// Only sets a flag. The upgrade stops with a Cancelled exception at its next
        /// NotifyProgress call, and nothing here undoes statements that have already run.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// The defaults throw NotSupportedException, so Upgrade needs a subclass that overrides
        /// both.
        /// </summary>
        protected virtual string GetFromSchemaSql() => throw new NotSupportedException();
        protected virtual string GetToSchemaSql() => throw new NotSupportedException();

        /// <summary>
        /// By default, tables found only in the old schema are kept and every other change is
        /// allowed.
        /// </summary>
        protected virtual bool AllowTableAutoUpgrade(string tableName) => true;

        protected virtual bool AllowTableDeletion(string tableName) => false;

        protected virtual bool AllowTableCreation(string tableName) => true;

        protected virtual bool AllowTableReplacement(string tableName) => true;

        protected virtual bool AllowIndexDeletion(string indexName) => true;

        protected virtual bool AllowIndexAddition(string indexName) => true;

        /// <summary>
        /// Implement this method to execute specific upgrades prior to the db schema being upgraded
        /// </summary>
        protected virtual void DoSpecificUpgradesBeforeSchemaUpdate(SqliteConnection conn, string dbUpdatePath)
        {
            // Reset before the try, so if the version query fails (for instance when
            // DatabaseVersion does not exist) both stay 0 and the after pass selects scripts above
            // version 0.
            _dbVersion = _newVersion = 0;
            try
            {
                var sqlBuilder = new SqliteConnectionStringBuilder { DataSource = dbUpdatePath };
                // Takes the Version from the row with the highest Id, so the latest recorded
                // upgrade wins even when an earlier row holds a higher version. With no rows the
                // result is 0.
                _dbVersion = _newVersion = conn.QueryFirstOrDefault<int>("SELECT Version FROM DatabaseVersion ORDER BY Id DESC LIMIT 1;");
                Console.WriteLine($"Before schema update, current db version: {_dbVersion}");

                using (var connUpdate = new SqliteConnection(sqlBuilder.ConnectionString))
                {
                    // Selects only scripts flagged to run before the schema update and newer than
                    // the current version, ordered by version and then by Order within a version.
                    // The update database is only read; scripts run on conn.
                    var resultOfUpdateScripts = connUpdate.Query<UpdateScripts>(@"SELECT `Sql`, `Version` FROM `UpdateScripts` WHERE `RunBeforeShemaUpdate` = 1 AND `Version` > @version ORDER BY `Version`, `Order`;", new { version = _dbVersion });
                    if (resultOfUpdateScripts == null || !resultOfUpdateScripts.Any())
                    {
                        Console.WriteLine($"No update script found to run before schema update.");
                        return;
                    }

                    // Set to the highest selected version before any script runs; for example,
                    // current version 5 with scripts for 6 and 7 gives 7.
                    _newVersion = resultOfUpdateScripts.Max(c => c.Version);

                    Console.WriteLine($"Run update scripts before schema upgrade");
                    foreach (var updateScript in resultOfUpdateScripts)
                    {
                        Console.WriteLine(updateScript.Sql);
                        // An exception here skips the remaining scripts. It is only printed, and
                        // the after pass still records the version.
                        conn.Execute(updateScript.Sql);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Works like the before pass but for scripts with RunBeforeShemaUpdate = 0, newer than the
        /// version the before pass read. It then records the highest version either pass selected.
        /// </summary>
        protected virtual void DoSpecificUpgradesAfterSchemaUpdate(SqliteConnection conn, string dbUpdatePath)
        {
            // Starts from the highest version the before pass selected, which equals _dbVersion
            // when that pass selected no scripts.
            var dbVersion = _newVersion;
            try
            {
                var sqlBuilder = new SqliteConnectionStringBuilder { DataSource = dbUpdatePath };

                Console.WriteLine($"After schema update, current db version: {_dbVersion}");

                using (var connUpdate = new SqliteConnection(sqlBuilder.ConnectionString))
                {
                    // Filters on _dbVersion rather than _newVersion, so after-scripts for versions
                    // the before pass already covered still run.
                    var resultOfUpdateScripts = connUpdate.Query<UpdateScripts>(@"SELECT `Sql`, `Version` FROM `UpdateScripts` WHERE `RunBeforeShemaUpdate` = 0 AND `Version` > @version ORDER BY `Version`, `Order`;", new { version = _dbVersion });
                    // Returns only when there are no after-scripts and the before pass selected
                    // none. This return also skips the version insert below, so an up-to-date
                    // database gets no new DatabaseVersion row.
                    if ((resultOfUpdateScripts == null || !resultOfUpdateScripts.Any()) && dbVersion == _dbVersion)
                    {
                        Console.WriteLine($"No update script found to run after schema update.");
                        return;
                    }

                    // Example: a database at 5 with before-scripts up to 7 and after-scripts for 6
                    // and 8 records 8; with no after-scripts it records 7.
                    dbVersion = resultOfUpdateScripts.Select(c => c.Version).Append(dbVersion).Max();

                    Console.WriteLine($"Run update scripts after schema upgrade");
                    // As in the before pass, a failing script skips the rest and is only printed;
                    // the insert below still runs with the version computed above.
                    foreach (var updateScript in resultOfUpdateScripts)
                    {
                        Console.WriteLine(updateScript.Sql);
                        conn.Execute(updateScript.Sql);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // I put it in the end table, because if the other scripts doesn't work this is never released.
            try
            {
                var dateUpdateToVersion = DateTime.UtcNow;
                var appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Records the version with the current UTC time and the executing assembly's
                // version. A failure here, such as a missing DatabaseVersion table, is only
                // printed.
                conn.Execute("INSERT INTO DatabaseVersion (Version, UpgradeDate, AppVersion) VALUES (@version, @date, @appVersion);", new { version = dbVersion, date = dateUpdateToVersion.ToUniversalTime(), appVersion });
                Console.WriteLine($"Database update to version {dbVersion}");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// The name goes between square brackets as given. The table is remembered as dropped so
        /// the index pass leaves its indexes alone.
        /// </summary>
        protected void DropTable(string tableName, SqliteConnection conn)
        {
            var command = new SqliteCommand(@"DROP TABLE [" + tableName + "];", conn);
            command.ExecuteNonQuery();
            _droppedTables.Add(tableName);
        }

        /// <summary>
        /// Creates the table and each of its indexes from the new schema in one command, then marks
        /// the table as created so the index pass does not add those indexes again.
        /// </summary>
        protected void CreateTable(DbTable table, SqliteConnection conn)
        {
            var command = new SqliteCommand(table.ToString() + GetCreateTableIndexes(table.TableName, _toSchema.Indexes), conn);
            command.ExecuteNonQuery();
            _createdTables.Add(table.TableName);
        }

        protected void DropIndex(string indexName, SqliteConnection conn)
        {
            var command = new SqliteCommand(@"DROP INDEX [" + indexName + "]; ", conn);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops the old index and creates the new definition under the same name in one command.
        /// </summary>
        protected void ReplaceIndex(DbIndex index, SqliteConnection conn)
        {
            var command = new SqliteCommand(@"DROP INDEX [" + index.IndexName + "]; " + index + "; ", conn);
            command.ExecuteNonQuery();
        }

        protected void CreateIndex(DbIndex index, SqliteConnection conn)
        {
            var command = new SqliteCommand(index + "; ", conn);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The first loop goes over the old indexes. It rebuilds an index whose definition changed,
        /// and drops one missing from the new schema if that is allowed. Both happen only on tables
        /// the table pass neither created, rebuilt nor dropped. A replacement does not consult
        /// AllowIndexDeletion.
        /// </summary>
        private void UpgradeIndexes(SqliteConnection conn)
        {

            //drop / replace indexes
            foreach (var index in _fromSchema.Indexes.Values)
            {
                _currStep++;

                if (_toSchema.Indexes.ContainsKey(index.IndexName))
                {
                    //different
                    if (!index.Equals(_toSchema.Indexes[index.IndexName]))
                    {
                        // Indexes of created or rebuilt tables were already recreated from the new
                        // schema, and SQLite removes a dropped table's indexes along with it.
                        if (!_createdTables.Contains(index.TableName) && !_droppedTables.Contains(index.TableName))
                        {
                            NotifyProgress(DbUpgradeProgressEventArgs.ReplacingIndex(GetProgress(), index.IndexName));
                            ReplaceIndex(_toSchema.Indexes[index.IndexName], conn);
                        }
                    }
                }
                else
                {
                    if (!_droppedTables.Contains(index.TableName) && !_createdTables.Contains(index.TableName) && AllowIndexDeletion(index.IndexName))
                    {
                        NotifyProgress(DbUpgradeProgressEventArgs.DroppingIndex(GetProgress(), index.IndexName));
                        DropIndex(index.IndexName, conn);
                    }
                }
            }

            //add indexes
            foreach (var index in _toSchema.Indexes.Values)
            {
                // The second loop adds indexes whose names are new, except on tables created or
                // rebuilt by the table pass, which already have them.
                _currStep++;

                if (!_fromSchema.Indexes.ContainsKey(index.IndexName))
                {
                    if (!_createdTables.Contains(index.TableName) && AllowIndexAddition(index.IndexName))
                    {
                        NotifyProgress(DbUpgradeProgressEventArgs.CreatingIndex(GetProgress(), index.IndexName));
                        CreateIndex(index, conn);
                    }
                }
            }
        }

        /// <summary>
        /// A table in both schemas that differs gets a simple ALTER when columns were only added,
        /// and otherwise a rebuild or a replacement. A table found only in the old schema is
        /// dropped only if AllowTableDeletion permits it, which the default does not.
        /// </summary>
        private void UpgradeTables(SqliteConnection conn)
        {
            _createdTables.Clear();
            _droppedTables.Clear();

            #region drop / update tables
            foreach (var table in _fromSchema.Tables.Values)
            {
                _currStep++;

                if (_toSchema.Tables.ContainsKey(table.TableName))
                {
                    //different
                    if (!table.Equals(_toSchema.Tables[table.TableName]))
                    {
                        // Returns null when the change needs more than ADD COLUMN, and throws when
                        // it finds no column to add.
                        var command = GetSimpleAlterTableCommand(table, _toSchema.Tables[table.TableName], conn);
                        if (command != null)
                        {
                            // If auto-upgrade is refused, the table is left as it is and no error
                            // is raised.
                            if (AllowTableAutoUpgrade(table.TableName))
                            {
                                NotifyProgress(DbUpgradeProgressEventArgs.DoingSimpleTableUpgrade(GetProgress(), table.TableName));
                                command.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            var replaceTable = false;
                            command = GetComplexUpgradeTableCommand(table, _toSchema.Tables[table.TableName], out replaceTable, conn);
                            if (command == null)
                                throw DbUpgradeException.SchemaIsNotSupported();

                            // A replacement (no shared columns) runs even when
                            // AllowTableAutoUpgrade refuses, because AllowTableReplacement has
                            // already approved it.
                            if (replaceTable || AllowTableAutoUpgrade(table.TableName))
                            {
                                // The rebuild copies only the shared columns. An added NOT NULL
                                // column without a default would make that copy fail for existing
                                // rows, so it is rejected before anything runs. A replaced table
                                // starts empty, so nothing is copied into it.
                                if (!replaceTable && !IsDiffColumnsHaveDefaultValues(_fromSchema.Tables[table.TableName], _toSchema.Tables[table.TableName]))
                                    throw DbUpgradeException.CantAutoUpgradeATableWhenNotAllNewColumnsHaveDefaultValue(table.TableName);

                                NotifyProgress(DbUpgradeProgressEventArgs.DoingComplexTableUpgrade(GetProgress(), table.TableName));
                                command.ExecuteNonQuery();
                                // Marked as created because the rebuild or replacement already
                                // recreated this table's indexes, so the index pass skips them.
                                _createdTables.Add(table.TableName);
                            }

                        }
                    }
                }
                else
                {
                    if (AllowTableDeletion(table.TableName))
                    {
                        NotifyProgress(DbUpgradeProgressEventArgs.DroppingTable(GetProgress(), table.TableName));
                        DropTable(table.TableName, conn);
                    }
                }
            }
            #endregion

            #region add tables
            foreach (var table in _toSchema.Tables.Values)
            {
                _currStep++;

                if (!_fromSchema.Tables.ContainsKey(table.TableName))
                {
                    // CreateTable also creates the table's indexes.
                    if (AllowTableCreation(table.TableName))
                    {
                        NotifyProgress(DbUpgradeProgressEventArgs.CreatingTable(GetProgress(), table.TableName));
                        CreateTable(table, conn);
                    }
                }
            }
            // A missing virtual table (full-text search) is created with its own statement.
            foreach (var virtualTable in _toSchema.VirtualTables)
            {
                // Virtual tables are matched by name only, and only those missing from the old
                // schema are created.
                if (!_fromSchema.VirtualTables.ContainsKey(virtualTable.Key) && AllowTableCreation(virtualTable.Key))
                {
                    NotifyProgress(DbUpgradeProgressEventArgs.CreatingTable(GetProgress(), virtualTable.Key));
                    new SqliteCommand(virtualTable.Value + ";", conn).ExecuteNonQuery();
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns false at the first column of the new table that is absent from the old one, is
        /// neither a primary key nor nullable, and has neither a default value nor a default
        /// function. Names are compared case-insensitively, and isNew is true when the name is
        /// found in the old table. Example: an added Qty INTEGER NOT NULL fails, while Qty INTEGER
        /// NOT NULL DEFAULT 0 passes.
        /// </summary>
        private bool IsDiffColumnsHaveDefaultValues(DbTable from, DbTable to)
        {
            foreach (var col in to.Columns)
            {
                bool isNew = false;
                foreach (var fromCol in from.Columns)
                {
                    if (string.Compare(fromCol.ColumnName, col.ColumnName, true) == 0)
                    {
                        isNew = true;
                        break;
                    }
                }
                if ((!isNew == true) && (col.IsPrimaryKey == false && col.IsNullable == false) && col.DefaultValue == null && string.IsNullOrEmpty(col.DefaultFunction))
                {

                    Console.WriteLine($"Table: {from.TableName}, Column: {col.ColumnName} missing default value");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A simple ALTER is allowed only when every old column reappears unchanged (names compared
        /// case-sensitively) and the primary key set is the same.
        /// </summary>
        private SqliteCommand GetSimpleAlterTableCommand(DbTable from, DbTable to, SqliteConnection conn)
        {
            foreach (var fc in from.Columns)
            {
                var tc = to.Columns.FirstOrDefault(t => t.ColumnName == fc.ColumnName);

                if (tc == null) return null; //column was removed
                if (!fc.Equals(tc)) return null; //column changed, can't do a simple update
            }

            if (from.PrimaryKeys.Count != to.PrimaryKeys.Count) return null;

            foreach (var k in from.PrimaryKeys.Keys)
            {
                if (!to.PrimaryKeys.ContainsKey(k)) return null;
            }

            // Each new column must be nullable or have a default value, so existing rows get a
            // value. It must also not be UNIQUE or default to CURRENT_DATE, CURRENT_TIME or
            // CURRENT_TIMESTAMP, which SQLite's ADD COLUMN rejects. Any other column returns null,
            // and the caller falls back to a rebuild.
            var zb = new StringBuilder();

            //only adding columns is supported
            foreach (var tc in to.Columns)
            {
                //is it a new column?
                if (!from.Columns.Any(fc => fc.ColumnName == tc.ColumnName))
                {
                    //don't support updates that requires updating the table data
                    if (!tc.IsNullable && tc.DefaultValue == null) return null;

                    //can't replace values because it can't add unique indexes
                    if (tc.IsUnique) return null;

                    if (tc.DefaultFunction == "CURRENT_DATE" ||
                        tc.DefaultFunction == "CURRENT_TIME" ||
                        tc.DefaultFunction == "CURRENT_TIMESTAMP") return null;

                    // One ALTER statement per new column; all of them run as a single command.
                    zb.Append($"ALTER TABLE [{to.TableName}] ADD COLUMN {tc};{Environment.NewLine}");
                }
            }

            if (zb.Length > 0)
                return new SqliteCommand(zb.ToString(), conn);

            // Reached when the tables differ but no column was added; Upgrade does not catch this
            // exception.
            throw DbUpgradeException.InternalSoftwareError();
        }

        /// <summary>
        /// Shared columns are those whose names match exactly.
        /// </summary>
        private SqliteCommand GetComplexUpgradeTableCommand(DbTable from, DbTable to, out bool replaceTable, SqliteConnection conn)
        {
            replaceTable = false;
            var commonColumns = new List<DbColumn>();

            foreach (var fc in from.Columns)
            {
                var tc = to.Columns.FirstOrDefault(t => t.ColumnName == fc.ColumnName);

                if (tc != null) commonColumns.Add(fc);
            }

            // With no shared columns and replacement allowed, the table is dropped and created
            // again with its indexes, so its rows are not kept.
            if (!commonColumns.Any())
            {
                if (AllowTableReplacement(to.TableName))
                {
                    replaceTable = true;
                    return new SqliteCommand(string.Format(@"DROP TABLE [{0}];{1}{2}{3}{4}", to.TableName, Environment.NewLine, to, Environment.NewLine, GetCreateTableIndexes(to.TableName, _toSchema.Indexes)), conn);
                }

                return null;
            }
            else //drop and recreate table
            {
                // The rebuild for a table named Item first drops any leftover Item_TEMP and
                // creates Item_TEMP in the new shape. It copies the shared columns from Item,
                // renames Item to Item_TEMP2 and Item_TEMP to Item, drops Item_TEMP2 and recreates
                // the indexes.
                var prefixTableName = to.TableName + "_TEMP";
                var zb = new StringBuilder();
                zb.AppendFormat(@"DROP TABLE IF EXISTS [{0}];{1}", prefixTableName, Environment.NewLine);
                zb.Append(to.GetCreateTableStatement(prefixTableName));
                zb.AppendFormat(@"INSERT INTO [{0}] (", prefixTableName);
                zb.Append(GetColumnNamesList(commonColumns));
                zb.AppendFormat(@"){0}SELECT ", Environment.NewLine);
                zb.Append(GetColumnNamesList(commonColumns));
                zb.AppendFormat(@"{1}FROM [{0}];{1}", from.TableName, Environment.NewLine);
                var prefixTableName2 = to.TableName + "_TEMP2";
                // The old table is renamed away before the new one takes its name. Its indexes
                // move with it and are dropped with Item_TEMP2, which frees their names for the
                // CREATE INDEX statements appended after.
                zb.AppendFormat(@"ALTER TABLE [{0}] RENAME TO [{1}];{2}", to.TableName, prefixTableName2, Environment.NewLine);
                zb.AppendFormat(@"ALTER TABLE [{0}] RENAME TO [{1}];{2}", prefixTableName, to.TableName, Environment.NewLine);
                zb.AppendFormat(@"DROP TABLE [{0}];{1}", prefixTableName2, Environment.NewLine);
                zb.Append(GetCreateTableIndexes(to.TableName, _toSchema.Indexes));

                return new SqliteCommand(zb.ToString(), conn);
            }
        }

        /// <summary>
        /// Collects the CREATE INDEX statement of each index on the table (exact name match), each
        /// ending in a semicolon on its own line. The result is empty when the table has no
        /// indexes.
        /// </summary>
        private string GetCreateTableIndexes(string tableName, Dictionary<string, DbIndex> indexes)
        {
            var zb = new StringBuilder();

            foreach (var index in indexes.Values)
            {
                if (index.TableName == tableName)
                {
                    zb.AppendLine(index + ";");
                }
            }

            return zb.ToString();
        }

        /// <summary>
        /// Builds a bracketed, comma-separated list such as "[Id], [Name]". The same list is used
        /// for the INSERT and the SELECT, so values land in matching columns.
        /// </summary>
        private string GetColumnNamesList(List<DbColumn> columns)
        {
            var zb = new StringBuilder();

            for (int i = 0; i < columns.Count; i++)
            {
                zb.AppendFormat("[{0}]", columns[i].ColumnName);

                if (i < columns.Count - 1)
                    zb.Append(", ");
            }

            return zb.ToString();
        }

        /// <summary>
        /// Cancellation is checked here, before any listener runs, so every notified step is also a
        /// cancellation point.
        /// </summary>
        private void NotifyProgress(DbUpgradeProgressEventArgs e)
        {
            if (_cancelled)
            {
                throw DbUpgradeException.Cancelled();
            }

            DbUpgradeProgress?.Invoke(this, e);
        }

        /// <summary>
        /// Example: 6 of 12 steps gives 50, and the cast truncates any fraction. With no tables or
        /// indexes at all it reports 100.
        /// </summary>
        private int GetProgress()
        {
            if (_totalSteps == 0)
                return 100;

            return (int)(100d * _currStep / _totalSteps);
        }
    }
}
