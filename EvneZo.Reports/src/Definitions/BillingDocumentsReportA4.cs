/*
 * Defines an A4 DevExpress report whose bands, labels, tables and data source are described in a
 * separate .vsrepx layout resource rather than built in code. The constructor loads that layout,
 * binds each named element to a typed field, and points the object data source at the billing
 * documents data type.
 */
namespace EvneZo.Reports.Definitions {
    using DevExpress.DataAccess.ObjectBinding;
    using DevExpress.XtraReports.UI;
    
    
    public class BillingDocumentsReportA4 : DevExpress.XtraReports.UI.XtraReport {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private DetailReportBand DetailReport;
        private XRLabel label1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell3;
        private XRLabel xrLabel4;
        private XRPageInfo xrPageInfo1;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRLabel xrLabel5;
        private XRLabel label4;
        private XRLabel label3;
        private XRLabel label2;
        private XRLabel xrLabel9;
        private XRLabel xrLabel6;
        private ObjectDataSource objectDataSource1;

        /// <summary>
        /// InitializeComponent must run before the report is used, since every control field stays
        /// null until it assigns them.
        /// </summary>
        public BillingDocumentsReportA4() {
            InitializeComponent();
        }

        /// <summary>
        /// Each lookup finds an element by its name in the named resource, so these strings must
        /// match the names used in the layout.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.BillingDocumentsReportA4.vsrepx");
            TopMargin = c.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = c.GetControl<BottomMarginBand>("BottomMargin");
            Detail = c.GetControl<DetailBand>("Detail");
            ReportHeader = c.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = c.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = c.GetControl<ReportFooterBand>("ReportFooter");
            DetailReport = c.GetControl<DetailReportBand>("DetailReport");
            label1 = c.GetControl<XRLabel>("label1");
            xrLabel1 = c.GetControl<XRLabel>("xrLabel1");
            xrLabel2 = c.GetControl<XRLabel>("xrLabel2");
            xrLabel3 = c.GetControl<XRLabel>("xrLabel3");
            xrTable1 = c.GetControl<XRTable>("xrTable1");
            xrTableRow1 = c.GetControl<XRTableRow>("xrTableRow1");
            xrTableCell1 = c.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell2 = c.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell8 = c.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell7 = c.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell9 = c.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = c.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell3 = c.GetControl<XRTableCell>("xrTableCell3");
            xrLabel4 = c.GetControl<XRLabel>("xrLabel4");
            xrPageInfo1 = c.GetControl<XRPageInfo>("xrPageInfo1");
            Detail1 = c.GetControl<DetailBand>("Detail1");
            GroupHeader1 = c.GetControl<GroupHeaderBand>("GroupHeader1");
            GroupFooter1 = c.GetControl<GroupFooterBand>("GroupFooter1");
            xrTable3 = c.GetControl<XRTable>("xrTable3");
            xrTableRow3 = c.GetControl<XRTableRow>("xrTableRow3");
            xrTableCell15 = c.GetControl<XRTableCell>("xrTableCell15");
            xrTableCell16 = c.GetControl<XRTableCell>("xrTableCell16");
            xrTableCell17 = c.GetControl<XRTableCell>("xrTableCell17");
            xrTableCell18 = c.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell19 = c.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell20 = c.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell21 = c.GetControl<XRTableCell>("xrTableCell21");
            xrLabel5 = c.GetControl<XRLabel>("xrLabel5");
            label4 = c.GetControl<XRLabel>("label4");
            label3 = c.GetControl<XRLabel>("label3");
            label2 = c.GetControl<XRLabel>("label2");
            xrLabel9 = c.GetControl<XRLabel>("xrLabel9");
            xrLabel6 = c.GetControl<XRLabel>("xrLabel6");
            objectDataSource1 = c.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.BillingDocumentsData);
        }
    }
}
