namespace EvneZo.Reports.Definitions
{
    using DevExpress.XtraReports.UI;

    public class SuppliersReportA4 : XtraReport
    {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private DetailReportBand DetailReport;
        private PageFooterBand PageFooter;
        private XRTable xrTable3;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRowOrgName;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell4;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader1;
        private XRTable xrTableCustomers;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell5;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel xrLabel17;
        private XRPageInfo xrPageInfo1;

        public SuppliersReportA4()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer __reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.SuppliersReportA4.vsrepx");

            this.TopMargin = __reportInitializer.GetControl<TopMarginBand>("TopMargin");
            this.BottomMargin = __reportInitializer.GetControl<BottomMarginBand>("BottomMargin");
            this.Detail = __reportInitializer.GetControl<DetailBand>("Detail");
            this.ReportHeader = __reportInitializer.GetControl<ReportHeaderBand>("ReportHeader");
            this.DetailReport = __reportInitializer.GetControl<DetailReportBand>("DetailReport");
            this.PageFooter = __reportInitializer.GetControl<PageFooterBand>("PageFooter");
            this.xrTable3 = __reportInitializer.GetControl<XRTable>("xrTable3");
            this.xrTableRow12 = __reportInitializer.GetControl<XRTableRow>("xrTableRow12");
            this.xrTableRow24 = __reportInitializer.GetControl<XRTableRow>("xrTableRow24");
            this.xrTableRowOrgName = __reportInitializer.GetControl<XRTableRow>("xrTableRowOrgName");
            this.xrTableRow9 = __reportInitializer.GetControl<XRTableRow>("xrTableRow9");
            this.xrTableRow11 = __reportInitializer.GetControl<XRTableRow>("xrTableRow11");
            this.xrTableRow10 = __reportInitializer.GetControl<XRTableRow>("xrTableRow10");
            this.xrTableCell25 = __reportInitializer.GetControl<XRTableCell>("xrTableCell25");
            this.xrTableCell26 = __reportInitializer.GetControl<XRTableCell>("xrTableCell26");
            this.xrTableCell20 = __reportInitializer.GetControl<XRTableCell>("xrTableCell20");
            this.xrTableCell18 = __reportInitializer.GetControl<XRTableCell>("xrTableCell18");
            this.xrTableCell1 = __reportInitializer.GetControl<XRTableCell>("xrTableCell1");
            this.xrTableCell4 = __reportInitializer.GetControl<XRTableCell>("xrTableCell4");
            this.Detail1 = __reportInitializer.GetControl<DetailBand>("Detail1");
            this.ReportHeader1 = __reportInitializer.GetControl<ReportHeaderBand>("ReportHeader1");
            this.xrTableCustomers = __reportInitializer.GetControl<XRTable>("xrTableCustomers");
            this.xrTableRow1 = __reportInitializer.GetControl<XRTableRow>("xrTableRow1");
            this.xrTableCell2 = __reportInitializer.GetControl<XRTableCell>("xrTableCell2");
            this.xrTableCell3 = __reportInitializer.GetControl<XRTableCell>("xrTableCell3");
            this.xrTableCell5 = __reportInitializer.GetControl<XRTableCell>("xrTableCell5");
            this.xrTable1 = __reportInitializer.GetControl<XRTable>("xrTable1");
            this.xrTableRow2 = __reportInitializer.GetControl<XRTableRow>("xrTableRow2");
            this.xrTableCell6 = __reportInitializer.GetControl<XRTableCell>("xrTableCell6");
            this.xrTableCell7 = __reportInitializer.GetControl<XRTableCell>("xrTableCell7");
            this.xrTableCell8 = __reportInitializer.GetControl<XRTableCell>("xrTableCell8");
            this.xrLabel17 = __reportInitializer.GetControl<XRLabel>("xrLabel17");
            this.xrPageInfo1 = __reportInitializer.GetControl<XRPageInfo>("xrPageInfo1");
            this.objectDataSource1 = __reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.SuppliersHeader);
        }
    }
}
