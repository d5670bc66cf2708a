/*
 * Defines a DevExpress XtraReport whose bands, tables, rows, cells, picture, rich text, label,
 * barcodes, parameter and object data source are not built in code. They come from the layout
 * resource named in InitializeComponent. The constructor runs InitializeComponent, which opens
 * that resource through a ReportInitializer and copies each named element into a private field.
 * Code in or around the report can then reach those elements through the fields. The fields stay
 * null until the constructor has finished.
 */
namespace EvneZo.Reports.Definitions.Billing {
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraPrinting.Drawing;
    using DevExpress.DataAccess.ObjectBinding;


    /// <summary>
    /// The layout, bindings and expressions live in the resource, not here, so the fields below
    /// only give typed handles to elements whose appearance is defined elsewhere.
    /// </summary>
    public class RC_report_notax_Roll_57 : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Band fields; the layout decides their heights, contents and whether they print.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        /// <summary>
        /// Each table field is followed by the rows and cells that belong to it in the layout; the
        /// field order here does not decide where they sit on the page.
        /// </summary>
        private XRTable xrTable4;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow34;
        private XRTableRow xrTableRowOrgName;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow14;
        private XRTableRow tableRow1;
        private XRTableRow tableRow2;
        private XRTableRow tableRow3;
        private XRTableRow tableRow4;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow10;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow35;
        private XRTableRow xrTableRow36;
        private XRTableRow xrTableRow40;
        private XRTableRow xrTableRow16;
        private XRTableRow xrTableRow17;
        private XRTableRow xrTableRow18;
        private XRTableRow xrTableRow19;
        private XRTableRow xrTableRow38;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow27;
        private XRTableCell xrTableCell25;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell tableCell1;
        private XRTableCell tableCell2;
        private XRTableCell tableCell3;
        private XRTableCell tableCell4;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRRichText xrRichText1;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell43;
        private XRTable xrTable1;
        private XRTableRow xrTableRow6;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell12;
        private XRTableCell tableCell7;
        private XRTableCell xrTableCell15;
        private XRTable xrTable5;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow25;
        private XRTableRow tableRow5;
        private XRTableRow xrTableRow26;
        private XRTableRow xrTableRow28;
        private XRTableRow xrTableRow29;
        private XRTableRow xrTableRow31;
        private XRTableRow xrTableRow32;
        private XRTableRow xrTableRow39;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell tableCell5;
        private XRTableCell tableCell6;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell1;
        private XRLabel xrLabel7;
        /// <summary>
        /// Both barcode controls take their symbology and bound data from the layout resource.
        /// </summary>
        private XRBarCode xrATQrCode;
        private XRBarCode xrBarCode1;
        private DetailBand Detail1;
        private XRTable tableLines;
        private XRTableRow xrTableRow4;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell tableCell8;
        private XRTableCell xrTableCell3;
        /// <summary>
        /// The object data source the report is bound to; the layout defines its type and data
        /// members.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        /// <summary>
        /// Report parameter looked up through GetParameter rather than GetControl, so it is found
        /// among the layout's parameters, not its controls.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        /// <summary>
        /// InitializeComponent must run before anything reads the fields, so the constructor calls
        /// it first.
        /// </summary>
        public RC_report_notax_Roll_57() {
            InitializeComponent();
        }

