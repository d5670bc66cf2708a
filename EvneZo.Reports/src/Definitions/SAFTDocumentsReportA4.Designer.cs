namespace EvneZo.Reports.Definitions {
    
    
    public class SAFTDocumentsReportA4 : DevExpress.XtraReports.UI.XtraReport {
        
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        
        private DevExpress.XtraReports.UI.DetailBand Detail;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport2;
        
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport3;
        
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel38;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader2;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        
        private DevExpress.XtraReports.UI.XRTable xrTable6;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel41;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel57;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel42;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        
        private DevExpress.XtraReports.UI.DetailBand Detail3;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader3;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter3;
        
        private DevExpress.XtraReports.UI.XRTable xrTable7;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel48;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel50;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        
        private DevExpress.XtraReports.UI.DetailBand Detail4;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader4;
        
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader4;
        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter4;
        
        private DevExpress.XtraReports.UI.XRTable xrTable8;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel55;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel58;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel54;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel56;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel45;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel40;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo;
        
        public SAFTDocumentsReportA4() {
            this.InitializeComponent();
        }
        
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer resourceInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.SAFTDocumentsReportA4.vsrepx");
            this.TopMargin= resourceInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin= resourceInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader= resourceInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.DetailReport= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.DetailReport1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport1");
            this.DetailReport2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport2");
            this.DetailReport3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport3");
            this.PageFooter= resourceInitializer.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrLabel2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrLabel4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrLabel5= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrLabel7= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.Detail1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.ReportHeader1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader1");
            this.GroupHeader1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupFooter1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter1");
            this.xrTable5= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTableRow5= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow6= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            this.xrTableRow1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableCell18= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            this.xrTableCell1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell20= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell21= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableCell23= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell13= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            this.xrLabel37= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel37");
            this.xrLabel25= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrLabel36= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel36");
            this.xrLabel38= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel38");
            this.xrLabel16= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel16");
            this.xrLabel35= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel35");
            this.xrLabel15= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel15");
            this.xrLabel17= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel17");
            this.xrLabel6= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrLabel19= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel19");
            this.xrLabel18= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel18");
            this.xrLabel8= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            this.Detail2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail2");
            this.GroupHeader2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.ReportHeader2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader2");
            this.GroupFooter2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter2");
            this.xrTable6= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable6");
            this.xrTableRow7= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            this.xrTableRow8= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableRow2= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell24= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableCell27= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell5= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell6= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            this.xrTableCell28= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            this.xrTableCell29= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell14= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrLabel9= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrLabel41= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel41");
            this.xrLabel57= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel57");
            this.xrLabel42= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel42");
            this.xrLabel22= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel22");
            this.xrLabel23= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel23");
            this.xrLabel20= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel20");
            this.xrLabel21= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel21");
            this.xrLabel43= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel43");
            this.xrLabel26= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel26");
            this.xrLabel24= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel24");
            this.xrLabel10= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            this.Detail3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail3");
            this.ReportHeader3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader3");
            this.GroupHeader3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader3");
            this.GroupFooter3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter3");
            this.xrTable7= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable7");
            this.xrTableRow9= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableRow3= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableCell30= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            this.xrTableCell7= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            this.xrTableCell33= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            this.xrTableCell8= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell34= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            this.xrTableCell15= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrLabel49= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel49");
            this.xrLabel48= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel48");
            this.xrLabel27= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel27");
            this.xrLabel50= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel50");
            this.xrLabel28= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel28");
            this.xrLabel29= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel29");
            this.xrLabel47= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel47");
            this.xrLabel11= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel11");
            this.xrLabel32= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel32");
            this.xrLabel30= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel30");
            this.xrLabel12= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel12");
            this.Detail4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail4");
            this.ReportHeader4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader4");
            this.GroupHeader4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader4");
            this.GroupFooter4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter4");
            this.xrTable8= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable8");
            this.xrTableRow10= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            this.xrTableRow4= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            this.xrTableCell35= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell10= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableCell38= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            this.xrTableCell11= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrTableCell12= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrTableCell39= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            this.xrTableCell16= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            this.xrLabel55= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel55");
            this.xrLabel58= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel58");
            this.xrLabel54= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel54");
            this.xrLabel33= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel33");
            this.xrLabel56= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel56");
            this.xrLabel34= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel34");
            this.xrLabel39= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel39");
            this.xrLabel53= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel53");
            this.xrLabel13= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel13");
            this.xrLabel45= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel45");
            this.xrLabel40= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel40");
            this.xrLabel14= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel14");
            this.xrLabel1= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.pageInfo= resourceInitializer.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("pageInfo");
            this.objectDataSource1 = resourceInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportSAFT);
        }
    }
}
