#pragma warning disable 1591

namespace EvneZo.Reports.Definitions.Billing.SelfBilling
{
    /// <summary>
    /// Printing, exporting and data binding come from XtraReport. Every field below is a reference
    /// type, so each stays null until InitializeComponent assigns it in the constructor.
    /// </summary>
    public class FS_report_Roll : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each band field is assigned through GetControl with a string literal that matches the
        /// field name. The lookup uses that literal, not the field identifier. Renaming a field
        /// therefore changes nothing at runtime, but changing a literal requires the same element
        /// name in the layout resource.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        /// <summary>
        /// DetailReport and DetailReport1 are two separate DetailReportBand instances. This class
        /// does not set which data member either one iterates.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// Tables, rows and cells are each looked up by name on their own. Code can then reach a
        /// single cell directly instead of walking its table's Rows and Cells collections.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell64;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow44;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow45;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell65;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell66;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell63;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        /// <summary>
        /// Near the end of InitializeComponent, its DataSource is set to a Type rather than an
        /// object. That describes the fields available for binding, but this class supplies no
        /// actual records.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTable xrTableTotalsAndMessages;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow42;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow43;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell61;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell67;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// Both barcode fields are fetched with GetControl typed as XRBarCode. Their symbology and
        /// bound value are not set in this class.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode2;
        /// <summary>
        /// Obtained with GetParameter rather than GetControl, so it lives among the report
        /// parameters, not the controls. Its value is never assigned here. It keeps whatever the
        /// loaded layout provides unless code outside this class changes it.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        /// <summary>
        /// Creating an instance performs the whole resource load. Each new report object repeats
        /// every name lookup instead of sharing a loaded layout.
        /// </summary>
        public FS_report_Roll()
        {
            // This call must finish before any field is read. Without it, every band, control,
            // parameter and data source field is still null.
            InitializeComponent();
        }

        /// <summary>
        /// Creates one ReportInitializer for this report and the named embedded layout, then
        /// assigns every field through it: controls with GetControl&lt;T&gt;, the parameter with
        /// GetParameter, the data source with GetDataSource&lt;T&gt;. The data source is fetched
        /// last and only then given its DataSource type, because the assignment needs the object to
        /// exist. The type argument on each GetControl call must match the element's actual kind in
        /// the resource for the field to receive it.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer resources = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.SelfBilling.FS_report_Roll.vsrepx");
            this.TopMargin = resources.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = resources.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.DetailReport = resources.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.DetailReport1 = resources.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport1");
            this.ReportFooter1 = resources.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            this.PageFooter = resources.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrTable1 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow6 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            this.xrTableCell6 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            this.xrTableCell7 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            this.xrTableCell12 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrTableCell14 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrTableCell28 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            this.xrTableCell64 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell64");
            this.xrTableCell13 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            this.xrTable4 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable4");
            this.xrTableRowOrgName = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRowOrgName");
            this.xrTableRow9 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableRow11 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            this.xrTableRow13 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableRow8 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableRow10 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            this.xrTableRow15 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow17 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableRow44 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow44");
            this.xrTableRow19 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow19");
            this.xrTableRow45 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow45");
            this.xrTableRow12 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            this.xrTableCell20 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableCell18 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            this.xrTableCell19 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            this.xrTableCell26 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.xrTableCell22 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell24 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell23 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell27 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell29 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell65 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell65");
            this.xrTableCell31 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell66 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell66");
            this.xrTableCell21 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.Detail1 = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = resources.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = resources.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            this.ReportFooter = resources.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.tableLines = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow4 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            this.xrTableRow5 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableRow28 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            this.xrTableRow32 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow32");
            this.xrTableRow41 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow41");
            this.xrTableCell4 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableCell5 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell30 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            this.xrTableCell1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell63 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell63");
            this.xrTableCell3 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell11 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrTableCell47 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            this.xrTableCell51 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell51");
            this.xrTableCell60 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell60");
            this.xrLabel2 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel23 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel23");
            this.xrLabel1 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.Detail2 = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail2");
            this.ReportHeader1 = resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader1");
            this.xrTable2 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrTableRow3 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow30 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            this.xrTableCell8 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableCell50 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell50");
            this.xrPanel2 = resources.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel2");
            this.xrTable3 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrLabel16 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel16");
            this.xrTableRow7 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            this.xrTableCell15 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTableCell16 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            this.xrTableCell17 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            this.xrTableTotalsAndMessages = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableTotalsAndMessages");
            this.xrTableRow24 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            this.xrTableRow16 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            this.xrTableRow18 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            this.xrTableRow20 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            this.xrTableRow22 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow42 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow42");
            this.xrTableRow43 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow43");
            this.xrTableRow38 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow38");
            this.xrTableRow25 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            this.xrTableRow29 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            this.xrTableRow46 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow46");
            this.xrTableCell44 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            this.xrTableCell32 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            this.xrTableCell34 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            this.xrTableCell33 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            this.xrTableCell35 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell36 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            this.xrTableCell37 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell40 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            this.xrTableCell41 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell61 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell61");
            this.xrTableCell62 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell62");
            this.xrTableCell57 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell57");
            this.xrTableCell42 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            this.xrTableCell48 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            this.xrTableCell67 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell67");
            this.xrLabel5 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.xrATQrCode = resources.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.xrBarCode2 = resources.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode2");
            this.DocumentCopy = resources.GetParameter("DocumentCopy");
            this.objectDataSource1 = resources.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
