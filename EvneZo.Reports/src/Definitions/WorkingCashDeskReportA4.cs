/*
 * Declares an A4 DevExpress report whose bands, labels, tables, cells, panel, picture box and page
 * info are held as typed fields and filled in one pass when the report is constructed. The
 * constructor calls InitializeComponent, which builds a ReportInitializer from this report and a
 * resource name. It then fetches each field through that initializer by a string equal to the
 * field's name. Its last steps fetch the object data source and set that source's DataSource to
 * the WorkingCashDeskHeader type. Until that pass runs every field is null, so any code that
 * touches these controls has to run after construction.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace EvneZo.Reports.Definitions
{
    /// <summary>
    /// Derives from XtraReport, so the band and data-binding behaviour comes from the library. This
    /// class adds only typed handles to its controls and the setup of the data source.
    /// </summary>
    public class WorkingCashDeskReportA4 : XtraReport
    {
        /// <summary>
        /// No field from here on is created with new in this class. Each one is obtained in
        /// InitializeComponent by looking up its own name.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand DetailTotals;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private ReportFooterBand ReportFooter;
        /// <summary>
        /// The eight DetailReportBand fields are fetched like the rest. The C# here sets no bands,
        /// children or filters on them, so their contents are whatever the initializer hands back.
        /// </summary>
        private DetailReportBand DetailDocuments;
        private DetailReportBand DetailTotalsByDocument;
        private DetailReportBand DetailMovements;
        private DetailReportBand DetailTotalsByCategory;
        private DetailReportBand DetailTotalsByPayments;
        private DetailReportBand DetailTotalsByProduct;
        private DetailReportBand DetailTotalsByBillingNumber;
        private DetailReportBand DetailTotalsByProductType;
        private XRLabel xrLabel1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRPanel xrPanel1;
        private XRLabel xrLabel32;
        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel8;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRLabel xrLabel6;
        /// <summary>
        /// At the end of InitializeComponent its DataSource is set to a Type, not an instance. That
        /// gives the report the shape of WorkingCashDeskHeader, but no data object is assigned
        /// anywhere in this class.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader2;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTable xrTable4;
        private XRLabel xrLabel7;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell15;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader3;
        private GroupHeaderBand GroupHeader1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel22;
        private DetailBand Detail3;
        private ReportHeaderBand ReportHeader4;
        private GroupHeaderBand GroupHeader2;
        private XRTable xrTable10;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell36;
        private XRTable xrTable7;
        private XRLabel xrLabel28;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell25;
        private XRLabel xrLabel29;
        private DetailBand Detail4;
        private ReportHeaderBand ReportHeader5;
        private GroupHeaderBand GroupHeader3;
        private XRTable xrTable9;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTable xrTable5;
        private XRLabel xrLabel26;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRLabel xrLabel27;
        private DetailBand Detail5;
        private ReportHeaderBand ReportHeader6;
        private XRTable xrTable11;
        private XRTableRow xrTableRow10;
        private XRTableCell tableCell16;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTable xrTable8;
        private XRLabel xrLabel30;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private DetailBand Detail6;
        private ReportHeaderBand ReportHeader7;
        private XRTable table2;
        private XRTableRow tableRow2;
        private XRTableCell tableCell5;
        private XRTableCell tableCell6;
        private XRTableCell tableCell7;
        private XRTableCell tableCell8;
        private XRTable table1;
        private XRLabel label1;
        private XRTableRow tableRow1;
        private XRTableCell tableCell1;
        private XRTableCell tableCell2;
        private XRTableCell tableCell3;
        private XRTableCell tableCell4;
        private DetailBand Detail7;
        private ReportHeaderBand ReportHeader8;
        private GroupHeaderBand GroupHeader5;
        private GroupFooterBand GroupFooter1;
        private XRTable table4;
        private XRTableRow tableRow4;
        private XRTableCell tableCell17;
        private XRTableCell tableCell13;
        private XRTableCell tableCell14;
        private XRTableCell tableCell15;
        private XRTable table3;
        private XRLabel label2;
        private XRTableRow tableRow3;
        private XRTableCell tableCell9;
        private XRTableCell tableCell10;
        private XRTableCell tableCell11;
        private XRTableCell tableCell12;
        private XRLabel label3;
        private XRTable table5;
        private XRTableRow tableRow5;
        private XRTableCell tableCell19;
        private XRTableCell tableCell20;
        private XRTableCell tableCell21;

        /// <summary>
        /// Public parameterless constructor whose only step is InitializeComponent, so every field
        /// is assigned once construction returns.
        /// </summary>
        public WorkingCashDeskReportA4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each GetControl call pairs a field with the identical string, for example xrLabel1 with
        /// "xrLabel1". Renaming a field or its string alone breaks that pairing. The data source
        /// must be fetched before its DataSource line, because that assignment dereferences the
        /// returned object.
        /// </summary>
        private void InitializeComponent()
        {
            ReportInitializer initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.WorkingCashDeskReportA4.vsrepx");
            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            DetailTotals = initializer.GetControl<DetailBand>("DetailTotals");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            DetailDocuments = initializer.GetControl<DetailReportBand>("DetailDocuments");
            DetailTotalsByDocument = initializer.GetControl<DetailReportBand>("DetailTotalsByDocument");
            DetailMovements = initializer.GetControl<DetailReportBand>("DetailMovements");
            DetailTotalsByCategory = initializer.GetControl<DetailReportBand>("DetailTotalsByCategory");
            DetailTotalsByPayments = initializer.GetControl<DetailReportBand>("DetailTotalsByPayments");
            DetailTotalsByProduct = initializer.GetControl<DetailReportBand>("DetailTotalsByProduct");
            DetailTotalsByBillingNumber = initializer.GetControl<DetailReportBand>("DetailTotalsByBillingNumber");
            DetailTotalsByProductType = initializer.GetControl<DetailReportBand>("DetailTotalsByProductType");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            xrLabel3 = initializer.GetControl<XRLabel>("xrLabel3");
            xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            xrLabel9 = initializer.GetControl<XRLabel>("xrLabel9");
            xrLabel10 = initializer.GetControl<XRLabel>("xrLabel10");
            xrLabel11 = initializer.GetControl<XRLabel>("xrLabel11");
            xrLabel21 = initializer.GetControl<XRLabel>("xrLabel21");
            xrLabel20 = initializer.GetControl<XRLabel>("xrLabel20");
            xrLabel19 = initializer.GetControl<XRLabel>("xrLabel19");
            xrLabel18 = initializer.GetControl<XRLabel>("xrLabel18");
            xrLabel15 = initializer.GetControl<XRLabel>("xrLabel15");
            xrLabel14 = initializer.GetControl<XRLabel>("xrLabel14");
            xrLabel13 = initializer.GetControl<XRLabel>("xrLabel13");
            xrLabel12 = initializer.GetControl<XRLabel>("xrLabel12");
            xrPanel1 = initializer.GetControl<XRPanel>("xrPanel1");
            xrLabel32 = initializer.GetControl<XRLabel>("xrLabel32");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrLabel16 = initializer.GetControl<XRLabel>("xrLabel16");
            xrLabel17 = initializer.GetControl<XRLabel>("xrLabel17");
            xrPageInfo1 = initializer.GetControl<XRPageInfo>("xrPageInfo1");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            xrLabel8 = initializer.GetControl<XRLabel>("xrLabel8");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader1 = initializer.GetControl<ReportHeaderBand>("ReportHeader1");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrLabel6 = initializer.GetControl<XRLabel>("xrLabel6");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            ReportHeader2 = initializer.GetControl<ReportHeaderBand>("ReportHeader2");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell6 = initializer.GetControl<XRTableCell>("xrTableCell6");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            xrLabel7 = initializer.GetControl<XRLabel>("xrLabel7");
            xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            Detail2 = initializer.GetControl<DetailBand>("Detail2");
            ReportHeader3 = initializer.GetControl<ReportHeaderBand>("ReportHeader3");
            GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrLabel23 = initializer.GetControl<XRLabel>("xrLabel23");
            xrLabel24 = initializer.GetControl<XRLabel>("xrLabel24");
            xrLabel25 = initializer.GetControl<XRLabel>("xrLabel25");
            xrLabel22 = initializer.GetControl<XRLabel>("xrLabel22");
            Detail3 = initializer.GetControl<DetailBand>("Detail3");
            ReportHeader4 = initializer.GetControl<ReportHeaderBand>("ReportHeader4");
            GroupHeader2 = initializer.GetControl<GroupHeaderBand>("GroupHeader2");
            xrTable10 = initializer.GetControl<XRTable>("xrTable10");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell36 = initializer.GetControl<XRTableCell>("xrTableCell36");
            xrTable7 = initializer.GetControl<XRTable>("xrTable7");
            xrLabel28 = initializer.GetControl<XRLabel>("xrLabel28");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrLabel29 = initializer.GetControl<XRLabel>("xrLabel29");
            Detail4 = initializer.GetControl<DetailBand>("Detail4");
            ReportHeader5 = initializer.GetControl<ReportHeaderBand>("ReportHeader5");
            GroupHeader3 = initializer.GetControl<GroupHeaderBand>("GroupHeader3");
            xrTable9 = initializer.GetControl<XRTable>("xrTable9");
            xrTableRow7 = initializer.GetControl<XRTableRow>("xrTableRow7");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");
            xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            xrLabel26 = initializer.GetControl<XRLabel>("xrLabel26");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");
            xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            xrLabel27 = initializer.GetControl<XRLabel>("xrLabel27");
            Detail5 = initializer.GetControl<DetailBand>("Detail5");
            ReportHeader6 = initializer.GetControl<ReportHeaderBand>("ReportHeader6");
            xrTable11 = initializer.GetControl<XRTable>("xrTable11");
            xrTableRow10 = initializer.GetControl<XRTableRow>("xrTableRow10");
            tableCell16 = initializer.GetControl<XRTableCell>("tableCell16");
            xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTable8 = initializer.GetControl<XRTable>("xrTable8");
            xrLabel30 = initializer.GetControl<XRLabel>("xrLabel30");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            Detail6 = initializer.GetControl<DetailBand>("Detail6");
            ReportHeader7 = initializer.GetControl<ReportHeaderBand>("ReportHeader7");
            table2 = initializer.GetControl<XRTable>("table2");
            tableRow2 = initializer.GetControl<XRTableRow>("tableRow2");
            tableCell5 = initializer.GetControl<XRTableCell>("tableCell5");
            tableCell6 = initializer.GetControl<XRTableCell>("tableCell6");
            tableCell7 = initializer.GetControl<XRTableCell>("tableCell7");
            tableCell8 = initializer.GetControl<XRTableCell>("tableCell8");
            table1 = initializer.GetControl<XRTable>("table1");
            label1 = initializer.GetControl<XRLabel>("label1");
            tableRow1 = initializer.GetControl<XRTableRow>("tableRow1");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            tableCell2 = initializer.GetControl<XRTableCell>("tableCell2");
            tableCell3 = initializer.GetControl<XRTableCell>("tableCell3");
            tableCell4 = initializer.GetControl<XRTableCell>("tableCell4");
            Detail7 = initializer.GetControl<DetailBand>("Detail7");
            ReportHeader8 = initializer.GetControl<ReportHeaderBand>("ReportHeader8");
            GroupHeader5 = initializer.GetControl<GroupHeaderBand>("GroupHeader5");
            GroupFooter1 = initializer.GetControl<GroupFooterBand>("GroupFooter1");
            table4 = initializer.GetControl<XRTable>("table4");
            tableRow4 = initializer.GetControl<XRTableRow>("tableRow4");
            tableCell17 = initializer.GetControl<XRTableCell>("tableCell17");
            tableCell13 = initializer.GetControl<XRTableCell>("tableCell13");
            tableCell14 = initializer.GetControl<XRTableCell>("tableCell14");
            tableCell15 = initializer.GetControl<XRTableCell>("tableCell15");
            table3 = initializer.GetControl<XRTable>("table3");
            label2 = initializer.GetControl<XRLabel>("label2");
            tableRow3 = initializer.GetControl<XRTableRow>("tableRow3");
            tableCell9 = initializer.GetControl<XRTableCell>("tableCell9");
            tableCell10 = initializer.GetControl<XRTableCell>("tableCell10");
            tableCell11 = initializer.GetControl<XRTableCell>("tableCell11");
            tableCell12 = initializer.GetControl<XRTableCell>("tableCell12");
            label3 = initializer.GetControl<XRLabel>("label3");
            table5 = initializer.GetControl<XRTable>("table5");
            tableRow5 = initializer.GetControl<XRTableRow>("tableRow5");
            tableCell19 = initializer.GetControl<XRTableCell>("tableCell19");
            tableCell20 = initializer.GetControl<XRTableCell>("tableCell20");
            tableCell21 = initializer.GetControl<XRTableCell>("tableCell21");
            objectDataSource1 = initializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.WorkingCashDeskHeader);
        }
    }
}
