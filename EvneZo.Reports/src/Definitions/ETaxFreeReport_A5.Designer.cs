namespace EvneZo.Reports.Definitions {
    /// <summary>
    /// ETaxFreeReport_A5 클래스입니다.
    /// </summary>
    public class ETaxFreeReport_A5 : DevExpress.XtraReports.UI.XtraReport {
        
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        
        private DevExpress.XtraReports.UI.DetailBand Detail;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;

        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel label1;

        public ETaxFreeReport_A5() {
            this.InitializeComponent();
        }
        
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer ri = new DevExpress.XtraReports.ReportInitializer(((DevExpress.XtraReports.UI.XtraReport)(this)), "EvneZo.Reports.Definitions.ETaxFreeReport_A5.vsrepx");
            this.TopMargin = ri.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = ri.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.DetailReport = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.PageFooter = ri.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrPictureBox1 = ri.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrBarCode1 = ri.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrLabel2 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel3 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrLabel7 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.xrLabel8 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            this.xrLabel9 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrLabel10 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            this.xrLabel11 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel11");
            this.xrLabel12 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel12");
            this.Detail1 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.ReportHeader1 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader1");
            this.xrTable1 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTableRow1 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableCell1 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell2 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell3 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrLabel4 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrLabel5 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrLabel6 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrLabel1 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.label1 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.objectDataSource1 = ri.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ETaxFree);
        }
    }
}
