/*
 * Checks the report assembly in three ways. Every concrete XtraReport type is filled by reflection
 * with marker strings, exported to PDF, and must show its header marker, plus its line marker when
 * the entity has line collections. BoundDataSource must rewrite the customer tax ID by document
 * type, set the copy parameter and share its data source with the taxes subreport.
 * FormatUnusedFields must hide the two detail bands for one flag combination while keeping a
 * third. Fill and LineType are the reflection helpers behind the first test; Fill calls itself
 * once per line collection with withLines off, so the recursion stops after one level.
 */
using System.Collections;
using System.Text;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using EvneZo.Reports;
using EvneZo.Reports.Entities;
using Xunit;

namespace EvneZo.Reports.Tests
{
    public class ReportExportTests
    {
        /// <summary>
        /// Two distinct markers: HeaderValue goes into the entity's own strings and LineValue into
        /// its lines' strings, so finding either in the PDF shows which level of the data was
        /// printed.
        /// </summary>
        private const string HeaderValue = "Header-Value-7731";
        private const string LineValue = "Line-Value-7731";

        [Fact]
        public void EveryReportExportsTheDataItWasGiven()
        {
            // Every non-abstract XtraReport subclass in the assembly that holds
            // EvneZoBillingReport is tested, so a new report class is covered without touching the
            // test.
            var reportTypes = typeof(EvneZoBillingReport).Assembly.GetTypes()
                .Where(t => typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract)
                .ToList();
            // The floor keeps the loop from passing with nothing to check if the reflection finds
            // too few types; the message shows the count found.
            Assert.True(reportTypes.Count >= 75, reportTypes.Count + " report classes");

            // Failures are collected rather than asserted one by one, so a single run names every
            // broken report, each with the entity type it was given.
            var failures = new List<string>();
            foreach (Type reportType in reportTypes)
            {
                var report = (XtraReport)Activator.CreateInstance(reportType);

                // The layouts bind the report to an ObjectDataSource whose DataSource names the
                // entity type; a few leave it to the (absent) layout file, and those are billing
                // documents.
                Type entityType = (report.DataSource as ObjectDataSource)?.DataSource as Type ?? typeof(ReportBillingDocumentHeader);
                object entity = Fill(entityType, HeaderValue, withLines: true);
                // Only entities with at least one IEnumerable<T> property of a constructible class
                // must show LineValue in their output.
                bool hasLines = entityType.GetProperties().Any(p => LineType(p.PropertyType) != null);

                // Bound the way the printing service binds its documents.
                if (entity is ReportBillingDocumentHeader document)
                {
                    // Billing documents are bound with the "Original" copy label and all three
                    // flags set, purchase orders through the shorter overload, and anything else
                    // is set directly as the data source.
                    EvneZoBillingReport.BoundDataSource(report, document, "Original", true, true, true);
                }
                else if (entity is ReportBillingPurchaseOrderHeader order)
                {
                    EvneZoBillingReport.BoundDataSource(report, order, "Original");
                }
                else
                {
                    // The entity is wrapped in a one-element array of its exact type, so the
                    // report is bound to a list whose element type is the entity type.
                    var array = Array.CreateInstance(entityType, 1);
                    array.SetValue(entity, 0);
                    report.DataSource = array;
                }

                using var stream = new MemoryStream();
                report.ExportToPdf(stream);
                // Latin1 maps each byte to exactly one char, so binary PDF content survives the
                // conversion and the markers and PDF framing can be searched as text.
                string pdf = Encoding.Latin1.GetString(stream.ToArray());

                // A report passes when the output starts with "%PDF-", ends with "%%EOF" after
                // trailing whitespace is trimmed, contains the header marker, and contains the
                // line marker wherever the entity has lines.
                if (!pdf.StartsWith("%PDF-") || !pdf.TrimEnd().EndsWith("%%EOF") || !pdf.Contains(HeaderValue) || (hasLines && !pdf.Contains(LineValue)))
                {
                    failures.Add(reportType.FullName + " (" + entityType.Name + ")");
                }
            }

            Assert.Empty(failures);
        }

        [Theory]
        [InlineData(2, "Consumidor Final")]
        [InlineData(1, "---------")]
        public void BoundDataSourceShowsTheAnonymousCustomerByDocumentType(int typeId, string shown)
        {
            // The same tax ID is given with two document types: type 2 must turn it into
            // "Consumidor Final" and type 1 into "---------".
            var report = new EvneZo.Reports.Definitions.Billing.FT_report_A4();
            var document = new ReportBillingDocumentHeader { TypeId = typeId, CustomerTaxID = "999999990" };

            // BoundDataSource changes the document it is given, which is why the assertion reads
            // document.CustomerTaxID after the call.
            EvneZoBillingReport.BoundDataSource(report, document, "Duplicado", false, false, false);

            Assert.Equal(shown, document.CustomerTaxID);
            Assert.Equal("Duplicado", report.Parameters["DocumentCopy"].Value);
            var taxes = (XRSubreport)report.FindControl("documentTaxes", true);
            // Assert.Same compares references: the documentTaxes subreport must be bound to the
            // very object the main report uses.
            Assert.Same(report.DataSource, taxes.ReportSource.DataSource);
        }

        [Fact]
        public void FormatUnusedFieldsHidesOnlyTheBandsSwitchedOff()
        {
            var report = new EvneZo.Reports.Definitions.WorkingCashDeskReportA4();

            // With this flag combination, the two detail bands checked below must be hidden while
            // DetailTotalsByDocument stays visible.
            EvneZoBillingReport.FormatUnusedFields(report, false, true, true, false, true, true, true, true, true, true);

            Assert.False(report.Bands["DetailDocuments"].Visible);
            Assert.False(report.Bands["DetailMovements"].Visible);
            Assert.True(report.Bands["DetailTotalsByDocument"].Visible);
        }

        /// <summary>Sets every writable string to the value and gives each line collection one filled line.</summary>
        private static object Fill(Type type, string value, bool withLines)
        {
            // Needs a public parameterless constructor; for line types LineType has already
            // checked this.
            object instance = Activator.CreateInstance(type);
            // Only writable properties are set; properties that are neither strings nor line
            // collections keep their defaults.
            foreach (var property in type.GetProperties().Where(p => p.CanWrite))
            {
                Type lineType = LineType(property.PropertyType);
                if (property.PropertyType == typeof(string))
                {
                    property.SetValue(instance, value);
                }
                else if (withLines && lineType != null)
                {
                    // An array of the element type can be assigned to an IEnumerable<T> property,
                    // so one filled line is enough.
                    var lines = Array.CreateInstance(lineType, 1);
                    lines.SetValue(Fill(lineType, LineValue, withLines: false), 0);
                    property.SetValue(instance, lines);
                }
            }
            return instance;
        }

        private static Type LineType(Type type)
        {
            // Only properties declared exactly as IEnumerable<T> count; a List<T> or an array has
            // a different generic definition, or none, and gives null here.
            Type item = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type.GetGenericArguments()[0] : null;
            // The element must be a class other than string with a public parameterless
            // constructor, so that Fill can create and fill it.
            return item != null && item.IsClass && item != typeof(string) && item.GetConstructor(Type.EmptyTypes) != null ? item : null;
        }
    }
}
