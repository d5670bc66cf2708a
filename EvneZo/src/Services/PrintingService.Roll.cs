/*
 * Drives the roll printer for PrintingService. Test pages, preparation-area slips, order tickets
 * and receipts are built as lists of text lines and handed to WriteRoll, which turns them into
 * ESC/POS or plain bytes in code page 858. Every ESC/POS or text job goes through RunOn, which
 * builds a NetworkThermalPrinter or SerialThermalPrinter from the RollPrinter settings, lets the
 * caller fill its buffer, then flushes and disconnects, so each job opens and closes its own
 * connection. The argument-less drawer kick and the preparation-area and order-number prints run
 * their work inside Try.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using EvneZo.Services.Printer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EvneZo.Services
{
    /// <summary>
    /// The roll printer's side: text lines in ESC/POS through the ThermalPrinter its settings
    /// describe (network or serial port), the printer tests and the cash drawer kick.
    /// </summary>
    public sealed partial class PrintingService
    {
        /// <summary>ESC @: initialise the printer.</summary>
        private static readonly byte[] DefaultInitialSequence = { 27, 64 };
        /// <summary>GS V 0: full cut.</summary>
        private static readonly byte[] DefaultCutSequence = { 29, 86, 0 };
        /// <summary>ESC p 0 25 250: pulse on drawer pin 2, 50 ms on, 500 ms off.</summary>
        private static readonly byte[] DefaultDrawerSequence = { 27, 112, 0, 25, 250 };
        /// <summary>ESC t 19: code page PC858 (Multilingual with the euro sign), which has the Portuguese letters.</summary>
        private static readonly byte[] CodePage858 = { 27, 116, 19 };

        /// <summary>
        /// Text is encoded with this code page so its bytes match the table that CodePage858
        /// selects on the printer; 'ç' or '€' become one byte each rather than a multi-byte UTF-8
        /// sequence.
        /// </summary>
        private static readonly Encoding RollEncoding = CodePagesEncodingProvider.Instance.GetEncoding(858);

        #region Tests and drawer

        /// <summary>
        /// A sample of the roll printer's output: in ESC/POS or text mode the text test, otherwise
        /// a test page through the roll printer's report path.
        /// </summary>
        public Task PrintTest(PrintConfiguration printConfig, RollPrinter localRollPaper, LocalDevice localDevice)
        {
            // Both ESC/POS and text mode print the text test at once and return a completed task.
            // Any other mode renders the test data as a report and sends it to the roll printer by
            // name on a worker thread.
            if (localRollPaper.PrintRawInput || localRollPaper.PrintText)
            {
                PrintTextTest(printConfig, localRollPaper, localDevice);
                return Task.CompletedTask;
            }

            return Task.Run(() => SendToPrinter(localDevice.PrinterNameRoll, Pdf(Create(null, TestPage(printConfig, localDevice, localRollPaper.GetDescription())))));
        }

        /// <summary>
        /// A test page on the device's A4 printer.
        /// </summary>
        public Task PrintTest(PrintConfiguration printConfig, LocalDevice localDevice)
        {
            return Task.Run(() => SendToPrinter(localDevice.PrinterNameA4, Pdf(Create(null, TestPage(printConfig, localDevice, localDevice.PrinterNameA4)))));
        }

        public void PrintTextTest(PrintConfiguration printConfig, RollPrinter localRollPaper, LocalDevice localDevice)
        {
            // The test page's anonymous object becomes "Name: value" lines through TextLines; a
            // null footer is left out.
            var lines = TextLines(TestPage(printConfig, localDevice, localRollPaper.GetDescription())).ToList();
            lines.Add(new string('-', localRollPaper.NumColumns));
            // A column ruler of NumColumns digits counting 1 to 9, then 0, and repeating. For
            // example, 12 columns give "123456789012", which shows how many columns fit on one
            // printed line.
            lines.Add(string.Concat(Enumerable.Range(0, localRollPaper.NumColumns).Select(i => (char)('0' + (i + 1) % 10))));
            lines.Add("áàâãçéêíóôõúÁÀÂÃÇÉÊÍÓÔÕÚ €");
            WriteRoll(localRollPaper, lines);
        }

        /// <summary>
        /// The raw commands alone: initialise, one line, feed and cut.
        /// </summary>
        public void PrintCommandTest(PrintConfiguration printConfig, RollPrinter localRollPaper, LocalDevice localDevice)
        {
            // This bypasses WriteRoll, so no code-page or size command and no empty lines are
            // sent. Only the configured sequences go around the device name, each with its default
            // passed as the fallback; the final sequence's fallback is empty.
            RunOn(localRollPaper, printer =>
            {
                printer.WriteEscPos(new[]
                {
                    SerialDevice.ConvertSequence(localRollPaper.InitialSequence, DefaultInitialSequence),
                    RollEncoding.GetBytes(localDevice.Name + "\n"),
                    SerialDevice.ConvertSequence(localRollPaper.FinalSequence, Array.Empty<byte>()),
                    SerialDevice.ConvertSequence(localRollPaper.CutSequence, DefaultCutSequence),
                });
            });
        }

        public void OpenCashDrawer(RollPrinter rollPrinter, LocalDevice localDevice)
        {
            // A device without a CashDrawerId gets no drawer lookup, and drawer stays null.
            CashDrawer drawer = localDevice.CashDrawerId is int id ? db.GetLocalCashDrawer(id) : null;
            // The drawer's own OpenSequence is converted with a null fallback. When that yields
            // null, the roll printer's OpenCashDrawer setting is used instead, with
            // DefaultDrawerSequence as its fallback.
            byte[] kick = SerialDevice.ConvertSequence(drawer?.OpenSequence, null) ?? SerialDevice.ConvertSequence(rollPrinter.OpenCashDrawer, DefaultDrawerSequence);
            RunOn(rollPrinter, printer => printer.WriteRaw(kick));
        }

        /// <summary>
        /// The drawer on this device's roll printer, when the device uses one.
        /// </summary>
        public void OpenCashDrawer()
        {
            Try(() =>
            {
                LocalDevice device = Device;
                RollPrinter rollPrinter = RollPrinter;
                // Without a roll printer nothing happens; otherwise either the device's
                // UseCashDrawer or the printer's DoOpenCashDrawer flag is enough.
                if (rollPrinter != null && (device.UseCashDrawer || rollPrinter.DoOpenCashDrawer))
                {
                    OpenCashDrawer(rollPrinter, device);
                }
            });
        }

        private object TestPage(PrintConfiguration printConfig, LocalDevice localDevice, string printer)
        {
            // These property names become the labels TextLines prints, e.g. "Device: " followed by
            // the device name.
            return new
            {
                Title = "Teste de impressão",
                Organization = Organization.Name,
                Device = localDevice.Name,
                Printer = printer,
                Date = DateTime.Now.ToString("g", CultureInfo.CurrentCulture),
                printConfig?.FooterMessage1,
            };
        }

        #endregion

        #region Preparation areas and order numbers

        /// <summary>
        /// The table's new lines, one slip per preparation area of their products.
        /// </summary>
        public void PrintBillingDocumentPreparationAreas(DocumentHeader document, Table table, OrderNumbering orderNumbering)
        {
            Try(() =>
            {
                var lines = db.GetPendingDocumentLinesForPreparationAreas(document.Id, document.DeviceId);
                var areas = db.GetPreparationAreas(true, true).ToList();
                // Lines are grouped by their product, looked up from ProductId and ProductDeviceId
                // (0 when null). Lines with no product id, products not found and products without
                // a PreparationAreaId are dropped. The product groups are then grouped again by
                // the loaded area matching both Id and DeviceId, so several products of one area
                // share a slip; an area not in the list gives a null key and no slip.
                foreach (var group in lines.GroupBy(l => l.ProductId is int id ? db.GetProductActiveById(id, l.ProductDeviceId ?? 0) : null)
                    .Where(g => g.Key?.PreparationAreaId != null)
                    .GroupBy(g => areas.FirstOrDefault(a => a.Id == g.Key.PreparationAreaId && a.DeviceId == g.Key.PreparationAreaDeviceId)))
                {
                    if (group.Key != null)
                    {
                        PrintSlip(group.Key, document, table?.Name, orderNumbering, group.SelectMany(g => g));
                    }
                }
            });
        }

        public void PrintBillingDocumentPreparationAreas(DocumentHeader document, OrderNumbering orderNumbering, PreparationArea preparationArea)
        {
            // Every line of the document goes to the given area, without a table name. Null
            // DocumentLines give a slip with only the header.
            Try(() => PrintSlip(preparationArea, document, null, orderNumbering, document.DocumentLines ?? new List<DocumentLine>()));
        }

        /// <summary>
        /// The customer's order-number ticket, on this device's roll printer.
        /// </summary>
        public void PrintBillingDocumentOrderNumbering(DocumentHeader document, OrderNumbering orderNumbering)
        {
            // A missing roll printer throws inside Try instead of printing. The ticket uses double
            // width and height, so its lines wrap at half the columns.
            Try(() => WriteRoll(RollPrinter ?? throw new InvalidOperationException("This device has no roll printer."), new[]
            {
                Organization.Name,
                "",
                $"Pedido Nº {orderNumbering.Number}",
                "",
                DocumentNo(document),
                document.DocumentDate.ToString("g", CultureInfo.CurrentCulture),
            }, DoubleSize(true, true)));
        }

        private void PrintSlip(PreparationArea area, DocumentHeader document, string tableName, OrderNumbering orderNumbering, IEnumerable<DocumentLine> lines)
        {
            RollPrinter rollPrinter = area.RollPrinter ?? db.LocalRollPrinterGet(area.RollPrinterId);
            var text = new List<string> { area.Name };
            if (tableName != null)
            {
                text.Add($"Mesa: {tableName}");
            }
            if (orderNumbering != null)
            {
                text.Add($"Pedido Nº {orderNumbering.Number}");
            }
            // This is the current time, not the document date, with the issuer's name added when
            // there is one.
            text.Add(DateTime.Now.ToString("g", CultureInfo.CurrentCulture) + (document.IssuerName != null ? " " + document.IssuerName : ""));
            text.Add(new string('-', rollPrinter.NumColumns));
            foreach (DocumentLine line in lines)
            {
                // Quantities show up to two decimals without trailing zeros. For example, 2.50
                // gives "2.5 x …" (with the culture's decimal sign) and 3 gives "3 x …".
                text.Add($"{line.Quantity.ToString("0.##", CultureInfo.CurrentCulture)} x {line.ProductName}");
                // The description gets its own indented line only when it differs from the product
                // name.
                if (!string.IsNullOrWhiteSpace(line.Description) && line.Description != line.ProductName)
                {
                    text.Add("   " + line.Description);
                }
            }

            // The area's size flags set the GS ! byte; double width also halves the wrap width in
            // WriteRoll.
            WriteRoll(rollPrinter, text, DoubleSize(area.PrintDoubleWidth, area.PrintDoubleHeight));
        }

        /// <summary>GS ! n: character size (bit 4 double width, bit 0 double height).</summary>
        private static byte[] DoubleSize(bool width, bool height) => new byte[] { 29, 33, (byte)((width ? 0x10 : 0) | (height ? 0x01 : 0)) };

        #endregion

        #region Text output

        /// <summary>
        /// A billing document as a receipt in the roll's columns (RollPrinter.MaxDesc and the
        /// others): issuer, document, customer, lines, totals, tax summary, ATCUD and hash.
        /// </summary>
        private IEnumerable<string> ReceiptLines(ReportBillingDocumentHeader d, string copy)
        {
            RollPrinter p = RollPrinter;
            int width = p.NumColumns;
            string rule = new string('-', width);
            // Row puts the right part flush with the line end. With width 32, Row("TOTAL",
            // "10,00") pads "TOTAL" to 27 characters and adds the 5 of the amount. A left part
            // longer than the room makes the line overflow, and Wrap then splits it.
            string Row(string left, string right) => left.PadRight(Math.Max(0, width - right.Length)) + right;

            // BusinessName falls back to the organisation name; any null entries are removed by
            // the final filter.
            var lines = new List<string> { d.BusinessName ?? d.OrganizationName, d.OrganizationName, $"NIF: {d.OrganizationTaxRegistrationNumber}", d.OrganizationAddress, "" };
            lines.Add($"{d.DocumentTypeName} {d.DocumentNo}");
            lines.Add(d.DocumentDate.ToString("g", CultureInfo.CurrentCulture));
            lines.Add(copy);
            lines.Add($"Cliente: {d.CustomerName}");
            lines.Add($"NIF: {d.CustomerTaxID}");
            lines.Add(rule);
            lines.Add(Fit("Descrição", p.MaxDescTitle) + " " + Fit("Qt", p.MaxQt, true) + " " + Fit("IVA", Math.Max(p.MaxTax, 3), true) + " " + Fit("Preço", p.MaxUnit, true) + " " + Fit("Total", p.MaxUnit, true));
            foreach (ReportBillingDocumentLines l in d.Lines ?? Enumerable.Empty<ReportBillingDocumentLines>())
            {
                // Each cell is cut to its column width, so long product names are truncated, not
                // wrapped. The discount cell appears only when MaxDiscount is above zero.
                lines.Add(Fit(l.ProductName, p.MaxDesc) + " " + Fit(l.QuantityValue.ToString("0.##", CultureInfo.CurrentCulture), p.MaxQt, true) + " "
                    + Fit(l.VATPercentageValue.ToString("0", CultureInfo.CurrentCulture), p.MaxTax, true) + " " + Fit(l.UnitPrice, p.MaxUnit, true) + " "
                    + (p.MaxDiscount > 0 ? Fit(l.Discount, p.MaxDiscount, true) + " " : "") + Fit(l.Total, p.MaxUnit, true));
            }
            lines.Add(rule);
            lines.Add(Row("Total s/ IVA", d.AffectedValue ?? ""));
            lines.Add(Row("IVA", d.VATValue ?? ""));
            lines.Add(Row("Desconto", d.Discount ?? ""));
            lines.Add(Row("TOTAL", d.Total ?? ""));
            if (d.Change != null)
            {
                lines.Add(Row("Troco", d.Change));
            }
            foreach (ReportBillingDocumentTaxes t in d.Taxes ?? Enumerable.Empty<ReportBillingDocumentTaxes>())
            {
                lines.Add(Row($"IVA {t.VATPercentage}% {t.NetTotal}", t.TaxAmount));
            }
            lines.Add(rule);
            lines.AddRange(new[] { d.ATCUD != null ? $"ATCUD: {d.ATCUD}" : null, d.HashString, d.PrintingMessage, d.PrintingMessage2, d.PrintingMessage3, d.SoftwareName, d.SoftwareCertification });
            // Dropping nulls, such as an absent ATCUD or unset printing messages, keeps them from
            // leaving blank lines.
            return lines.Where(l => l != null);
        }

        private static string Fit(string text, int width, bool right = false)
        {
            text ??= "";
            // Longer text is cut to width and shorter text is padded, on the left when
            // right-aligned. For example, Fit("12.5", 6, true) gives "  12.5" and Fit("Descrição",
            // 4) gives "Desc".
            text = text.Length > width ? text.Substring(0, Math.Max(0, width)) : text;
            return right ? text.PadLeft(width) : text.PadRight(width);
        }

        /// <summary>
        /// Any report data as text: "Name: value" for its plain values, then each list with one
        /// line per item.
        /// </summary>
        private static IEnumerable<string> TextLines(object data)
        {
            // A collection prints item by item, each followed by a blank line. Strings are
            // excluded here because they are also IEnumerable.
            if (data is IEnumerable items && data is not string)
            {
                return items.Cast<object>().SelectMany(item => TextLines(item).Append(""));
            }

            var lines = new List<string>();
            var lists = new List<(string Name, IEnumerable Items)>();
            // Indexer properties are skipped, since GetValue would need index arguments for them.
            foreach (PropertyInfo property in data.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                object value = property.GetValue(data);
                // Byte arrays are skipped; otherwise they would be listed as collections.
                if (value == null || value is byte[])
                {
                    continue;
                }
                if (IsPlain(value))
                {
                    lines.Add($"{property.Name}: {Plain(value)}");
                }
                else if (value is IEnumerable list)
                {
                    // Collections are held back so they print after all of this object's plain
                    // values.
                    lists.Add((property.Name, list));
                }
                else
                {
                    // Any other object is expanded recursively and indented by two spaces.
                    lines.AddRange(TextLines(value).Select(l => "  " + l));
                }
            }

            foreach (var (name, list) in lists)
            {
                lines.Add("");
                lines.Add(name);
                // Each list item becomes one line: a plain item as it is, otherwise its non-null
                // plain property values joined by two spaces. Objects nested in items are not
                // shown.
                lines.AddRange(list.Cast<object>().Select(item => IsPlain(item) ? Plain(item)
                    : string.Join("  ", item.GetType().GetProperties().Select(p => p.GetValue(item)).Where(v => v != null && IsPlain(v)).Select(Plain))));
            }

            return lines;
        }

        private static bool IsPlain(object value) => value is string || value is decimal || value is DateTime || value.GetType().IsPrimitive || value.GetType().IsEnum;

        private static string Plain(object value) => value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();

        /// <summary>
        /// Prints text lines on the roll: in ESC/POS mode with the printer's initial, final and
        /// cut sequences (empty lines and a wait before the cut as set), in text mode the bare
        /// lines. Long lines wrap at the roll's columns (half of them in double width). A QR code
        /// text prints as a QR code after the lines (ESC/POS only).
        /// </summary>
        private void WriteRoll(RollPrinter rollPrinter, IEnumerable<string> lines, byte[] style = null, string qrCode = null)
        {
            // PrintRawInput selects ESC/POS; in text mode no control sequences are sent at all.
            bool escPos = rollPrinter.PrintRawInput;
            // Bit 4 of the GS ! byte means double width, so a 48-column roll wraps at 24. Math.Max
            // keeps the width at 1 or more, because Wrap at width 0 would never shorten a line and
            // would loop forever.
            int width = Math.Max(1, style != null && (style[2] & 0x10) != 0 ? rollPrinter.NumColumns / 2 : rollPrinter.NumColumns);
            RunOn(rollPrinter, printer =>
            {
                if (escPos)
                {
                    printer.WriteRaw(SerialDevice.ConvertSequence(rollPrinter.InitialSequence, DefaultInitialSequence));
                    // The code page and style are sent after the initial sequence, because ESC @
                    // resets the printer's settings, including these.
                    printer.WriteRaw(CodePage858);
                    if (style != null)
                    {
                        printer.WriteRaw(style);
                    }
                }

                // Null lines print as blank lines; every wrapped piece is encoded in RollEncoding
                // and ends with a line feed.
                foreach (string line in lines.SelectMany(l => Wrap(l ?? "", width)))
                {
                    printer.WriteRaw(RollEncoding.GetBytes(line + "\n"));
                }

                if (escPos && !string.IsNullOrEmpty(qrCode))
                {
                    printer.WriteRaw(QrCode(RollEncoding.GetBytes(qrCode)));
                }

                // The empty lines go out in both modes, each made of CaracterEmptyLines (nothing
                // when null) and a line feed.
                for (int i = 0; i < rollPrinter.NumberEmptyLinesBeforeCut; i++)
                {
                    printer.WriteRaw(RollEncoding.GetBytes((rollPrinter.CaracterEmptyLines ?? "") + "\n"));
                }

                if (escPos)
                {
                    printer.WriteRaw(SerialDevice.ConvertSequence(rollPrinter.FinalSequence, Array.Empty<byte>()));
                    if (rollPrinter.DoCutPaper)
                    {
                        // The buffered ticket is sent before the wait, so the printer already has
                        // it while the wait runs. The cut written afterwards stays buffered until
                        // RunOn's closing Flush.
                        printer.Flush();
                        Thread.Sleep(rollPrinter.WaitMillisecondsBeforeCut);
                        printer.WriteRaw(SerialDevice.ConvertSequence(rollPrinter.CutSequence, DefaultCutSequence));
                    }
                }
            });
        }

        /// <summary>
        /// GS ( k: a centred QR code of the data (model 2, module size 4, error correction M).
        /// </summary>
        private static byte[] QrCode(byte[] data)
        {
            // The length bytes count the three bytes that follow them plus the data, and are sent
            // low byte first. For example, 20 data bytes give 23, sent as 23 and 0.
            int length = data.Length + 3;
            return new byte[] { 27, 97, 1, 29, 40, 107, 4, 0, 49, 65, 50, 0, 29, 40, 107, 3, 0, 49, 67, 4, 29, 40, 107, 3, 0, 49, 69, 49,
                    29, 40, 107, (byte)(length % 256), (byte)(length / 256), 49, 80, 48 }
                .Concat(data).Concat(new byte[] { 29, 40, 107, 3, 0, 49, 81, 48, 10, 27, 97, 0 }).ToArray();
        }

        private static IEnumerable<string> Wrap(string line, int width)
        {
            // At least one piece is always yielded, so an empty line still prints. For example,
            // "abcdefg" at width 3 gives "abc", "def" and "g".
            do
            {
                yield return line.Length > width ? line.Substring(0, width) : line;
                line = line.Length > width ? line.Substring(width) : "";
            }
            while (line.Length > 0);
        }

        /// <summary>
        /// Opens the roll printer its settings describe, lets write fill it, sends and closes.
        /// </summary>
        private static void RunOn(RollPrinter rollPrinter, Action<ThermalPrinter> write)
        {
            // A network connection wins when both PrintPosLan and PrintPosSerial are set. The
            // printer is not opened here but on its first Flush.
            ThermalPrinter printer = rollPrinter.PrintPosLan ? new NetworkThermalPrinter(rollPrinter.PosPrinterLanAddress, rollPrinter.PosPrinterLanPort)
                : rollPrinter.PrintPosSerial ? new SerialThermalPrinter(rollPrinter)
                : throw new NotSupportedException($"The roll printer {rollPrinter.Name} is set to neither a network nor a serial connection.");
            try
            {
                write(printer);
                printer.Flush();
            }
            finally
            {
                // Disconnect runs even when writing or flushing throws, so the socket or serial
                // port opened by this job is released.
                printer.Disconnect();
            }
        }

        #endregion
    }
}
