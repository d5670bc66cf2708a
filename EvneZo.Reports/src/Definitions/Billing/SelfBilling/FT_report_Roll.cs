/*
 * Builds a DevExpress report whose bands, tables, rows, cells, labels, barcodes, parameter and
 * data source are not created in code but looked up by name from the layout resource
 * "EvneZo.Reports.Definitions.Billing.SelfBilling.FT_report_Roll.vsrepx". The constructor runs
 * InitializeComponent, which creates one ReportInitializer for this report and that resource. It
 * then fetches each control into the field of the same name, then the DocumentCopy parameter, then
 * the object data source. Last, it points the data source at the ReportBillingDocumentHeader type.
 * The only state is the private fields, which are filled once during construction.
 */
namespace EvneZo.Reports.Definitions.Billing.SelfBilling
{
    using DevExpress.XtraReports.UI;
    
    
    /// <summary>
    /// Printing, export and band processing all come from XtraReport. This class adds only typed
    /// handles onto the loaded layout, so any layout, binding or expression logic lives in the
    /// resource, not in C#.
    /// </summary>
    public class FT_report_Roll : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each field from here down is null until InitializeComponent assigns it. Each holds the
        /// control that the layout registers under the string passed to its GetControl call.
        /// Renaming a field alone is harmless, but the string and the layout name must still agree.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        /// <summary>
        /// DetailReport and DetailReport1 are two separate detail report bands. Which of the bands
        /// fetched later (Detail1, GroupHeader1, GroupHeader2, ReportFooter, Detail2,
        /// ReportHeader1) sit inside which one is fixed by the layout, since this class never
        /// attaches bands to parents.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        /// <summary>
        /// ReportFooter1 and ReportFooter below are distinct bands with distinct layout names.
        /// Mixing up the two strings would bind each field to the other footer without any compile
        /// error.
        /// </summary>
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell67;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowOrgName;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow11;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow13;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow10;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow35;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow36;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow12;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow17;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow18;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow53;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow19;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow54;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell74;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        /// <summary>
        /// tableLines is looked up like every other table. Nothing in this class reads or changes
        /// it, so its rows and cells are only reachable through these fields by code that holds the
        /// report.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableLines;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow58;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow44;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow34;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell66;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell79;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell63;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel label1;
        /// <summary>
        /// Unlike the controls, this comes from GetDataSource rather than GetControl. It is the
        /// only field whose properties this class changes after lookup.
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow60;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell83;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow24;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow20;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow23;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow25;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow45;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow46;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow26;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow40;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow27;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell64;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell65;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell59;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell76;
        /// <summary>
        /// bandTransport is a SubBand, which in XtraReport prints directly beneath its parent band.
        /// xrTableTransport and rows xrTableRow47 to xrTableRow52 are fetched alongside it, but
        /// their placement is set by the layout, not here.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand bandTransport;
        private DevExpress.XtraReports.UI.XRTable xrTableTransport;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow47;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow48;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow49;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow50;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow52;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell68;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell69;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell70;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell71;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell73;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// What xrATQrCode and xrBarCode1 encode, and with which symbology, comes from the layout.
        /// This class only obtains references to them.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xrATQrCode;
        private DevExpress.XtraReports.UI.XRBarCode xrBarCode1;
        /// <summary>
        /// DocumentCopy is a report parameter, not a control, so it is fetched with GetParameter.
        /// Its value is never set anywhere in this class.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;
        
        /// <summary>
        /// Constructing the report is the only step needed before use. Every control field is
        /// filled during this call, so code that receives the instance can read them immediately.
        /// </summary>
        public FT_report_Roll()
        {
            // Skipping this call would leave every field null and the data source untyped.
            // Anything touching xrTable1 or objectDataSource1 afterwards would then throw a
            // NullReferenceException.
            InitializeComponent();
        }
        
