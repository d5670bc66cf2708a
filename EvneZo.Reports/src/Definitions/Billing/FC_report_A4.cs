/*
 * Builds an A4 billing document report whose bands, controls, parameters and data source are
 * defined in an embedded layout resource rather than in code. The constructor runs
 * InitializeComponent, which creates a ReportInitializer for that resource and fetches each
 * designer object by its name into a matching field. Two objects are then configured in code: the
 * taxes subreport gets a fresh TaxesReportA4 as its source, and the object data source is pointed
 * at the ReportBillingDocumentHeader type.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Definitions.Billing
{
    public class FC_report_A4: XtraReport
    {
        /// <summary>
        /// Each field below is filled only by a name lookup in InitializeComponent, so renaming a
        /// control in the layout resource needs the same string changed there.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailReportBand DetailReport;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private XRTable xrTable3;
        private XRTable xrTable1;
        private XRTable xrTable2;
        private XRTable xrTable5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel25;
        private XRBarCode xrBarCode1;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow28;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow6;
        private XRTableRow xrTableRow7;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow10;
        private XRTableRow xrTableRow25;
        private XRTableRow xrTableRow26;
        private XRTableCell xrTableCell12;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell7;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell38;
        private SubBand bandLinesHeader;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow4;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell11;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter1;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow18;
        private XRTableRow xrTableRow2;
        private XRTableCell tableCell2;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell32;
        private XRLabel xrLabel9;
        private XRLabel xrLabel1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        /// <summary>
        /// Set in InitializeComponent to a Type rather than an object, so the members of
        /// ReportBillingDocumentHeader give the field schema that the layout's data bindings use.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel xrLabel7;
        private XRBarCode xrATQrCode;
        private XRPanel xrPanel1;
        /// <summary>
        /// Its ReportSource is assigned in code right after the lookup, so each FC_report_A4
        /// instance embeds its own TaxesReportA4 instance.
        /// </summary>
        private XRSubreport documentTaxes;
        private XRLine line1;
        private XRLine xrLine1;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel8;
        private XRPageInfo xrPageInfo1;
        /// <summary>
        /// The four parameters are looked up by name from the layout; this class stores them but
        /// reads none of them.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowDiscountColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;

        /// <summary>
        /// All setup is done by InitializeComponent, so every field is assigned before the
        /// constructor returns.
        /// </summary>
        public FC_report_A4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the named layout resource and binds every field to the object of the same name in
        /// it. The order matters in two places: documentTaxes must be fetched before its
        /// ReportSource is set, and objectDataSource1 before its DataSource is set. Otherwise
        /// either assignment would run on a field that has not been assigned yet.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.FC_report_A4.vsrepx");
            TopMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            BottomMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            Detail = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            ReportHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            PageHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            DetailReport = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            ReportFooter = reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            PageFooter = reportInitializer.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            xrTable3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            xrTable1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            xrTable2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            xrTable5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            xrLabel6 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            xrLabel25 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            xrBarCode1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            xrTableRow5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            xrTableRow28 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            xrTableRow15 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            xrTableRow13 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            xrTableRow14 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            xrTableRow6 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            xrTableRow7 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            xrTableRow12 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            xrTableRow11 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            xrTableRow10 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            xrTableRow25 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            xrTableRow26 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow26");
            xrTableCell12 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            xrPictureBox1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            xrTableCell42 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            xrTableCell22 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            xrTableCell20 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            xrTableCell21 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            xrTableCell13 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            xrTableCell16 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            xrTableCell19 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            xrTableCell18 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            xrTableCell17 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            xrTableCell23 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            xrTableCell24 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            xrTableRow3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            xrTableRow8 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            xrTableCell8 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            xrTableCell4 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            xrTableCell7 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            xrTableRow9 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            xrTableRow16 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            xrTableCell14 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            xrTableCell15 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            xrTableRow24 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            xrTableRow22 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            xrTableRow23 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            xrTableCell39 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            xrTableCell29 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            xrTableCell35 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            xrTableCell37 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            xrTableCell30 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            xrTableCell31 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            xrTableCell38 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            bandLinesHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.SubBand>("bandLinesHeader");
            xrTableHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            xrTableRow4 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            tableCell1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            xrTableCell6 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            xrTableCell9 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            xrTableCell10 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            xrTableCell36 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            xrTableCell40 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            xrTableCell33 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            xrTableCell27 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            xrTableCell11 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            Detail1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            GroupHeader1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            ReportFooter1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            tableLines = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            xrTableRow1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            xrTableRow20 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            xrTableRow18 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            xrTableRow2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            tableCell2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
            xrTableCell2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            xrTableCell1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            xrTableCell5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            xrTableCell41 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            xrTableCell43 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            xrTableCell34 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            xrTableCell28 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            xrTableCell3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            xrTableCell26 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            xrTableCell25 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            xrTableCell32 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            xrLabel9 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            xrLabel1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            xrLabel3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            xrLabel5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            xrLabel7 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            xrATQrCode = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            xrPanel1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            documentTaxes = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            documentTaxes.ReportSource = new TaxesReportA4();
            line1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLine>("line1");
            xrLine1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine1");
            lbDocumentTotalsTitle = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            xrLabel2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            xrLabel4 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            xrLabel8 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            xrPageInfo1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            DocumentCopy = reportInitializer.GetParameter("DocumentCopy");
            ShowMeasureUnitColumn = reportInitializer.GetParameter("ShowMeasureUnitColumn");
            ShowDiscountColumn = reportInitializer.GetParameter("ShowDiscountColumn");
            ShowRowNumberColumn = reportInitializer.GetParameter("ShowRowNumberColumn");
            objectDataSource1 = reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(ReportBillingDocumentHeader);
        }
    }
}
