/*
 * Builds a DevExpress report whose whole layout comes from a layout named by a string, not from
 * code in this class. The constructor runs InitializeComponent. It creates one ReportInitializer
 * for this report and that layout name, then fills every declared field by asking it for the
 * control, parameter or data source stored under the field's own name. The bands cover margins,
 * report and page headers and footers, a main detail band and two detail report bands. The
 * initializer's grouping comments assign the tables to the header, the totals and messages, the
 * document lines and the taxes. No field is assigned anywhere else, so each one stays null until
 * the constructor has finished.
 */
using DevExpress.XtraPrinting;

namespace EvneZo.Reports.Definitions.Billing {
    /// <summary>
    /// Derives from XtraReport, so printing, preview and export go through the standard report API.
    /// The class adds no logic of its own beyond binding its fields to the loaded layout.
    /// </summary>
    public class FS_report_Roll_57 : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Callers that set DocumentCopy or work with the data source after construction depend on
        /// this call having run, because every field is null until InitializeComponent assigns it.
        /// </summary>
        public FS_report_Roll_57() {
            InitializeComponent();
        }

        #region Designer generated code

        /// <summary>
        /// Each field is fetched in InitializeComponent by nameof(field) with the same type
        /// argument as its declaration. Renaming a field therefore changes the lookup key, and the
        /// new name must match the control name held in the layout. Changing a field's declared
        /// type also changes the type requested from GetControl.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// The two detail report bands are separate lookups. Nothing in this class sets the data
        /// member either band iterates, so what each one repeats over is defined by the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportLines;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportTaxes;
        private DevExpress.XtraReports.UI.XRTable TableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow31;
        /// <summary>
        /// This row is fetched by its exact field name, like every other row, so the layout must
        /// keep a row under the same name.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow tableRow2;
        private DevExpress.XtraReports.UI.XRTableRow tableRow3;
        private DevExpress.XtraReports.UI.XRTableRow tableRow4;
        private DevExpress.XtraReports.UI.XRTableRow tableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow33;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow34;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow44;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        /// <summary>
        /// This field is requested as an XRPictureBox, so the layout's control with this name must
        /// be a picture box and not a table cell.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell2;
        private DevExpress.XtraReports.UI.XRTableCell tableCell4;
        private DevExpress.XtraReports.UI.XRTableCell tableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell65;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell66;
        private DevExpress.XtraReports.UI.XRLabel label1;
        /// <summary>
        /// The second table field after TableHeader. Its rows and cells are declared in the block
        /// below and looked up in the same order they are listed here.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableTotalsAndMessages;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow42;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow43;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow39;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow40;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow35;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow36;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow37;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell61;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell59;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell56;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell67;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// Both barcode fields are plain XRBarCode lookups. Nothing here sets their symbology or
        /// text, so what they encode comes entirely from the layout's settings and bindings.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode2;
        /// <summary>
        /// There are three DetailBand fields: Detail, Detail1 and Detail2. Each is a distinct
        /// control resolved under its own name, so they cannot share a name in the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        /// <summary>
        /// The lines table is requested separately from its rows and cells. Each of those is also
        /// its own named lookup, so adding a column in the layout needs a matching field here only
        /// if code must reach that cell.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        /// <summary>
        /// The only data source field. It is obtained through GetDataSource rather than GetControl,
        /// because a data source is a component of the report and not a printable control.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        /// <summary>
        /// xrTable2 and xrTable3 fall under the taxes group in InitializeComponent. Each is fetched
        /// independently of ReportHeader1 and Detail2, with no link between them set in code.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell tableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        /// <summary>
        /// A report parameter obtained with GetParameter. Nothing in this class reads or assigns
        /// its value, so its effect depends on expressions in the layout or on callers setting it
        /// before the document is generated.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.XRLabel label2;

