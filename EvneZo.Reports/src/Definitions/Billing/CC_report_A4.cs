/*
 * Loads a printed A4 billing layout from the embedded CC_report_A4.vsrepx resource and wires it up
 * when the report is built. The constructor calls InitializeComponent. That method opens the
 * resource with a ReportInitializer and pulls each band, control, parameter and the data source
 * out of it by name into the matching field. Two steps do more than a lookup: the documentTaxes
 * subreport gets a new TaxesReportA4 as its source, and objectDataSource1 is pointed at the
 * ReportBillingDocumentHeader type.
 */
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using EvneZo.Reports.Entities;
using DevExpress.XtraReports.UserDesigner;
using System.Resources;

namespace EvneZo.Reports.Definitions.Billing
{
    /// <summary>
    /// Printed A4 billing document. The layout comes from the embedded .vsrepx resource; this class
    /// only binds that layout's controls, parameters and data source to fields by name.
    /// </summary>
    public class CC_report_A4 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each field is filled by a name lookup in the layout resource, so a field's name and the
        /// control's name in the layout must change together.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        /// <summary>
        /// These are the page-level bands. Which band holds which control is decided in the layout
        /// resource, not here.
        /// </summary>
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// DetailReport is a nested detail report band. Detail1, GroupHeader1 and ReportFooter1 are
        /// distinct from Detail and ReportFooter, and each is looked up under its own name.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        /// <summary>
        /// There are two barcode controls, xrATQrCode here and xrBarCode1 further down. Nothing in
        /// this class sets their symbology or data, so both come from the layout resource.
        /// </summary>
        private XRBarCode xrATQrCode;
        private XRLabel xrLabel9;
        /// <summary>
        /// The tax breakdown subreport gets its own new TaxesReportA4 instance each time this
        /// report is constructed.
        /// </summary>
        private XRSubreport documentTaxes;
        private XRLine xrLine2;
        private XRLine xrLine1;
        private XRPanel xrPanel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        /// <summary>
        /// lblTotal and lblTotal1 are separate controls. Neither is assigned in code, so whatever
        /// they print is defined in the layout.
        /// </summary>
        private XRLabel lblTotal;
        private XRLabel lblTotal1;
        private XRLabel xrLabel8;
        /// <summary>
        /// xrPageInfo1 is a page-info control, which renders values such as page numbers at print
        /// time rather than from the data record.
        /// </summary>
        private XRPageInfo xrPageInfo1;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter1;
        /// <summary>
        /// Tables, rows and cells are fetched one by one. The nesting between them comes from the
        /// layout, since no code here adds a row to a table or a cell to a row.
        /// </summary>
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow18;
        private XRTableRow xrTableRow2;
        private XRTableCell tableCell2;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell32;
        private XRLabel xrLabel5;
        /// <summary>
        /// SubBand3 and bandLinesHeader are sub-bands, printed right after the band that owns them
        /// in the layout.
        /// </summary>
        private SubBand SubBand3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        /// <summary>
        /// Set to a Type rather than an object, so the layout binds against the
        /// ReportBillingDocumentHeader schema; the record itself must be supplied before the report
        /// is printed.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRTable xrTable3;
        private XRTable xrTable5;
        private XRTable xrTable2;
        private XRTable xrTable1;
        private XRLabel xrLabel6;
        private XRLabel xrLabel25;
        private XRBarCode xrBarCode1;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow28;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow6;
        private XRTableRow xrTableRow7;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow10;
        private XRTableRow xrTableRow25;
        private XRTableRow xrTableRow26;
        private XRTableCell xrTableCell12;
        /// <summary>
        /// No image is assigned to xrPictureBox1 in code, so what it shows comes from the layout.
        /// </summary>
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell38;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell7;
        private SubBand bandLinesHeader;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow4;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell11;
        /// <summary>
        /// Parameters are also looked up by name. DocumentCopy sets the copy label, and the Show*
        /// parameters show or hide the unit, discount and row-number columns.
        /// </summary>
        private Parameter DocumentCopy;
        /// <summary>
        /// These are fetched with the non-generic GetParameter, so each value has the type declared
        /// in the layout. Code that sets Value must use that type.
        /// </summary>
        private Parameter ShowMeasureUnitColumn;
        private Parameter ShowDiscountColumn;
        private Parameter ShowRowNumberColumn;

