/*
 * Builds a DevExpress report whose layout is kept in a separate .vsrepx resource, not in code. The
 * constructor runs InitializeComponent, which creates one ReportInitializer for this report and
 * that resource name. It then fetches each band, table, row, cell, label, picture box, bar code,
 * the DocumentCopy parameter and the object data source by name into private fields. Beyond this
 * lookup the class adds no behaviour of its own, so the fields serve as typed handles on objects
 * already defined in the layout.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace EvneZo.Reports.Definitions.Billing {
    /// <summary>
    /// Derives from XtraReport, so an instance can be previewed, printed or exported like any
    /// DevExpress report once its layout is loaded.
    /// </summary>
    public class NC_report_Roll_57 : DevExpress.XtraReports.UI.XtraReport {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        /// <summary>
        /// Two detail report bands sit under the main report; which collections they iterate is set
        /// in the layout resource, not here.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailReportBand DetailReport1;
        private XRTable xrTable4;
        private XRTableRow xrTableRow12;
        private XRTableRow xrTableRow28;
        private XRTableRow xrTableRowOrgName;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow11;
        private XRTableRow xrTableRow14;
        private XRTableRow tableRow1;
        private XRTableRow tableRow2;
        private XRTableRow tableRow3;
        private XRTableRow tableRow4;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow8;
        private XRTableRow xrTableRow10;
        private XRTableRow xrTableRow31;
        private XRTableRow xrTableRow35;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow16;
        private XRTableRow xrTableRow17;
        private XRTableRow xrTableRow18;
        private XRTableRow xrTableRow21;
        private XRTableRow xrTableRow39;
        private XRTableRow xrTableRow19;
        private XRTableCell xrTableCell25;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell tableCell1;
        private XRTableCell tableCell2;
        private XRTableCell tableCell3;
        private XRTableCell tableCell4;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell29;
        private XRTable xrTable1;
        private XRTableRow xrTableRow6;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTable xrTable5;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableRow xrTableRow25;
        private XRTableRow xrTableRow27;
        private XRTableRow xrTableRow34;
        private XRTableRow xrTableRow37;
        private XRTableRow xrTableRow29;
        private XRTableRow xrTableRow30;
        private XRTableRow xrTableRow32;
        private XRTableRow xrTableRow33;
        private XRTableRow xrTableRow36;
        private XRTableRow tableRow5;
        private XRTableRow tableRow6;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell52;
        private XRTableCell tableCell5;
        private XRTableCell tableCell6;
        private XRLabel xrLabel5;
        /// <summary>
        /// Only the field type is given here; what this bar code encodes is set by its bindings in
        /// the layout resource.
        /// </summary>
        private XRBarCode xrATQrCode;
        private XRBarCode xrBarCode1;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter1;
        private XRTable tableLines;
        private XRTableRow xrTableRow4;
        private XRTableRow xrTableRow5;
        private XRTableRow xrTableRow38;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel27;
        private XRLabel xrLabel1;
        /// <summary>
        /// Fetched after the controls, near the end of InitializeComponent; its bound type and
        /// members are defined in the layout resource.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow26;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell45;
        private XRTable xrTable3;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow20;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        /// <summary>
        /// The report parameter comes from GetParameter rather than GetControl, because parameters
        /// are not controls in the band tree.
        /// </summary>
        private Parameter DocumentCopy;

        /// <summary>
        /// Calling InitializeComponent here means every field is assigned before the instance is
        /// returned to the caller.
        /// </summary>
        public NC_report_Roll_57() {
            InitializeComponent();
        }

        /// <summary>
        /// Each string key has to match the control's name in the .vsrepx resource, and each type
        /// argument has to match that control's type; renaming a C# field is harmless, but changing
        /// a key string is not. The same initializer object serves every lookup, including the
        /// final parameter and data source calls. Adding a control to the layout gives no field
        /// until a matching declaration and GetControl line are added here.
        /// </summary>
        private void InitializeComponent() {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.NC_report_Roll_57.vsrepx");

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
            xrTableRow28 = initializer.GetControl<XRTableRow>("xrTableRow28");
            xrTableRowOrgName = initializer.GetControl<XRTableRow>("xrTableRowOrgName");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow11 = initializer.GetControl<XRTableRow>("xrTableRow11");
            xrTableRow14 = initializer.GetControl<XRTableRow>("xrTableRow14");
            tableRow1 = initializer.GetControl<XRTableRow>("tableRow1");
            tableRow2 = initializer.GetControl<XRTableRow>("tableRow2");
            tableRow3 = initializer.GetControl<XRTableRow>("tableRow3");
            tableRow4 = initializer.GetControl<XRTableRow>("tableRow4");
            xrTableRow13 = initializer.GetControl<XRTableRow>("xrTableRow13");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableRow10 = initializer.GetControl<XRTableRow>("xrTableRow10");
            xrTableRow31 = initializer.GetControl<XRTableRow>("xrTableRow31");
            xrTableRow35 = initializer.GetControl<XRTableRow>("xrTableRow35");
            xrTableRow15 = initializer.GetControl<XRTableRow>("xrTableRow15");
            xrTableRow16 = initializer.GetControl<XRTableRow>("xrTableRow16");
            xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            xrTableRow18 = initializer.GetControl<XRTableRow>("xrTableRow18");
            xrTableRow21 = initializer.GetControl<XRTableRow>("xrTableRow21");
            xrTableRow39 = initializer.GetControl<XRTableRow>("xrTableRow39");
            xrTableRow19 = initializer.GetControl<XRTableRow>("xrTableRow19");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrTableCell40 = initializer.GetControl<XRTableCell>("xrTableCell40");
            xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            xrTableCell16 = initializer.GetControl<XRTableCell>("xrTableCell16");
            xrTableCell17 = initializer.GetControl<XRTableCell>("xrTableCell17");
            xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            tableCell2 = initializer.GetControl<XRTableCell>("tableCell2");
            tableCell3 = initializer.GetControl<XRTableCell>("tableCell3");
            tableCell4 = initializer.GetControl<XRTableCell>("tableCell4");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            xrTableCell49 = initializer.GetControl<XRTableCell>("xrTableCell49");
            xrTableCell21 = initializer.GetControl<XRTableCell>("xrTableCell21");
            xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            xrTableCell55 = initializer.GetControl<XRTableCell>("xrTableCell55");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            xrTableRow7 = initializer.GetControl<XRTableRow>("xrTableRow7");
            xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            xrTableRow24 = initializer.GetControl<XRTableRow>("xrTableRow24");
            xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow23 = initializer.GetControl<XRTableRow>("xrTableRow23");
            xrTableRow25 = initializer.GetControl<XRTableRow>("xrTableRow25");
            xrTableRow27 = initializer.GetControl<XRTableRow>("xrTableRow27");
            xrTableRow34 = initializer.GetControl<XRTableRow>("xrTableRow34");
            xrTableRow37 = initializer.GetControl<XRTableRow>("xrTableRow37");
            xrTableRow29 = initializer.GetControl<XRTableRow>("xrTableRow29");
            xrTableRow30 = initializer.GetControl<XRTableRow>("xrTableRow30");
            xrTableRow32 = initializer.GetControl<XRTableRow>("xrTableRow32");
            xrTableRow33 = initializer.GetControl<XRTableRow>("xrTableRow33");
            xrTableRow36 = initializer.GetControl<XRTableRow>("xrTableRow36");
            tableRow5 = initializer.GetControl<XRTableRow>("tableRow5");
            tableRow6 = initializer.GetControl<XRTableRow>("tableRow6");
            xrTableCell44 = initializer.GetControl<XRTableCell>("xrTableCell44");
            xrTableCell34 = initializer.GetControl<XRTableCell>("xrTableCell34");
            xrTableCell35 = initializer.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell36 = initializer.GetControl<XRTableCell>("xrTableCell36");
            xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell42 = initializer.GetControl<XRTableCell>("xrTableCell42");
            xrTableCell43 = initializer.GetControl<XRTableCell>("xrTableCell43");
            xrTableCell51 = initializer.GetControl<XRTableCell>("xrTableCell51");
            xrTableCell53 = initializer.GetControl<XRTableCell>("xrTableCell53");
            xrTableCell46 = initializer.GetControl<XRTableCell>("xrTableCell46");
            xrTableCell48 = initializer.GetControl<XRTableCell>("xrTableCell48");
            xrTableCell47 = initializer.GetControl<XRTableCell>("xrTableCell47");
            xrTableCell50 = initializer.GetControl<XRTableCell>("xrTableCell50");
            xrTableCell52 = initializer.GetControl<XRTableCell>("xrTableCell52");
            tableCell5 = initializer.GetControl<XRTableCell>("tableCell5");
            tableCell6 = initializer.GetControl<XRTableCell>("tableCell6");
            xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            ReportFooter1 = initializer.GetControl<ReportFooterBand>("ReportFooter1");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            xrTableRow38 = initializer.GetControl<XRTableRow>("xrTableRow38");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell54 = initializer.GetControl<XRTableCell>("xrTableCell54");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrLabel27 = initializer.GetControl<XRLabel>("xrLabel27");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            Detail2 = initializer.GetControl<DetailBand>("Detail2");
            ReportHeader1 = initializer.GetControl<ReportHeaderBand>("ReportHeader1");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableRow26 = initializer.GetControl<XRTableRow>("xrTableRow26");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell45 = initializer.GetControl<XRTableCell>("xrTableCell45");
            xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow20 = initializer.GetControl<XRTableRow>("xrTableRow20");
            xrTableCell57 = initializer.GetControl<XRTableCell>("xrTableCell57");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            xrTableCell31 = initializer.GetControl<XRTableCell>("xrTableCell31");
            xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");

            DocumentCopy = initializer.GetParameter("DocumentCopy");
            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
        }
    }
}
