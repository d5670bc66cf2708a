/*
 * Builds a billing report on XtraReport by asking a ReportInitializer, created with this report
 * and a resource name ending in .vsrepx, for each band, control, parameter and data source by
 * name, and storing what it returns in private fields. The constructor is the only caller of
 * InitializeComponent, which makes all the lookups in one pass and then sets the data source to
 * the ReportBillingDocumentHeader type. No other member of this class reads the fields.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Definitions.Billing {
    /// <summary>
    /// Each field below is assigned only inside InitializeComponent and stays null until the
    /// constructor has run it.
    /// </summary>
    public class OR_report_A5 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// The eight band fields are looked up first, ahead of the controls, under the same names
        /// as the fields.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRLabel xrLabel6;
        private XRLabel xrLabel25;
        private XRBarCode xrBarCode1;
        private XRTable xrTable5;
        private XRTable xrTable2;
        private XRTable xrTable1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell38;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableRow xrTableRow2;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell7;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow19;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow16;
        private XRTableRow xrTableRow17;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow10;
        private XRTableRow xrTableRow7;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell12;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        /// <summary>
        /// A SubBand rather than a top-level band, fetched through the same generic GetControl call
        /// with the type given explicitly.
        /// </summary>
        private SubBand bandLinesHeader;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel7;
        /// <summary>
        /// Typed as XRBarCode like xrBarCode1, so both are fetched with GetControl&lt;XRBarCode&gt;
        /// and differ only in the lookup name.
        /// </summary>
        private XRBarCode xrATQrCode;
        private XRLine xrLine1;
        private XRPanel xrPanel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        private XRLabel lblTotal;
        private XRLabel lblTotal1;
        private XRLine xrLine2;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel19;
        private DetailBand Detail1;
        private ReportFooterBand ReportFooter1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private GroupFooterBand GroupFooter2;
        private GroupFooterBand GroupFooter3;
        /// <summary>
        /// The string passed to GetControl for this table is the field name, as with every other
        /// control, so renaming a field without changing its string breaks nothing here, but
        /// changing the string changes which control is bound.
        /// </summary>
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow25;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow21;
        private XRTableRow xrTableRow18;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell25;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel9;
        private XRLabel label7;
        private XRLabel label8;
        /// <summary>
        /// Assigned a Type rather than an object instance, which gives ObjectDataSource the schema
        /// of ReportBillingDocumentHeader; the rows themselves have to be supplied when the report
        /// runs.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        /// <summary>
        /// The four parameters are fetched with GetParameter after all controls, each under the
        /// same name as its field.
        /// </summary>
        private Parameter DocumentCopy;
        private Parameter ShowMeasureUnitColumn;
        private Parameter ShowDiscountColumn;
        private Parameter ShowRowNumberColumn;

        /// <summary>
        /// Constructor Por Defecto.
        /// </summary>
        public OR_report_A5() {
            // Must stay the first statement, since every field is unset until InitializeComponent
            // returns.
            InitializeComponent();
        }

        /// <summary>
        /// Works in a fixed order: bands, then controls, then parameters, then the data source. The
        /// last statement dereferences objectDataSource1, so if GetDataSource returns null the
        /// constructor throws a NullReferenceException.
        /// </summary>
        private void InitializeComponent() {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.OR_report_A5.vsrepx");

            // bands
            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");

            xrLabel6 = initializer.GetControl<XRLabel>("xrLabel6");
            xrLabel25 = initializer.GetControl<XRLabel>("xrLabel25");
            xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");
            xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            xrTableRow24 = initializer.GetControl<XRTableRow>("xrTableRow24");
            xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow23 = initializer.GetControl<XRTableRow>("xrTableRow23");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell35 = initializer.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell36 = initializer.GetControl<XRTableCell>("xrTableCell36");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow19 = initializer.GetControl<XRTableRow>("xrTableRow19");
            xrTableRow15 = initializer.GetControl<XRTableRow>("xrTableRow15");
            xrTableRow13 = initializer.GetControl<XRTableRow>("xrTableRow13");
            xrTableRow14 = initializer.GetControl<XRTableRow>("xrTableRow14");
            xrTableRow16 = initializer.GetControl<XRTableRow>("xrTableRow16");
            xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            xrTableRow12 = initializer.GetControl<XRTableRow>("xrTableRow12");
            xrTableRow11 = initializer.GetControl<XRTableRow>("xrTableRow11");
            xrTableRow10 = initializer.GetControl<XRTableRow>("xrTableRow10");
            xrTableRow7 = initializer.GetControl<XRTableRow>("xrTableRow7");
            xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell21 = initializer.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell17 = initializer.GetControl<XRTableCell>("xrTableCell17");
            xrTableCell16 = initializer.GetControl<XRTableCell>("xrTableCell16");
            xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            bandLinesHeader = initializer.GetControl<SubBand>("bandLinesHeader");
            xrTableHeader = initializer.GetControl<XRTable>("xrTableHeader");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableCell6 = initializer.GetControl<XRTableCell>("xrTableCell6");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrLabel7 = initializer.GetControl<XRLabel>("xrLabel7");
            xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            xrLine1 = initializer.GetControl<XRLine>("xrLine1");
            xrPanel1 = initializer.GetControl<XRPanel>("xrPanel1");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            lblTotal = initializer.GetControl<XRLabel>("lblTotal");
            lblTotal1 = initializer.GetControl<XRLabel>("lblTotal1");
            xrLine2 = initializer.GetControl<XRLine>("xrLine2");
            xrPageInfo1 = initializer.GetControl<XRPageInfo>("xrPageInfo1");
            xrLabel19 = initializer.GetControl<XRLabel>("xrLabel19");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            ReportFooter1 = initializer.GetControl<ReportFooterBand>("ReportFooter1");
            GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            GroupFooter1 = initializer.GetControl<GroupFooterBand>("GroupFooter1");
            GroupFooter2 = initializer.GetControl<GroupFooterBand>("GroupFooter2");
            GroupFooter3 = initializer.GetControl<GroupFooterBand>("GroupFooter3");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow25 = initializer.GetControl<XRTableRow>("xrTableRow25");
            xrTableRow20 = initializer.GetControl<XRTableRow>("xrTableRow20");
            xrTableRow21 = initializer.GetControl<XRTableRow>("xrTableRow21");
            xrTableRow18 = initializer.GetControl<XRTableRow>("xrTableRow18");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            xrTableCell34 = initializer.GetControl<XRTableCell>("xrTableCell34");
            xrTableCell40 = initializer.GetControl<XRTableCell>("xrTableCell40");
            xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            xrTableCell42 = initializer.GetControl<XRTableCell>("xrTableCell42");
            xrTableCell43 = initializer.GetControl<XRTableCell>("xrTableCell43");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrLabel3 = initializer.GetControl<XRLabel>("xrLabel3");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            xrLabel9 = initializer.GetControl<XRLabel>("xrLabel9");
            label7 = initializer.GetControl<XRLabel>("label7");
            label8 = initializer.GetControl<XRLabel>("label8");

            // parameters
            DocumentCopy = initializer.GetParameter("DocumentCopy");
            ShowMeasureUnitColumn = initializer.GetParameter("ShowMeasureUnitColumn");
            ShowDiscountColumn = initializer.GetParameter("ShowDiscountColumn");
            ShowRowNumberColumn = initializer.GetParameter("ShowRowNumberColumn");

            // data source
            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(ReportBillingDocumentHeader);
        }
    }
}
