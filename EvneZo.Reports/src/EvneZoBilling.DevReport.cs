/*
 * Binds report data to DevExpress XtraReport layouts and switches parts of those layouts on or
 * off. It holds the software name and certification texts that ReportBase copies into every
 * report. Parameters, bands and sub-bands are looked up by name and skipped when the lookup yields
 * null, so a layout without them is left as designed. For a billing document, BoundDataSource sets
 * parameters, adjusts the tax ID, sets the data source, feeds a taxes subreport and toggles the
 * transport and ATM bands. FormatUnusedFields hides the summary bands whose flags are false.
 */
using System.Linq;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using EvneZo.Reports.Definitions.Billing;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports
{
    public static class EvneZoBillingReport
    {
        /// <summary>
        /// Both constants reach every report through ReportBase.SoftwareName and
        /// SoftwareCertification, so changing them changes every printed report.
        /// </summary>
        public const string SOFTWARE_NAME = "Emitido pela EvneZo | www.evnezo.example ";
        public const string SOFTWARE_CERTIFICATION = "Programa certificado n.º 2340/AT";

        /// <summary>
        /// Sets the value only when the named parameter is found; when the lookup returns null,
        /// nothing is set and no error is raised.
        /// </summary>
        public static void SetParameter(XtraReport report, string key, object value)
        {
            Parameter suppliersParameter = report.Parameters[key];
            if (suppliersParameter != null)
            {
                suppliersParameter.Value = value;
            }
        }

        /// <summary>
        /// Prepares a billing document report and returns at once on a null doc, leaving the
        /// parameters and the data source untouched. It changes doc.CustomerTaxID in place. On a
        /// second call with the same object, the ID no longer matches the fixed value, so it is
        /// left as is.
        /// </summary>
        public static void BoundDataSource(XtraReport report, ReportBillingDocumentHeader doc, string documentCopy, bool showRowNumberColumn, bool showMeasureUnitColumn, bool showDiscountColumn)
        {
            if (doc == null)
            {
                return;
            }

            SetParameter(report, "DocumentCopy", documentCopy);
            SetParameter(report, "ShowRowNumberColumn", showRowNumberColumn);
            SetParameter(report, "ShowDiscountColumn", showDiscountColumn);
            SetParameter(report, "ShowMeasureUnitColumn", showMeasureUnitColumn);

            // Only the fixed tax ID value is rewritten, and every other ID passes through
            // unchanged. For example, TypeId 2 with that value prints Consumidor Final, while
            // TypeId 5 with it prints ---------.
            if (doc.TypeId == 2)
            {
                if (doc.CustomerTaxID == "999999990")
                {
                    doc.CustomerTaxID = "Consumidor Final";
                }
            }
            else
            {
                if (doc.CustomerTaxID == "999999990")
                {
                    doc.CustomerTaxID = "---------";
                }
            }

            // The one-element array makes doc the report's single data row; the same array object
            // is then handed to the taxes subreport.
            report.DataSource = new[] { doc };

            // Passing true makes FindControl search nested containers too. The cast throws if a
            // control named documentTaxes is found but is not an XRSubreport.
            XRSubreport taxesReport = (XRSubreport)report.FindControl("documentTaxes", true);
            if (taxesReport != null)
            {
                // A subreport already set in the layout is kept. An empty one gets a layout chosen
                // by paper kind: A5 picks TaxesReportA5, and any other paper kind picks
                // TaxesReportA4.
                if (taxesReport.ReportSource == null)
                {
                    if (report.PaperKind == DevExpress.Drawing.Printing.DXPaperKind.A5)
                    {
                        taxesReport.ReportSource = new TaxesReportA5();
                    }
                    else
                    {
                        taxesReport.ReportSource = new TaxesReportA4();
                    }
                }
                // Runs whether the source was preset or just created, so in either case the
                // subreport reads the same document as the parent.
                taxesReport.ReportSource.DataSource = report.DataSource;
            }

            // If the footer, its sub-bands or the bandTransport sub-band cannot be found, this
            // step is skipped and that sub-band's visibility stays as designed.
            Band reportFooter = report.Bands["ReportFooter"];
            if (reportFooter != null && reportFooter.SubBands != null)
            {
                SubBand transportBand = reportFooter.SubBands.FirstOrDefault(c => c.Name == "bandTransport");
                if (transportBand != null)
                {
                    transportBand.Visible = doc.Transport != null ? true : false;
                }
            }

            // When the band exists, its earlier visibility is overwritten. A null, empty or
            // whitespace-only AtmEntity hides it, and any other text shows it.
            Band pageFooter = report.Bands["PageFooter"];
            if (pageFooter != null && pageFooter.SubBands != null)
            {
                SubBand atmReferencesBand = pageFooter.SubBands.FirstOrDefault(c => c.Name == "bandAtmReferences");
                if (atmReferencesBand != null)
                {
                    if (string.IsNullOrWhiteSpace(doc.AtmEntity))
                    {
                        atmReferencesBand.Visible = false;
                    }
                    else
                    {
                        atmReferencesBand.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Overload for purchase orders: it sets only the DocumentCopy parameter and makes doc the
        /// single data row, with no tax ID handling, subreport or band changes.
        /// </summary>
        public static void BoundDataSource(XtraReport report, ReportBillingPurchaseOrderHeader doc, string documentCopy)
        {
            SetParameter(report, "DocumentCopy", documentCopy);
            report.DataSource = new[] { doc };
        }

        /// <summary>
        /// Hides each named summary band whose flag is false and leaves the others untouched. It
        /// never makes a band visible, so a band hidden earlier stays hidden even when its flag is
        /// true. It returns the same report instance. Example: passing false only for showTaxResume
        /// hides only DetailTaxes, and showCashDesckLines controls DetailMovements.
        /// </summary>
        public static XtraReport FormatUnusedFields(XtraReport report, bool showDocumentsCreated, bool totalsByDocument, bool totalsByBillingNumber, bool showCashDesckLines, bool totalsByCategory, bool totalsByPaymentMechanism, bool totalsByProduct, bool totalsByProductType, bool showTaxResume, bool totalsByWithholding)
        {
            if (!showDocumentsCreated)
            {
                HideBand(report.Bands["DetailDocuments"]);
            }

            if (!totalsByDocument)
            {
                HideBand(report.Bands["DetailTotalsByDocument"]);
            }

            if (!totalsByBillingNumber)
            {
                HideBand(report.Bands["DetailTotalsByBillingNumber"]);
            }

            if (!showCashDesckLines)
            {
                HideBand(report.Bands["DetailMovements"]);
            }

            if (!totalsByCategory)
            {
                HideBand(report.Bands["DetailTotalsByCategory"]);
            }

            if (!totalsByPaymentMechanism)
            {
                HideBand(report.Bands["DetailTotalsByPayments"]);
            }

            if (!totalsByProduct)
            {
                HideBand(report.Bands["DetailTotalsByProduct"]);
            }

            if (!totalsByProductType)
            {
                HideBand(report.Bands["DetailTotalsByProductType"]);
            }

            if (!showTaxResume)
            {
                HideBand(report.Bands["DetailTaxes"]);
            }

            if (!totalsByWithholding)
            {
                HideBand(report.Bands["DetailTotalsByWithholding"]);
            }

            return report;
        }

        /// <summary>
        /// Accepts null so that FormatUnusedFields can pass band lookups that found nothing.
        /// </summary>
        private static void HideBand(Band band)
        {
            if (band == null)
            {
                return;
            }

            band.Visible = false;
        }
    }
}
