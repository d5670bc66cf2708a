/*
 * Defines an A4 billing report whose layout lives in an embedded .vsrepx resource rather than in
 * generated designer code. The constructor runs InitializeComponent, which loads that resource and
 * binds each private field to the control, band, parameter or data source of the same name. It
 * also swaps in a new TaxesReportA4 as the taxes subreport and types the object data source as
 * ReportBillingDocumentHeader. As a result, the expressions in the layout resolve against that
 * entity's members. The class holds no other logic: all binding, grouping and formatting come from
 * the loaded layout.
 */
using DevExpress.XtraReports.UI;

namespace EvneZo.Reports.Definitions.Billing
{
    public class NC_report_A4 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Every field from here down is null until InitializeComponent fills it. The order of
        /// declaration has no effect; only the name of each field matters.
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
        private XRLabel xrLabel7;
        private XRBarCode xrBarCode1;
        private XRTable xrTable4;
        private XRLabel xrLabel17;
        private XRTable xrTable2;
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
        private XRTableRow xrTableRow4;
        private XRTableRow xrTableRow26;
        private XRTableCell xrTableCell12;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableRow xrTableRow19;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow27;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        /// <summary>
        /// A sub-band that holds xrTableHeader. Because it is looked up as SubBand, the layout must
        /// keep that control as a sub-band of the same name.
        /// </summary>
        private SubBand bandLinesHeader;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow17;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private XRLabel label3;
        private XRLabel xrLabel5;
        /// <summary>
        /// A second barcode control, separate from xrBarCode1. This class only fetches it, so its
        /// symbology and bound value are set in the layout.
        /// </summary>
        private XRBarCode xrATQrCode;
        private XRLine xrLine1;
        private XRPanel xrPanel1;
        /// <summary>
        /// Looked up first, then given a fresh TaxesReportA4 instance as ReportSource. The
        /// assignment comes after the lookup, so it replaces any source the layout stored. Each
        /// NC_report_A4 instance also gets its own nested report instance.
        /// </summary>
        private XRSubreport documentTaxes;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLine xrLine2;
        private XRLabel label4;
        private XRLabel lbDocumentTotal;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel lbDocumentAffectedValue;
        private XRLabel lbDocumentAffectedValueTitle;
        private XRLabel lbDocumentDiscountTitle;
        private XRLabel lbDocumentVatTitle;
        private XRLabel lbDocumentVat;
        private XRLabel lbDocumentTotalTitle;
        private XRLabel lbDocumentDiscount;
        private XRLabel xrLabel19;
        private XRPageInfo xrPageInfo1;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter1;
        private GroupHeaderBand GroupHeader2;
        private GroupFooterBand GroupFooter1;
        private GroupFooterBand GroupFooter2;
        private GroupFooterBand GroupFooter3;
        /// <summary>
        /// The table that repeats per line item, kept apart from xrTableHeader, which sits in
        /// bandLinesHeader.
        /// </summary>
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow2;
        private XRTableRow xrTableRow21;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow25;
        private XRTableCell tableCell2;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell33;
        private XRLabel xrLabel27;
        private XRLabel label2;
        private XRLabel label1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel label7;
        private XRLabel label8;
        /// <summary>
        /// Only a Type is assigned to DataSource, never an entity instance. This gives the layout a
        /// schema of ReportBillingDocumentHeader members to bind to, but supplies no data by
        /// itself.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// DocumentCopy and the two Show flags below are fetched with GetParameter rather than
        /// GetControl. This class holds the references but never reads or sets their values.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;

        /// <summary>
        /// No other setup runs here, so any code added after the call below can rely on every field
        /// being assigned.
        /// </summary>
        public NC_report_A4()
        {
            // Must stay first in the constructor, since every field stays null until this call
            // loads the layout.
            InitializeComponent();
        }

