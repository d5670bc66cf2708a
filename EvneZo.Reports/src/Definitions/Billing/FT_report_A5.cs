#pragma warning disable 1591

namespace EvneZo.Reports.Definitions.Billing
{
    /// <summary>
    /// Inherits printing, preview and export from XtraReport; apart from the element fields, its
    /// only members are the constructor and InitializeComponent, so changes to bands, positions or
    /// bindings belong in the layout resource.
    /// </summary>
    public class FT_report_A5 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each field below is only a typed reference to an element that the layout resource
        /// defines. It stays null until InitializeComponent assigns it, and the string used to
        /// fetch it must equal the element's name in the resource, with the generic type matching
        /// that element's kind.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// A DetailReportBand prints a nested set of bands, with its own Detail1, group headers,
        /// group footers and ReportFooter1 declared further down; how they nest and what they
        /// iterate over is set in the layout, not in these declarations.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        /// <summary>
        /// bandLinesHeader and the SubBand fields that follow are SubBands, which the reporting
        /// engine prints directly beneath the band they are attached to; which band each one
        /// belongs to is fixed in the resource.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand bandLinesHeader;
        private DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRLine line1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        /// <summary>
        /// The subreport control comes from the layout, but its ReportSource is assigned in code
        /// right after the lookup, to a new TaxesReportA5. That assignment goes through this field,
        /// so it must run after the field is filled. Each FT_report_A5 instance therefore gets its
        /// own nested tax report object.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        private DevExpress.XtraReports.UI.XRLabel lblTotal;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel lblTotal1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        /// <summary>
        /// bandRetention and bandTransport sit alongside the numbered SubBand1 to SubBand5; all
        /// seven are fetched the same way, and this code neither shows nor hides any of them.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand bandRetention;
        private DevExpress.XtraReports.UI.SubBand bandTransport;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.SubBand SubBand2;
        private DevExpress.XtraReports.UI.SubBand SubBand3;
        private DevExpress.XtraReports.UI.SubBand SubBand4;
        private DevExpress.XtraReports.UI.SubBand SubBand5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRLabel xrLabel31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        /// <summary>
        /// A second barcode control besides xrBarCode1. Both are fetched like any other control,
        /// and what they encode is not set anywhere in this class.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter3;
        /// <summary>
        /// tableLines and the rows and cells declared after it are fetched one by one, so code can
        /// reach a single cell without walking the table's row and cell collections.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow32;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell tableCell2;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        private DevExpress.XtraReports.UI.XRLabel label7;
        private DevExpress.XtraReports.UI.XRLabel label8;
	    /// <summary>
	    /// The object data source is given a Type rather than an object. That fixes only the shape
	    /// of the data, whose members the layout's bindings can refer to; the actual billing
	    /// document to print is not supplied by this class.
	    /// </summary>
	    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// The four parameters are fetched by name like the controls, and this class never reads or
        /// sets their values. Any default, prompt, or effect on column visibility comes from the
        /// layout or from the code that creates the report.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowDiscountColumn;
        private DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;

        /// <summary>
        /// Calling InitializeComponent first is what fills every field. Any code added to this
        /// constructor that touches a control, parameter or the data source has to come after the
        /// call, or it will find null.
        /// </summary>
        public FT_report_A5()
        {
            InitializeComponent();
        }