        /// <summary>
        /// All lookups go through one initializer, so every field resolves against the same layout.
        /// The layout name is a string literal that includes the full namespace and class name. It
        /// is not derived from the type, so moving or renaming the class leaves the string pointing
        /// at the old name until it is edited by hand.
        /// </summary>
        private void InitializeComponent() {
            var initializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.FS_report_Roll_57.vsrepx");

            // bands
            TopMargin = initializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>(nameof(TopMargin));
            BottomMargin = initializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>(nameof(BottomMargin));
            Detail = initializer.GetControl<DevExpress.XtraReports.UI.DetailBand>(nameof(Detail));
            ReportHeader = initializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>(nameof(ReportHeader));
            PageHeader = initializer.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>(nameof(PageHeader));
            ReportFooter = initializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>(nameof(ReportFooter));
            PageFooter = initializer.GetControl<DevExpress.XtraReports.UI.PageFooterBand>(nameof(PageFooter));
            DetailReportLines = initializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>(nameof(DetailReportLines));
            DetailReportTaxes = initializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>(nameof(DetailReportTaxes));

            // header table
            TableHeader = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>(nameof(TableHeader));
            xrTableRow12 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow12));
            xrTableRow31 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow31));
            xrTableRowOrgName = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRowOrgName));
            xrTableRow9 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow9));
            xrTableRow11 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow11));
            xrTableRow14 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow14));
            tableRow2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(tableRow2));
            tableRow3 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(tableRow3));
            tableRow4 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(tableRow4));
            tableRow5 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(tableRow5));
            xrTableRow13 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow13));
            xrTableRow8 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow8));
            xrTableRow10 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow10));
            xrTableRow33 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow33));
            xrTableRow34 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow34));
            xrTableRow15 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow15));
            xrTableRow17 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow17));
            xrTableRow44 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow44));
            xrTableRow19 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow19));
            xrTableRow45 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow45));
            xrTableCell25 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell25));
            xrPictureBox1 = initializer.GetControl<DevExpress.XtraReports.UI.XRPictureBox>(nameof(xrPictureBox1));
            xrTableCell49 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell49));
            xrTableCell20 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell20));
            xrTableCell18 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell18));
            xrTableCell19 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell19));
            xrTableCell21 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell21));
            tableCell1 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(tableCell1));
            tableCell2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(tableCell2));
            tableCell4 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(tableCell4));
            tableCell5 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(tableCell5));
            xrTableCell26 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell26));
            xrTableCell22 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell22));
            xrTableCell24 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell24));
            xrTableCell23 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell23));
            xrTableCell52 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell52));
            xrTableCell53 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell53));
            xrTableCell27 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell27));
            xrTableCell29 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell29));
            xrTableCell65 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell65));
            xrTableCell31 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell31));
            xrTableCell66 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell66));
            label1 = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>(nameof(label1));

            // totals and messages table
            xrTableTotalsAndMessages = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>(nameof(xrTableTotalsAndMessages));
            xrTableRow24 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow24));
            xrTableRow16 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow16));
            xrTableRow18 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow18));
            xrTableRow20 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow20));
            xrTableRow21 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow21));
            xrTableRow22 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow22));
            xrTableRow42 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow42));
            xrTableRow43 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow43));
            xrTableRow38 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow38));
            xrTableRow39 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow39));
            xrTableRow40 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow40));
            xrTableRow35 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow35));
            xrTableRow36 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow36));
            xrTableRow37 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow37));
            xrTableRow23 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow23));
            xrTableRow25 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow25));
            xrTableRow29 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow29));
            xrTableRow26 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow26));
            xrTableRow27 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow27));
            xrTableRow46 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow46));
            xrTableCell44 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell44));
            xrTableCell32 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell32));
            xrTableCell34 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell34));
            xrTableCell33 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell33));
            xrTableCell35 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell35));
            xrTableCell36 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell36));
            xrTableCell37 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell37));
            xrTableCell38 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell38));
            xrTableCell39 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell39));
            xrTableCell40 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell40));
            xrTableCell41 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell41));
            xrTableCell61 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell61));
            xrTableCell62 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell62));
            xrTableCell57 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell57));
            xrTableCell58 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell58));
            xrTableCell59 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell59));
            xrTableCell54 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell54));
            xrTableCell55 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell55));
            xrTableCell56 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell56));
            xrTableCell43 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell43));
            xrTableCell42 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell42));
            xrTableCell48 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell48));
            xrTableCell45 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell45));
            xrTableCell46 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell46));
            xrTableCell67 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell67));
            xrLabel5 = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>(nameof(xrLabel5));
            xrATQrCode = initializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>(nameof(xrATQrCode));
            xrBarCode2 = initializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>(nameof(xrBarCode2));

            // document lines
            Detail1 = initializer.GetControl<DevExpress.XtraReports.UI.DetailBand>(nameof(Detail1));
            GroupHeader1 = initializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>(nameof(GroupHeader1));
            GroupHeader2 = initializer.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>(nameof(GroupHeader2));
            tableLines = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>(nameof(tableLines));
            xrTableRow4 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow4));
            xrTableRow5 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow5));
            xrTableRow2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow2));
            xrTableRow28 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow28));
            xrTableRow32 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow32));
            xrTableRow41 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow41));
            xrTableCell5 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell5));
            xrTableCell2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell2));
            xrTableCell11 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell11));
            xrTableCell47 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell47));
            xrTableCell51 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell51));
            xrTableCell60 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell60));
            xrLabel2 = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>(nameof(xrLabel2));
            xrLabel23 = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>(nameof(xrLabel23));

            // taxes
            Detail2 = initializer.GetControl<DevExpress.XtraReports.UI.DetailBand>(nameof(Detail2));
            ReportHeader1 = initializer.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>(nameof(ReportHeader1));
            xrTable2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>(nameof(xrTable2));
            xrTableRow3 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow3));
            xrTableRow30 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow30));
            xrTableCell8 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell8));
            xrTableCell9 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell9));
            xrTableCell10 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell10));
            xrTableCell50 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell50));
            xrTable3 = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>(nameof(xrTable3));
            tableRow1 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(tableRow1));
            xrTableRow7 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>(nameof(xrTableRow7));
            tableCell3 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(tableCell3));
            xrTableCell15 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell15));
            xrTableCell16 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell16));
            xrTableCell17 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>(nameof(xrTableCell17));
            ReportFooter1 = initializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>(nameof(ReportFooter1));
            label2 = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>(nameof(label2));

            // parameters and data
            DocumentCopy = initializer.GetParameter(nameof(DocumentCopy));
            objectDataSource1 = initializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>(nameof(objectDataSource1));
        }

        #endregion
    }
}