        /// <summary>
        /// Loads the layout from the embedded resource
        /// "EvneZo.Reports.Definitions.Billing.NC_report_A4.vsrepx", whose name is built from
        /// this class name, so renaming the class or moving its namespace also means renaming that
        /// resource. Every field is then fetched by nameof(field), so each field name must match
        /// the control name in the designer file.
        /// </summary>
        private void InitializeComponent()
        {
            var reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, $"EvneZo.Reports.Definitions.Billing.{nameof(NC_report_A4)}.vsrepx");
            TopMargin = reportInitializer.GetControl<TopMarginBand>(nameof(TopMargin));
            BottomMargin = reportInitializer.GetControl<BottomMarginBand>(nameof(BottomMargin));
            Detail = reportInitializer.GetControl<DetailBand>(nameof(Detail));
            ReportHeader = reportInitializer.GetControl<ReportHeaderBand>(nameof(ReportHeader));
            PageHeader = reportInitializer.GetControl<PageHeaderBand>(nameof(PageHeader));
            ReportFooter = reportInitializer.GetControl<ReportFooterBand>(nameof(ReportFooter));
            PageFooter = reportInitializer.GetControl<PageFooterBand>(nameof(PageFooter));
            DetailReport = reportInitializer.GetControl<DetailReportBand>(nameof(DetailReport));
            xrTable3 = reportInitializer.GetControl<XRTable>(nameof(xrTable3));
            xrLabel6 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel6));
            xrLabel7 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel7));
            xrBarCode1 = reportInitializer.GetControl<XRBarCode>(nameof(xrBarCode1));
            xrTable4 = reportInitializer.GetControl<XRTable>(nameof(xrTable4));
            xrLabel17 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel17));
            xrTable2 = reportInitializer.GetControl<XRTable>(nameof(xrTable2));
            xrTable1 = reportInitializer.GetControl<XRTable>(nameof(xrTable1));
            xrTableRow5 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow5));
            xrTableRow28 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow28));
            xrTableRow15 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow15));
            xrTableRow13 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow13));
            xrTableRow14 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow14));
            xrTableRow6 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow6));
            xrTableRow7 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow7));
            xrTableRow12 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow12));
            xrTableRow11 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow11));
            xrTableRow10 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow10));
            xrTableRow4 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow4));
            xrTableRow26 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow26));
            xrTableCell12 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell12));
            xrPictureBox1 = reportInitializer.GetControl<XRPictureBox>(nameof(xrPictureBox1));
            xrTableCell42 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell42));
            xrTableCell22 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell22));
            xrTableCell20 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell20));
            xrTableCell21 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell21));
            xrTableCell6 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell6));
            xrTableCell7 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell7));
            xrTableCell19 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell19));
            xrTableCell18 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell18));
            xrTableCell17 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell17));
            xrTableCell16 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell16));
            xrTableCell13 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell13));
            xrTableRow19 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow19));
            xrTableRow20 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow20));
            xrTableRow27 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow27));
            xrTableCell30 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell30));
            xrTableCell34 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell34));
            xrTableCell40 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell40));
            xrTableCell41 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell41));
            xrTableCell43 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell43));
            xrTableCell44 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell44));
            xrTableCell45 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell45));
            xrTableRow9 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow9));
            xrTableRow16 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow16));
            xrTableCell14 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell14));
            xrTableCell15 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell15));
            xrTableRow3 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow3));
            xrTableRow8 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow8));
            xrTableCell8 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell8));
            xrTableCell9 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell9));
            xrTableCell10 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell10));
            bandLinesHeader = reportInitializer.GetControl<SubBand>(nameof(bandLinesHeader));
            xrTableHeader = reportInitializer.GetControl<XRTable>(nameof(xrTableHeader));
            xrTableRow17 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow17));
            tableCell1 = reportInitializer.GetControl<XRTableCell>(nameof(tableCell1));
            xrTableCell23 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell23));
            xrTableCell24 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell24));
            xrTableCell25 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell25));
            xrTableCell36 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell36));
            xrTableCell27 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell27));
            xrTableCell28 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell28));
            xrTableCell26 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell26));
            label3 = reportInitializer.GetControl<XRLabel>(nameof(label3));
            xrLabel5 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel5));
            xrATQrCode = reportInitializer.GetControl<XRBarCode>(nameof(xrATQrCode));
            xrLine1 = reportInitializer.GetControl<XRLine>(nameof(xrLine1));
            xrPanel1 = reportInitializer.GetControl<XRPanel>(nameof(xrPanel1));
            documentTaxes = reportInitializer.GetControl<XRSubreport>(nameof(documentTaxes));
            documentTaxes.ReportSource = new TaxesReportA4();
            xrLabel10 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel10));
            xrLabel11 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel11));
            xrLine2 = reportInitializer.GetControl<XRLine>(nameof(xrLine2));
            label4 = reportInitializer.GetControl<XRLabel>(nameof(label4));
            lbDocumentTotal = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentTotal));
            lbDocumentTotalsTitle = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentTotalsTitle));
            lbDocumentAffectedValue = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentAffectedValue));
            lbDocumentAffectedValueTitle = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentAffectedValueTitle));
            lbDocumentDiscountTitle = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentDiscountTitle));
            lbDocumentVatTitle = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentVatTitle));
            lbDocumentVat = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentVat));
            lbDocumentTotalTitle = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentTotalTitle));
            lbDocumentDiscount = reportInitializer.GetControl<XRLabel>(nameof(lbDocumentDiscount));
            xrLabel19 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel19));
            xrPageInfo1 = reportInitializer.GetControl<XRPageInfo>(nameof(xrPageInfo1));
            Detail1 = reportInitializer.GetControl<DetailBand>(nameof(Detail1));
            GroupHeader1 = reportInitializer.GetControl<GroupHeaderBand>(nameof(GroupHeader1));
            ReportFooter1 = reportInitializer.GetControl<ReportFooterBand>(nameof(ReportFooter1));
            GroupHeader2 = reportInitializer.GetControl<GroupHeaderBand>(nameof(GroupHeader2));
            GroupFooter1 = reportInitializer.GetControl<GroupFooterBand>(nameof(GroupFooter1));
            GroupFooter2 = reportInitializer.GetControl<GroupFooterBand>(nameof(GroupFooter2));
            GroupFooter3 = reportInitializer.GetControl<GroupFooterBand>(nameof(GroupFooter3));
            tableLines = reportInitializer.GetControl<XRTable>(nameof(tableLines));
            xrTableRow1 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow1));
            xrTableRow2 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow2));
            xrTableRow21 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow21));
            xrTableRow22 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow22));
            xrTableRow25 = reportInitializer.GetControl<XRTableRow>(nameof(xrTableRow25));
            tableCell2 = reportInitializer.GetControl<XRTableCell>(nameof(tableCell2));
            xrTableCell2 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell2));
            xrTableCell1 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell1));
            xrTableCell5 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell5));
            xrTableCell35 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell35));
            xrTableCell31 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell31));
            xrTableCell3 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell3));
            xrTableCell4 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell4));
            xrTableCell11 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell11));
            xrTableCell32 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell32));
            xrTableCell37 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell37));
            xrTableCell33 = reportInitializer.GetControl<XRTableCell>(nameof(xrTableCell33));
            xrLabel27 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel27));
            label2 = reportInitializer.GetControl<XRLabel>(nameof(label2));
            label1 = reportInitializer.GetControl<XRLabel>(nameof(label1));
            xrLabel3 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel3));
            xrLabel1 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel1));
            xrLabel8 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel8));
            xrLabel4 = reportInitializer.GetControl<XRLabel>(nameof(xrLabel4));
            label7 = reportInitializer.GetControl<XRLabel>(nameof(label7));
            label8 = reportInitializer.GetControl<XRLabel>(nameof(label8));
            DocumentCopy = reportInitializer.GetParameter(nameof(DocumentCopy));
            ShowMeasureUnitColumn = reportInitializer.GetParameter(nameof(ShowMeasureUnitColumn));
            ShowRowNumberColumn = reportInitializer.GetParameter(nameof(ShowRowNumberColumn));
            objectDataSource1 = reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>(nameof(objectDataSource1));
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
