/*
 * Builds a DevExpress report whose layout lives in a separate .vsrepx resource, not in code. The
 * constructor runs InitializeComponent. That method creates a ReportInitializer for the resource
 * and pulls each band, table, row, cell, label and barcode out of it by name into the matching
 * private field. It fetches the DocumentCopy parameter and the object data source the same way.
 * Its last step points that data source at the ReportBillingDocumentHeader type, so bindings in
 * the layout resolve against that entity's members. No layout property is set in this class, so
 * visual changes belong in the resource.
 */
using System.Drawing.Printing;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Definitions.Billing.SelfBilling
{
    /// <summary>
    /// Inherits XtraReport, so printing, preview and export come from the base class; this type
    /// only supplies the wired-up control tree.
    /// </summary>
    public class NC_report_Roll : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each band field is filled by name in InitializeComponent and stays null until that runs;
        /// renaming a band in the layout must be mirrored in the string passed to GetControl there.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        /// <summary>
        /// Two nested DetailReportBand fields; nothing in this class sets what data they iterate
        /// over, so that comes from the layout.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// Table, row and cell fields are only references into the loaded layout; the order they
        /// are declared or looked up in has no bearing on where they print.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow39;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        /// <summary>
        /// tableLines is one of the few table fields with a descriptive name; like the others, it
        /// is fetched by that exact string.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        /// <summary>
        /// Its DataSource is set to a type, not an instance, at the end of InitializeComponent,
        /// which gives the layout's binding expressions a schema to resolve against.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// Two barcode controls; this class sets no barcode properties, so the symbology and the
        /// data each one encodes are defined in the layout resource.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        /// <summary>
        /// Retrieved with GetParameter rather than GetControl; nothing in this class assigns its
        /// value.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        /// <summary>
        /// Calling InitializeComponent here means every field is assigned before the constructor
        /// returns.
        /// </summary>
        public NC_report_Roll()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ReportInitializer must exist before any lookup. The DataSource type can only be
        /// assigned after GetDataSource has returned objectDataSource1, because an earlier
        /// assignment would dereference a null field. The resource name string must match the
        /// embedded .vsrepx resource exactly, and renaming the class or namespace does not update
        /// it. Each GetControl type argument must match the kind of control stored under that name
        /// in the layout.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.SelfBilling.NC_report_Roll.vsrepx");
            TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            DetailReport1 = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport1");
            ReportFooter1 = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            xrTableRow6 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            xrTableRow7 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            xrTableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            xrTableCell13 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            xrTableCell14 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            xrTableCell15 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            xrTable4 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable4");
            xrTableRowOrgName = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRowOrgName");
            xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            xrTableRow11 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            xrTableRow10 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            xrTableRow16 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            xrTableRow18 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            xrTableRow21 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow21");
            xrTableRow39 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow39");
            xrTableRow19 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow19");
            xrTableRow12 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            xrTableCell16 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            xrTableCell17 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            xrTableCell19 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            xrTableCell28 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            xrTableCell33 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            xrTableCell55 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell55");
            xrTableCell29 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            xrTableCell6 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            xrTableRow4 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            xrTableRow38 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow38");
            xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            xrTableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            xrTableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            xrTableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            xrTableCell54 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell54");
            xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            xrLabel27 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel27");
            xrLabel1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            Detail2 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail2");
            ReportHeader1 = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader1");
            xrTable2 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            xrTableRow26 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow26");
            xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            xrTableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            xrTableCell45 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell45");
            xrTable3 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            xrTableRow20 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            xrTableCell57 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell57");
            xrTableCell30 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            xrTableCell31 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            xrTableCell32 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            xrTable5 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            xrTableRow24 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            xrTableRow22 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            xrTableRow23 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            xrTableRow25 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            xrTableRow27 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            xrTableRow29 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            xrTableRow30 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            xrTableRow32 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow32");
            xrTableRow36 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow36");
            xrTableCell44 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            xrTableCell34 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            xrTableCell35 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            xrTableCell36 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            xrTableCell37 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            xrTableCell38 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            xrTableCell39 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            xrTableCell42 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            xrTableCell43 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            xrTableCell46 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            xrTableCell48 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            xrTableCell47 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            xrTableCell52 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell52");
            xrLabel5 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            DocumentCopy = c.GetParameter("DocumentCopy");
            objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");

            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
