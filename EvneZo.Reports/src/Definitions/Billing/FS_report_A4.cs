/*
 * Defines an A4 billing-document report whose bands, controls, parameters and data source all come
 * from an embedded layout resource rather than being built in code. The constructor runs
 * InitializeComponent, which opens that resource through a ReportInitializer and fetches each
 * element by its string name into the matching field. Along the way it attaches a fresh
 * TaxesReportA4 as the source of the taxes subreport. It also points the object data source at the
 * ReportBillingDocumentHeader type. No other code in the class reads these fields afterwards.
 */
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;

namespace EvneZo.Reports.Definitions.Billing
{
    public class FS_report_A4 : XtraReport
    {
        /// <summary>
        /// Every field below stays null until InitializeComponent assigns it, so nothing may use
        /// them before that call finishes. Each field name matches the string name used to fetch
        /// it.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRTable xrTable3;
        private XRLabel xrLabel6;
        private XRLabel xrLabel25;
        private XRLabel xrLabel2;
        private XRBarCode xrBarCode1;
        private XRTable xrTable5;
        private XRTable xrTable1;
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
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell38;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private SubBand bandLinesHeader;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow17;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private XRPanel xrPanel1;
        private XRLabel xrLabel5;
        private XRBarCode xrATQrCode;
        /// <summary>
        /// Unlike the other controls, this subreport gets extra wiring in code: its ReportSource is
        /// set to a new TaxesReportA4 right after the lookup.
        /// </summary>
        private XRSubreport documentTaxes;
        private XRLine xrLine1;
        private XRLabel lbDocumentTotal;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel lbDocumentAffectedValue;
        private XRLabel lbDocumentAffectedValueTitle;
        private XRLabel lbDocumentDiscountTitle;
        private XRLabel lbDocumentVatTitle;
        private XRLabel lbDocumentVat;
        private XRLabel lbDocumentTotalTitle;
        private XRLabel lbDocumentDiscount;
        private XRLine line1;
        private XRLabel xrLabel7;
        private XRPageInfo xrPageInfo1;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter1;
        private GroupHeaderBand GroupHeader2;
        private GroupHeaderBand GroupHeader3;
        private GroupFooterBand GroupFooter1;
        private GroupFooterBand GroupFooter2;
        private GroupFooterBand GroupFooter3;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow18;
        private XRTableRow xrTableRow2;
        private XRTableCell tableCell2;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel9;
        private XRLabel xrLabel13;
        private XRLabel xrLabel1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel23;
        private XRLabel label7;
        private XRLabel label8;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// These four parameters are fetched by name from the layout resource; nothing in this
        /// class reads or sets their values.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.Parameters.Parameter ShowDiscountColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;

