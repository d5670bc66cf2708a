namespace EvneZo.Reports.Definitions {
    using DevExpress.XtraReports.UI;
    
    public class LoyaltyCustomersReportA4 : DevExpress.XtraReports.UI.XtraReport {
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
        private XRTableRow xrTableRow8;
        private XRTableRow xrTableRow6;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell13;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell8;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel xrLabel17;
        private XRPageInfo xrPageInfo1;
        
        public LoyaltyCustomersReportA4() {
            this.InitializeComponent();
        }

        private void InitializeComponent () {
            DevExpress.XtraReports.ReportInitializer reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.LoyaltyCustomersReportA4.vsrepx");
            TopMargin = reportInitializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = reportInitializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = reportInitializer.GetControl<DetailBand>("Detail");
            ReportHeader = reportInitializer.GetControl<ReportHeaderBand>("ReportHeader");
            DetailReport = reportInitializer.GetControl<DetailReportBand>("DetailReport");
            PageFooter = reportInitializer.GetControl<PageFooterBand>("PageFooter");
            xrTable3 = reportInitializer.GetControl<XRTable>("xrTable3");
            xrTableRow12 = reportInitializer.GetControl<XRTableRow>("xrTableRow12");
            xrTableRow24 = reportInitializer.GetControl<XRTableRow>("xrTableRow24");
            xrTableRowOrgName = reportInitializer.GetControl<XRTableRow>("xrTableRowOrgName");
            xrTableRow9 = reportInitializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow11 = reportInitializer.GetControl<XRTableRow>("xrTableRow11");
            xrTableRow10 = reportInitializer.GetControl<XRTableRow>("xrTableRow10");
            xrTableCell25 = reportInitializer.GetControl<XRTableCell>("xrTableCell25");
            xrTableCell26 = reportInitializer.GetControl<XRTableCell>("xrTableCell26");
            xrTableCell20 = reportInitializer.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell18 = reportInitializer.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell1 = reportInitializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell4 = reportInitializer.GetControl<XRTableCell>("xrTableCell4");
            Detail1 = reportInitializer.GetControl<DetailBand>("Detail1");
            ReportHeader1 = reportInitializer.GetControl<ReportHeaderBand>("ReportHeader1");
            xrTableCustomers = reportInitializer.GetControl<XRTable>("xrTableCustomers");
            xrTableRow1 = reportInitializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow8 = reportInitializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableRow6 = reportInitializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableRow7 = reportInitializer.GetControl<XRTableRow>("xrTableRow7");
            xrTableCell2 = reportInitializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell3 = reportInitializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell10 = reportInitializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell5 = reportInitializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell24 = reportInitializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell19 = reportInitializer.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell21 = reportInitializer.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell22 = reportInitializer.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell13 = reportInitializer.GetControl<XRTableCell>("xrTableCell13");
            xrTable1 = reportInitializer.GetControl<XRTable>("xrTable1");
            xrTableRow2 = reportInitializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableCell6 = reportInitializer.GetControl<XRTableCell>("xrTableCell6");
            xrTableCell7 = reportInitializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell9 = reportInitializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell8 = reportInitializer.GetControl<XRTableCell>("xrTableCell8");
            xrLabel17 = reportInitializer.GetControl<XRLabel>("xrLabel17");
            xrPageInfo1 = reportInitializer.GetControl<XRPageInfo>("xrPageInfo1");
            objectDataSource1 = reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.LoyaltyCustomersHeader);
        }
    }
}
