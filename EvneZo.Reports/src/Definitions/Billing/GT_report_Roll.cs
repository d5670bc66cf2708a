/*
 * Billing report class whose layout is defined in an embedded .vsrepx definition rather than built
 * in code. The constructor calls InitializeComponent. That method creates a ReportInitializer from
 * this report and the definition's resource name. It then asks the initializer, by name, for each
 * band, table, row, cell, picture, barcode, label, the DocumentCopy parameter and the object data
 * source, and stores each in its field. Finally it points the data source at the
 * ReportBillingDocumentHeader type.
 */
namespace EvneZo.Reports.Definitions.Billing {
    using DevExpress.DataAccess.ObjectBinding;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.Parameters;
    using DevExpress.XtraReports.UI;
    
    public class GT_report_Roll : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Every field from here down has no initializer and is assigned only in
        /// InitializeComponent, by a string name that must match the control name in the .vsrepx
        /// definition.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRTable xrTable4;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow4;
        private XRTableRow xrTableRowOrgName;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow8;
        private XRTableRow xrTableRow10;
        private XRTableRow xrTableRow30;
        private XRTableRow xrTableRow31;
        private XRTableRow xrTableRow36;
        private XRTableRow xrTableRow17;
        private XRTableRow xrTableRow41;
        private XRTableRow xrTableRow19;
        private XRTableRow xrTableRow42;
        private XRTableCell xrTableCell25;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell59;
        private XRTable xrTable1;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell13;
        private XRTable xrTableTotalsAndMessages;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow25;
        private XRTableRow xrTableRow29;
        private XRTableRow xrTableRow43;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell60;
        private XRLabel xrLabel5;
        private XRBarCode xrATQrCode;
        private XRBarCode xrBarCode1;
        private DetailBand Detail1;
        private ReportFooterBand ReportFooter1;
        private XRTable tableLines;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow21;
        private XRTableRow xrTableRow2;
        private XRTableRow xrTableRow37;
        private XRTableRow xrTableRow38;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private XRLabel xrLabel1;
        /// <summary>
        /// Its DataSource is set to a Type, ReportBillingDocumentHeader, not to an object instance,
        /// so no header data is supplied in this class.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        /// <summary>
        /// Comes from the definition's parameter list through GetParameter, not GetControl like the
        /// other fields; its value is not read or set anywhere in this class.
        /// </summary>
        private Parameter DocumentCopy;
        
        public GT_report_Roll() {
            // Must run first, because every control field stays null until InitializeComponent
            // assigns it.
            InitializeComponent();
        }
        
        /// <summary>
        /// The fetches can be reordered freely, but objectDataSource1 must be fetched before its
        /// DataSource property is set.
        /// </summary>
        private void InitializeComponent() {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.GT_report_Roll.vsrepx");
            
            // bands
            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            
            // header table
            xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            xrTableRow12 = initializer.GetControl<XRTableRow>("xrTableRow12");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableRowOrgName = initializer.GetControl<XRTableRow>("xrTableRowOrgName");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow11 = initializer.GetControl<XRTableRow>("xrTableRow11");
            xrTableRow14 = initializer.GetControl<XRTableRow>("xrTableRow14");
            xrTableRow13 = initializer.GetControl<XRTableRow>("xrTableRow13");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableRow10 = initializer.GetControl<XRTableRow>("xrTableRow10");
            xrTableRow30 = initializer.GetControl<XRTableRow>("xrTableRow30");
            xrTableRow31 = initializer.GetControl<XRTableRow>("xrTableRow31");
            xrTableRow36 = initializer.GetControl<XRTableRow>("xrTableRow36");
            xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            xrTableRow41 = initializer.GetControl<XRTableRow>("xrTableRow41");
            xrTableRow19 = initializer.GetControl<XRTableRow>("xrTableRow19");
            xrTableRow42 = initializer.GetControl<XRTableRow>("xrTableRow42");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell21 = initializer.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell53 = initializer.GetControl<XRTableCell>("xrTableCell53");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell58 = initializer.GetControl<XRTableCell>("xrTableCell58");
            xrTableCell31 = initializer.GetControl<XRTableCell>("xrTableCell31");
            xrTableCell59 = initializer.GetControl<XRTableCell>("xrTableCell59");
            
            // column headers
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell6 = initializer.GetControl<XRTableCell>("xrTableCell6");
            xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            
            // totals and messages
            xrTableTotalsAndMessages = initializer.GetControl<XRTable>("xrTableTotalsAndMessages");
            xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow25 = initializer.GetControl<XRTableRow>("xrTableRow25");
            xrTableRow29 = initializer.GetControl<XRTableRow>("xrTableRow29");
            xrTableRow43 = initializer.GetControl<XRTableRow>("xrTableRow43");
            xrTableCell40 = initializer.GetControl<XRTableCell>("xrTableCell40");
            xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            xrTableCell42 = initializer.GetControl<XRTableCell>("xrTableCell42");
            xrTableCell48 = initializer.GetControl<XRTableCell>("xrTableCell48");
            xrTableCell60 = initializer.GetControl<XRTableCell>("xrTableCell60");
            xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");
            
            // document lines
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            ReportFooter1 = initializer.GetControl<ReportFooterBand>("ReportFooter1");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow15 = initializer.GetControl<XRTableRow>("xrTableRow15");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow21 = initializer.GetControl<XRTableRow>("xrTableRow21");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableRow37 = initializer.GetControl<XRTableRow>("xrTableRow37");
            xrTableRow38 = initializer.GetControl<XRTableRow>("xrTableRow38");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrTableCell54 = initializer.GetControl<XRTableCell>("xrTableCell54");
            xrTableCell55 = initializer.GetControl<XRTableCell>("xrTableCell55");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            
            // parameters and data source
            DocumentCopy = initializer.GetParameter("DocumentCopy");
            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
