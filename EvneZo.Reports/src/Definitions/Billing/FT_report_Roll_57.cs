/*
 * Gives a DevExpress report class whose bands, tables, rows, cells, labels, picture box, barcodes,
 * object data source and one parameter are all designed in an embedded layout resource rather than
 * built in code. The constructor calls InitializeComponent. That method opens the resource through
 * a ReportInitializer and looks up each designed object by its string name. It stores each result
 * in a private field so other code can reach the controls as typed references. The class holds no
 * data loading, event handlers or printing logic of its own; all of that comes from the XtraReport
 * base class and the layout.
 */
namespace EvneZo.Reports.Definitions.Billing
{

    /// <summary>
    /// Inherits rendering, preview and export from XtraReport, so an instance can be created and
    /// its document generated without any further members here.
    /// </summary>
    public class FT_report_Roll_57 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// InitializeComponent must finish before anything reads the fields below, because each
        /// field stays null until its lookup runs.
        /// </summary>
        public FT_report_Roll_57()
        {
            // Runs the field binding before the constructor returns, so a caller gets a report
            // with every control field already populated.
            InitializeComponent();
        }

        /// <summary>
        /// The ReportInitializer is built from this report and the resource name
        /// "EvneZo.Reports.Definitions.Billing.FT_report_Roll_57.vsrepx", which must match the
        /// manifest name of the embedded layout file. Each GetControl call takes a control's name
        /// in that layout and the type it expects, for example XRTableCell for "xrTableCell25".
        /// Renaming or retyping a control in the designer therefore means changing the matching
        /// string or generic argument here too. GetDataSource and GetParameter work the same way
        /// for the data source and the parameter.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.FT_report_Roll_57.vsrepx");
            this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.DetailReport1 = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport1");
            this.tableHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableHeader");
            this.xrTableRow12 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            this.xrTableRow33 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow33");
            this.xrTableRowOrgName = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRowOrgName");
            this.xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableRow11 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            this.xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableRow10 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            this.xrTableRow35 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow35");
            this.xrTableRow36 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow36");
            this.xrTableRow43 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow43");
            this.xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow16 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            this.xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableRow18 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            this.xrTableRow53 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow53");
            this.xrTableRow19 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow19");
            this.xrTableRow54 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow54");
            this.xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrTableCell49 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            this.xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell18 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            this.xrTableCell19 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            this.xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell54 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell54");
            this.xrTableCell55 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell55");
            this.xrTableCell62 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell62");
            this.xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell28 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            this.xrTableCell29 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell30 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            this.xrTableCell74 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell74");
            this.xrTableCell31 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell75 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell75");
            this.label1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.tableTotals = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableTotals");
            this.xrTableRow24 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            this.xrTableRow20 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            this.xrTableRow21 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow21");
            this.xrTableRow22 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableRow25 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            this.xrTableRow32 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow32");
            this.xrTableRow45 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow45");
            this.xrTableRow56 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow56");
            this.xrTableRow57 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow57");
            this.tableRow7 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow7");
            this.xrTableRow46 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow46");
            this.xrTableRow26 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow26");
            this.xrTableRow41 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow41");
            this.xrTableRow42 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow42");
            this.xrTableRow37 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow37");
            this.xrTableRow38 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow38");
            this.xrTableRow39 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow39");
            this.xrTableRow40 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow40");
            this.xrTableRow27 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            this.xrTableRow29 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            this.xrTableRow28 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            this.xrTableRow31 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow31");
            this.xrTableRow55 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow55");
            this.tableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow3");
            this.tableRow4 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow4");
            this.tableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow5");
            this.tableRow6 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow6");
            this.xrTableCell44 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            this.xrTableCell34 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            this.xrTableCell35 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell36 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            this.xrTableCell37 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell38 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            this.xrTableCell39 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            this.xrTableCell40 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            this.xrTableCell41 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell42 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            this.xrTableCell43 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            this.xrTableCell51 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell51");
            this.xrTableCell64 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell64");
            this.xrTableCell77 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell77");
            this.xrTableCell78 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell78");
            this.tableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell9");
            this.xrTableCell65 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell65");
            this.xrTableCell45 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell45");
            this.xrTableCell60 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell60");
            this.xrTableCell61 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell61");
            this.xrTableCell56 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell56");
            this.xrTableCell57 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell57");
            this.xrTableCell58 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell58");
            this.xrTableCell59 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell59");
            this.xrTableCell46 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            this.xrTableCell48 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            this.xrTableCell47 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            this.xrTableCell50 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell50");
            this.xrTableCell76 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell76");
            this.tableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell5");
            this.tableCell6 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell6");
            this.tableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell7");
            this.tableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell8");
            this.bandTransport = c.GetControl<DevExpress.XtraReports.UI.SubBand>("bandTransport");
            this.xrTableTransport = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableTransport");
            this.xrTableRow47 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow47");
            this.xrTableRow48 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow48");
            this.xrTableRow49 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow49");
            this.xrTableRow50 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow50");
            this.xrTableRow52 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow52");
            this.xrTableRow51 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow51");
            this.xrTableCell68 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell68");
            this.xrTableCell69 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell69");
            this.xrTableCell70 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell70");
            this.xrTableCell71 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell71");
            this.xrTableCell73 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell73");
            this.xrTableCell72 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell72");
            this.xrLabel5 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.tableRowProductName = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRowProductName");
            this.tableRowProductValues = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRowProductValues");
            this.xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow59 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow59");
            this.xrTableRow58 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow58");
            this.xrTableRow44 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow44");
            this.xrTableRow34 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow34");
            this.xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.tableCellProductName = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCellProductName");
            this.TableCellProductValues = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("TableCellProductValues");
            this.xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell80 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell80");
            this.xrTableCell79 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell79");
            this.xrTableCell63 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell63");
            this.xrTableCell53 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell53");
            this.xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrLabel2 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel23 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel23");
            this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.Detail2 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail2");
            this.ReportHeader1 = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader1");
            this.xrTableTaxes = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableTaxes");
            this.xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow30 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            this.xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableCell52 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell52");
            this.tableTaxesHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableTaxesHeader");
            this.tableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow2");
            this.tableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
            this.tableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell4");
            this.tableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            this.tableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
            this.tableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell3");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
        }

        #region Designer generated code

        /// <summary>
        /// The margin, detail, header and footer bands are the report's top-level sections; their
        /// heights and contents are set in the layout resource, not in this class.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// DetailReport and DetailReport1 are nested report bands, each able to iterate its own
        /// data member with its own bands inside. The shown code does not say which of Detail1,
        /// Detail2, GroupHeader1, GroupHeader2 or ReportHeader1 belongs to which.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        /// <summary>
        /// Table fields such as this one hold only references. Which rows sit in which table and
        /// which cells sit in which row is stored in the layout, and the declaration order here
        /// does not follow that nesting.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow33;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow35;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow36;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow43;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow53;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        /// <summary>
        /// The picture box's image source and sizing mode come from the layout; this class never
        /// assigns them.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell74;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRLabel label1;
        /// <summary>
        /// tableTotals is one of several XRTable fields, along with tableHeader, xrTableTransport,
        /// tableLines, xrTableTaxes and tableTaxesHeader. Each is looked up by its own name, so two
        /// tables can keep the same row layout without sharing any objects.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableTotals;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow45;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow56;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow57;
        private DevExpress.XtraReports.UI.XRTableRow tableRow7;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow46;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow41;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow42;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow37;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow39;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow40;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow55;
        private DevExpress.XtraReports.UI.XRTableRow tableRow3;
        private DevExpress.XtraReports.UI.XRTableRow tableRow4;
        private DevExpress.XtraReports.UI.XRTableRow tableRow5;
        private DevExpress.XtraReports.UI.XRTableRow tableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell64;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell77;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell78;
        private DevExpress.XtraReports.UI.XRTableCell tableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell65;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell61;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell56;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell59;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell76;
        private DevExpress.XtraReports.UI.XRTableCell tableCell5;
        private DevExpress.XtraReports.UI.XRTableCell tableCell6;
        private DevExpress.XtraReports.UI.XRTableCell tableCell7;
        private DevExpress.XtraReports.UI.XRTableCell tableCell8;
        /// <summary>
        /// A SubBand prints directly after the band it is attached to and can be hidden on its own,
        /// so setting bandTransport.Visible to false drops its content without touching the parent
        /// band.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand bandTransport;
        /// <summary>
        /// xrTableTransport and the six rows and cells after it are bound the same way as the other
        /// tables. Only the layout decides that they render inside bandTransport.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableTransport;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow47;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow48;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow49;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow50;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow52;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell68;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell69;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell70;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell71;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell73;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// Both barcode controls are XRBarCode instances. Their symbology, module size and bound
        /// text are configured in the layout, so changing the code type means editing the resource,
        /// not this field.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        /// <summary>
        /// The extra detail bands and group headers are distinct objects from Detail, even though
        /// they share a type. Code that changes one band's visibility or height affects only that
        /// band.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        /// <summary>
        /// tableLines and the rows and cells after it are resolved by name like every other field.
        /// Deleting one of these declarations breaks the build, because InitializeComponent still
        /// assigns it, yet the control itself stays in the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow tableRowProductName;
        private DevExpress.XtraReports.UI.XRTableRow tableRowProductValues;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow59;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow58;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow44;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow34;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell tableCellProductName;
        /// <summary>
        /// This field name starts with a capital letter, unlike its neighbours, and the string
        /// passed to GetControl uses the same spelling, so renaming either side means renaming the
        /// other.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell TableCellProductValues;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell80;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell79;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell63;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        /// <summary>
        /// The object data source's data type and member are configured in the layout resource.
        /// Nothing in this class assigns it to the report or fills it, so data must be supplied
        /// elsewhere before the document is created.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        /// <summary>
        /// xrTableTaxes and tableTaxesHeader are separate tables; the first sits in a detail band
        /// and the second is bound alongside it. Resizing a column in one does not resize the
        /// matching column in the other.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableTaxes;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTable tableTaxesHeader;
        private DevExpress.XtraReports.UI.XRTableRow tableRow2;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell4;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell2;
        private DevExpress.XtraReports.UI.XRTableCell tableCell3;
        /// <summary>
        /// Report parameter fetched with GetParameter rather than GetControl. Its Value has to be
        /// set before the document is created for the output to use it, and expressions in the
        /// layout can refer to it by the name "DocumentCopy".
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        #endregion
    }
}
