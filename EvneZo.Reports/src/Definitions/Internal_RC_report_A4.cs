/*
 * Defines an XtraReport whose bands, controls, one parameter and an object data source are not
 * built in code but looked up by name through ReportInitializer, which is given this report and a
 * .vsrepx layout resource name. The constructor runs InitializeComponent, which assigns each field
 * the object found under the same name as the field. The data source is then given the
 * ReportBillingDocumentHeader type, so the layout's bindings resolve against that type's members.
 */
namespace EvneZo.Reports.Definitions
{
    using DevExpress.DataAccess.ObjectBinding;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.Parameters;
    using DevExpress.XtraReports.UI;
    using EvneZo.Reports.Entities;

    /// <summary>
    /// Holds no logic of its own beyond wiring its fields to the layout.
    /// </summary>
    public class Internal_RC_report_A4 : XtraReport
    {
        /// <summary>
        /// Every band and control field stays null until InitializeComponent has assigned it, so
        /// field initializers must not read them.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        /// <summary>
        /// Two separate detail report bands are fetched, and each keeps its own name in the layout.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailReportBand DetailReport1;
        private PageFooterBand PageFooter;
        private XRTable xrTable5;
        private XRTable xrTable6;
        private XRTable xrTable1;
        private XRBarCode xrBarCode1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel25;
        private XRTable xrTable3;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell38;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell14;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow28;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell12;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell20;
        private XRTable xrTableHeader;
        private XRLabel xrLabel5;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell3;
        private DetailBand Detail1;
        private ReportFooterBand ReportFooter;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow27;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell41;
        private XRLabel xrLabel1;
        private ObjectDataSource objectDataSource1;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader1;
        private GroupHeaderBand GroupHeader1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow6;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell15;
        private XRTable xrTable4;
        private XRLabel xrLabel3;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell26;
        private XRLabel xrLabel4;
        /// <summary>
        /// Sub-bands are fetched like any other control, by their layout name.
        /// </summary>
        private SubBand bandTotals;
        private SubBand SubBand2;
        private XRPanel xrPanel1;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLabel lbDocumentTotal;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel lbDocumentAffectedValue;
        private XRLabel lbDocumentAffectedValueTitle;
        private XRLabel lbDocumentTotalTitle;
        private XRLabel label1;
        private XRPageInfo pageInfo;
        /// <summary>
        /// Fetched with GetParameter rather than GetControl, because in DevExpress report
        /// parameters are kept in the report's Parameters collection, not among its controls.
        /// </summary>
        private Parameter DocumentCopy;

        /// <summary>
        /// Building the report only fetches existing layout objects and sets the data source type;
        /// records to print are not loaded here.
        /// </summary>
        public Internal_RC_report_A4()
        {
            // Must run before any field is used, since this is the only place the fields are
            // assigned.
            InitializeComponent();
        }

        /// <summary>
        /// Each lookup string equals its field name, and the resource name joins this class's
        /// namespace and name with .vsrepx, so renaming a field, the class or a layout control
        /// requires renaming its counterpart too. The data source type is set last, after
        /// objectDataSource1 has been fetched.
        /// </summary>
        private void InitializeComponent()
        {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.Internal_RC_report_A4.vsrepx");

            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            DetailReport1 = initializer.GetControl<DetailReportBand>("DetailReport1");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            xrTable6 = initializer.GetControl<XRTable>("xrTable6");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            xrLabel25 = initializer.GetControl<XRLabel>("xrLabel25");
            xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            xrTableRow24 = initializer.GetControl<XRTableRow>("xrTableRow24");
            xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow23 = initializer.GetControl<XRTableRow>("xrTableRow23");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell35 = initializer.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow28 = initializer.GetControl<XRTableRow>("xrTableRow28");
            xrTableRow15 = initializer.GetControl<XRTableRow>("xrTableRow15");
            xrTableRow14 = initializer.GetControl<XRTableRow>("xrTableRow14");
            xrTableRow13 = initializer.GetControl<XRTableRow>("xrTableRow13");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableCell42 = initializer.GetControl<XRTableCell>("xrTableCell42");
            xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell21 = initializer.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            xrTableHeader = initializer.GetControl<XRTable>("xrTableHeader");
            xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow27 = initializer.GetControl<XRTableRow>("xrTableRow27");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell31 = initializer.GetControl<XRTableCell>("xrTableCell31");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            Detail2 = initializer.GetControl<DetailBand>("Detail2");
            ReportHeader1 = initializer.GetControl<ReportHeaderBand>("ReportHeader1");
            GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableRow7 = initializer.GetControl<XRTableRow>("xrTableRow7");
            xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            xrLabel3 = initializer.GetControl<XRLabel>("xrLabel3");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableCell17 = initializer.GetControl<XRTableCell>("xrTableCell17");
            xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            bandTotals = initializer.GetControl<SubBand>("bandTotals");
            SubBand2 = initializer.GetControl<SubBand>("SubBand2");
            xrPanel1 = initializer.GetControl<XRPanel>("xrPanel1");
            xrLine1 = initializer.GetControl<XRLine>("xrLine1");
            xrLine2 = initializer.GetControl<XRLine>("xrLine2");
            lbDocumentTotal = initializer.GetControl<XRLabel>("lbDocumentTotal");
            lbDocumentTotalsTitle = initializer.GetControl<XRLabel>("lbDocumentTotalsTitle");
            lbDocumentAffectedValue = initializer.GetControl<XRLabel>("lbDocumentAffectedValue");
            lbDocumentAffectedValueTitle = initializer.GetControl<XRLabel>("lbDocumentAffectedValueTitle");
            lbDocumentTotalTitle = initializer.GetControl<XRLabel>("lbDocumentTotalTitle");
            label1 = initializer.GetControl<XRLabel>("label1");
            pageInfo = initializer.GetControl<XRPageInfo>("pageInfo");
            DocumentCopy = initializer.GetParameter("DocumentCopy");
            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(ReportBillingDocumentHeader);
        }
    }
}
