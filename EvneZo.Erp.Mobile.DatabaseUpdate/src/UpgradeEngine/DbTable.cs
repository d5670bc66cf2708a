using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UpgradeEngine
{
    /// <summary>
    /// A table of the schema. Columns are compared by name, so a column added at the end by ALTER
    /// TABLE matches the same column placed elsewhere in the target script.
    /// </summary>
    public class DbTable
    {
        public string TableName { get; set; }
        public List<DbColumn> Columns { get; } = new List<DbColumn>();
        /// <summary>
        /// Primary key columns in key order.
        /// </summary>
        public Dictionary<string, DbSortOrder> PrimaryKeys { get; } = new Dictionary<string, DbSortOrder>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// UNIQUE, CHECK and FOREIGN KEY table constraints as SQL text.
        /// </summary>
        public List<string> Constraints { get; } = new List<string>();
        /// <summary>
        /// Text after the column list, such as WITHOUT ROWID.
        /// </summary>
        public string Options { get; set; }

        /// <summary>
        /// Parses a CREATE TABLE statement (without its ';').
        /// </summary>
        internal static DbTable Parse(List<SqlToken> t)
        {
            var i = 1;
            if (t[i].Is("TEMP") || t[i].Is("TEMPORARY")) i++;
            i++; // TABLE
            if (t[i].Is("IF")) i += 3;

            var table = new DbTable { TableName = SqlToken.ReadName(t, ref i) };
            if (i >= t.Count || !t[i].Is("("))
                throw DbUpgradeException.UnrecognizedSchema(SqlToken.Render(t));

            var open = i;
            SqlToken.ReadGroup(t, ref i);
            foreach (var item in SqlToken.SplitList(t, open + 1, i - 1))
            {
                var k = item[0].Is("CONSTRAINT") ? 2 : 0;
                if (item[k].Is("PRIMARY"))
                {
                    var g = k + 2;
                    var group = SqlToken.ReadGroup(item, ref g);
                    foreach (var key in SqlToken.SplitList(group, 1, group.Count - 1))
                    {
                        var order = key.Count > 1 && key[key.Count - 1].Is("DESC") ? DbSortOrder.Descending
                            : key.Count > 1 && key[key.Count - 1].Is("ASC") ? DbSortOrder.Ascending : DbSortOrder.None;
                        table.PrimaryKeys[key[0].Text] = order;
                    }
                }
                else if (item[k].Is("UNIQUE") || item[k].Is("CHECK") || item[k].Is("FOREIGN"))
                {
                    table.Constraints.Add(SqlToken.Render(item));
                }
                else
                {
                    table.Columns.Add(DbColumn.Parse(item, table.PrimaryKeys));
                }
            }
            table.Options = i < t.Count ? SqlToken.Render(t.Skip(i)) : null;

            foreach (var column in table.Columns)
            {
                column.IsPrimaryKey = table.PrimaryKeys.ContainsKey(column.ColumnName);
                column.InlinePrimaryKey = column.IsPrimaryKey && table.PrimaryKeys.Count == 1;
                if (column.IsPrimaryKey) column.PrimaryKeySortOrder = table.PrimaryKeys[column.ColumnName];
            }
            return table;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is DbTable other)) return false;
            if (!string.Equals(TableName, other.TableName, StringComparison.OrdinalIgnoreCase)) return false;
            if (Columns.Count != other.Columns.Count) return false;
            foreach (var column in Columns)
            {
                if (!column.Equals(other.Columns.FirstOrDefault(c => c.ColumnName == column.ColumnName))) return false;
            }
            return PrimaryKeys.Count == other.PrimaryKeys.Count
                && PrimaryKeys.Keys.Zip(other.PrimaryKeys.Keys, (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase)).All(x => x)
                && PrimaryKeys.Values.SequenceEqual(other.PrimaryKeys.Values)
                && Constraints.SequenceEqual(other.Constraints)
                && Options == other.Options;
        }

        public override int GetHashCode()
        {
            return TableName?.ToUpperInvariant().GetHashCode() ?? 0;
        }

        /// <summary>
        /// The complete CREATE TABLE statement, ending in ';' and a new line.
        /// </summary>
        public override string ToString()
        {
            return GetCreateTableStatement(TableName);
        }

        /// <summary>
        /// This table's CREATE TABLE statement under another name, ending in ';' and a new line.
        /// </summary>
        public string GetCreateTableStatement(string tableName)
        {
            var lines = Columns.Select(c => c.ToString()).ToList();
            if (PrimaryKeys.Count > 1)
            {
                lines.Add("PRIMARY KEY (" + string.Join(", ", PrimaryKeys.Select(k =>
                    "[" + k.Key + "]" + (k.Value == DbSortOrder.Descending ? " DESC" : k.Value == DbSortOrder.Ascending ? " ASC" : ""))) + ")");
            }
            lines.AddRange(Constraints);

            var sb = new StringBuilder();
            sb.Append("CREATE TABLE [").Append(tableName).Append("] (").Append(Environment.NewLine);
            sb.Append("    ").Append(string.Join("," + Environment.NewLine + "    ", lines)).Append(Environment.NewLine);
            sb.Append(')');
            if (!string.IsNullOrEmpty(Options)) sb.Append(' ').Append(Options);
            sb.Append(';').Append(Environment.NewLine);
            return sb.ToString();
        }
    }
}
