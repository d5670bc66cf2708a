/*
 * Models one column of a SQLite table definition, parsed from SQL tokens and written back as SQL
 * text. Parse reads the name, collects the type up to the first constraint keyword, and then maps
 * each known clause onto a property, keeping anything else verbatim in Extra. A primary key clause
 * is not stored on the column but reported through the dictionary the caller passes. ToString
 * writes the clauses back in a fixed order, and Equals compares the whole definition.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace UpgradeEngine
{
    /// <summary>
    /// One column of a CREATE TABLE statement. It is declared in UpgradeEngine so that it, not
    /// System.Data.Common.DbColumn, is the DbColumn seen by BasicDbUpgrader.
    /// </summary>
    public class DbColumn
    {
        /// <summary>
        /// The type ends at the first of these words, so in x INTEGER NOT NULL the type is only
        /// INTEGER.
        /// </summary>
        private static readonly string[] ConstraintKeywords = { "CONSTRAINT", "PRIMARY", "NOT", "NULL", "UNIQUE", "CHECK", "DEFAULT", "COLLATE", "REFERENCES", "GENERATED", "AS" };

        public string ColumnName { get; set; }
        public string ColumnType { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsAutoIncrement { get; set; }
        public bool IsNullable { get; set; } = true;
        public bool IsUnique { get; set; }
        /// <summary>
        /// The default as SQL text (for example 0, 'PT' or (1 + 1)); null means no default.
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// CURRENT_DATE, CURRENT_TIME or CURRENT_TIMESTAMP when the default is one of them.
        /// </summary>
        public string DefaultFunction { get; set; }
        public string Collate { get; set; }
        /// <summary>
        /// CHECK, REFERENCES and any other clause kept as SQL text.
        /// </summary>
        public string Extra { get; set; }

        /// <summary>
        /// Set by the table when this column is its only primary key, so PRIMARY KEY is written in
        /// the column definition.
        /// </summary>
        internal bool InlinePrimaryKey { get; set; }
        internal DbSortOrder PrimaryKeySortOrder { get; set; }

        /// <summary>
        /// Parses a column definition; a PRIMARY KEY clause is reported through primaryKeys.
        /// </summary>
        internal static DbColumn Parse(List<SqlToken> c, Dictionary<string, DbSortOrder> primaryKeys)
        {
            // The first token must be the name. A single-quoted name loses its quotes, and other
            // kinds keep their token text.
            var column = new DbColumn { ColumnName = c[0].Kind == SqlTokenKind.Text ? c[0].Text.Trim('\'') : c[0].Text };
            var type = new List<SqlToken>();
            var extra = new List<SqlToken>();
            var j = 1;
            while (j < c.Count && !IsConstraintKeyword(c[j]))
            {
                // A parenthesized part, such as the (10, 2) of DECIMAL(10, 2), is copied as one
                // group and ReadGroup moves j past it. Other type words are upper-cased.
                if (c[j].Is("(")) type.AddRange(SqlToken.ReadGroup(c, ref j));
                else type.Add(new SqlToken(SqlTokenKind.Word, c[j++].Text.ToUpperInvariant()));
            }
            column.ColumnType = SqlToken.Render(type);

            while (j < c.Count)
            {
                var t = c[j];
                if (t.Is("CONSTRAINT"))
                {
                    j += 2;
                }
                else if (t.Is("PRIMARY"))
                {
                    // Skips PRIMARY and the word after it without checking that it is KEY.
                    j += 2;
                    var order = DbSortOrder.None;
                    if (j < c.Count && c[j].Is("ASC")) { order = DbSortOrder.Ascending; j++; }
                    else if (j < c.Count && c[j].Is("DESC")) { order = DbSortOrder.Descending; j++; }
                    if (j < c.Count && c[j].Is("AUTOINCREMENT")) { column.IsAutoIncrement = true; j++; }
                    // IsPrimaryKey is left unset here. The column is recorded in primaryKeys with
                    // its order, and a second PRIMARY clause only overwrites that entry.
                    primaryKeys[column.ColumnName] = order;
                }
                else if (t.Is("NOT") && j + 1 < c.Count && c[j + 1].Is("NULL"))
                {
                    column.IsNullable = false;
                    j += 2;
                }
                else if (t.Is("NULL"))
                {
                    j++;
                }
                else if (t.Is("UNIQUE"))
                {
                    column.IsUnique = true;
                    j++;
                }
                else if (t.Is("DEFAULT"))
                {
                    j++;
                    ReadDefault(column, c, ref j);
                }
                else if (t.Is("COLLATE"))
                {
                    // COLLATE must be followed by a name; as the last token, it makes the list
                    // indexer throw.
                    column.Collate = c[j + 1].Text.ToUpperInvariant();
                    j += 2;
                }
                else if (t.Is("("))
                {
                    // For CHECK (x > 0), the word CHECK has already gone to Extra through the last
                    // branch, and its parenthesized part is added here.
                    extra.AddRange(SqlToken.ReadGroup(c, ref j));
                }
                else
                {
                    // REFERENCES, table names, NOT without NULL and any other unknown token are
                    // kept in their order.
                    extra.Add(t);
                    j++;
                }
            }

            // Null rather than empty text when nothing is left, so ToString adds nothing.
            column.Extra = extra.Count > 0 ? SqlToken.Render(extra) : null;
            return column;
        }

        private static void ReadDefault(DbColumn column, List<SqlToken> c, ref int j)
        {
            var t = c[j];
            if (t.Is("("))
            {
                var group = SqlToken.ReadGroup(c, ref j);
                // Three tokens means a single word between parentheses. So DEFAULT (CURRENT_DATE)
                // and DEFAULT CURRENT_DATE both set DefaultFunction, while any other group, such
                // as (1 + 1), is kept as rendered text.
                if (group.Count == 3 && IsDefaultFunction(group[1]))
                    column.DefaultFunction = group[1].Text.ToUpperInvariant();
                else
                    column.DefaultValue = SqlToken.Render(group);
            }
            else if ((t.Is("-") || t.Is("+")) && j + 1 < c.Count)
            {
                // The sign is joined to the next token without a space, so - followed by 5 gives
                // -5.
                column.DefaultValue = t.Text + c[j + 1].Text;
                j += 2;
            }
            else if (IsDefaultFunction(t))
            {
                column.DefaultFunction = t.Text.ToUpperInvariant();
                j++;
            }
            else
            {
                // A double-quoted default is a string literal in SQLite.
                column.DefaultValue = t.Kind == SqlTokenKind.Name ? "'" + t.Text.Replace("'", "''") + "'" : t.Text;
                j++;
            }
        }

        private static bool IsDefaultFunction(SqlToken t)
        {
            return t.Is("CURRENT_DATE") || t.Is("CURRENT_TIME") || t.Is("CURRENT_TIMESTAMP");
        }

        private static bool IsConstraintKeyword(SqlToken t)
        {
            return Array.Exists(ConstraintKeywords, k => t.Is(k));
        }

        public override bool Equals(object obj)
        {
            // InlinePrimaryKey and PrimaryKeySortOrder are not compared, so columns that differ
            // only in how their key is written count as equal.
            return obj is DbColumn other
                && ColumnName == other.ColumnName
                && ColumnType == other.ColumnType
                && IsPrimaryKey == other.IsPrimaryKey
                && IsAutoIncrement == other.IsAutoIncrement
                && IsNullable == other.IsNullable
                && IsUnique == other.IsUnique
                && DefaultValue == other.DefaultValue
                && DefaultFunction == other.DefaultFunction
                && Collate == other.Collate
                && Extra == other.Extra;
        }

        public override int GetHashCode()
        {
            // Only the name is hashed. Equal columns always share a name, and same-named columns
            // with different definitions are told apart by Equals.
            return ColumnName?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// The column definition, as written in CREATE TABLE and in ALTER TABLE ... ADD COLUMN.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append('[').Append(ColumnName).Append(']');
            if (!string.IsNullOrEmpty(ColumnType)) sb.Append(' ').Append(ColumnType);
            // AUTOINCREMENT and the key order are written only inside an inline PRIMARY KEY, so a
            // column of a composite key writes neither.
            if (InlinePrimaryKey)
            {
                sb.Append(" PRIMARY KEY");
                if (PrimaryKeySortOrder == DbSortOrder.Ascending) sb.Append(" ASC");
                if (PrimaryKeySortOrder == DbSortOrder.Descending) sb.Append(" DESC");
                if (IsAutoIncrement) sb.Append(" AUTOINCREMENT");
            }
            if (!IsNullable) sb.Append(" NOT NULL");
            if (IsUnique) sb.Append(" UNIQUE");
            // DefaultFunction wins when both defaults are set. Clauses always follow this order
            // whatever the source order was, so DEFAULT 0 NOT NULL comes back as NOT NULL DEFAULT
            // 0.
            if (!string.IsNullOrEmpty(DefaultFunction)) sb.Append(" DEFAULT ").Append(DefaultFunction);
            else if (DefaultValue != null) sb.Append(" DEFAULT ").Append(DefaultValue);
            if (Collate != null) sb.Append(" COLLATE ").Append(Collate);
            if (Extra != null) sb.Append(' ').Append(Extra);
            return sb.ToString();
        }
    }
}
