using DevExpress.XtraReports.UI;
using DevExpress.Data.Filtering;
namespace EvneZo.Reports.Definitions {
    public class SupplierPaymentReportA4 : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel label11;
        private DevExpress.XtraReports.UI.XRLabel label10;
        private DevExpress.XtraReports.UI.XRLabel label9;
        private DevExpress.XtraReports.UI.XRLabel label8;
        private DevExpress.XtraReports.UI.XRLabel label7;
        private DevExpress.XtraReports.UI.XRLabel label6;
        private DevExpress.XtraReports.UI.XRLabel label5;
        private DevExpress.XtraReports.UI.XRLabel label4;
        private DevExpress.XtraReports.UI.XRLabel label3;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRLabel label12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;

        public SupplierPaymentReportA4() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer resources = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.SupplierPaymentReportA4.vsrepx");
            this.TopMargin = resources.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = resources.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageFooter = resources.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.label11 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label11");
            this.label10 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label10");
            this.label9 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label9");
            this.label8 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label8");
            this.label7 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label7");
            this.label6 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label6");
            this.label5 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label5");
            this.label4 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label4");
            this.label3 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label3");
            this.label2 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label2");
            this.label1 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.label12 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label12");
            this.xrLabel1 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrLabel5 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrLabel4 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrPageInfo1 = resources.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            this.objectDataSource1 = resources.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.SupplierPaymentsLines);
        }
    }
}
