/*
 * Builds an A4 report whose bands, tables, labels, bar code, subreport and other controls are all
 * defined in the embedded Internal_NC_report_A4.vsrepx resource rather than in code. The
 * constructor runs InitializeComponent, which opens that resource through a ReportInitializer and
 * looks up each element by name into a matching private field. It also fetches the DocumentCopy
 * and ShowMeasureUnitColumn parameters and points the object data source at the
 * ReportBillingDocumentHeader type. Warning 1591, for public members without XML comments, is
 * silenced until the restore at the end of the file.
 */
#pragma warning disable 1591

namespace EvneZo.Reports.Definitions {
    using System.Linq.Expressions;
    using System.Data.SqlClient;
    using DevExpress.XtraReports.UI;
    using DevExpress.DataAccess.Sql;
    using DevExpress.DataAccess.Json;
    
    /// <summary>
    /// Every field below refers to an element of the loaded layout and stays null until
    /// InitializeComponent assigns it, so these fields can only be used once construction has
    /// finished.
    /// </summary>
    public class Internal_NC_report_A4 : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.SubBand SubBand2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        /// <summary>
        /// Taken from the layout by name. It is then given a Type rather than an object, so it
        /// describes the members of ReportBillingDocumentHeader, and the rows come from whatever
        /// object is later handed to it.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.SubBand bandTotals;
        private DevExpress.XtraReports.UI.SubBand SubBand4;
        /// <summary>
        /// Holds a nested report placed inside this one. Its content and data are set in the
        /// layout, since this class only looks it up.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        /// <summary>
        /// These title and value pairs are fetched by name like every other control. Any text or
        /// binding they show lives in the resource, not here.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotal;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalsTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValue;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValueTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentVatTitle;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentVat;
        private DevExpress.XtraReports.UI.XRLabel lbDocumentTotalTitle;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo;
        /// <summary>
        /// These are report parameters declared in the layout. GetParameter hands back the same
        /// objects, so code holding this report can read or change their values through these
        /// fields.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;

        /// <summary>
        /// All layout loading happens in this call. To reach a new control from code, add it to the
        /// resource, then add a field and a matching GetControl line with the same name and type.
        /// </summary>
        public Internal_NC_report_A4() {
            InitializeComponent();
        }

        /// <summary>
        /// The ReportInitializer has to be created first, because every lookup goes through it. The
        /// DataSource assignment must come after GetDataSource, since it uses the returned object.
        /// Each string passed to GetControl, GetParameter and GetDataSource must equal a name in
        /// the resource, and each generic type must match that element. The resource string is
        /// written out in full, so renaming the class or namespace does not update it.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer((DevExpress.XtraReports.UI.XtraReport)this, "EvneZo.Reports.Definitions.Internal_NC_report_A4.vsrepx");
            this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            this.xrTable5 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable5");
            this.xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable1");
            this.xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            this.xrLabel2 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            this.xrLabel25 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            this.xrTable3 = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTable3");
            this.xrTableRow22 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            this.xrTableRow23 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            this.xrTableCell37 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            this.xrTableCell46 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            this.xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            this.xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            this.xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            this.xrTableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            this.xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            this.xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            this.xrTableRow28 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            this.xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            this.xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            this.xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            this.xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            this.xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            this.xrTableCell42 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            this.xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            this.xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            this.xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            this.xrTableHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            this.xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            this.xrTableCell23 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            this.xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            this.xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            this.xrTableCell47 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            this.xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            this.xrTableCell40 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            this.tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable>("tableLines");
            this.xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            this.xrTableRow30 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            this.xrTableRow29 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            this.xrTableRow27 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            this.xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            this.xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            this.xrTableCell5 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            this.xrTableCell48 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            this.xrTableCell31 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            this.xrTableCell29 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            this.xrTableCell49 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            this.xrTableCell44 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            this.xrTableCell41 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            this.xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            this.xrLabel9 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            this.SubBand1 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand1");
            this.SubBand2 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand2");
            this.xrLabel3 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            this.xrLabel1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            this.bandTotals = c.GetControl<DevExpress.XtraReports.UI.SubBand>("bandTotals");
            this.SubBand4 = c.GetControl<DevExpress.XtraReports.UI.SubBand>("SubBand4");
            this.documentTaxes = c.GetControl<DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            this.xrLine1 = c.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine1");
            this.xrPanel1 = c.GetControl<DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            this.xrLine2 = c.GetControl<DevExpress.XtraReports.UI.XRLine>("xrLine2");
            this.lbDocumentTotal = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotal");
            this.lbDocumentTotalsTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            this.lbDocumentAffectedValue = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValue");
            this.lbDocumentAffectedValueTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValueTitle");
            this.lbDocumentVatTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVatTitle");
            this.lbDocumentVat = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentVat");
            this.lbDocumentTotalTitle = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalTitle");
            this.label1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.pageInfo = c.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("pageInfo");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
            this.ShowMeasureUnitColumn = c.GetParameter("ShowMeasureUnitColumn");
            this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}

#pragma warning restore 1591
