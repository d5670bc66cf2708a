namespace EvneZo.Reports.Definitions
{
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// Summary description for Internal_AV_report_A4.
    /// </summary>
    public class Internal_AV_report_A4 : XtraReport
    {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailReportBand DetailReport;
        private PageFooterBand PageFooter;
        private XRTable xrTable5;
        private XRTable xrTable3;
        private XRTable xrTable1;
        private XRBarCode xrBarCode1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel25;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell46;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow28;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell12;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow13;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell20;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell27;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow30;
        private XRTableRow xrTableRow29;
        private XRTableRow xrTableRow27;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel9;
        private SubBand SubBand1;
        private SubBand SubBand2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private SubBand bandTotals;
        private SubBand SubBand4;
        private XRSubreport documentTaxes;
        private XRLine xrLine1;
        private XRPanel xrPanel1;
        private XRLine xrLine2;
        private XRLabel lbDocumentTotal;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel lbDocumentAffectedValue;
        private XRLabel lbDocumentAffectedValueTitle;
        private XRLabel lbDocumentDiscountTitle;
        private XRLabel lbDocumentVatTitle;
        private XRLabel lbDocumentVat;
        private XRLabel lbDocumentTotalTitle;
        private XRLabel lbDocumentDiscount;
        private XRPageInfo pageInfo;
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        public Internal_AV_report_A4()
        {
            this.InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Internal_AV_report_A4.vsrepx");
            this.TopMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.DetailReport = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.PageFooter = reportInitializer.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrTable5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTable1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrBarCode1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrLabel2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel25 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrTable3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTableRow22 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell37 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell46 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            this.xrTableRow3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow8 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell8 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableRow5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow28 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            this.xrTableRow15 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow14 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableRow13 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableCell12 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrPictureBox1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrTableCell42 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            this.xrTableCell22 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell21 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableCell20 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableHeader = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow17 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell23 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell24 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell25 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrTableCell47 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            this.xrTableCell40 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            this.xrTableCell27 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.Detail1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.ReportFooter = reportInitializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.tableLines = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow30 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            this.xrTableRow29 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            this.xrTableRow27 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            this.xrTableRow2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell5 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell48 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            this.xrTableCell29 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell31 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell49 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            this.xrTableCell44 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            this.xrTableCell41 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell11 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrLabel9 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.SubBand1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand1");
            this.SubBand2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand2");
            this.xrLabel3 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrLabel1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.bandTotals = reportInitializer.GetControl<DevExpress.XtraReports.UI.SubBand>("bandTotals");
            this.SubBand4 = reportInitializer.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand4");
            this.documentTaxes = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            this.xrLine1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine1");
            this.xrPanel1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.xrLine2 = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine2");
            this.lbDocumentTotal = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotal");
            this.lbDocumentTotalsTitle = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            this.lbDocumentAffectedValue = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValue");
            this.lbDocumentAffectedValueTitle = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValueTitle");
            this.lbDocumentDiscountTitle = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscountTitle");
            this.lbDocumentVatTitle = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVatTitle");
            this.lbDocumentVat = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVat");
            this.lbDocumentTotalTitle = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalTitle");
            this.lbDocumentDiscount = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscount");
            this.pageInfo = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("pageInfo");
            this.DocumentCopy = reportInitializer.GetParameter("DocumentCopy");
            this.objectDataSource1 = reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
        }
        #endregion
    }
}
