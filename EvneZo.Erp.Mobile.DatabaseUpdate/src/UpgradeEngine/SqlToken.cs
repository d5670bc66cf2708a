using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UpgradeEngine
{
    internal enum SqlTokenKind
    {
        Word,
        Name,
        Text,
        Symbol
    }

    /// <summary>
    /// One token of a schema script. A Name is a quoted identifier stored without its quotes; a Text
    /// keeps its single quotes.
    /// </summary>
    internal class SqlToken
    {
        private static readonly string[] TwoCharSymbols = { "<=", ">=", "<>", "!=", "==", "||", "<<", ">>" };

        public SqlToken(SqlTokenKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public SqlTokenKind Kind { get; private set; }
        public string Text { get; private set; }

        public bool Is(string keyword)
        {
            return (Kind == SqlTokenKind.Word || Kind == SqlTokenKind.Symbol) && string.Equals(Text, keyword, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Kind == SqlTokenKind.Name ? "[" + Text + "]" : Text;
        }

        /// <summary>
        /// Splits a script into tokens; comments and white space are dropped.
        /// </summary>
        public static List<SqlToken> Tokenize(string sql)
        {
            var tokens = new List<SqlToken>();
            var i = 0;
            while (i < sql.Length)
            {
                var c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    var end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                }
                else if (c == '\'')
                {
                    var text = ReadQuoted(sql, ref i, '\'');
                    tokens.Add(new SqlToken(SqlTokenKind.Text, "'" + text.Replace("'", "''") + "'"));
                }
                else if (c == '"' || c == '`')
                {
                    tokens.Add(new SqlToken(SqlTokenKind.Name, ReadQuoted(sql, ref i, c)));
                }
                else if (c == '[')
                {
                    var end = sql.IndexOf(']', i + 1);
                    if (end < 0) end = sql.Length;
                    tokens.Add(new SqlToken(SqlTokenKind.Name, sql.Substring(i + 1, end - i - 1)));
                    i = end + 1;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '$')
                {
                    var start = i;
                    // A number keeps its decimal point and exponent in the same token.
                    var isNumber = char.IsDigit(c);
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || (isNumber && sql[i] == '.')))
                        i++;
                    tokens.Add(new SqlToken(SqlTokenKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    var two = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                    var symbol = two != null && TwoCharSymbols.Contains(two) ? two : c.ToString();
                    tokens.Add(new SqlToken(SqlTokenKind.Symbol, symbol));
                    i += symbol.Length;
                }
            }
            return tokens;
        }

        /// <summary>
        /// Reads a quoted run starting at the opening quote; a doubled quote stands for one.
        /// </summary>
        private static string ReadQuoted(string sql, ref int i, char quote)
        {
            var sb = new StringBuilder();
            i++;
            while (i < sql.Length)
            {
                if (sql[i] == quote)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == quote)
                    {
                        sb.Append(quote);
                        i += 2;
                        continue;
                    }
                    i++;
                    break;
                }
                sb.Append(sql[i++]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes tokens back as SQL with one fixed layout, so scripts that differ only in layout
        /// give the same text.
        /// </summary>
        public static string Render(IEnumerable<SqlToken> tokens)
        {
            var sb = new StringBuilder();
            SqlToken prev = null;
            foreach (var t in tokens)
            {
                if (prev != null && !prev.Is("(") && !prev.Is(".") && !t.Is(")") && !t.Is(",") && !t.Is(".")
                    && !(t.Is("(") && (prev.Kind == SqlTokenKind.Word || prev.Kind == SqlTokenKind.Name)))
                    sb.Append(' ');
                sb.Append(t);
                prev = t;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the tokens from the "(" at index i to its matching ")", both included, and moves
        /// i past them.
        /// </summary>
        public static List<SqlToken> ReadGroup(List<SqlToken> tokens, ref int i)
        {
            var start = i;
            var depth = 0;
            do
            {
                if (tokens[i].Is("(")) depth++;
                else if (tokens[i].Is(")")) depth--;
                i++;
            }
            while (depth > 0 && i < tokens.Count);
            return tokens.GetRange(start, i - start);
        }

        /// <summary>
        /// Splits tokens[start..end) at the commas that are outside parentheses.
        /// </summary>
        public static List<List<SqlToken>> SplitList(List<SqlToken> tokens, int start, int end)
        {
            var items = new List<List<SqlToken>>();
            var current = new List<SqlToken>();
            var depth = 0;
            for (var i = start; i < end; i++)
            {
                var t = tokens[i];
                if (t.Is("(")) depth++;
                else if (t.Is(")")) depth--;

                if (depth == 0 && t.Is(","))
                {
                    items.Add(current);
                    current = new List<SqlToken>();
                }
                else
                {
                    current.Add(t);
                }
            }
            if (current.Count > 0) items.Add(current);
            return items;
        }

        /// <summary>
        /// Reads an object name at index i, dropping a "schema." prefix.
        /// </summary>
        public static string ReadName(List<SqlToken> tokens, ref int i)
        {
            var name = tokens[i++].Text;
            if (i + 1 < tokens.Count && tokens[i].Is("."))
            {
                name = tokens[i + 1].Text;
                i += 2;
            }
            return name;
        }
    }
}
