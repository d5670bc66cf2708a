#pragma warning disable 1591

namespace EvneZo.Reports.Definitions.Billing {
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Parameters;
    
    /// <summary>
    /// Summary description for FT_report_A4
    /// </summary>
    public class FT_report_A4 : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// The margin, header, footer and detail band fields only hold references to bands the
        /// layout already places and nests. Reassigning or re-parenting them in code changes what
        /// the resource defines.
        /// </summary>
        private global::DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private global::DevExpress.XtraReports.UI.DetailBand detailBand1;
        private global::DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private global::DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private global::DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private global::DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private global::DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// DetailReport is a nested band with its own data member and child bands. Its Detail,
        /// group and footer bands are paired with it in the layout, not here.
        /// </summary>
        private global::DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        /// <summary>
        /// Each table, row and cell field is fetched on its own by name, so the order of these
        /// fields and of the lookups does not matter. Nesting of rows inside tables and cells
        /// inside rows comes only from the resource.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRTable xrTable3;
        private global::DevExpress.XtraReports.UI.XRTable xrTable1;
        private global::DevExpress.XtraReports.UI.XRTable xrTable2;
        private global::DevExpress.XtraReports.UI.XRTable xrTable5;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentHash;
        private global::DevExpress.XtraReports.UI.XRLabel lbSpecialRegimes;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel2;
        /// <summary>
        /// Symbology, size and bound text of this barcode and of xrATQrCode are set in the layout.
        /// Code here never gives them a value.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow14;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        /// <summary>
        /// Both picture boxes get their image or binding from the layout; neither field is assigned
        /// anything beyond the lookup.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        /// <summary>
        /// Sub-bands print directly under their parent band, in the order the layout lists them.
        /// Hiding one removes only its own strip, not the parent band.
        /// </summary>
        private global::DevExpress.XtraReports.UI.SubBand bandPaymentTypes;
        private global::DevExpress.XtraReports.UI.SubBand bandLinesHeader;
        private global::DevExpress.XtraReports.UI.XRLabel label3;
        private global::DevExpress.XtraReports.UI.XRLabel label1;
        private global::DevExpress.XtraReports.UI.XRLabel label2;
        private global::DevExpress.XtraReports.UI.XRLabel label4;
        /// <summary>
        /// xrTableHeader and its cells look like the column titles for tableLines. The cell widths
        /// in the two tables are set separately in the layout, so a width change made to one does
        /// not reach the other.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRTable xrTableHeader;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private global::DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private global::DevExpress.XtraReports.UI.XRLabel label5;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private global::DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel22;
        /// <summary>
        /// Set up like xrBarCode1: its content is whatever expression the layout binds to it.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        /// <summary>
        /// Right after this control is looked up, its ReportSource is replaced with a fresh
        /// TaxesReportA4. Every FT_report_A4 therefore builds and owns its own taxes subreport, and
        /// any source saved in the layout for this control is overwritten.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRSubreport documentTaxes;
        private global::DevExpress.XtraReports.UI.XRLine xrLine1;
        private global::DevExpress.XtraReports.UI.XRLabel label6;
        /// <summary>
        /// The totals labels come in value and title pairs, such as lbDocumentTotal with
        /// lbDocumentTotalTitle. Each label is bound on its own in the layout, so hiding a value
        /// does not hide its title.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentTotal;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentTotalsTitle;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValue;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentAffectedValueTitle;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentDiscountTitle;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentVatTitle;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentVat;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentTotalTitle;
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentDiscount;
        /// <summary>
        /// Like bandPaymentTypes, these sub-bands take their parent, order and visibility from the
        /// layout.
        /// </summary>
        private global::DevExpress.XtraReports.UI.SubBand bandTransport;
        private global::DevExpress.XtraReports.UI.SubBand bandBanking;
        private global::DevExpress.XtraReports.UI.SubBand bandAtmReferences;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private global::DevExpress.XtraReports.UI.XRTable xrTable4;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private global::DevExpress.XtraReports.UI.XRPictureBox xrPictureBox2;
        /// <summary>
        /// Whatever this label prints comes from its binding in the layout; nothing in this class
        /// sets its text.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRLabel lbDocumentGoodsAvailableMessage;
        /// <summary>
        /// Holds xrLine2, xrLabel23 and pageInfo only if the layout puts them there; this class
        /// never attaches controls to bands.
        /// </summary>
        private global::DevExpress.XtraReports.UI.SubBand bandPage;
        private global::DevExpress.XtraReports.UI.XRLine xrLine2;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel23;
        /// <summary>
        /// An XRPageInfo prints page data such as numbers or dates in the format the layout sets
        /// for it.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRPageInfo pageInfo;
        /// <summary>
        /// This second DetailBand is a different band from detailBand1. Group headers and footers
        /// pair with it or with the main report only through the layout, so use the field whose
        /// string matches the band you mean.
        /// </summary>
        private global::DevExpress.XtraReports.UI.DetailBand Detail;
        private global::DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private global::DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        /// <summary>
        /// A second report footer separate from ReportFooter. A band of this type belongs to
        /// whichever report or detail report the layout nests it in.
        /// </summary>
        private global::DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private global::DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private global::DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
        private global::DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        private global::DevExpress.XtraReports.UI.GroupFooterBand GroupFooter3;
        /// <summary>
        /// Row and cell fields below belong to tableLines only through the nesting the layout
        /// saves. The per-line bindings for its cells live there too.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRTable tableLines;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow30;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private global::DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private global::DevExpress.XtraReports.UI.XRTableCell tableCell2;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private global::DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private global::DevExpress.XtraReports.UI.XRLabel xrLabel3;
        /// <summary>
        /// label7 and label8 are looked up by name like every other control, just before the
        /// parameters.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRLabel label7;
        private global::DevExpress.XtraReports.UI.XRLabel label8;
        /// <summary>
        /// Fetched with GetDataSource, not GetControl, then given
        /// typeof(ReportBillingDocumentHeader) as its DataSource. Giving a Type rather than an
        /// instance sets the field list that the layout's bindings resolve against. A binding that
        /// names a member the type lacks cannot resolve.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// The four parameters are read by name with GetParameter after all controls are fetched.
        /// Their types, defaults and visibility come from the resource, and expressions in the
        /// layout can read them by the same names.
        /// </summary>
        private global::DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        private global::DevExpress.XtraReports.Parameters.Parameter ShowMeasureUnitColumn;
        private global::DevExpress.XtraReports.Parameters.Parameter ShowDiscountColumn;
        private global::DevExpress.XtraReports.Parameters.Parameter ShowRowNumberColumn;
        
