/*
 * Builds an A5 self-billing invoice report from an embedded report definition. The constructor
 * calls InitializeComponent, which opens the definition through a ReportInitializer and fetches
 * each band, control, the DocumentCopy parameter and the object data source by name into the
 * private fields. Only two fetched objects are changed afterwards: the tax subreport gets a fresh
 * TaxesReportA5 as its source, and the object data source is pointed at the
 * ReportBillingDocumentHeader type. Each of these changes runs right after its own lookup, because
 * the field is null until it is fetched. No data instance and no parameter value is supplied
 * anywhere in this class.
 */
#region Using directives
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.XtraReports.Parameters;
using DevExpress.Drawing;
#endregion

namespace EvneZo.Reports.Definitions.Billing.SelfBilling
{
    /// <summary>
    /// A self-billing invoice on A5 paper. Its bands, controls, parameter and data source all come
    /// from the embedded definition loaded in InitializeComponent.
    /// </summary>
    public class FT_report_A5 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each field from here down is assigned once, in InitializeComponent. The lookup key is
        /// the field's own name, and the generic type asked for is the field's declared type, so
        /// changing either side here means changing it in the lookup and in the definition too.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Two detail bands are fetched, this one as "Detail" and Detail1 further down. They are
        /// distinct controls in the definition and are looked up under different names.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        /// <summary>
        /// In XtraReports a DetailReportBand prints its own set of bands for the records of a data
        /// member, separately from the main Detail band. Which member it uses is set in the
        /// definition, not here.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        /// <summary>
        /// Rows and cells are fetched as fields of their own instead of being reached through their
        /// parent tables. The numbers in their names carry no order the code relies on, and each
        /// one is found only by its exact name.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        /// <summary>
        /// Together with tableLines, this is one of two tables whose names break the xrTableN
        /// pattern. Both names must stay the same in the definition for their lookups to match.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        /// <summary>
        /// Detail1 is a different band from Detail and is looked up under its own name.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        /// <summary>
        /// Two group headers are fetched here. The fields they group by are set in the definition,
        /// and nothing in this class changes them.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        /// <summary>
        /// The data source is given a type, not an instance. Binding expressions in the definition
        /// resolve against members of ReportBillingDocumentHeader, so renaming or removing a member
        /// there breaks those bindings.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        /// <summary>
        /// SubBand1, SubBand2 and bandTransport are fetched like any other control. This class does
        /// not show, hide or change any of them, so their visibility comes entirely from the
        /// definition.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.SubBand SubBand2;
        private DevExpress.XtraReports.UI.SubBand bandTransport;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        /// <summary>
        /// This barcode holds the tax authority's QR code. The separate xrBarCode1 field is a
        /// different control.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        /// <summary>
        /// A panel holds its child controls as a group in the definition. This class only keeps a
        /// reference to it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        /// <summary>
        /// The definition's subreport source is replaced with a new TaxesReportA5 on every
        /// construction. The tax summary layout therefore comes from that class, and changes made
        /// to the subreport inside this definition do not show.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        /// <summary>
        /// lblTotal and lblTotal1 are two separate labels fetched under different names. What each
        /// one shows comes from its expression in the definition.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lblTotal;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel lblTotal1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        /// <summary>
        /// What this page info control prints, and in what format, is set in the definition.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        /// <summary>
        /// This field is filled from the parameter named "DocumentCopy" in the definition. The
        /// parameter's name in the definition must stay "DocumentCopy" for the lookup to find it.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        /// <summary>
        /// The constructor takes no arguments and sets no data or parameter values. The object data
        /// source holds only a type after construction. Each new instance also creates its own
        /// TaxesReportA5 for the tax subreport, so two instances never share that subreport.
        /// </summary>
        public FT_report_A5()
        {
            // Every control field stays null until this call returns, so nothing may touch the
            // controls before it.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the layout from the embedded report definition, not from designer code. The
        /// resource name must equal the manifest name of the embedded .vsrepx. Each string passed
        /// to GetControl, GetParameter or GetDataSource must match a name inside that definition,
        /// so renaming a control on one side only breaks the lookup.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer _resources = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.SelfBilling.FT_report_A5.vsrepx");
            this.TopMargin = _resources.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = _resources.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = _resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = _resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = _resources.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.DetailReport = _resources.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.ReportFooter = _resources.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.PageFooter = _resources.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrBarCode1 = _resources.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrLabel25 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrLabel6 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrTable1 = _resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTable5 = _resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTable3 = _resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTable2 = _resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrLabel4 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.xrTableRow3 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow8 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell8 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableRow24 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            this.xrTableRow22 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell39 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            this.xrTableCell35 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell37 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell36 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            this.xrTableCell38 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            this.xrTableRow15 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow13 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableRow14 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableCell22 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell20 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell21 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableRow9 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableRow16 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            this.xrTableRow4 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            this.xrTableCell14 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrTableCell15 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTableCell5 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableHeader = _resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow17 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell24 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell25 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrTableCell3 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell27 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell28 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            this.xrTableCell26 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.Detail1 = _resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = _resources.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = _resources.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.tableLines = _resources.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow1 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow31 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow31");
            this.xrTableRow32 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow32");
            this.xrTableRow29 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            this.xrTableRow27 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            this.xrTableRow2 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell2 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell46 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            this.xrTableCell47 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            this.xrTableCell44 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            this.xrTableCell50 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell50");
            this.xrTableCell48 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            this.xrTableCell49 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            this.xrTableCell4 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableCell29 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell41 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell11 = _resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrLabel23 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel23");
            this.xrLabel37 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel37");
            this.xrLabel3 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrLabel1 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrLabel22 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel22");
            this.xrLabel34 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel34");
            this.SubBand1 = _resources.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand1");
            this.SubBand2 = _resources.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand2");
            this.bandTransport = _resources.GetControl<DevExpress.XtraReports.UI.SubBand>("bandTransport");
            this.xrLabel24 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel24");
            this.xrATQrCode = _resources.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.xrPanel1 = _resources.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.documentTaxes = _resources.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            this.documentTaxes.ReportSource = new TaxesReportA5();
            this.lblTotal = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblTotal");
            this.xrLabel15 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel15");
            this.xrLabel12 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel12");
            this.xrLabel11 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel11");
            this.xrLabel9 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrLabel7 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.xrLabel8 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            this.lblTotal1 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblTotal1");
            this.xrLabel10 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            this.xrLabel5 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrLabel13 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel13");
            this.xrLabel14 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel14");
            this.xrLabel17 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel17");
            this.xrLabel20 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel20");
            this.xrLabel27 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel27");
            this.xrPageInfo1 = _resources.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            this.xrLabel2 = _resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.DocumentCopy = _resources.GetParameter("DocumentCopy");
            this.objectDataSource1 = _resources.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