        /// <summary>
        /// Takes no arguments, so parameter values and the billing record cannot be passed in here
        /// and must be set on the built instance.
        /// </summary>
        public CC_report_A4()
        {
            // Every field stays null until this runs, so nothing may touch a control before this
            // call.
            InitializeComponent();
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.CC_report_A4.vsrepx");
            this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.xrATQrCode = c.GetControl<XRBarCode>("xrATQrCode");
            this.xrLabel9 = c.GetControl<XRLabel>("xrLabel9");
            this.documentTaxes = c.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            this.documentTaxes.ReportSource = new EvneZo.Reports.Definitions.Billing.TaxesReportA4();
            this.xrLine2 = c.GetControl<XRLine>("xrLine2");
            this.xrLine1 = c.GetControl<XRLine>("xrLine1");
            this.xrPanel1 = c.GetControl<XRPanel>("xrPanel1");
            this.xrLabel2 = c.GetControl<XRLabel>("xrLabel2");
            this.xrLabel4 = c.GetControl<XRLabel>("xrLabel4");
            this.lblTotal = c.GetControl<XRLabel>("lblTotal");
            this.lblTotal1 = c.GetControl<XRLabel>("lblTotal1");
            this.xrLabel8 = c.GetControl<XRLabel>("xrLabel8");
            this.xrPageInfo1 = c.GetControl<XRPageInfo>("xrPageInfo1");
            this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.ReportFooter1 = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            this.tableLines = c.GetControl<XRTable>("tableLines");
            this.xrTableRow1 = c.GetControl<XRTableRow>("xrTableRow1");
            this.xrTableRow20 = c.GetControl<XRTableRow>("xrTableRow20");
            this.xrTableRow18 = c.GetControl<XRTableRow>("xrTableRow18");
            this.xrTableRow2 = c.GetControl<XRTableRow>("xrTableRow2");
            this.tableCell2 = c.GetControl<XRTableCell>("tableCell2");
            this.xrTableCell2 = c.GetControl<XRTableCell>("xrTableCell2");
            this.xrTableCell1 = c.GetControl<XRTableCell>("xrTableCell1");
            this.xrTableCell5 = c.GetControl<XRTableCell>("xrTableCell5");
            this.xrTableCell41 = c.GetControl<XRTableCell>("xrTableCell41");
            this.xrTableCell43 = c.GetControl<XRTableCell>("xrTableCell43");
            this.xrTableCell34 = c.GetControl<XRTableCell>("xrTableCell34");
            this.xrTableCell28 = c.GetControl<XRTableCell>("xrTableCell28");
            this.xrTableCell3 = c.GetControl<XRTableCell>("xrTableCell3");
            this.xrTableCell26 = c.GetControl<XRTableCell>("xrTableCell26");
            this.xrTableCell25 = c.GetControl<XRTableCell>("xrTableCell25");
            this.xrTableCell32 = c.GetControl<XRTableCell>("xrTableCell32");
            this.xrLabel5 = c.GetControl<XRLabel>("xrLabel5");
            this.SubBand3 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand3");
            this.xrLabel1 = c.GetControl<XRLabel>("xrLabel1");
            this.xrLabel7 = c.GetControl<XRLabel>("xrLabel7");
            this.xrTable3 = c.GetControl<XRTable>("xrTable3");
            this.xrTable5 = c.GetControl<XRTable>("xrTable5");
            this.xrTable2 = c.GetControl<XRTable>("xrTable2");
            this.xrTable1 = c.GetControl<XRTable>("xrTable1");
            this.xrLabel6 = c.GetControl<XRLabel>("xrLabel6");
            this.xrLabel25 = c.GetControl<XRLabel>("xrLabel25");
            this.xrBarCode1 = c.GetControl<XRBarCode>("xrBarCode1");
            this.xrTableRow5 = c.GetControl<XRTableRow>("xrTableRow5");
            this.xrTableRow28 = c.GetControl<XRTableRow>("xrTableRow28");
            this.xrTableRow15 = c.GetControl<XRTableRow>("xrTableRow15");
            this.xrTableRow13 = c.GetControl<XRTableRow>("xrTableRow13");
            this.xrTableRow14 = c.GetControl<XRTableRow>("xrTableRow14");
            this.xrTableRow6 = c.GetControl<XRTableRow>("xrTableRow6");
            this.xrTableRow7 = c.GetControl<XRTableRow>("xrTableRow7");
            this.xrTableRow12 = c.GetControl<XRTableRow>("xrTableRow12");
            this.xrTableRow11 = c.GetControl<XRTableRow>("xrTableRow11");
            this.xrTableRow10 = c.GetControl<XRTableRow>("xrTableRow10");
            this.xrTableRow25 = c.GetControl<XRTableRow>("xrTableRow25");
            this.xrTableRow26 = c.GetControl<XRTableRow>("xrTableRow26");
            this.xrTableCell12 = c.GetControl<XRTableCell>("xrTableCell12");
            this.xrPictureBox1 = c.GetControl<XRPictureBox>("xrPictureBox1");
            this.xrTableCell42 = c.GetControl<XRTableCell>("xrTableCell42");
            this.xrTableCell22 = c.GetControl<XRTableCell>("xrTableCell22");
            this.xrTableCell20 = c.GetControl<XRTableCell>("xrTableCell20");
            this.xrTableCell21 = c.GetControl<XRTableCell>("xrTableCell21");
            this.xrTableCell13 = c.GetControl<XRTableCell>("xrTableCell13");
            this.xrTableCell16 = c.GetControl<XRTableCell>("xrTableCell16");
            this.xrTableCell19 = c.GetControl<XRTableCell>("xrTableCell19");
            this.xrTableCell18 = c.GetControl<XRTableCell>("xrTableCell18");
            this.xrTableCell17 = c.GetControl<XRTableCell>("xrTableCell17");
            this.xrTableCell23 = c.GetControl<XRTableCell>("xrTableCell23");
            this.xrTableCell24 = c.GetControl<XRTableCell>("xrTableCell24");
            this.xrTableRow24 = c.GetControl<XRTableRow>("xrTableRow24");
            this.xrTableRow22 = c.GetControl<XRTableRow>("xrTableRow22");
            this.xrTableRow23 = c.GetControl<XRTableRow>("xrTableRow23");
            this.xrTableCell39 = c.GetControl<XRTableCell>("xrTableCell39");
            this.xrTableCell29 = c.GetControl<XRTableCell>("xrTableCell29");
            this.xrTableCell35 = c.GetControl<XRTableCell>("xrTableCell35");
            this.xrTableCell37 = c.GetControl<XRTableCell>("xrTableCell37");
            this.xrTableCell30 = c.GetControl<XRTableCell>("xrTableCell30");
            this.xrTableCell31 = c.GetControl<XRTableCell>("xrTableCell31");
            this.xrTableCell38 = c.GetControl<XRTableCell>("xrTableCell38");
            this.xrTableRow9 = c.GetControl<XRTableRow>("xrTableRow9");
            this.xrTableRow16 = c.GetControl<XRTableRow>("xrTableRow16");
            this.xrTableCell14 = c.GetControl<XRTableCell>("xrTableCell14");
            this.xrTableCell15 = c.GetControl<XRTableCell>("xrTableCell15");
            this.xrTableRow3 = c.GetControl<XRTableRow>("xrTableRow3");
            this.xrTableRow8 = c.GetControl<XRTableRow>("xrTableRow8");
            this.xrTableCell8 = c.GetControl<XRTableCell>("xrTableCell8");
            this.xrTableCell4 = c.GetControl<XRTableCell>("xrTableCell4");
            this.xrTableCell7 = c.GetControl<XRTableCell>("xrTableCell7");
            this.bandLinesHeader = c.GetControl<DevExpress.XtraReports.UI.SubBand>("bandLinesHeader");
            this.xrTableHeader = c.GetControl<XRTable>("xrTableHeader");
            this.xrTableRow4 = c.GetControl<XRTableRow>("xrTableRow4");
            this.tableCell1 = c.GetControl<XRTableCell>("tableCell1");
            this.xrTableCell6 = c.GetControl<XRTableCell>("xrTableCell6");
            this.xrTableCell9 = c.GetControl<XRTableCell>("xrTableCell9");
            this.xrTableCell10 = c.GetControl<XRTableCell>("xrTableCell10");
            this.xrTableCell36 = c.GetControl<XRTableCell>("xrTableCell36");
            this.xrTableCell40 = c.GetControl<XRTableCell>("xrTableCell40");
            this.xrTableCell33 = c.GetControl<XRTableCell>("xrTableCell33");
            this.xrTableCell27 = c.GetControl<XRTableCell>("xrTableCell27");
            this.xrTableCell11 = c.GetControl<XRTableCell>("xrTableCell11");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
            this.ShowMeasureUnitColumn = c.GetParameter("ShowMeasureUnitColumn");
            this.ShowDiscountColumn = c.GetParameter("ShowDiscountColumn");
            this.ShowRowNumberColumn = c.GetParameter("ShowRowNumberColumn");
            this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }

        #endregion
    }
}