	    /// <summary>
	    /// Works in three stages. It creates a ReportInitializer with this report and the fully
	    /// qualified resource name, fetches the bands and controls, then fetches the parameters and
	    /// the data source. The two extra assignments, the subreport source and the data source
	    /// type, each come right after the lookup of the field they use. Renaming the class or its
	    /// namespace changes the resource name the layout is stored under, so the string passed
	    /// here must be updated with it.
	    /// </summary>
	    private void InitializeComponent(){
		    DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer (this, "EvneZo.Reports.Definitions.Billing.FT_report_A5.vsrepx");
		    this.TopMargin = c.GetControl<DevExpress.XtraReports.UI.TopMarginBand> ("TopMargin");
		    this.BottomMargin = c.GetControl<DevExpress.XtraReports.UI.BottomMarginBand> ("BottomMargin");
		    this.Detail = c.GetControl<DevExpress.XtraReports.UI.DetailBand> ("Detail");
		    this.ReportHeader = c.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand> ("ReportHeader");
		    this.PageHeader = c.GetControl<DevExpress.XtraReports.UI.PageHeaderBand> ("PageHeader");
		    this.ReportFooter = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand> ("ReportFooter");
		    this.PageFooter = c.GetControl<DevExpress.XtraReports.UI.PageFooterBand> ("PageFooter");
		    this.DetailReport = c.GetControl<DevExpress.XtraReports.UI.DetailReportBand> ("DetailReport");
		    this.xrTable3 = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("xrTable3");
		    this.xrLabel6 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel6");
		    this.xrLabel25 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel25");
		    this.xrLabel4 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel4");
		    this.xrBarCode1 = c.GetControl<DevExpress.XtraReports.UI.XRBarCode> ("xrBarCode1");
		    this.xrTable5 = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("xrTable5");
		    this.xrTable2 = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("xrTable2");
		    this.xrTable1 = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("xrTable1");
		    this.xrTableRow5 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow5");
		    this.xrTableRow28 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow28");
		    this.xrTableRow15 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow15");
		    this.xrTableRow13 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow13");
		    this.xrTableRow14 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow14");
		    this.xrTableRow6 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow6");
		    this.xrTableRow7 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow7");
		    this.xrTableRow12 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow12");
		    this.xrTableRow11 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow11");
		    this.xrTableRow10 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow10");
		    this.xrTableRow25 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow25");
		    this.xrTableRow26 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow26");
		    this.xrTableCell12 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell12");
		    this.xrPictureBox1 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox> ("xrPictureBox1");
		    this.xrTableCell42 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell42");
		    this.xrTableCell22 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell22");
		    this.xrTableCell20 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell20");
		    this.xrTableCell21 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell21");
		    this.xrTableCell6 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell6");
		    this.xrTableCell7 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell7");
		    this.xrTableCell19 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell19");
		    this.xrTableCell18 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell18");
		    this.xrTableCell17 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell17");
		    this.xrTableCell16 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell16");
		    this.xrTableCell13 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell13");
		    this.xrTableRow24 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow24");
		    this.xrTableRow22 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow22");
		    this.xrTableRow23 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow23");
		    this.xrTableCell39 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell39");
		    this.xrTableCell35 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell35");
		    this.xrTableCell37 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell37");
		    this.xrTableCell36 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell36");
		    this.xrTableCell38 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell38");
		    this.xrTableRow9 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow9");
		    this.xrTableRow16 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow16");
		    this.xrTableCell14 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell14");
		    this.xrTableCell15 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell15");
		    this.xrTableRow3 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow3");
		    this.xrTableRow8 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow8");
		    this.xrTableCell8 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell8");
		    this.xrTableCell9 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell9");
		    this.xrTableCell10 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell10");
		    this.bandLinesHeader = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("bandLinesHeader");
		    this.xrTableHeader = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("xrTableHeader");
		    this.xrTableRow17 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow17");
		    this.xrTableCell24 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell24");
		    this.xrTableCell25 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell25");
		    this.xrTableCell3 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell3");
		    this.xrTableCell27 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell27");
		    this.xrTableCell28 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell28");
		    this.xrTableCell26 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell26");
		    this.line1 = c.GetControl<DevExpress.XtraReports.UI.XRLine> ("line1");
		    this.xrPanel1 = c.GetControl<DevExpress.XtraReports.UI.XRPanel> ("xrPanel1");
		    this.xrLine1 = c.GetControl<DevExpress.XtraReports.UI.XRLine> ("xrLine1");
		    this.documentTaxes = c.GetControl<DevExpress.XtraReports.UI.XRSubreport> ("documentTaxes");
		    this.documentTaxes.ReportSource = new TaxesReportA5 ();
		    this.lblTotal = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("lblTotal");
		    this.xrLabel15 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel15");
		    this.xrLabel12 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel12");
		    this.xrLabel11 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel11");
		    this.xrLabel9 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel9");
		    this.xrLabel7 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel7");
		    this.xrLabel8 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel8");
		    this.lblTotal1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("lblTotal1");
		    this.xrLabel10 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel10");
		    this.bandRetention = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("bandRetention");
		    this.bandTransport = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("bandTransport");
		    this.SubBand1 = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("SubBand1");
		    this.SubBand2 = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("SubBand2");
		    this.SubBand3 = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("SubBand3");
		    this.SubBand4 = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("SubBand4");
		    this.SubBand5 = c.GetControl<DevExpress.XtraReports.UI.SubBand> ("SubBand5");
		    this.xrLabel16 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel16");
		    this.xrLabel21 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel21");
		    this.xrLabel5 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel5");
		    this.xrLabel13 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel13");
		    this.xrLabel14 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel14");
		    this.xrLabel17 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel17");
		    this.xrLabel20 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel20");
		    this.xrLabel2 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel2");
		    this.xrLabel19 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel19");
		    this.xrLabel18 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel18");
		    this.xrTable4 = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("xrTable4");
		    this.xrTableRow18 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow18");
		    this.xrTableRow19 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow19");
		    this.xrTableRow20 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow20");
		    this.xrTableRow21 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow21");
		    this.xrTableCell30 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell30");
		    this.xrTableCell32 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell32");
		    this.xrTableCell33 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell33");
		    this.xrTableCell34 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell34");
		    this.xrPictureBox2 = c.GetControl<DevExpress.XtraReports.UI.XRPictureBox> ("xrPictureBox2");
		    this.xrLabel28 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel28");
		    this.xrLabel29 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel29");
		    this.xrLabel30 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel30");
		    this.xrLabel31 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel31");
		    this.xrLabel32 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel32");
		    this.xrLabel33 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel33");
		    this.xrATQrCode = c.GetControl<DevExpress.XtraReports.UI.XRBarCode> ("xrATQrCode");
		    this.xrLabel24 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel24");
		    this.xrLabel27 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel27");
		    this.xrPageInfo1 = c.GetControl<DevExpress.XtraReports.UI.XRPageInfo> ("xrPageInfo1");
		    this.Detail1 = c.GetControl<DevExpress.XtraReports.UI.DetailBand> ("Detail1");
		    this.GroupHeader1 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand> ("GroupHeader1");
		    this.GroupHeader2 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand> ("GroupHeader2");
		    this.ReportFooter1 = c.GetControl<DevExpress.XtraReports.UI.ReportFooterBand> ("ReportFooter1");
		    this.GroupHeader3 = c.GetControl<DevExpress.XtraReports.UI.GroupHeaderBand> ("GroupHeader3");
		    this.GroupFooter1 = c.GetControl<DevExpress.XtraReports.UI.GroupFooterBand> ("GroupFooter1");
		    this.GroupFooter2 = c.GetControl<DevExpress.XtraReports.UI.GroupFooterBand> ("GroupFooter2");
		    this.GroupFooter3 = c.GetControl<DevExpress.XtraReports.UI.GroupFooterBand> ("GroupFooter3");
		    this.tableLines = c.GetControl<DevExpress.XtraReports.UI.XRTable> ("tableLines");
		    this.xrTableRow1 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow1");
		    this.xrTableRow31 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow31");
		    this.xrTableRow32 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow32");
		    this.xrTableRow29 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow29");
		    this.xrTableRow30 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow30");
		    this.xrTableRow27 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow27");
		    this.xrTableRow2 = c.GetControl<DevExpress.XtraReports.UI.XRTableRow> ("xrTableRow2");
		    this.tableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("tableCell2");
		    this.xrTableCell2 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell2");
		    this.xrTableCell1 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell1");
		    this.xrTableCell46 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell46");
		    this.xrTableCell47 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell47");
		    this.xrTableCell44 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell44");
		    this.xrTableCell50 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell50");
		    this.xrTableCell48 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell48");
		    this.xrTableCell49 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell49");
		    this.xrTableCell4 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell4");
		    this.xrTableCell29 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell29");
		    this.xrTableCell43 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell43");
		    this.xrTableCell41 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell41");
		    this.xrTableCell11 = c.GetControl<DevExpress.XtraReports.UI.XRTableCell> ("xrTableCell11");
		    this.xrLabel23 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel23");
		    this.xrLabel37 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel37");
		    this.xrLabel3 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel3");
		    this.xrLabel1 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel1");
		    this.xrLabel26 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel26");
		    this.xrLabel22 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel22");
		    this.xrLabel34 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel34");
		    this.xrLabel35 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel35");
		    this.xrLabel36 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("xrLabel36");
		    this.label7 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("label7");
		    this.label8 = c.GetControl<DevExpress.XtraReports.UI.XRLabel> ("label8");
            this.DocumentCopy = c.GetParameter("DocumentCopy");
            this.ShowMeasureUnitColumn = c.GetParameter("ShowMeasureUnitColumn");
            this.ShowDiscountColumn = c.GetParameter("ShowDiscountColumn");
            this.ShowRowNumberColumn = c.GetParameter("ShowRowNumberColumn");
		    this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource> ("objectDataSource1");
		    this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
	    }
    }
}

#pragma warning restore 1591
