/*
 * Builds a billing document report whose bands, tables, cells, picture, rich text and barcode
 * controls are defined in a layout resource rather than in code. The constructor runs
 * InitializeComponent. That method hands this report and the resource name to a DevExpress
 * ReportInitializer, then fetches each control, the DocumentCopy parameter and the object data
 * source from it by name into the private fields. The last step binds that data source to the
 * ReportBillingDocumentHeader type, so the layout's bindings resolve against that entity's
 * members.
 */
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Definitions.Billing {
    /// <summary>
    /// Subclasses XtraReport without overriding anything, so all behavior shown comes from the
    /// field wiring in InitializeComponent.
    /// </summary>
    public class RC_report_notax_Roll_80 : XtraReport {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        /// <summary>
        /// Band for a nested detail report, fetched by name like the other bands.
        /// </summary>
        private DetailReportBand DetailReport;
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
        /// Barcode control fetched by name like the rest; its symbology and content are not set in
        /// this class.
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
        /// Receives a Type rather than an object at the end of InitializeComponent, so this class
        /// creates no data instance itself.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Report parameter fetched with GetParameter instead of GetControl; this class never reads
        /// its value.
        /// </summary>
        private Parameter DocumentCopy;

        /// <summary>
        /// Only constructor; every field stays null until InitializeComponent has run.
        /// </summary>
        public RC_report_notax_Roll_80() {
            InitializeComponent();
        }

        /// <summary>
        /// Each lookup is keyed by its string literal, not by the field name. Renaming a field
        /// therefore leaves the wiring intact, but each string must still equal the control's name
        /// in the layout. The data source type can only be assigned after objectDataSource1 has
        /// been fetched, which is why that assignment comes last.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer((DevExpress.XtraReports.UI.XtraReport)this, "EvneZo.Reports.Definitions.Billing.RC_report_notax_Roll_80.vsrepx");
            TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            xrTable4 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable4");
            xrTableRow12 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            xrTableRow34 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow34");
            xrTableRowOrgName = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRowOrgName");
            xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            xrTableRow11 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            tableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
            tableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow2");
            tableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow3");
            tableRow4 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow4");
            xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            xrTableRow10 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            xrTableRow35 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow35");
            xrTableRow36 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow36");
            xrTableRow40 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow40");
            xrTableRow16 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            xrTableRow18 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            xrTableRow19 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow19");
            xrTableRow38 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow38");
            xrTableRow20 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            xrTableRow27 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            xrTableCell49 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            xrTableCell19 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            tableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            tableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
            tableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell3");
            tableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell4");
            xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            xrTableCell52 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell52");
            xrTableCell53 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell53");
            xrTableCell57 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell57");
            xrTableCell28 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            xrTableCell29 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            xrTableCell30 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            xrTableCell31 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            xrRichText1 = c.GetControl<DevExpress.XtraReports.UI.XRRichText>("xrRichText1");
            xrTableCell55 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell55");
            xrTableCell32 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            xrTableCell43 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            xrTableRow6 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            xrTableRow7 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            xrTableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            tableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell7");
            xrTableCell15 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            xrTable5 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            xrTableRow24 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            xrTableRow25 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            tableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow5");
            xrTableRow26 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow26");
            xrTableRow28 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            xrTableRow29 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            xrTableRow31 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow31");
            xrTableRow32 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow32");
            xrTableRow39 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow39");
            xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            xrTableCell44 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            xrTableCell39 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            xrTableCell40 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            tableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell5");
            tableCell6 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell6");
            xrTableCell41 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            xrTableCell42 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            xrTableCell45 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell45");
            xrTableCell48 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            xrTableCell46 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            xrTableCell47 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            xrTableCell56 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell56");
            xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            xrLabel7 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            xrTableRow4 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            xrTableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            xrTableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            tableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell8");
            xrTableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            DocumentCopy = c.GetParameter("DocumentCopy");
            objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
