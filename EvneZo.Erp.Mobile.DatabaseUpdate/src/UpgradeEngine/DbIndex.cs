using System;
using System.Collections.Generic;
using System.Linq;

namespace UpgradeEngine
{
    /// <summary>
    /// A CREATE [UNIQUE] INDEX of the schema.
    /// </summary>
    public class DbIndex
    {
        public string IndexName { get; set; }
        public string TableName { get; set; }
        public bool IsUnique { get; set; }
        /// <summary>
        /// The indexed columns as SQL text, in order, with DESC where given.
        /// </summary>
        public List<string> Columns { get; } = new List<string>();
        /// <summary>
        /// The condition of a partial index, or null.
        /// </summary>
        public string Where { get; set; }

        /// <summary>
        /// Parses a CREATE [UNIQUE] INDEX statement (without its ';').
        /// </summary>
        internal static DbIndex Parse(List<SqlToken> t)
        {
            var index = new DbIndex();
            var i = 1;
            if (t[i].Is("UNIQUE")) { index.IsUnique = true; i++; }
            i++; // INDEX
            if (t[i].Is("IF")) i += 3;
            index.IndexName = SqlToken.ReadName(t, ref i);
            if (!t[i].Is("ON"))
                throw DbUpgradeException.UnrecognizedSchema(SqlToken.Render(t));
            i++;
            index.TableName = SqlToken.ReadName(t, ref i);

            var open = i;
            SqlToken.ReadGroup(t, ref i);
            foreach (var item in SqlToken.SplitList(t, open + 1, i - 1))
            {
                var desc = item.Count > 1 && item[item.Count - 1].Is("DESC");
                if (item.Count > 1 && (desc || item[item.Count - 1].Is("ASC"))) item.RemoveAt(item.Count - 1);
                // A plain column name is written quoted, however the script wrote it.
                var column = item.Count == 1 && item[0].Kind != SqlTokenKind.Symbol ? "[" + item[0].Text + "]" : SqlToken.Render(item);
                index.Columns.Add(desc ? column + " DESC" : column);
            }
            if (i < t.Count && t[i].Is("WHERE"))
                index.Where = SqlToken.Render(t.Skip(i + 1));
            return index;
        }

        public override bool Equals(object obj)
        {
            return obj is DbIndex other
                && string.Equals(IndexName, other.IndexName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(TableName, other.TableName, StringComparison.OrdinalIgnoreCase)
                && IsUnique == other.IsUnique
                && Columns.SequenceEqual(other.Columns)
                && Where == other.Where;
        }

        public override int GetHashCode()
        {
            return IndexName?.ToUpperInvariant().GetHashCode() ?? 0;
        }

        /// <summary>
        /// The CREATE INDEX statement without a trailing ';'.
        /// </summary>
        public override string ToString()
        {
            return (IsUnique ? "CREATE UNIQUE INDEX [" : "CREATE INDEX [") + IndexName + "] ON [" + TableName + "] (" + string.Join(", ", Columns) + ")"
                + (Where != null ? " WHERE " + Where : "");
        }
    }
}