        /// <summary>
        /// Each string passed to GetControl, GetParameter or GetDataSource must match an element
        /// name in the resource. The type argument must also match that element's class, so
        /// renaming or retyping a control in the layout means changing the matching line here as
        /// well.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.RC_report_notax_Roll_57.vsrepx");
            this.TopMargin = c.GetControl<TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DetailBand>("Detail");
            this.ReportHeader = c.GetControl<ReportHeaderBand>("ReportHeader");
            this.PageHeader = c.GetControl<PageHeaderBand>("PageHeader");
            this.ReportFooter = c.GetControl<ReportFooterBand>("ReportFooter");
            this.PageFooter = c.GetControl<PageFooterBand>("PageFooter");
            this.DetailReport = c.GetControl<DetailReportBand>("DetailReport");
            this.xrTable4 = c.GetControl<XRTable>("xrTable4");
            this.xrTableRow12 = c.GetControl<XRTableRow>("xrTableRow12");
            this.xrTableRow34 = c.GetControl<XRTableRow>("xrTableRow34");
            this.xrTableRowOrgName = c.GetControl<XRTableRow>("xrTableRowOrgName");
            this.xrTableRow9 = c.GetControl<XRTableRow>("xrTableRow9");
            this.xrTableRow11 = c.GetControl<XRTableRow>("xrTableRow11");
            this.xrTableRow14 = c.GetControl<XRTableRow>("xrTableRow14");
            this.tableRow1 = c.GetControl<XRTableRow>("tableRow1");
            this.tableRow2 = c.GetControl<XRTableRow>("tableRow2");
            this.tableRow3 = c.GetControl<XRTableRow>("tableRow3");
            this.tableRow4 = c.GetControl<XRTableRow>("tableRow4");
            this.xrTableRow13 = c.GetControl<XRTableRow>("xrTableRow13");
            this.xrTableRow10 = c.GetControl<XRTableRow>("xrTableRow10");
            this.xrTableRow15 = c.GetControl<XRTableRow>("xrTableRow15");
            this.xrTableRow35 = c.GetControl<XRTableRow>("xrTableRow35");
            this.xrTableRow36 = c.GetControl<XRTableRow>("xrTableRow36");
            this.xrTableRow40 = c.GetControl<XRTableRow>("xrTableRow40");
            this.xrTableRow16 = c.GetControl<XRTableRow>("xrTableRow16");
            this.xrTableRow17 = c.GetControl<XRTableRow>("xrTableRow17");
            this.xrTableRow18 = c.GetControl<XRTableRow>("xrTableRow18");
            this.xrTableRow19 = c.GetControl<XRTableRow>("xrTableRow19");
            this.xrTableRow38 = c.GetControl<XRTableRow>("xrTableRow38");
            this.xrTableRow20 = c.GetControl<XRTableRow>("xrTableRow20");
            this.xrTableRow27 = c.GetControl<XRTableRow>("xrTableRow27");
            this.xrTableCell25 = c.GetControl<XRTableCell>("xrTableCell25");
            this.xrPictureBox1 = c.GetControl<XRPictureBox>("xrPictureBox1");
            this.xrTableCell49 = c.GetControl<XRTableCell>("xrTableCell49");
            this.xrTableCell20 = c.GetControl<XRTableCell>("xrTableCell20");
            this.xrTableCell19 = c.GetControl<XRTableCell>("xrTableCell19");
            this.xrTableCell21 = c.GetControl<XRTableCell>("xrTableCell21");
            this.xrTableCell22 = c.GetControl<XRTableCell>("xrTableCell22");
            this.tableCell1 = c.GetControl<XRTableCell>("tableCell1");
            this.tableCell2 = c.GetControl<XRTableCell>("tableCell2");
            this.tableCell3 = c.GetControl<XRTableCell>("tableCell3");
            this.tableCell4 = c.GetControl<XRTableCell>("tableCell4");
            this.xrTableCell26 = c.GetControl<XRTableCell>("xrTableCell26");
            this.xrTableCell23 = c.GetControl<XRTableCell>("xrTableCell23");
            this.xrTableCell24 = c.GetControl<XRTableCell>("xrTableCell24");
            this.xrTableCell27 = c.GetControl<XRTableCell>("xrTableCell27");
            this.xrTableCell52 = c.GetControl<XRTableCell>("xrTableCell52");
            this.xrTableCell53 = c.GetControl<XRTableCell>("xrTableCell53");
            this.xrTableCell57 = c.GetControl<XRTableCell>("xrTableCell57");
            this.xrTableCell28 = c.GetControl<XRTableCell>("xrTableCell28");
            this.xrTableCell29 = c.GetControl<XRTableCell>("xrTableCell29");
            this.xrTableCell30 = c.GetControl<XRTableCell>("xrTableCell30");
            this.xrTableCell31 = c.GetControl<XRTableCell>("xrTableCell31");
            this.xrRichText1 = c.GetControl<XRRichText>("xrRichText1");
            this.xrTableCell55 = c.GetControl<XRTableCell>("xrTableCell55");
            this.xrTableCell32 = c.GetControl<XRTableCell>("xrTableCell32");
            this.xrTableCell43 = c.GetControl<XRTableCell>("xrTableCell43");
            this.xrTable1 = c.GetControl<XRTable>("xrTable1");
            this.xrTableRow6 = c.GetControl<XRTableRow>("xrTableRow6");
            this.xrTableRow7 = c.GetControl<XRTableRow>("xrTableRow7");
            this.xrTableCell7 = c.GetControl<XRTableCell>("xrTableCell7");
            this.xrTableCell12 = c.GetControl<XRTableCell>("xrTableCell12");
            this.tableCell7 = c.GetControl<XRTableCell>("tableCell7");
            this.xrTableCell15 = c.GetControl<XRTableCell>("xrTableCell15");
            this.xrTable5 = c.GetControl<XRTable>("xrTable5");
            this.xrTableRow24 = c.GetControl<XRTableRow>("xrTableRow24");
            this.xrTableRow25 = c.GetControl<XRTableRow>("xrTableRow25");
            this.tableRow5 = c.GetControl<XRTableRow>("tableRow5");
            this.xrTableRow26 = c.GetControl<XRTableRow>("xrTableRow26");
            this.xrTableRow28 = c.GetControl<XRTableRow>("xrTableRow28");
            this.xrTableRow29 = c.GetControl<XRTableRow>("xrTableRow29");
            this.xrTableRow31 = c.GetControl<XRTableRow>("xrTableRow31");
            this.xrTableRow32 = c.GetControl<XRTableRow>("xrTableRow32");
            this.xrTableRow39 = c.GetControl<XRTableRow>("xrTableRow39");
            this.xrTableRow1 = c.GetControl<XRTableRow>("xrTableRow1");
            this.xrTableCell44 = c.GetControl<XRTableCell>("xrTableCell44");
            this.xrTableCell39 = c.GetControl<XRTableCell>("xrTableCell39");
            this.xrTableCell40 = c.GetControl<XRTableCell>("xrTableCell40");
            this.tableCell5 = c.GetControl<XRTableCell>("tableCell5");
            this.tableCell6 = c.GetControl<XRTableCell>("tableCell6");
            this.xrTableCell41 = c.GetControl<XRTableCell>("xrTableCell41");
            this.xrTableCell42 = c.GetControl<XRTableCell>("xrTableCell42");
            this.xrTableCell45 = c.GetControl<XRTableCell>("xrTableCell45");
            this.xrTableCell48 = c.GetControl<XRTableCell>("xrTableCell48");
            this.xrTableCell46 = c.GetControl<XRTableCell>("xrTableCell46");
            this.xrTableCell47 = c.GetControl<XRTableCell>("xrTableCell47");
            this.xrTableCell56 = c.GetControl<XRTableCell>("xrTableCell56");
            this.xrTableCell1 = c.GetControl<XRTableCell>("xrTableCell1");
            this.xrLabel7 = c.GetControl<XRLabel>("xrLabel7");
            this.xrATQrCode = c.GetControl<XRBarCode>("xrATQrCode");
            this.xrBarCode1 = c.GetControl<XRBarCode>("xrBarCode1");
            this.Detail1 = c.GetControl<DetailBand>("Detail1");
            this.tableLines = c.GetControl<XRTable>("tableLines");
            this.xrTableRow4 = c.GetControl<XRTableRow>("xrTableRow4");
            this.xrTableRow5 = c.GetControl<XRTableRow>("xrTableRow5");
            this.xrTableCell4 = c.GetControl<XRTableCell>("xrTableCell4");
            this.xrTableCell5 = c.GetControl<XRTableCell>("xrTableCell5");
            this.tableCell8 = c.GetControl<XRTableCell>("tableCell8");
            this.xrTableCell3 = c.GetControl<XRTableCell>("xrTableCell3");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
            this.objectDataSource1 = c.GetDataSource<ObjectDataSource>("objectDataSource1");
        }
    }
}
