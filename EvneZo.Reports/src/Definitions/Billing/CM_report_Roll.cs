/*
 * Builds a DevExpress report whose bands, tables, labels, barcodes and picture box are defined in
 * an embedded layout resource, not in code. The constructor runs InitializeComponent, which opens
 * that resource through a ReportInitializer and looks up each control, the DocumentCopy parameter
 * and the object data source by name, storing them in the matching fields. The data source is then
 * bound to the ReportBillingDocumentHeader type, so field expressions in the layout resolve
 * against that entity's members. The fields only give code access to controls that already exist
 * in the layout.
 */
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace EvneZo.Reports.Definitions.Billing {
    public class CM_report_Roll : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel label1;
        /// <summary>
        /// Holds the data source found in the layout by name; InitializeComponent replaces its
        /// DataSource right after the lookup, so any DataSource stored in the resource is
        /// overridden.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel lblTotal;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        /// <summary>
        /// Report parameter taken from the layout resource by name; nothing in this class assigns
        /// its value.
        /// </summary>
        private Parameter DocumentCopy;

        /// <summary>
        /// Layout loading has to happen in the constructor because every control field stays null
        /// until InitializeComponent assigns it.
        /// </summary>
        public CM_report_Roll() {
            InitializeComponent();
        }

        /// <summary>
        /// The initializer is created first because every lookup goes through it, and
        /// objectDataSource1 has to be fetched before its DataSource can be set. Each string name
        /// must match a control or parameter name in the resource exactly, so renaming an element
        /// in the layout without changing its string here breaks that lookup. The resource name is
        /// the full type name plus a .vsrepx suffix, so moving or renaming the class means changing
        /// this string as well.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer((DevExpress.XtraReports.UI.XtraReport)this, "EvneZo.Reports.Definitions.Billing.CM_report_Roll.vsrepx");
            this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTableRow6 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            this.xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrTableCell14 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrTableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableCell13 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            this.xrTable2 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrTable4 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable4");
            this.xrTableRow4 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            this.xrTableRow7 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            this.xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            this.xrTableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableCell15 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTableRow12 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            this.xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableRowOrgName = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRowOrgName");
            this.xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.tableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
            this.xrTableRow10 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            this.xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow11 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            this.xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.xrTableCell19 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            this.xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.tableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            this.xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell16 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            this.xrTableCell17 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            this.xrTableCell6 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            this.xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell30 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            this.xrTableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrLabel2 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.label1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.lblTotal = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblTotal");
            this.xrLabel5 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
            this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
