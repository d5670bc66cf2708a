namespace EvneZo.Reports.Definitions.Billing.SelfBilling {
    using DevExpress.XtraPrinting;
    using DevExpress.XtraPrinting.Native.LayoutAdjustment;
    using System.Drawing.Printing;
    
    
    /// <summary>
    /// Summary description for FS_report_A4.
    /// </summary>
    public class FS_report_A4 : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        
        private DevExpress.XtraReports.UI.DetailBand Detail;
        
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;

        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;

        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;

        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;

        private DevExpress.XtraReports.UI.XRLabel xrLabel25;

        private DevExpress.XtraReports.UI.XRLabel xrLabel6;

        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;

        private DevExpress.XtraReports.UI.XRTable xrTable1;

        private DevExpress.XtraReports.UI.XRTable xrTable3;

        private DevExpress.XtraReports.UI.XRTable xrTable5;

        private DevExpress.XtraReports.UI.XRLabel xrLabel2;

        private DevExpress.XtraReports.UI.XRTable xrTable2;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;

        private DevExpress.XtraReports.UI.XRLabel xrLabel5;

        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;

        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;

        private DevExpress.XtraReports.UI.XRPanel xrPanel1;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotal;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalsTitle;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValue;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValueTitle;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentDiscountTitle;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentVatTitle;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentVat;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalTitle;

        private DevExpress.XtraReports.UI.XRLabel lbDocumentDiscount;

        private DevExpress.XtraReports.UI.XRLabel xrLabel7;

        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;

        private DevExpress.XtraReports.UI.XRTable xrTableHeader;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;

        private DevExpress.XtraReports.UI.DetailBand Detail1;

        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;

        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;

        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;

        private DevExpress.XtraReports.UI.XRTable tableLines;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;

        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;

        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;

        private DevExpress.XtraReports.UI.XRLabel xrLabel9;

        private DevExpress.XtraReports.UI.XRLabel xrLabel23;

        private DevExpress.XtraReports.UI.XRLabel xrLabel13;

        private DevExpress.XtraReports.UI.XRLabel xrLabel1;

        private DevExpress.XtraReports.UI.XRLabel xrLabel4;

        private DevExpress.XtraReports.UI.XRLabel xrLabel10;

        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;

        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        public FS_report_A4()
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer((DevExpress.XtraReports.UI.XtraReport) this, "EvneZo.Reports.Definitions.Billing.SelfBilling.FS_report_A4.vsrepx");
            this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.xrLabel25 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrLabel6 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTable3 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTable5 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrLabel2 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrTable2 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableRow24 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            this.xrTableRow22 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell39 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            this.xrTableCell35 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell37 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell32 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            this.xrTableCell38 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            this.xrTableRow16 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            this.xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrLabel5 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.documentTaxes = c.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            ((DevExpress.XtraReports.UI.SubreportBase) (this.documentTaxes)).ReportSource = new TaxesReportA4();
            this.xrPanel1 = c.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.lbDocumentTotal = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotal");
            this.lbDocumentTotalsTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            this.lbDocumentAffectedValue = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValue");
            this.lbDocumentAffectedValueTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValueTitle");
            this.lbDocumentDiscountTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscountTitle");
            this.lbDocumentVatTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVatTitle");
            this.lbDocumentVat = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVat");
            this.lbDocumentTotalTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalTitle");
            this.lbDocumentDiscount = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscount");
            this.xrLabel7 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.xrPageInfo1 = c.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            this.xrTableHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrTableCell33 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            this.xrTableCell34 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            this.xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell28 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            this.xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.ReportFooter1 = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            this.tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableRow20 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            this.xrTableRow18 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            this.xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell36 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            this.xrTableCell41 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell31 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableCell43 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            this.xrTableCell14 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrTableCell15 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrLabel9 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrLabel23 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel23");
            this.xrLabel13 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel13");
            this.xrLabel1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrLabel4 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrLabel10 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
            this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
