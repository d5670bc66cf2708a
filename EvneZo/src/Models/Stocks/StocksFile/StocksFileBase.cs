/*
 * Collects error text for stock-file exporters and provides their shared helpers: XSD validation
 * of a serialized object, CSV quoting and CSV line splitting. ValidateXml appends each problem to
 * ValidationsErrors and counts it in SchemaErrorsCount, while ErrorFound is a separate flag that
 * nothing here sets. SplitCsvLine reverses QuoteCsv, so a non-null cell written with QuoteCsv is
 * read back unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvneZo.Models.Stocks.StocksFile
{
    public class StocksFileBase
    {
        public StringBuilder ValidationsErrors { get; set; }
        /// <summary>
        /// Raised once per validation event and once per caught exception, and never reset here, so
        /// repeated calls keep adding to it.
        /// </summary>
        protected int SchemaErrorsCount;
        protected bool ErrorFound { get; set; }

        public StocksFileBase()
        {
            ValidationsErrors = new StringBuilder();
        }

        protected void AddError(string message)
        {
            // Null or empty messages are dropped, so no blank lines reach the error text.
            if (!string.IsNullOrEmpty(message))
            {
                ValidationsErrors.AppendLine(message);
            }
        }

        /// <summary>
        /// Serializes the object to a string, parses it into an XDocument and checks it against the
        /// schema given as XSD text. Every validation event, warnings included, is recorded. A bad
        /// schema, a serialization failure or a parse failure becomes one recorded error and is not
        /// rethrown.
        /// </summary>
        protected void ValidateXml<T>(T stockFile, string xsd)
        {
            try
            {
                XmlSchemaSet schema = new XmlSchemaSet();
                schema.Add(null, System.Xml.XmlReader.Create(new StringReader(xsd)));

                StringBuilder builder = new StringBuilder();
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                xmlSerializer.Serialize(writer, stockFile);

                System.Xml.Schema.Extensions.Validate(System.Xml.Linq.XDocument.Parse(builder.ToString()), schema, (o, e) =>
                {
                    AddError(e.Message);
                    SchemaErrorsCount++;
                });
            }
            catch (Exception ex)
            {
                SchemaErrorsCount++;
                AddError(ex.Message);
            }
        }

        protected static string QuoteCsv(string value)
        {
            // Example: He said "hi" becomes "He said ""hi""", and null becomes a pair of quotes
            // around nothing.
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Splits one CSV line on ';' outside quotes, removing the quotes and undoubling inner ones.</summary>
        internal static string[] SplitCsvLine(string line)
        {
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            // Example: a;"b;c";"d""e" splits into a, b;c and d"e, because the ';' inside quotes is
            // kept as text.
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    // A quote outside a quoted run only starts quoting and is not kept, so a"b"
                    // gives ab.
                    quoted = true;
                }
                else if (c == ';')
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            // The last cell is added after the loop, so an empty line gives one empty cell and a
            // trailing ';' gives an empty last cell.
            cells.Add(cell.ToString());
            return cells.ToArray();
        }
    }
}
