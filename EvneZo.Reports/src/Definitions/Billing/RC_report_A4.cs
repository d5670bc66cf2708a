/*
 * Builds a DevExpress report whose bands, tables, labels, barcodes and page info come from a
 * stored layout resource, not from code. The constructor runs InitializeComponent, which opens
 * that layout through a ReportInitializer keyed by the resource name and pulls each element into a
 * field by its name. It also attaches a new TaxesReportA4 as the source of one subreport and binds
 * the object data source to the ReportBillingDocumentHeader type. A property can be set on a field
 * only after the lookup that fills it, since until then the field is null.
 */
namespace EvneZo.Reports.Definitions.Billing {
    using DevExpress.XtraReports.UI;

    using EvneZo.Reports.Entities;
    
    
    /// <summary>
    /// Holds no logic of its own; the fields below are handles onto elements of the loaded layout,
    /// so code that changes appearance or bindings at run time reaches the layout through them.
    /// </summary>
    public class RC_report_A4 : DevExpress.XtraReports.UI.XtraReport {

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        /// <summary>
        /// Fetched as an XRBarCode, like xrATQrCode; the symbology and the data each encodes are
        /// set in the layout, since nothing here configures them.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        /// <summary>
        /// Fetched as a SubBand, so in the layout it hangs off a parent band and prints with it
        /// rather than as a band of its own.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand bandLinesHeader;
        private DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        /// <summary>
        /// Its ReportSource is replaced in InitializeComponent with a fresh TaxesReportA4, so each
        /// instance of this report owns its own nested report object.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        /// <summary>
        /// Like the other document labels, this is only assigned here; its text, format and binding
        /// are defined in the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotal;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalsTitle;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValue;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValueTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentDiscountTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentVatTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentVat;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentDiscount;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        /// <summary>
        /// Fetched by the key "tableLines"; renaming the field is harmless, but changing that
        /// string breaks the lookup unless the layout element is renamed to match.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        /// <summary>
        /// Receives a Type, not an object, in InitializeComponent; nothing in this class supplies
        /// instances, so the data itself must be provided by whoever runs the report.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Looked up with GetParameter rather than GetControl; no value is assigned here, so it
        /// keeps the layout's default until a caller sets it.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.XRLabel label5;

        /// <summary>
        /// Each call builds a new ReportInitializer and reloads the layout, so two instances get
        /// two independent control trees and two separate tax subreport objects.
        /// </summary>
        public RC_report_A4() {
            InitializeComponent();
        }


        #region Designer generated code
        
        /// <summary>
        /// The string given to the ReportInitializer must name the embedded layout resource
        /// exactly, and each GetControl key must match an element name inside it, because the
        /// lookups use those strings and not the field names. Order of the lines matters only where
        /// a property is set on a fetched element: documentTaxes and objectDataSource1 are
        /// configured right after they are retrieved, since before that they would still be null
        /// and the assignment would throw.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer __reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.RC_report_A4.vsrepx");
            this.TopMargin = __reportInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = __reportInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = __reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = __reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = __reportInitializer.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.ReportFooter = __reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.PageFooter = __reportInitializer.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.DetailReport = __reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.xrLabel25 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrLabel6 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrLabel2 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrBarCode1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrTable5 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTable2 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrTable1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTable3 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTableRow24 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            this.xrTableRow22 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell39 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            this.xrTableCell30 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            this.xrTableCell35 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell37 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell32 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            this.xrTableCell33 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            this.xrTableCell38 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            this.xrTableRow9 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableRow16 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            this.xrTableCell14 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrTableCell15 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTableRow3 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow8 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell8 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableRow5 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow28 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            this.xrTableRow15 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow13 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableRow14 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableRow6 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            this.xrTableRow7 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            this.xrTableRow12 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            this.xrTableRow11 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            this.xrTableRow10 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            this.xrTableRow18 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            this.xrTableRow26 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow26");
            this.xrTableCell12 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrPictureBox1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrTableCell42 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            this.xrTableCell22 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell20 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell21 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableCell6 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            this.xrTableCell13 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            this.xrTableCell19 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            this.xrTableCell18 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            this.xrTableCell17 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            this.xrTableCell16 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            this.xrTableCell23 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.bandLinesHeader = __reportInitializer.GetControl<DevExpress.XtraReports.UI.SubBand>("bandLinesHeader");
            this.xrTableHeader = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow17 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell29 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell24 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell27 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell28 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            this.xrTableCell26 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.xrPanel1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.documentTaxes = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            this.documentTaxes.ReportSource = new EvneZo.Reports.Definitions.Billing.TaxesReportA4();
            this.xrLabel3 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrLabel5 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrLine1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine1");
            this.xrATQrCode = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.xrLabel8 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            this.lbDocumentTotal = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotal");
            this.lbDocumentTotalsTitle = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            this.lbDocumentAffectedValue = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValue");
            this.lbDocumentAffectedValueTitle = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValueTitle");
            this.lbDocumentDiscountTitle = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscountTitle");
            this.lbDocumentVatTitle = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVatTitle");
            this.lbDocumentVat = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVat");
            this.lbDocumentTotalTitle = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalTitle");
            this.lbDocumentDiscount = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscount");
            this.xrLine2 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine2");
            this.xrLabel19 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel19");
            this.xrPageInfo1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            this.Detail1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.ReportFooter1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            this.tableLines = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow2 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableRow25 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            this.xrTableRow20 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            this.xrTableCell25 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrTableCell1 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell31 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell3 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell4 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableCell11 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrTableCell7 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            this.xrTableCell5 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrLabel4 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrLabel10 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            this.xrLabel7 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.xrLabel9 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrLabel11 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel11");
            this.xrLabel12 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel12");
            this.label2 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("label2");
            this.label5 = __reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("label5");
            this.DocumentCopy = __reportInitializer.GetParameter("DocumentCopy");
            this.objectDataSource1 = __reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }

        #endregion
    }
}
