/*
 * Builds a DevExpress report whose bands, controls, parameters and data source are laid out in the
 * embedded resource EvneZo.Reports.Definitions.Billing.CC_report_A5.vsrepx. The constructor calls
 * InitializeComponent, which opens a ReportInitializer on that resource and fetches each object by
 * its string name into the matching field. After those lookups it sets two things in code: the
 * documentTaxes subreport gets a new TaxesReportA5 as its source, and objectDataSource1 is pointed
 * at the ReportBillingDocumentHeader type. Each field is set once, in the constructor, and nothing
 * in the class changes them afterward.
 */
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Filtering;
using DevExpress.DataAccess.ObjectBinding;

namespace EvneZo.Reports.Definitions.Billing 
{
    /// <summary>
    /// Adds no behaviour beyond InitializeComponent and the two assignments it makes after the
    /// lookups; all layout and bindings come from the resource.
    /// </summary>
    public class CC_report_A5 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each band is fetched in InitializeComponent by a string literal, not by the field name,
        /// so renaming a control in the layout means editing that literal too.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        /// <summary>
        /// DetailReport is a nested report band; Detail1, GroupHeader1 and ReportFooter are
        /// declared beside it, but which band holds which is set in the layout resource.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        /// <summary>
        /// Table, row and cell fields are only looked up and stored; no code in this class reads or
        /// changes them.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        /// <summary>
        /// Has its DataSource set to the ReportBillingDocumentHeader type right after lookup. A
        /// Type rather than an instance gives the report that class's members to bind to.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        /// <summary>
        /// Fetched with GetParameter rather than GetControl; no code in this class reads its value.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.UI.SubBand SubBand2;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        /// <summary>
        /// Has its ReportSource set to a new TaxesReportA5 right after lookup, so each CC_report_A5
        /// instance gets its own taxes subreport object.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel lblTotal;
        private DevExpress.XtraReports.UI.XRLabel lblTotal1;
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.SubBand SubBand3;
        private DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        /// <summary>
        /// These three parameters, like DocumentCopy, are obtained with GetParameter. No code in
        /// this class reads them, so whatever they switch on or off comes from the layout resource.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowDiscountColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell2;

        /// <summary>
        /// Every field is null until InitializeComponent returns, so nothing may use a field before
        /// this call completes.
        /// </summary>
        public CC_report_A5()
        {
            InitializeComponent();
        }

        #region Designer generated code

        /// <summary>
        /// Order matters twice here. documentTaxes must be fetched before its ReportSource is set,
        /// and objectDataSource1 must be fetched before its DataSource is set, since both lines
        /// dereference the fetched objects. The resource name passed to ReportInitializer has to
        /// match the embedded .vsrepx name exactly for any lookup to find its object.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer c = 
                new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.CC_report_A5.vsrepx");

            this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.ReportFooter1 = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow25 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            this.xrTableRow20 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            this.xrTableRow21 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow21");
            this.xrTableRow18 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            this.xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell34 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            this.xrTableCell33 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            this.xrTableCell40 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            this.xrTableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell41 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell43 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            this.xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            this.xrTableCell30 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            this.xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrLabel5 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            this.SubBand1 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand1");
            this.label1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.xrLabel1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrLabel7 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            this.xrLabel9 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.xrPageInfo1 = c.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("xrPageInfo1");
            this.SubBand2 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand2");
            this.xrLine2 = c.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine2");
            this.documentTaxes = c.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            this.documentTaxes.ReportSource = new TaxesReportA5();
            this.xrLine1 = c.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine1");
            this.xrPanel1 = c.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.xrLabel2 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel4 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            this.lblTotal = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblTotal");
            this.lblTotal1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblTotal1");
            this.xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            this.xrLabel8 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            this.SubBand3 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand3");
            this.xrTableHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow4 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            this.xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            this.xrTableCell6 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            this.xrTableCell32 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            this.xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrTable3 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrTableRow19 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow19");
            this.xrTableCell29 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableRow16 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            this.xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableRow12 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            this.xrTableCell19 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            this.xrTableRow11 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            this.xrTableCell18 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            this.xrTableRow10 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            this.xrTableCell17 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            this.xrTableRow7 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            this.xrTableCell16 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            this.xrTableRow6 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            this.xrTableCell13 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            this.xrLabel6 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            this.xrLabel25 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            this.xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            this.xrTable2 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable2");
            this.xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.xrTableCell14 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            this.xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell15 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            this.xrTable5 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTableRow24 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            this.xrTableCell39 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            this.xrTableRow22 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableCell35 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            this.xrTableCell37 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableRow23 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell36 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            this.xrTableCell38 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            this.tableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            this.tableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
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
