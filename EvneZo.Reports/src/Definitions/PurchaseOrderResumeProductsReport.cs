/*
 * Defines a purchase order summary report whose whole layout, including group header, grouped
 * detail, group footer and report footer, comes from an embedded layout resource. The constructor
 * only loads that layout and binds each field to its control by name. The object data source is
 * typed to ReportPurchaseOrderResumeHeader, which is the same header type used by the landscape
 * variant.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Definitions
{
    public class PurchaseOrderResumeProductsReport : XtraReport
    {
        #region Bands

        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;

        #endregion

        #region Labels

        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel6;
        private XRLabel xrLabel4;
        private XRPageInfo xrPageInfo1;

        #endregion

        #region Detail

        private DetailBand Detail1;

        #endregion

        #region Group Footer

        private GroupFooterBand GroupFooter1;

        #endregion

        #region Report Footer

        private ReportFooterBand ReportFooter;

        #endregion

        #region Group Header

        private GroupHeaderBand GroupHeader1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell15;
        private XRTable table1;
        private XRTableRow tableRow1;
        private XRTableCell tableCell1;
        private XRTable xrTable4;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell20;
        private XRLabel xrLabel2;

        #endregion

        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;

        /// <summary>
        /// Purchase order report constructor.
        /// </summary>
        public PurchaseOrderResumeProductsReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each GetControl string must match a control name in the layout resource. The data source
        /// type set at the end is what the layout's bindings resolve against.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer initializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.PurchaseOrderResumeProductsReport.vsrepx");

            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            xrLabel3 = initializer.GetControl<XRLabel>("xrLabel3");
            xrLabel6 = initializer.GetControl<XRLabel>("xrLabel6");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            xrPageInfo1 = initializer.GetControl<XRPageInfo>("xrPageInfo1");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            GroupFooter1 = initializer.GetControl<GroupFooterBand>("GroupFooter1");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            table1 = initializer.GetControl<XRTable>("table1");
            tableRow1 = initializer.GetControl<XRTableRow>("tableRow1");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            objectDataSource1 = initializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(ReportPurchaseOrderResumeHeader);
        }
    }
}
