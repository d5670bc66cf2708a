/*
 * Builds a smaller DevExpress report the same way. The constructor calls InitializeComponent,
 * which looks up each band, table, row, cell and the lbDocumentTaxesTitle label by name from the
 * TaxesReportA4.vsrepx layout resource. It then binds objectDataSource1 to the
 * ReportBillingDocumentHeader type. Unlike the roll report, it has no parameters.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.ObjectBinding;

namespace EvneZo.Reports.Definitions.Billing {
    public class TaxesReportA4 : XtraReport {

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTaxesTitle;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;

        public TaxesReportA4() {
            InitializeComponent();
        }

        /// <summary>
        /// Each string passed to GetControl must match a control name in the layout, and the data
        /// source is bound to the type, not to records.
        /// </summary>
        private void InitializeComponent() {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.TaxesReportA4.vsrepx");

            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            lbDocumentTaxesTitle = initializer.GetControl<XRLabel>("lbDocumentTaxesTitle");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            Detail1 = initializer.GetControl<DetailBand>("Detail1");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");

            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
