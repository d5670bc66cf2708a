/*
 * Defines a DevExpress report whose layout comes from a resource named
 * "EvneZo.Reports.Definitions.Billing.RC_report_Roll_80.vsrepx" rather than from code. The
 * constructor runs InitializeComponent, which creates a ReportInitializer for this report and that
 * resource name. It then fills every band, table, row, cell, picture, rich text, label and barcode
 * field by looking up its name, and fetches the DocumentCopy parameter. Last, it binds
 * objectDataSource1 to the ReportBillingDocumentHeader type. In this class the fields are only
 * ever written, never read, so their use is decided by the layout.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.ObjectBinding;

namespace EvneZo.Reports.Definitions.Billing {
    /// <summary>
    /// Deriving from XtraReport makes the bands and controls looked up below part of a report that
    /// DevExpress can preview, print or export.
    /// </summary>
    public class RC_report_Roll_80 : XtraReport {

        /// <summary>
        /// Each band field is set once in InitializeComponent from the layout entry with the same
        /// name, and stays null until that method has run.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// A DetailReportBand prints its own bands once per record of a nested data member, so
        /// these two bands repeat independently of the main Detail band.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        /// <summary>
        /// The field names of this table and its rows and cells are designer names only; the layout
        /// resource decides which cell sits in which row and what each shows.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow34;
        /// <summary>
        /// This row has a hand-picked name, so the string "xrTableRowOrgName" passed to GetControl
        /// must match the name stored in the layout exactly for the lookup to find it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableRow tableRow2;
        private DevExpress.XtraReports.UI.XRTableRow tableRow3;
        private DevExpress.XtraReports.UI.XRTableRow tableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow35;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow36;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow40;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        /// <summary>
        /// A picture box declared among the table cells; its image source is not set anywhere in
        /// this class, so it comes from the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell2;
        private DevExpress.XtraReports.UI.XRTableCell tableCell3;
        private DevExpress.XtraReports.UI.XRTableCell tableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        /// <summary>
        /// Rich text control; any formatted content it shows is defined in the layout, not in code.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText xrRichText1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        /// <summary>
        /// xrTable5 has eleven row fields declared below, more than any other table here except
        /// xrTable4.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell56;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        /// <summary>
        /// Both barcode controls share the XRBarCode type; the symbology and bound value of each
        /// are not set in this code.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        /// <summary>
        /// The rows and cells declared after this table follow it in the lookup order, but their
        /// actual parent is fixed by the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        /// <summary>
        /// Fetched last in InitializeComponent; its DataSource is set to the
        /// ReportBillingDocumentHeader type instead of an instance, which gives the report that
        /// type's members to bind to while this class supplies no records itself.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        /// <summary>
        /// Second group of tables, looked up after Detail2 and ReportHeader1.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        /// <summary>
        /// The only report parameter, fetched with GetParameter rather than GetControl; this class
        /// gives it no value.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        /// <summary>
        /// All setup goes through InitializeComponent, so every field is null until this call
        /// returns.
        /// </summary>
        public RC_report_Roll_80() {
            InitializeComponent();
        }

        /// <summary>
        /// Declarations and lookups are kept in the same order. A control added to the layout
        /// therefore needs both a field above and a GetControl line here with the same name and
        /// type argument. The data source is fetched and bound only after all controls and the
        /// parameter.
        /// </summary>
        private void InitializeComponent() {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.RC_report_Roll_80.vsrepx");

            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            DetailReport1 = initializer.GetControl<DetailReportBand>("DetailReport1");
            xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            xrTableRow12 = initializer.GetControl<XRTableRow>("xrTableRow12");
            xrTableRow34 = initializer.GetControl<XRTableRow>("xrTableRow34");
            xrTableRowOrgName = initializer.GetControl<XRTableRow>("xrTableRowOrgName");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow11 = initializer.GetControl<XRTableRow>("xrTableRow11");
            xrTableRow14 = initializer.GetControl<XRTableRow>("xrTableRow14");
            tableRow1 = initializer.GetControl<XRTableRow>("tableRow1");
            tableRow2 = initializer.GetControl<XRTableRow>("tableRow2");
            tableRow3 = initializer.GetControl<XRTableRow>("tableRow3");
            tableRow4 = initializer.GetControl<XRTableRow>("tableRow4");
            xrTableRow13 = initializer.GetControl<XRTableRow>("xrTableRow13");
            xrTableRow10 = initializer.GetControl<XRTableRow>("xrTableRow10");
            xrTableRow15 = initializer.GetControl<XRTableRow>("xrTableRow15");
            xrTableRow35 = initializer.GetControl<XRTableRow>("xrTableRow35");
            xrTableRow36 = initializer.GetControl<XRTableRow>("xrTableRow36");
            xrTableRow40 = initializer.GetControl<XRTableRow>("xrTableRow40");
            xrTableRow16 = initializer.GetControl<XRTableRow>("xrTableRow16");
            xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            xrTableRow18 = initializer.GetControl<XRTableRow>("xrTableRow18");
            xrTableRow19 = initializer.GetControl<XRTableRow>("xrTableRow19");
            xrTableRow38 = initializer.GetControl<XRTableRow>("xrTableRow38");
            xrTableRow20 = initializer.GetControl<XRTableRow>("xrTableRow20");
            xrTableRow27 = initializer.GetControl<XRTableRow>("xrTableRow27");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableCell49 = initializer.GetControl<XRTableCell>("xrTableCell49");
            xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell21 = initializer.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            tableCell2 = initializer.GetControl<XRTableCell>("tableCell2");
            tableCell3 = initializer.GetControl<XRTableCell>("tableCell3");
            tableCell4 = initializer.GetControl<XRTableCell>("tableCell4");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell52 = initializer.GetControl<XRTableCell>("xrTableCell52");
            xrTableCell53 = initializer.GetControl<XRTableCell>("xrTableCell53");
            xrTableCell57 = initializer.GetControl<XRTableCell>("xrTableCell57");
            xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            xrTableCell31 = initializer.GetControl<XRTableCell>("xrTableCell31");
            xrRichText1 = initializer.GetControl<XRRichText>("xrRichText1");
            xrTableCell55 = initializer.GetControl<XRTableCell>("xrTableCell55");
            xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");
            xrTableCell43 = initializer.GetControl<XRTableCell>("xrTableCell43");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableRow7 = initializer.GetControl<XRTableRow>("xrTableRow7");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            xrTableRow24 = initializer.GetControl<XRTableRow>("xrTableRow24");
            xrTableRow21 = initializer.GetControl<XRTableRow>("xrTableRow21");
            xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow23 = initializer.GetControl<XRTableRow>("xrTableRow23");
            xrTableRow25 = initializer.GetControl<XRTableRow>("xrTableRow25");
            xrTableRow26 = initializer.GetControl<XRTableRow>("xrTableRow26");
            xrTableRow28 = initializer.GetControl<XRTableRow>("xrTableRow28");
            xrTableRow29 = initializer.GetControl<XRTableRow>("xrTableRow29");
            xrTableRow31 = initializer.GetControl<XRTableRow>("xrTableRow31");
            xrTableRow32 = initializer.GetControl<XRTableRow>("xrTableRow32");
            xrTableRow39 = initializer.GetControl<XRTableRow>("xrTableRow39");
            xrTableCell44 = initializer.GetControl<XRTableCell>("xrTableCell44");
            xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            xrTableCell34 = initializer.GetControl<XRTableCell>("xrTableCell34");
            xrTableCell35 = initializer.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell36 = initializer.GetControl<XRTableCell>("xrTableCell36");
            xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell40 = initializer.GetControl<XRTableCell>("xrTableCell40");
            xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            xrTableCell42 = initializer.GetControl<XRTableCell>("xrTableCell42");
            xrTableCell45 = initializer.GetControl<XRTableCell>("xrTableCell45");
            xrTableCell48 = initializer.GetControl<XRTableCell>("xrTableCell48");
            xrTableCell46 = initializer.GetControl<XRTableCell>("xrTableCell46");
            xrTableCell47 = initializer.GetControl<XRTableCell>("xrTableCell47");
            xrTableCell56 = initializer.GetControl<XRTableCell>("xrTableCell56");
            xrLabel7 = initializer.GetControl<XRLabel>("xrLabel7");
            xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell6 = initializer.GetControl<XRTableCell>("xrTableCell6");
            Detail2 = initializer.GetControl<DetailBand>("Detail2");
            ReportHeader1 = initializer.GetControl<ReportHeaderBand>("ReportHeader1");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableRow30 = initializer.GetControl<XRTableRow>("xrTableRow30");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell51 = initializer.GetControl<XRTableCell>("xrTableCell51");
            xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            xrTableCell16 = initializer.GetControl<XRTableCell>("xrTableCell16");
            xrTableCell17 = initializer.GetControl<XRTableCell>("xrTableCell17");
            xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");

            DocumentCopy = initializer.GetParameter("DocumentCopy");

            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
