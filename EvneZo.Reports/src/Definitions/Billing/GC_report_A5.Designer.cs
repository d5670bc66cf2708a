#pragma warning disable 1591

namespace EvneZo.Reports.Definitions.Billing {
    // Designer half of GC_report_A5: the bands, parameters and data source that the
    // goods-document layouts (see GT_report_A5) bind by name.
    partial class GC_report_A5 {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.SubBand bandLinesHeader;
        private DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;

        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.GC_report_A5.vsrepx");

            TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            ReportFooter1 = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            bandLinesHeader = c.GetControl<DevExpress.XtraReports.UI.SubBand>("bandLinesHeader");
            xrTableHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            xrPageInfo1 = c.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            DocumentCopy = c.GetParameter("DocumentCopy");
            ShowMeasureUnitColumn = c.GetParameter("ShowMeasureUnitColumn");
            ShowRowNumberColumn = c.GetParameter("ShowRowNumberColumn");
            this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
