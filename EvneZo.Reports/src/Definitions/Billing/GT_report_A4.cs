#pragma warning disable 1591

namespace EvneZo.Reports.Definitions.Billing {
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraPrinting.Drawing;
    using DevExpress.XtraReports.Parameters;
    using DevExpress.Data.Filtering;
    using DevExpress.DataAccess.ObjectBinding;
    
    /// <summary>
    /// Every field below is assigned only inside InitializeComponent, so none of them can be used
    /// before the constructor has run it.
    /// </summary>
    public class GT_report_A4 : XtraReport {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel6;
        private XRPanel xrPanel2;
        private XRPanel xrPanel1;
        private XRPanel xrPanel3;
        private XRPanel xrPanel5;
        private XRPanel xrPanel4;
        private XRPictureBox xrPictureBoxLogo;
        private XRLabel xrLabel12;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel10;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel lblCustomerName;
        private XRLabel lblCustomerTaxID;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrLabel27;
        private XRLabel xrLabel29;
        private XRLabel lblInvoiceName;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel24;
        private SubBand bandLinesHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell6;
        private XRLabel xrLabel1;
        private XRLabel xrLabel17;
        private SubBand SubBandQrcode;
        private XRLabel xrLabel18;
        private XRBarCode xrATQrCode;
        private XRBarCode xrBarCode1;
        private XRLabel xrLabel19;
        private XRPageInfo xrPageInfo1;
        private DetailBand Detail1;
        private ReportFooterBand ReportFooter1;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow4;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell8;
        private XRLabel xrLabel20;
        private ObjectDataSource objectDataSource1;
        /// <summary>
        /// DocumentCopy, ShowMeasureUnitColumn and ShowRowNumberColumn are fetched from the layout
        /// by name; nothing in this class reads or sets their values.
        /// </summary>
        private Parameter DocumentCopy;
        private Parameter ShowMeasureUnitColumn;
        private Parameter ShowRowNumberColumn;
        private XRTableCell tableCell1;
        private XRTableCell tableCell2;
        
        public GT_report_A4() {
            InitializeComponent();
        }
        
        /// <summary>
        /// The resource name given to ReportInitializer must match the embedded layout's full name,
        /// and each string passed to GetControl, GetParameter or GetDataSource must match an
        /// element name inside it, so renaming a control in the layout means changing its string
        /// here as well.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer initializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.GT_report_A4.vsrepx");
            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            xrLabel6 = initializer.GetControl<XRLabel>("xrLabel6");
            xrPanel2 = initializer.GetControl<XRPanel>("xrPanel2");
            xrPanel1 = initializer.GetControl<XRPanel>("xrPanel1");
            xrPanel3 = initializer.GetControl<XRPanel>("xrPanel3");
            xrPanel5 = initializer.GetControl<XRPanel>("xrPanel5");
            xrPanel4 = initializer.GetControl<XRPanel>("xrPanel4");
            xrPictureBoxLogo = initializer.GetControl<XRPictureBox>("xrPictureBoxLogo");
            xrLabel12 = initializer.GetControl<XRLabel>("xrLabel12");
            xrLabel15 = initializer.GetControl<XRLabel>("xrLabel15");
            xrLabel16 = initializer.GetControl<XRLabel>("xrLabel16");
            xrLabel10 = initializer.GetControl<XRLabel>("xrLabel10");
            xrLabel7 = initializer.GetControl<XRLabel>("xrLabel7");
            xrLabel8 = initializer.GetControl<XRLabel>("xrLabel8");
            xrLabel9 = initializer.GetControl<XRLabel>("xrLabel9");
            xrLabel11 = initializer.GetControl<XRLabel>("xrLabel11");
            lblCustomerName = initializer.GetControl<XRLabel>("lblCustomerName");
            lblCustomerTaxID = initializer.GetControl<XRLabel>("lblCustomerTaxID");
            xrLabel22 = initializer.GetControl<XRLabel>("xrLabel22");
            xrLabel23 = initializer.GetControl<XRLabel>("xrLabel23");
            xrLabel27 = initializer.GetControl<XRLabel>("xrLabel27");
            xrLabel29 = initializer.GetControl<XRLabel>("xrLabel29");
            lblInvoiceName = initializer.GetControl<XRLabel>("lblInvoiceName");
            xrLabel13 = initializer.GetControl<XRLabel>("xrLabel13");
            xrLabel14 = initializer.GetControl<XRLabel>("xrLabel14");
            xrLabel24 = initializer.GetControl<XRLabel>("xrLabel24");
            bandLinesHeader = initializer.GetControl<SubBand>("bandLinesHeader");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell6 = initializer.GetControl<XRTableCell>("xrTableCell6");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            xrLabel17 = initializer.GetControl<XRLabel>("xrLabel17");
            SubBandQrcode = initializer.GetControl<SubBand>("SubBandQrcode");
            xrLabel18 = initializer.GetControl<XRLabel>("xrLabel18");
            xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");
            xrLabel19 = initializer.GetControl<XRLabel>("xrLabel19");
            xrPageInfo1 = initializer.GetControl<XRPageInfo>("xrPageInfo1");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            ReportFooter1 = initializer.GetControl<ReportFooterBand>("ReportFooter1");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrLabel20 = initializer.GetControl<XRLabel>("xrLabel20");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            tableCell2 = initializer.GetControl<XRTableCell>("tableCell2");
            DocumentCopy = initializer.GetParameter("DocumentCopy");
            ShowMeasureUnitColumn = initializer.GetParameter("ShowMeasureUnitColumn");
            ShowRowNumberColumn = initializer.GetParameter("ShowRowNumberColumn");
            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    } 
}