        /// <summary>
        /// Each new instance reads and parses the embedded layout again, so every call builds a
        /// report with its own controls and a new taxes subreport.
        /// </summary>
        public FT_report_A4() {
            // Has to run before any field is used: until it finishes, every control and parameter
            // field is null.
            InitializeComponent();
        }
        
        /// <summary>
        /// All controls are taken from the embedded layout named
        /// "EvneZo.Reports.Definitions.Billing.FT_report_A4.vsrepx" rather than built in code. If
        /// the resource name or namespace changes, loading fails. Layout changes belong in that
        /// file, and this method only wires fields to what it contains.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.FT_report_A4.vsrepx");
            topMarginBand1 = c.GetControl<global::DevExpress.XtraReports.UI.TopMarginBand>("topMarginBand1");
            detailBand1 = c.GetControl<global::DevExpress.XtraReports.UI.DetailBand>("detailBand1");
            bottomMarginBand1 = c.GetControl<global::DevExpress.XtraReports.UI.BottomMarginBand>("bottomMarginBand1");
            ReportHeader = c.GetControl<global::DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            PageHeader = c.GetControl<global::DevExpress.XtraReports.UI.PageHeaderBand>("PageHeader");
            ReportFooter = c.GetControl<global::DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            PageFooter = c.GetControl<global::DevExpress.XtraReports.UI.PageFooterBand>("PageFooter");
            DetailReport = c.GetControl<global::DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            xrTable3 = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("xrTable3");
            xrTable1 = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("xrTable1");
            xrTable2 = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("xrTable2");
            xrTable5 = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("xrTable5");
            lbDocumentHash = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentHash");
            lbSpecialRegimes = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbSpecialRegimes");
            xrLabel2 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel2");
            xrBarCode1 = c.GetControl<global::DevExpress.XtraReports.UI.XRBarCode>("xrBarCode1");
            xrTableRow5 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow5");
            xrTableRow28 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow28");
            xrTableRow15 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow15");
            xrTableRow13 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow13");
            xrTableRow14 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow14");
            xrTableRow6 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow6");
            xrTableRow7 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow7");
            xrTableRow12 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow12");
            xrTableRow11 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow11");
            xrTableRow10 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow10");
            xrTableRow25 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow25");
            xrTableRow26 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow26");
            xrTableCell12 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell12");
            xrPictureBox1 = c.GetControl<global::DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox1");
            xrTableCell42 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell42");
            xrTableCell22 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell22");
            xrTableCell20 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell20");
            xrTableCell21 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell21");
            xrTableCell6 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell6");
            xrTableCell7 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell7");
            xrTableCell19 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell19");
            xrTableCell18 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell18");
            xrTableCell17 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell17");
            xrTableCell16 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell16");
            xrTableCell13 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell13");
            xrTableRow3 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow3");
            xrTableRow8 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow8");
            xrTableCell8 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell8");
            xrTableCell9 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell9");
            xrTableCell10 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell10");
            xrTableRow9 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            xrTableRow16 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow16");
            xrTableCell14 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell14");
            xrTableCell15 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell15");
            xrTableRow24 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow24");
            xrTableRow22 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow22");
            xrTableRow23 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow23");
            xrTableCell39 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell39");
            xrTableCell35 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell35");
            xrTableCell36 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell36");
            xrTableCell37 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell37");
            xrTableCell38 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell38");
            xrTableCell45 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell45");
            xrTableCell46 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell46");
            bandPaymentTypes = c.GetControl<global::DevExpress.XtraReports.UI.SubBand>("bandPaymentTypes");
            bandLinesHeader = c.GetControl<global::DevExpress.XtraReports.UI.SubBand>("bandLinesHeader");
            label3 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label3");
            label1 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label1");
            label2 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label2");
            label4 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label4");
            xrTableHeader = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("xrTableHeader");
            xrTableRow17 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow17");
            tableCell1 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            xrTableCell23 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell23");
            xrTableCell24 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell24");
            xrTableCell25 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell25");
            xrTableCell47 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell47");
            xrTableCell40 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell40");
            xrTableCell27 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell27");
            xrTableCell28 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell28");
            xrTableCell26 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell26");
            label5 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label5");
            xrLabel14 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel14");
            xrLabel13 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel13");
            xrLabel10 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel10");
            xrLabel11 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel11");
            xrPanel1 = c.GetControl<global::DevExpress.XtraReports.UI.XRPanel>("xrPanel1");
            xrLabel22 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel22");
            xrATQrCode = c.GetControl<global::DevExpress.XtraReports.UI.XRBarCode>("xrATQrCode");
            documentTaxes = c.GetControl<global::DevExpress.XtraReports.UI.XRSubreport>("documentTaxes");
            documentTaxes.ReportSource = new TaxesReportA4();
            xrLine1 = c.GetControl<global::DevExpress.XtraReports.UI.XRLine>("xrLine1");
            label6 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label6");
            lbDocumentTotal = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotal");
            lbDocumentTotalsTitle = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalsTitle");
            lbDocumentAffectedValue = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValue");
            lbDocumentAffectedValueTitle = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentAffectedValueTitle");
            lbDocumentDiscountTitle = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscountTitle");
            lbDocumentVatTitle = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentVatTitle");
            lbDocumentVat = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentVat");
            lbDocumentTotalTitle = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentTotalTitle");
            lbDocumentDiscount = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentDiscount");
            bandTransport = c.GetControl<global::DevExpress.XtraReports.UI.SubBand>("bandTransport");
            bandBanking = c.GetControl<global::DevExpress.XtraReports.UI.SubBand>("bandBanking");
            bandAtmReferences = c.GetControl<global::DevExpress.XtraReports.UI.SubBand>("bandAtmReferences");
            xrLabel4 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel4");
            xrLabel6 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel6");
            xrLabel5 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel5");
            xrLabel7 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel7");
            xrLabel8 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel8");
            xrTable4 = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("xrTable4");
            xrTableRow18 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow18");
            xrTableRow19 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow19");
            xrTableRow20 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow20");
            xrTableRow21 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow21");
            xrTableCell30 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell30");
            xrTableCell32 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell32");
            xrTableCell33 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell33");
            xrTableCell34 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell34");
            xrLabel21 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel21");
            xrLabel20 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel20");
            xrLabel19 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel19");
            xrLabel18 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel18");
            xrLabel17 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel17");
            xrLabel16 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel16");
            xrPictureBox2 = c.GetControl<global::DevExpress.XtraReports.UI.XRPictureBox>("xrPictureBox2");
            lbDocumentGoodsAvailableMessage = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("lbDocumentGoodsAvailableMessage");
            bandPage = c.GetControl<global::DevExpress.XtraReports.UI.SubBand>("bandPage");
            xrLine2 = c.GetControl<global::DevExpress.XtraReports.UI.XRLine>("xrLine2");
            xrLabel23 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel23");
            pageInfo = c.GetControl<global::DevExpress.XtraReports.UI.XRPageInfo>("pageInfo");
            Detail = c.GetControl<global::DevExpress.XtraReports.UI.DetailBand>("Detail");
            GroupHeader1 = c.GetControl<global::DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader1");
            GroupHeader2 = c.GetControl<global::DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader2");
            ReportFooter1 = c.GetControl<global::DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter1");
            GroupFooter1 = c.GetControl<global::DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter1");
            GroupHeader3 = c.GetControl<global::DevExpress.XtraReports.UI.GroupHeaderBand>("GroupHeader3");
            GroupFooter2 = c.GetControl<global::DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter2");
            GroupFooter3 = c.GetControl<global::DevExpress.XtraReports.UI.GroupFooterBand>("GroupFooter3");
            tableLines = c.GetControl<global::DevExpress.XtraReports.UI.XRTable>("tableLines");
            xrTableRow1 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow1");
            xrTableRow30 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow30");
            xrTableRow29 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow29");
            xrTableRow4 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow4");
            xrTableRow27 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow27");
            xrTableRow2 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableRow>("xrTableRow2");
            tableCell2 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
            xrTableCell2 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            xrTableCell1 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell1");
            xrTableCell5 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell5");
            xrTableCell48 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell48");
            xrTableCell29 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell29");
            xrTableCell31 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell31");
            xrTableCell3 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell3");
            xrTableCell4 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell4");
            xrTableCell49 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell49");
            xrTableCell44 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell44");
            xrTableCell43 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell43");
            xrTableCell41 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell41");
            xrTableCell11 = c.GetControl<global::DevExpress.XtraReports.UI.XRTableCell>("xrTableCell11");
            xrLabel9 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel9");
            xrLabel27 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel27");
            xrLabel1 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel1");
            xrLabel12 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel12");
            xrLabel15 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel15");
            xrLabel26 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel26");
            xrLabel25 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel25");
            xrLabel24 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel24");
            xrLabel3 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("xrLabel3");
            label7 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label7");
            label8 = c.GetControl<global::DevExpress.XtraReports.UI.XRLabel>("label8");
            DocumentCopy = c.GetParameter("DocumentCopy");
            ShowMeasureUnitColumn = c.GetParameter("ShowMeasureUnitColumn");
            ShowDiscountColumn = c.GetParameter("ShowDiscountColumn");
            ShowRowNumberColumn = c.GetParameter("ShowRowNumberColumn");
            objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}

#pragma warning restore 1591