        /// <summary>
        /// The initializer must be created first, because every later GetControl, GetParameter and
        /// GetDataSource call goes through it. Lookups are by string, so a wrong name or a wrong
        /// generic type compiles fine and only shows up when this method runs. For example,
        /// this.xrTableCell6 is filled by GetControl&lt;XRTableCell&gt;("xrTableCell6"), and both
        /// the name and XRTableCell must match the layout entry. The data source is typed last,
        /// after it has been retrieved. Assigning typeof(ReportBillingDocumentHeader), a Type
        /// rather than an object, gives the source that entity's member list for bindings. No
        /// instance of the entity is created here.
        /// </summary>
        private void InitializeComponent()
        {
            var initializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.SelfBilling.FT_report_Roll.vsrepx");

            this.TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            this.BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            this.Detail = initializer.GetControl<DetailBand>("Detail");
            this.ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            this.DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            this.DetailReport1 = initializer.GetControl<DetailReportBand>("DetailReport1");
            this.ReportFooter1 = initializer.GetControl<ReportFooterBand>("ReportFooter1");
            this.PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            this.xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            this.xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            this.xrTableRow6 = initializer.GetControl<XRTableRow>("xrTableRow6");
            this.xrTableCell6 = initializer.GetControl<XRTableCell>("xrTableCell6");
            this.xrTableCell7 = initializer.GetControl<XRTableCell>("xrTableCell7");
            this.xrTableCell12 = initializer.GetControl<XRTableCell>("xrTableCell12");
            this.xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            this.xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");
            this.xrTableCell67 = initializer.GetControl<XRTableCell>("xrTableCell67");
            this.xrTableCell13 = initializer.GetControl<XRTableCell>("xrTableCell13");
            this.xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            this.xrTableRowOrgName = initializer.GetControl<XRTableRow>("xrTableRowOrgName");
            this.xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            this.xrTableRow11 = initializer.GetControl<XRTableRow>("xrTableRow11");
            this.xrTableRow13 = initializer.GetControl<XRTableRow>("xrTableRow13");
            this.xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            this.xrTableRow10 = initializer.GetControl<XRTableRow>("xrTableRow10");
            this.xrTableRow35 = initializer.GetControl<XRTableRow>("xrTableRow35");
            this.xrTableRow36 = initializer.GetControl<XRTableRow>("xrTableRow36");
            this.xrTableRow12 = initializer.GetControl<XRTableRow>("xrTableRow12");
            this.xrTableRow16 = initializer.GetControl<XRTableRow>("xrTableRow16");
            this.xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            this.xrTableRow18 = initializer.GetControl<XRTableRow>("xrTableRow18");
            this.xrTableRow53 = initializer.GetControl<XRTableRow>("xrTableRow53");
            this.xrTableRow19 = initializer.GetControl<XRTableRow>("xrTableRow19");
            this.xrTableRow54 = initializer.GetControl<XRTableRow>("xrTableRow54");
            this.xrTableRow15 = initializer.GetControl<XRTableRow>("xrTableRow15");
            this.xrTableCell20 = initializer.GetControl<XRTableCell>("xrTableCell20");
            this.xrTableCell18 = initializer.GetControl<XRTableCell>("xrTableCell18");
            this.xrTableCell19 = initializer.GetControl<XRTableCell>("xrTableCell19");
            this.xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            this.xrTableCell22 = initializer.GetControl<XRTableCell>("xrTableCell22");
            this.xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            this.xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            this.xrTableCell54 = initializer.GetControl<XRTableCell>("xrTableCell54");
            this.xrTableCell55 = initializer.GetControl<XRTableCell>("xrTableCell55");
            this.xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            this.xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            this.xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            this.xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            this.xrTableCell74 = initializer.GetControl<XRTableCell>("xrTableCell74");
            this.xrTableCell31 = initializer.GetControl<XRTableCell>("xrTableCell31");
            this.xrTableCell75 = initializer.GetControl<XRTableCell>("xrTableCell75");
            this.xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            this.Detail1 = initializer.GetControl<DetailBand>("Detail1");
            this.GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = initializer.GetControl<GroupHeaderBand>("GroupHeader2");
            this.ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            this.tableLines = initializer.GetControl<XRTable>("tableLines");
            this.xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            this.xrTableRow5 = initializer.GetControl<XRTableRow>("xrTableRow5");
            this.xrTableRow58 = initializer.GetControl<XRTableRow>("xrTableRow58");
            this.xrTableRow44 = initializer.GetControl<XRTableRow>("xrTableRow44");
            this.xrTableRow34 = initializer.GetControl<XRTableRow>("xrTableRow34");
            this.xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            this.xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            this.xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            this.xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            this.xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            this.xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            this.xrTableCell66 = initializer.GetControl<XRTableCell>("xrTableCell66");
            this.xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            this.xrTableCell79 = initializer.GetControl<XRTableCell>("xrTableCell79");
            this.xrTableCell63 = initializer.GetControl<XRTableCell>("xrTableCell63");
            this.xrTableCell53 = initializer.GetControl<XRTableCell>("xrTableCell53");
            this.xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            this.xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            this.xrLabel23 = initializer.GetControl<XRLabel>("xrLabel23");
            this.label1 = initializer.GetControl<XRLabel>("label1");
            this.Detail2 = initializer.GetControl<DetailBand>("Detail2");
            this.ReportHeader1 = initializer.GetControl<ReportHeaderBand>("ReportHeader1");
            this.xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            this.xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            this.xrTableRow30 = initializer.GetControl<XRTableRow>("xrTableRow30");
            this.xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            this.xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            this.xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            this.xrTableCell52 = initializer.GetControl<XRTableCell>("xrTableCell52");
            this.xrTable3 = initializer.GetControl<XRTable>("xrTable3");
            this.xrTableRow60 = initializer.GetControl<XRTableRow>("xrTableRow60");
            this.xrTableRow7 = initializer.GetControl<XRTableRow>("xrTableRow7");
            this.xrTableCell83 = initializer.GetControl<XRTableCell>("xrTableCell83");
            this.xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            this.xrTableCell16 = initializer.GetControl<XRTableCell>("xrTableCell16");
            this.xrTableCell17 = initializer.GetControl<XRTableCell>("xrTableCell17");
            this.xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            this.xrTableRow24 = initializer.GetControl<XRTableRow>("xrTableRow24");
            this.xrTableRow20 = initializer.GetControl<XRTableRow>("xrTableRow20");
            this.xrTableRow21 = initializer.GetControl<XRTableRow>("xrTableRow21");
            this.xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            this.xrTableRow23 = initializer.GetControl<XRTableRow>("xrTableRow23");
            this.xrTableRow25 = initializer.GetControl<XRTableRow>("xrTableRow25");
            this.xrTableRow45 = initializer.GetControl<XRTableRow>("xrTableRow45");
            this.xrTableRow46 = initializer.GetControl<XRTableRow>("xrTableRow46");
            this.xrTableRow26 = initializer.GetControl<XRTableRow>("xrTableRow26");
            this.xrTableRow40 = initializer.GetControl<XRTableRow>("xrTableRow40");
            this.xrTableRow27 = initializer.GetControl<XRTableRow>("xrTableRow27");
            this.xrTableRow29 = initializer.GetControl<XRTableRow>("xrTableRow29");
            this.xrTableRow55 = initializer.GetControl<XRTableRow>("xrTableRow55");
            this.xrTableCell44 = initializer.GetControl<XRTableCell>("xrTableCell44");
            this.xrTableCell34 = initializer.GetControl<XRTableCell>("xrTableCell34");
            this.xrTableCell35 = initializer.GetControl<XRTableCell>("xrTableCell35");
            this.xrTableCell36 = initializer.GetControl<XRTableCell>("xrTableCell36");
            this.xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            this.xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            this.xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            this.xrTableCell40 = initializer.GetControl<XRTableCell>("xrTableCell40");
            this.xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            this.xrTableCell42 = initializer.GetControl<XRTableCell>("xrTableCell42");
            this.xrTableCell43 = initializer.GetControl<XRTableCell>("xrTableCell43");
            this.xrTableCell64 = initializer.GetControl<XRTableCell>("xrTableCell64");
            this.xrTableCell65 = initializer.GetControl<XRTableCell>("xrTableCell65");
            this.xrTableCell45 = initializer.GetControl<XRTableCell>("xrTableCell45");
            this.xrTableCell59 = initializer.GetControl<XRTableCell>("xrTableCell59");
            this.xrTableCell46 = initializer.GetControl<XRTableCell>("xrTableCell46");
            this.xrTableCell48 = initializer.GetControl<XRTableCell>("xrTableCell48");
            this.xrTableCell76 = initializer.GetControl<XRTableCell>("xrTableCell76");
            this.bandTransport = initializer.GetControl<SubBand>("bandTransport");
            this.xrTableTransport = initializer.GetControl<XRTable>("xrTableTransport");
            this.xrTableRow47 = initializer.GetControl<XRTableRow>("xrTableRow47");
            this.xrTableRow48 = initializer.GetControl<XRTableRow>("xrTableRow48");
            this.xrTableRow49 = initializer.GetControl<XRTableRow>("xrTableRow49");
            this.xrTableRow50 = initializer.GetControl<XRTableRow>("xrTableRow50");
            this.xrTableRow52 = initializer.GetControl<XRTableRow>("xrTableRow52");
            this.xrTableRow51 = initializer.GetControl<XRTableRow>("xrTableRow51");
            this.xrTableCell68 = initializer.GetControl<XRTableCell>("xrTableCell68");
            this.xrTableCell69 = initializer.GetControl<XRTableCell>("xrTableCell69");
            this.xrTableCell70 = initializer.GetControl<XRTableCell>("xrTableCell70");
            this.xrTableCell71 = initializer.GetControl<XRTableCell>("xrTableCell71");
            this.xrTableCell73 = initializer.GetControl<XRTableCell>("xrTableCell73");
            this.xrTableCell72 = initializer.GetControl<XRTableCell>("xrTableCell72");
            this.xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            this.xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            this.xrBarCode1 = initializer.GetControl<XRBarCode>("xrBarCode1");

            this.DocumentCopy = initializer.GetParameter("DocumentCopy");

            this.objectDataSource1 = initializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
        }
    }
}