        /// <summary>
        /// Each instance reloads the layout resource and creates its own TaxesReportA4 for the
        /// taxes subreport.
        /// </summary>
        public FS_report_A4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lookups go by the string names stored in the embedded layout resource, so renaming or
        /// removing an element in that layout means changing the matching string here as well. The
        /// ReportSource assignment must stay after the GetControl call for documentTaxes, because
        /// that field is null until then. The data source is given a Type rather than an object, so
        /// it describes the members that bindings resolve against instead of holding any rows
        /// itself.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.FS_report_A4.vsrepx");
            TopMargin = c.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = c.GetControl<BottomMarginBand>("BottomMargin");
            Detail = c.GetControl<DetailBand>("Detail");
            ReportHeader = c.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = c.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = c.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = c.GetControl<PageFooterBand>("PageFooter");
            DetailReport = c.GetControl<DetailReportBand>("DetailReport");
            xrTable3 = c.GetControl<XRTable>("xrTable3");
            xrLabel6 = c.GetControl<XRLabel>("xrLabel6");
            xrLabel25 = c.GetControl<XRLabel>("xrLabel25");
            xrLabel2 = c.GetControl<XRLabel>("xrLabel2");
            xrBarCode1 = c.GetControl<XRBarCode>("xrBarCode1");
            xrTable5 = c.GetControl<XRTable>("xrTable5");
            xrTable1 = c.GetControl<XRTable>("xrTable1");
            xrTableRow5 = c.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow28 = c.GetControl<XRTableRow>("xrTableRow28");
            xrTableRow15 = c.GetControl<XRTableRow>("xrTableRow15");
            xrTableRow13 = c.GetControl<XRTableRow>("xrTableRow13");
            xrTableRow14 = c.GetControl<XRTableRow>("xrTableRow14");
            xrTableRow6 = c.GetControl<XRTableRow>("xrTableRow6");
            xrTableRow7 = c.GetControl<XRTableRow>("xrTableRow7");
            xrTableRow12 = c.GetControl<XRTableRow>("xrTableRow12");
            xrTableRow11 = c.GetControl<XRTableRow>("xrTableRow11");
            xrTableRow10 = c.GetControl<XRTableRow>("xrTableRow10");
            xrTableRow25 = c.GetControl<XRTableRow>("xrTableRow25");
            xrTableRow26 = c.GetControl<XRTableRow>("xrTableRow26");
            xrTableCell12 = c.GetControl<XRTableCell>("xrTableCell12");
            xrPictureBox1 = c.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableCell42 = c.GetControl<XRTableCell>("xrTableCell42");
            xrTableCell22 = c.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell20 = c.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell21 = c.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell13 = c.GetControl<XRTableCell>("xrTableCell13");
            xrTableCell16 = c.GetControl<XRTableCell>("xrTableCell16");
            xrTableCell19 = c.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell18 = c.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell17 = c.GetControl<XRTableCell>("xrTableCell17");
            xrTableCell29 = c.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell30 = c.GetControl<XRTableCell>("xrTableCell30");
            xrTableRow24 = c.GetControl<XRTableRow>("xrTableRow24");
            xrTableRow22 = c.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow23 = c.GetControl<XRTableRow>("xrTableRow23");
            xrTableCell39 = c.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell6 = c.GetControl<XRTableCell>("xrTableCell6");
            xrTableCell35 = c.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell37 = c.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell7 = c.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell32 = c.GetControl<XRTableCell>("xrTableCell32");
            xrTableCell38 = c.GetControl<XRTableCell>("xrTableCell38");
            xrTableRow3 = c.GetControl<XRTableRow>("xrTableRow3");
            xrTableRow8 = c.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell8 = c.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell9 = c.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = c.GetControl<XRTableCell>("xrTableCell10");
            bandLinesHeader = c.GetControl<SubBand>("bandLinesHeader");
            xrTableHeader = c.GetControl<XRTable>("xrTableHeader");
            xrTableRow17 = c.GetControl<XRTableRow>("xrTableRow17");
            tableCell1 = c.GetControl<XRTableCell>("tableCell1");
            xrTableCell23 = c.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell24 = c.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell25 = c.GetControl<XRTableCell>("xrTableCell25");
            xrTableCell33 = c.GetControl<XRTableCell>("xrTableCell33");
            xrTableCell34 = c.GetControl<XRTableCell>("xrTableCell34");
            xrTableCell27 = c.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell28 = c.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell26 = c.GetControl<XRTableCell>("xrTableCell26");
            xrPanel1 = c.GetControl<XRPanel>("xrPanel1");
            xrLabel5 = c.GetControl<XRLabel>("xrLabel5");
            xrATQrCode = c.GetControl<XRBarCode>("xrATQrCode");
            documentTaxes = c.GetControl<XRSubreport>("documentTaxes");
            documentTaxes.ReportSource = new TaxesReportA4();
            xrLine1 = c.GetControl<XRLine>("xrLine1");
            lbDocumentTotal = c.GetControl<XRLabel>("lbDocumentTotal");
            lbDocumentTotalsTitle = c.GetControl<XRLabel>("lbDocumentTotalsTitle");
            lbDocumentAffectedValue = c.GetControl<XRLabel>("lbDocumentAffectedValue");
            lbDocumentAffectedValueTitle = c.GetControl<XRLabel>("lbDocumentAffectedValueTitle");
            lbDocumentDiscountTitle = c.GetControl<XRLabel>("lbDocumentDiscountTitle");
            lbDocumentVatTitle = c.GetControl<XRLabel>("lbDocumentVatTitle");
            lbDocumentVat = c.GetControl<XRLabel>("lbDocumentVat");
            lbDocumentTotalTitle = c.GetControl<XRLabel>("lbDocumentTotalTitle");
            lbDocumentDiscount = c.GetControl<XRLabel>("lbDocumentDiscount");
            line1 = c.GetControl<XRLine>("line1");
            xrLabel7 = c.GetControl<XRLabel>("xrLabel7");
            xrPageInfo1 = c.GetControl<XRPageInfo>("xrPageInfo1");
            Detail1 = c.GetControl<DetailBand>("Detail1");
            GroupHeader1 = c.GetControl<GroupHeaderBand>("GroupHeader1");
            ReportFooter1 = c.GetControl<ReportFooterBand>("ReportFooter1");
            GroupHeader2 = c.GetControl<GroupHeaderBand>("GroupHeader2");
            GroupHeader3 = c.GetControl<GroupHeaderBand>("GroupHeader3");
            GroupFooter1 = c.GetControl<GroupFooterBand>("GroupFooter1");
            GroupFooter2 = c.GetControl<GroupFooterBand>("GroupFooter2");
            GroupFooter3 = c.GetControl<GroupFooterBand>("GroupFooter3");
            tableLines = c.GetControl<XRTable>("tableLines");
            xrTableRow1 = c.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow9 = c.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow20 = c.GetControl<XRTableRow>("xrTableRow20");
            xrTableRow18 = c.GetControl<XRTableRow>("xrTableRow18");
            xrTableRow2 = c.GetControl<XRTableRow>("xrTableRow2");
            tableCell2 = c.GetControl<XRTableCell>("tableCell2");
            xrTableCell2 = c.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell1 = c.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell5 = c.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell36 = c.GetControl<XRTableCell>("xrTableCell36");
            xrTableCell41 = c.GetControl<XRTableCell>("xrTableCell41");
            xrTableCell31 = c.GetControl<XRTableCell>("xrTableCell31");
            xrTableCell3 = c.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell4 = c.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell43 = c.GetControl<XRTableCell>("xrTableCell43");
            xrTableCell14 = c.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell15 = c.GetControl<XRTableCell>("xrTableCell15");
            xrTableCell11 = c.GetControl<XRTableCell>("xrTableCell11");
            xrLabel9 = c.GetControl<XRLabel>("xrLabel9");
            xrLabel13 = c.GetControl<XRLabel>("xrLabel13");
            xrLabel1 = c.GetControl<XRLabel>("xrLabel1");
            xrLabel8 = c.GetControl<XRLabel>("xrLabel8");
            xrLabel4 = c.GetControl<XRLabel>("xrLabel4");
            xrLabel10 = c.GetControl<XRLabel>("xrLabel10");
            xrLabel11 = c.GetControl<XRLabel>("xrLabel11");
            xrLabel12 = c.GetControl<XRLabel>("xrLabel12");
            xrLabel23 = c.GetControl<XRLabel>("xrLabel23");
            label7 = c.GetControl<XRLabel>("label7");
            label8 = c.GetControl<XRLabel>("label8");
            DocumentCopy = c.GetParameter("DocumentCopy");
            ShowDiscountColumn = c.GetParameter("ShowDiscountColumn");
            ShowRowNumberColumn = c.GetParameter("ShowRowNumberColumn");
            ShowMeasureUnitColumn = c.GetParameter("ShowMeasureUnitColumn");
            objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
