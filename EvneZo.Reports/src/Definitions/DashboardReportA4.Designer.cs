namespace EvneZo.Reports.Definitions {
    /// <summary>
    /// DashboardReportA4 클래스입니다.
    /// </summary>
    public class DashboardReportA4 : DevExpress.XtraReports.UI.XtraReport {
        
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        
        private DevExpress.XtraReports.UI.DetailBand Detail;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport2;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport3;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport4;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport5;
        
        private DevExpress.XtraReports.UI.XRLabel label1;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;

        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader2;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        
        private DevExpress.XtraReports.UI.DetailBand Detail3;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader3;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter3;
        
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        
        private DevExpress.XtraReports.UI.XRTable xrTable9;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        
        private DevExpress.XtraReports.UI.DetailBand Detail4;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader4;
        
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        
        private DevExpress.XtraReports.UI.XRTable xrTable8;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        
        private DevExpress.XtraReports.UI.DetailBand Detail5;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader5;
        
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        
        private DevExpress.XtraReports.UI.XRTable xrTable6;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        
        private DevExpress.XtraReports.UI.DetailBand Detail6;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader6;
        
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter2;
        
        private DevExpress.XtraReports.UI.XRTable xrTable7;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel label2;

        public DashboardReportA4() {
            this.InitializeComponent();
        }

        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer ri = new DevExpress.XtraReports.ReportInitializer(((DevExpress.XtraReports.UI.XtraReport)(this)), "EvneZo.Reports.Definitions.DashboardReportA4.vsrepx");
            this.TopMargin = ri.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = ri.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageFooter = ri.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.DetailReport = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.DetailReport1 = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport1");
            this.DetailReport2 = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport2");
            this.DetailReport3 = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport3");
            this.DetailReport4 = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport4");
            this.DetailReport5 = ri.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport5");
            this.label1 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.xrLabel9 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrLabel13 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel13");
            this.xrLabel14 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel14");
            this.xrLabel1 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrPageInfo1 = ri.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            this.Detail1 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.ReportHeader1 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader1");
            this.GroupHeader1 = ri.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupFooter1 = ri.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter1");
            this.xrTable2 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrTableRow2 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell2 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell4 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTable1 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrLabel2 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrTableRow1 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableCell10 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableCell17 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            this.xrTableCell18 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            this.xrLabel10 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            this.xrLabel20 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel20");
            this.xrLabel5 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.Detail2 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail2");
            this.ReportHeader2 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader2");
            this.GroupHeader2 = ri.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.GroupFooter2 = ri.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter2");
            this.xrTable3 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTableRow3 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableCell5 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell3 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell6 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            this.xrTable5 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrLabel3 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrTableRow5 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableCell19 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            this.xrTableCell20 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell21 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrLabel11 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel11");
            this.xrLabel21 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel21");
            this.xrLabel15 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel15");
            this.Detail3 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail3");
            this.ReportHeader3 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader3");
            this.GroupHeader3 = ri.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader3");
            this.GroupFooter3 = ri.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter3");
            this.xrTable4 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable4");
            this.xrTableRow4 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            this.xrTableCell7 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            this.xrTableCell9 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell8 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTable9 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable9");
            this.xrLabel4 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrTableRow9 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableCell22 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell23 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell24 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrLabel12 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel12");
            this.xrLabel22 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel22");
            this.xrLabel16 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel16");
            this.Detail4 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail4");
            this.ReportHeader4 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader4");
            this.ReportFooter = ri.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.xrTable8 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable8");
            this.xrTableRow8 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell15 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTableCell16 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            this.xrLabel8 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            this.xrLabel19 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel19");
            this.Detail5 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail5");
            this.ReportHeader5 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader5");
            this.ReportFooter1 = ri.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            this.xrTable6 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable6");
            this.xrTableRow6 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            this.xrTableCell11 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrTableCell12 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrLabel6 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrLabel17 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel17");
            this.Detail6 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail6");
            this.ReportHeader6 = ri.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader6");
            this.ReportFooter2 = ri.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter2");
            this.xrTable7 = ri.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable7");
            this.xrTableRow7 = ri.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            this.xrTableCell13 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            this.xrTableCell14 = ri.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrLabel7 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.xrLabel18 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel18");
            this.label2 = ri.GetControl<DevExpress.XtraReports.UI.XRLabel>("label2");
            this.objectDataSource1 = ri.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.DashboardReportData);
        }
    }
}
