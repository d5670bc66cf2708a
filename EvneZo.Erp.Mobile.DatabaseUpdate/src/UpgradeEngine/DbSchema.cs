using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace UpgradeEngine
{
    /// <summary>
    /// The tables, indexes and virtual tables of a database, read from a script of CREATE TABLE /
    /// CREATE [UNIQUE] INDEX / CREATE VIRTUAL TABLE statements or from an SQLite file. Two schemas are equal when their structure is,
    /// whatever the layout of the SQL they came from.
    /// </summary>
    public class DbSchema
    {
        public Dictionary<string, DbTable> Tables { get; } = new Dictionary<string, DbTable>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, DbIndex> Indexes { get; } = new Dictionary<string, DbIndex>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Virtual tables (such as the FTS5 search tables) by name, each with its CREATE VIRTUAL
        /// TABLE statement; they are compared and created by that statement only.
        /// </summary>
        public Dictionary<string, string> VirtualTables { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Null or empty SQL gives an empty schema. A statement other than CREATE TABLE, CREATE
        /// [UNIQUE] INDEX or CREATE VIRTUAL TABLE name USING module throws UnrecognizedSchema.
        /// </summary>
        public static DbSchema ParseSql(string sql)
        {
            var schema = new DbSchema();
            if (string.IsNullOrWhiteSpace(sql)) return schema;

            var tokens = SqlToken.Tokenize(sql);
            var statement = new List<SqlToken>();
            foreach (var token in tokens.Append(new SqlToken(SqlTokenKind.Symbol, ";")))
            {
                if (!token.Is(";"))
                {
                    statement.Add(token);
                    continue;
                }
                if (statement.Count > 0)
                {
                    schema.Add(statement);
                    statement = new List<SqlToken>();
                }
            }
            return schema;
        }

        private void Add(List<SqlToken> statement)
        {
            if (statement.Count > 3 && statement[0].Is("CREATE"))
            {
                var kind = statement[1].Is("TEMP") || statement[1].Is("TEMPORARY") || statement[1].Is("UNIQUE") ? statement[2] : statement[1];
                if (kind.Is("TABLE"))
                {
                    var table = DbTable.Parse(statement);
                    Tables[table.TableName] = table;
                    return;
                }
                if (kind.Is("INDEX"))
                {
                    var index = DbIndex.Parse(statement);
                    Indexes[index.IndexName] = index;
                    return;
                }
                if (kind.Is("VIRTUAL") && statement[2].Is("TABLE"))
                {
                    var i = 3;
                    var name = SqlToken.ReadName(statement, ref i);
                    if (i < statement.Count && statement[i].Is("USING"))
                    {
                        VirtualTables[name] = SqlToken.Render(statement);
                        return;
                    }
                }
            }
            throw DbUpgradeException.UnrecognizedSchema(SqlToken.Render(statement));
        }

        /// <summary>
        /// Reads the tables, indexes and virtual tables of an SQLite file from sqlite_master. A
        /// missing file gives an empty schema and is not created.
        /// </summary>
        public static DbSchema Load(string dbPath)
        {
            if (!File.Exists(dbPath)) return new DbSchema();

            var sql = new StringBuilder();
            var csb = new SqliteConnectionStringBuilder { DataSource = dbPath, Mode = SqliteOpenMode.ReadOnly };
            using (var conn = new SqliteConnection(csb.ConnectionString))
            {
                conn.Open();
                // SQLite's own tables and automatic indexes, and the shadow tables a full-text
                // virtual table keeps its data in (name_data, name_idx, ...), are not part of the
                // schema script.
                var command = new SqliteCommand(@"SELECT sql FROM sqlite_master m WHERE type IN ('table', 'index') AND sql IS NOT NULL AND name NOT LIKE 'sqlite%'
AND (sql LIKE 'CREATE TABLE%' OR sql LIKE 'CREATE INDEX%' OR sql LIKE 'CREATE UNIQUE INDEX%' OR sql LIKE 'CREATE VIRTUAL TABLE%')
AND NOT EXISTS (SELECT 1 FROM sqlite_master v WHERE v.sql LIKE 'CREATE VIRTUAL TABLE%'
    AND m.name IN (v.name || '_data', v.name || '_idx', v.name || '_content', v.name || '_docsize', v.name || '_config'));", conn);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        sql.Append(reader.GetString(0)).Append(';').Append(Environment.NewLine);
                }
            }
            return ParseSql(sql.ToString());
        }

        public override bool Equals(object obj)
        {
            return obj is DbSchema other
                && Tables.Count == other.Tables.Count
                && Indexes.Count == other.Indexes.Count
                && VirtualTables.Count == other.VirtualTables.Count
                && VirtualTables.All(v => other.VirtualTables.TryGetValue(v.Key, out var sql) && v.Value == sql)
                && Tables.All(t => other.Tables.TryGetValue(t.Key, out var table) && t.Value.Equals(table))
                && Indexes.All(i => other.Indexes.TryGetValue(i.Key, out var index) && i.Value.Equals(index));
        }

        public override int GetHashCode()
        {
            return Tables.Count;
        }

        /// <summary>
        /// The schema as a script that ParseSql reads back: the tables, the indexes, then the
        /// virtual tables.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var table in Tables.Values)
                sb.Append(table).Append(Environment.NewLine);
            foreach (var index in Indexes.Values)
                sb.Append(index).Append(';').Append(Environment.NewLine);
            foreach (var virtualTable in VirtualTables.Values)
                sb.Append(virtualTable).Append(';').Append(Environment.NewLine);
            return sb.ToString();
        }
    }
}
