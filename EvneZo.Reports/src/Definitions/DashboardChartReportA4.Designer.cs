namespace EvneZo.Reports.Definitions {
    using DevExpress.XtraReports.UI;
    using DevExpress.DataAccess.ObjectBinding;

    public class DashboardChartReportA4 : XtraReport {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private ReportFooterBand ReportFooter;
        private XRChart xrChart2;
        private XRChart xrChart1;
        private XRChart xrChart3;
        private XRChart xrChart4;
        private XRChart xrChart5;
        private XRChart xrChart6;
        private XRLabel label1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel1;
        private XRPageInfo xrPageInfo1;
        private ObjectDataSource objectDataSource1;
        private XRLabel label2;

        public DashboardChartReportA4() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer resources = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.DashboardChartReportA4.vsrepx");
            this.TopMargin = resources.GetControl<TopMarginBand>("TopMargin");
            this.BottomMargin = resources.GetControl<BottomMarginBand>("BottomMargin");
            this.Detail = resources.GetControl<DetailBand>("Detail");
            this.ReportHeader = resources.GetControl<ReportHeaderBand>("ReportHeader");
            this.ReportFooter = resources.GetControl<ReportFooterBand>("ReportFooter");
            this.xrChart2 = resources.GetControl<XRChart>("xrChart2");
            this.xrChart1 = resources.GetControl<XRChart>("xrChart1");
            this.xrChart3 = resources.GetControl<XRChart>("xrChart3");
            this.xrChart4 = resources.GetControl<XRChart>("xrChart4");
            this.xrChart5 = resources.GetControl<XRChart>("xrChart5");
            this.xrChart6 = resources.GetControl<XRChart>("xrChart6");
            this.label1 = resources.GetControl<XRLabel>("label1");
            this.xrLabel9 = resources.GetControl<XRLabel>("xrLabel9");
            this.xrLabel13 = resources.GetControl<XRLabel>("xrLabel13");
            this.xrLabel14 = resources.GetControl<XRLabel>("xrLabel14");
            this.xrLabel1 = resources.GetControl<XRLabel>("xrLabel1");
            this.xrPageInfo1 = resources.GetControl<XRPageInfo>("xrPageInfo1");
            this.label2 = resources.GetControl<XRLabel>("label2");
            this.objectDataSource1 = resources.GetDataSource<ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.DashboardReportData);
        }
    }
}
