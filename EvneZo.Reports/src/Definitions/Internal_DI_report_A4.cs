/*
 * Loads an A4 report's layout from the embedded resource named in InitializeComponent, instead of
 * building bands and controls in code, and keeps typed references to its parts. Each field is
 * filled by looking up a control, parameter or data source whose name in that layout matches the
 * string passed to the lookup. The field and the layout element must keep the same name for the
 * lookup to find it. The object data source is typed to the billing document header entity, and
 * the taxes subreport gets a TaxesReportA4 instance as its source.
 */
using EvneZo.Reports.Definitions.Billing;

namespace EvneZo.Reports.Definitions {
    
    
    /// <summary>
    /// Summary description for Internal_DI_report_A4.
    /// </summary>
    public class Internal_DI_report_A4 : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Every field from here down to SubBand1 is assigned only in InitializeComponent, by name
        /// from the embedded layout, so each one stays null until the constructor has run.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// Only its DataSource is set in code, and it is set to a type rather than an object, so
        /// the layout's bindings follow the members of the billing document header entity.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        /// <summary>
        /// Report parameter taken from the layout by the name DocumentCopy; its value and its use
        /// in expressions live in the layout, not here.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        /// <summary>
        /// Parameter read from the layout by name; no code here reads or sets it, so its effect on
        /// the measure unit column comes from the layout's own expressions.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        /// <summary>
        /// Same as ShowMeasureUnitColumn, for the discount column: looked up by name and otherwise
        /// left to the layout.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter ShowDiscountColumn;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.SubBand SubBand4;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.SubBand SubBand2;
        /// <summary>
        /// Its ReportSource is replaced in InitializeComponent with a new TaxesReportA4, so each
        /// instance of this report gets its own taxes report object instead of sharing one.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotal;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalsTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValue;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValueTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentDiscountTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentVatTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentVat;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentDiscount;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.SubBand bandTotals;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.SubBand SubBand1;

        /// <summary>
        /// Does all of its setup through InitializeComponent, so a report created here already has
        /// its layout, data source type, parameters and taxes subreport in place.
        /// </summary>
        public Internal_DI_report_A4() {
            // Must run before any field is read. The lookups and the two assignments inside it
            // depend on the embedded layout resource carrying the exact names used there.
            InitializeComponent();
        }

        #region Designer generated code
        
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer resources = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Internal_DI_report_A4.vsrepx");
            this.TopMargin = resources.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = resources.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.objectDataSource1 = resources.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
            this.ReportHeader = resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = resources.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.DocumentCopy = resources.GetParameter("DocumentCopy");
            this.ShowMeasureUnitColumn = resources.GetParameter("ShowMeasureUnitColumn");
            this.ShowDiscountColumn = resources.GetParameter("ShowDiscountColumn");
            this.DetailReport = resources.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.SubBand4 = resources.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand4");
            this.PageFooter = resources.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.ReportFooter = resources.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.SubBand2 = resources.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand2");
            this.documentTaxes = resources.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            ((DevExpress.XtraReports.UI.SubreportBase)(this.documentTaxes)).ReportSource = new EvneZo.Reports.Definitions.Billing.TaxesReportA4();
            this.xrTable5 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTable1 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrTableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.tableLines = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow30 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            this.xrTableRow29 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            this.xrTableCell5 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell11 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrTableCell48 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            this.xrTableCell29 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell31 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell49 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            this.xrTableCell44 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            this.xrTableCell41 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableRow27 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            this.xrTableCell12 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrTable3 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTableRow22 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell37 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell46 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            this.xrTableRow3 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow8 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell8 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableRow5 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow28 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            this.xrTableRow15 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow14 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableRow13 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrBarCode1 = resources.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrPictureBox1 = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrLabel25 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrLabel2 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrTableCell42 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            this.xrTableCell22 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell21 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableCell20 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableHeader = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow17 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell23 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell24 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell25 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrTableCell47 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            this.xrTableCell40 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            this.xrTableCell27 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrPanel1 = resources.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.xrLine1 = resources.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine1");
            this.xrLine2 = resources.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine2");
            this.lbDocumentTotal = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotal");
            this.lbDocumentTotalsTitle = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            this.lbDocumentAffectedValue = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValue");
            this.lbDocumentAffectedValueTitle = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValueTitle");
            this.lbDocumentDiscountTitle = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscountTitle");
            this.lbDocumentVatTitle = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVatTitle");
            this.lbDocumentVat = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVat");
            this.lbDocumentTotalTitle = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalTitle");
            this.lbDocumentDiscount = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscount");
            this.xrLabel1 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.xrLabel3 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.bandTotals = resources.GetControl<DevExpress.XtraReports.UI.SubBand>("bandTotals");
            this.GroupHeader1 = resources.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.label1 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.pageInfo = resources.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("pageInfo");
            this.Detail1 = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.xrLabel9 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.SubBand1 = resources.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand1");
        }

        #endregion
    }
}
