/*
 * A printable report whose entire layout is stored in an embedded layout resource rather than in
 * code. The constructor calls InitializeComponent, which loads that layout, looks up each named
 * band, table, cell, label, barcode, picture box, parameter and data source, and stores it in the
 * matching field. It then points the object data source at the billing document header entity
 * type.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace EvneZo.Reports.Definitions.Billing
{
    public class RC_report_notax_A5 : XtraReport
    {
        /// <summary>
        /// Each field is filled by a lookup on its own name in the layout resource, so renaming a
        /// field or a control on only one side breaks that lookup.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRLabel xrLabel13;
        /// <summary>
        /// Fetched by name like the other barcode field; its content and encoding come from the
        /// layout resource, not from this code.
        /// </summary>
        private XRBarCode xrATQrCode;
        private XRTable tableTotals;
        private XRTableRow trTotalsTitle;
        private XRTableRow trTotalsDiscount;
        private XRTableRow trTotalsTotal;
        private XRTableCell tableCell3;
        private XRTableCell tcTotalsDiscountName;
        private XRTableCell tcTotalsDiscountValue;
        private XRTableCell tcTotalsTotalName;
        private XRTableCell tcTotalsTotalValue;
        private SubBand SubBand1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel19;
        private DetailBand Detail1;
        private ReportFooterBand ReportFooter1;
        /// <summary>
        /// The line-item table; its header row sits in the separate table fetched from the
        /// bandLinesHeader sub-band.
        /// </summary>
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow25;
        private XRTableRow xrTableRow20;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell2;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell5;
        private XRLabel xrLabel1;
        private XRLabel xrLabel16;
        private XRLabel xrLabel4;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        /// <summary>
        /// After loading, InitializeComponent assigns an entity type, not an object, to this data
        /// source, which gives field bindings in the layout a schema to resolve against.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// A report parameter taken from the layout through GetParameter rather than GetControl;
        /// this code assigns it no value.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private SubBand bandLinesHeader;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell23;
        private XRTableCell tableCell2;
        private XRTableCell xrTableCell26;
        private XRLabel xrLabel17;
        private XRLabel xrLabel6;
        private XRLabel xrLabel25;
        private XRLabel xrLabel2;
        private XRBarCode xrBarCode1;
        private XRTable xrTable5;
        private XRTableRow xrTableRow24;
        private XRTableCell xrTableCell39;
        private XRTableRow xrTableRow22;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell37;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell38;
        private XRTable xrTable2;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell14;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell15;
        private XRTable xrTable1;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell8;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTable xrTable3;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell12;
        private XRPictureBox xrPictureBox1;
        private XRTableRow xrTableRow21;
        private XRTableCell xrTableCell34;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell22;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell20;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell21;
        private XRTableRow xrTableRow18;
        private XRTableCell xrTableCell29;
        private XRTableRow xrTableRow19;
        private XRTableCell xrTableCell30;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell19;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell18;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell17;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell16;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell13;

        /// <summary>
        /// Every control field stays null until InitializeComponent has run, so nothing should
        /// touch them before this call.
        /// </summary>
        public RC_report_notax_A5()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The resource name passed to ReportInitializer must match the embedded layout's full
        /// name. Every GetControl and GetParameter lookup comes before the data source is typed,
        /// and the data source line uses the field assigned by the lookup just before it, so that
        /// lookup must stay first.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer init = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.RC_report_notax_A5.vsrepx");
            TopMargin = init.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = init.GetControl<BottomMarginBand>("BottomMargin");
            Detail = init.GetControl<DetailBand>("Detail");
            ReportHeader = init.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = init.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = init.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = init.GetControl<PageFooterBand>("PageFooter");
            DetailReport = init.GetControl<DetailReportBand>("DetailReport");
            xrLabel13 = init.GetControl<XRLabel>("xrLabel13");
            xrATQrCode = init.GetControl<XRBarCode>("xrATQrCode");
            tableTotals = init.GetControl<XRTable>("tableTotals");
            trTotalsTitle = init.GetControl<XRTableRow>("trTotalsTitle");
            trTotalsDiscount = init.GetControl<XRTableRow>("trTotalsDiscount");
            trTotalsTotal = init.GetControl<XRTableRow>("trTotalsTotal");
            tableCell3 = init.GetControl<XRTableCell>("tableCell3");
            tcTotalsDiscountName = init.GetControl<XRTableCell>("tcTotalsDiscountName");
            tcTotalsDiscountValue = init.GetControl<XRTableCell>("tcTotalsDiscountValue");
            tcTotalsTotalName = init.GetControl<XRTableCell>("tcTotalsTotalName");
            tcTotalsTotalValue = init.GetControl<XRTableCell>("tcTotalsTotalValue");
            SubBand1 = init.GetControl<SubBand>("SubBand1");
            xrLabel3 = init.GetControl<XRLabel>("xrLabel3");
            xrLabel5 = init.GetControl<XRLabel>("xrLabel5");
            xrPageInfo1 = init.GetControl<XRPageInfo>("xrPageInfo1");
            xrLabel19 = init.GetControl<XRLabel>("xrLabel19");
            Detail1 = init.GetControl<DetailBand>("Detail1");
            ReportFooter1 = init.GetControl<ReportFooterBand>("ReportFooter1");
            tableLines = init.GetControl<XRTable>("tableLines");
            xrTableRow1 = init.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow25 = init.GetControl<XRTableRow>("xrTableRow25");
            xrTableRow20 = init.GetControl<XRTableRow>("xrTableRow20");
            xrTableCell7 = init.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell2 = init.GetControl<XRTableCell>("xrTableCell2");
            tableCell1 = init.GetControl<XRTableCell>("tableCell1");
            xrTableCell4 = init.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell6 = init.GetControl<XRTableCell>("xrTableCell6");
            xrTableCell5 = init.GetControl<XRTableCell>("xrTableCell5");
            xrLabel1 = init.GetControl<XRLabel>("xrLabel1");
            xrLabel16 = init.GetControl<XRLabel>("xrLabel16");
            xrLabel4 = init.GetControl<XRLabel>("xrLabel4");
            xrLabel10 = init.GetControl<XRLabel>("xrLabel10");
            xrLabel11 = init.GetControl<XRLabel>("xrLabel11");
            xrLabel12 = init.GetControl<XRLabel>("xrLabel12");
            bandLinesHeader = init.GetControl<SubBand>("bandLinesHeader");
            xrTableHeader = init.GetControl<XRTable>("xrTableHeader");
            xrTableRow17 = init.GetControl<XRTableRow>("xrTableRow17");
            xrTableCell24 = init.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell23 = init.GetControl<XRTableCell>("xrTableCell23");
            tableCell2 = init.GetControl<XRTableCell>("tableCell2");
            xrTableCell26 = init.GetControl<XRTableCell>("xrTableCell26");
            xrLabel17 = init.GetControl<XRLabel>("xrLabel17");
            xrLabel6 = init.GetControl<XRLabel>("xrLabel6");
            xrLabel25 = init.GetControl<XRLabel>("xrLabel25");
            xrLabel2 = init.GetControl<XRLabel>("xrLabel2");
            xrBarCode1 = init.GetControl<XRBarCode>("xrBarCode1");
            xrTable5 = init.GetControl<XRTable>("xrTable5");
            xrTableRow24 = init.GetControl<XRTableRow>("xrTableRow24");
            xrTableCell39 = init.GetControl<XRTableCell>("xrTableCell39");
            xrTableRow22 = init.GetControl<XRTableRow>("xrTableRow22");
            xrTableCell35 = init.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell37 = init.GetControl<XRTableCell>("xrTableCell37");
            xrTableRow23 = init.GetControl<XRTableRow>("xrTableRow23");
            xrTableCell36 = init.GetControl<XRTableCell>("xrTableCell36");
            xrTableCell38 = init.GetControl<XRTableCell>("xrTableCell38");
            xrTable2 = init.GetControl<XRTable>("xrTable2");
            xrTableRow9 = init.GetControl<XRTableRow>("xrTableRow9");
            xrTableCell14 = init.GetControl<XRTableCell>("xrTableCell14");
            xrTableRow16 = init.GetControl<XRTableRow>("xrTableRow16");
            xrTableCell15 = init.GetControl<XRTableCell>("xrTableCell15");
            xrTable1 = init.GetControl<XRTable>("xrTable1");
            xrTableRow3 = init.GetControl<XRTableRow>("xrTableRow3");
            xrTableCell8 = init.GetControl<XRTableCell>("xrTableCell8");
            xrTableRow8 = init.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell9 = init.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = init.GetControl<XRTableCell>("xrTableCell10");
            xrTable3 = init.GetControl<XRTable>("xrTable3");
            xrTableRow5 = init.GetControl<XRTableRow>("xrTableRow5");
            xrTableCell12 = init.GetControl<XRTableCell>("xrTableCell12");
            xrPictureBox1 = init.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableRow21 = init.GetControl<XRTableRow>("xrTableRow21");
            xrTableCell34 = init.GetControl<XRTableCell>("xrTableCell34");
            xrTableRow15 = init.GetControl<XRTableRow>("xrTableRow15");
            xrTableCell22 = init.GetControl<XRTableCell>("xrTableCell22");
            xrTableRow13 = init.GetControl<XRTableRow>("xrTableRow13");
            xrTableCell20 = init.GetControl<XRTableCell>("xrTableCell20");
            xrTableRow14 = init.GetControl<XRTableRow>("xrTableRow14");
            xrTableCell21 = init.GetControl<XRTableCell>("xrTableCell21");
            xrTableRow18 = init.GetControl<XRTableRow>("xrTableRow18");
            xrTableCell29 = init.GetControl<XRTableCell>("xrTableCell29");
            xrTableRow19 = init.GetControl<XRTableRow>("xrTableRow19");
            xrTableCell30 = init.GetControl<XRTableCell>("xrTableCell30");
            xrTableRow12 = init.GetControl<XRTableRow>("xrTableRow12");
            xrTableCell19 = init.GetControl<XRTableCell>("xrTableCell19");
            xrTableRow11 = init.GetControl<XRTableRow>("xrTableRow11");
            xrTableCell18 = init.GetControl<XRTableCell>("xrTableCell18");
            xrTableRow10 = init.GetControl<XRTableRow>("xrTableRow10");
            xrTableCell17 = init.GetControl<XRTableCell>("xrTableCell17");
            xrTableRow7 = init.GetControl<XRTableRow>("xrTableRow7");
            xrTableCell16 = init.GetControl<XRTableCell>("xrTableCell16");
            xrTableRow6 = init.GetControl<XRTableRow>("xrTableRow6");
            xrTableCell13 = init.GetControl<XRTableCell>("xrTableCell13");
            DocumentCopy = init.GetParameter("DocumentCopy");
            objectDataSource1 = init.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
