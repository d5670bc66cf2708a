// Stand-in for DevExpress XtraReports (commercial report renderer, not served by any registry here).
// The export behind XtraReport.ExportToPdf: no layout engine, just a plain PDF of text lines computed
// from what the report was given (name, parameter values, control texts, data source values).
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Drawing.Printing;

namespace DevExpress.XtraReports.UI
{
    internal static class PdfExport
    {
        private const float FontSize = 9f;
        private const float Leading = 11f;
        private const float Margin = 36f;
        private const int MaxDepth = 4;

        /// <summary>
        /// Unlike the real ExportToPdf, which renders the laid-out bands, this writes only plain
        /// text lines in 9-point Helvetica, and any paper kind but A5 gets A4 size. With 36-point
        /// margins and a 4.5-point character width, A4 gives (595−72)/4.5 = 116 characters a line
        /// and (842−72)/11 = 70 lines a page; A5 gives 77 and 47.
        /// </summary>
        public static void Write(XtraReport report, Stream stream)
        {
            (float width, float height) = report.PaperKind == DXPaperKind.A5 ? (420f, 595f) : (595f, 842f);
            int charsPerLine = (int)((width - 2 * Margin) / (FontSize * 0.5f));
            int linesPerPage = (int)((height - 2 * Margin) / Leading);

            List<string> lines = Wrap(Lines(report), charsPerLine).ToList();
            List<List<string>> pages = lines.Chunk(linesPerPage).Select(p => p.ToList()).DefaultIfEmpty(new List<string>()).ToList();
            WritePdf(stream, pages, width, height);
        }

        /// <summary>
        /// The text is the report's type name, then each parameter, then each registered control or
        /// descendant with non-empty Text, once each, then the data source's values. Positions,
        /// fonts, styles and the Visible flag play no part.
        /// </summary>
        private static IEnumerable<string> Lines(XtraReport report)
        {
            yield return report.GetType().Name;
            foreach (var parameter in report.Parameters)
            {
                yield return parameter.Name + ": " + Format(parameter.Value);
            }

            var seen = new HashSet<XRControl>(ReferenceEqualityComparer.Instance);
            foreach (XRControl control in report.registeredControls.SelectMany(c => c.SelfAndDescendants()))
            {
                if (seen.Add(control) && !string.IsNullOrEmpty(control.Text))
                {
                    yield return control.Name + ": " + control.Text;
                }
            }

            object data = report.DataSource is ObjectDataSource objectDataSource ? objectDataSource.DataSource : report.DataSource;
            if (data != null && data is not Type)
            {
                var lines = new List<string>();
                Values(data, "", 0, new HashSet<object>(ReferenceEqualityComparer.Instance), lines);
                foreach (string line in lines)
                {
                    yield return line;
                }
            }
        }

        /// <summary>Public properties and fields of the data objects; collections give one entry per item (the lines).</summary>
        private static void Values(object value, string label, int depth, HashSet<object> visited, List<string> lines)
        {
            if (value == null || value is byte[] || depth > MaxDepth)
            {
                return;
            }

            Type type = value.GetType();
            if (IsScalar(type))
            {
                lines.Add((label.Length == 0 ? "" : label + ": ") + Format(value));
                return;
            }

            if (!visited.Add(value))
            {
                return;
            }

            if (value is IEnumerable items)
            {
                int index = 0;
                foreach (object item in items)
                {
                    Values(item, label + "[" + index++ + "]", depth + 1, visited, lines);
                }
                return;
            }

            string prefix = label.Length == 0 ? "" : label + ".";
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    object propertyValue;
                    try
                    {
                        propertyValue = property.GetValue(value);
                    }
                    catch (TargetInvocationException)
                    {
                        continue;
                    }
                    Values(propertyValue, prefix + property.Name, depth + 1, visited, lines);
                }
            }

            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Values(field.GetValue(value), prefix + field.Name, depth + 1, visited, lines);
            }
        }

        private static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        private static string Format(object value)
        {
            return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : value?.ToString() ?? "";
        }

        private static IEnumerable<string> Wrap(IEnumerable<string> lines, int width)
        {
            foreach (string line in lines)
            {
                string text = new string(line.Select(c => char.IsControl(c) ? ' ' : c).ToArray());
                do
                {
                    // Lines are cut at a fixed character count with no regard for word breaks, and
                    // control characters have already been turned into spaces.
                    yield return text.Length > width ? text.Substring(0, width) : text;
                    text = text.Length > width ? text.Substring(width) : "";
                }
                while (text.Length > 0);
            }
        }

        private static void WritePdf(Stream stream, List<List<string>> pages, float width, float height)
        {
            // Objects: 1 catalog, 2 page tree, 3 font, then one page and one content stream per page.
            var objects = new List<byte[]>();
            string kids = string.Join(" ", pages.Select((_, i) => (4 + 2 * i) + " 0 R"));
            objects.Add(WinAnsiBytes("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Add(WinAnsiBytes("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>"));
            objects.Add(WinAnsiBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add(WinAnsiBytes(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    width, height, 5 + 2 * i)));

                var content = new StringBuilder();
                content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0} Tf {1} TL {2} {3} Td\n", FontSize, Leading, Margin, height - Margin - FontSize);
                foreach (string line in pages[i])
                {
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                content.Append("ET\n");
                byte[] contentBytes = WinAnsiBytes(content.ToString());
                objects.Add(WinAnsiBytes("<< /Length " + contentBytes.Length + " >>\nstream\n").Concat(contentBytes).Concat(WinAnsiBytes("endstream")).ToArray());
            }

            var pdf = new MemoryStream();
            pdf.Write(WinAnsiBytes("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n"));
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                pdf.Write(WinAnsiBytes((i + 1) + " 0 obj\n"));
                pdf.Write(objects[i]);
                pdf.Write(WinAnsiBytes("\nendobj\n"));
            }

            long xref = pdf.Position;
            var trailer = new StringBuilder();
            trailer.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in offsets)
            {
                trailer.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            trailer.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            pdf.Write(WinAnsiBytes(trailer.ToString()));

            pdf.Position = 0;
            pdf.CopyTo(stream);
        }

        // The font's WinAnsiEncoding is Windows-1252 (it has the euro sign, Latin-1 does not).
        private static readonly Encoding WinAnsi = CodePagesEncodingProvider.Instance.GetEncoding(1252, EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);

        private static byte[] WinAnsiBytes(string text) => WinAnsi.GetBytes(text);
    }
}
