namespace EvneZo.Reports.Definitions
{
    using DevExpress.XtraReports.UI;

    public class TaxesByDocTypeDetailsReportA4 : XtraReport
    {
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private DetailReportBand DetailReport;
        private PageFooterBand PageFooter;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell24;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private DetailBand Detail1;
        private DetailReportBand DetailReport1;
        private DetailReportBand DetailReport2;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell2;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTable xrTable7;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DetailBand Detail3;
        private ReportHeaderBand ReportHeader2;
        private ReportFooterBand ReportFooter;
        private XRTable xrTable5;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell72;
        private XRTableCell xrTableCell73;
        private XRTable xrTable4;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell64;
        private XRTable xrTable6;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell67;
        private XRLabel xrLabel4;
        private XRPageInfo xrPageInfo1;

        public TaxesByDocTypeDetailsReportA4()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer __reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.TaxesByDocTypeDetailsReportA4.vsrepx");

            this.TopMargin = __reportInitializer.GetControl<TopMarginBand>("TopMargin");
            this.BottomMargin = __reportInitializer.GetControl<BottomMarginBand>("BottomMargin");
            this.Detail = __reportInitializer.GetControl<DetailBand>("Detail");
            this.ReportHeader = __reportInitializer.GetControl<ReportHeaderBand>("ReportHeader");
            this.DetailReport = __reportInitializer.GetControl<DetailReportBand>("DetailReport");
            this.PageFooter = __reportInitializer.GetControl<PageFooterBand>("PageFooter");
            this.xrTable1 = __reportInitializer.GetControl<XRTable>("xrTable1");
            this.xrTableRow1 = __reportInitializer.GetControl<XRTableRow>("xrTableRow1");
            this.xrTableCell4 = __reportInitializer.GetControl<XRTableCell>("xrTableCell4");
            this.xrTableCell6 = __reportInitializer.GetControl<XRTableCell>("xrTableCell6");
            this.xrTableCell22 = __reportInitializer.GetControl<XRTableCell>("xrTableCell22");
            this.xrTableCell17 = __reportInitializer.GetControl<XRTableCell>("xrTableCell17");
            this.xrTableCell16 = __reportInitializer.GetControl<XRTableCell>("xrTableCell16");
            this.xrTableCell18 = __reportInitializer.GetControl<XRTableCell>("xrTableCell18");
            this.xrTableCell24 = __reportInitializer.GetControl<XRTableCell>("xrTableCell24");
            this.xrLabel1 = __reportInitializer.GetControl<XRLabel>("xrLabel1");
            this.xrLabel5 = __reportInitializer.GetControl<XRLabel>("xrLabel5");
            this.xrLabel6 = __reportInitializer.GetControl<XRLabel>("xrLabel6");
            this.xrLabel3 = __reportInitializer.GetControl<XRLabel>("xrLabel3");
            this.xrLabel2 = __reportInitializer.GetControl<XRLabel>("xrLabel2");
            this.Detail1 = __reportInitializer.GetControl<DetailBand>("Detail1");
            this.DetailReport1 = __reportInitializer.GetControl<DetailReportBand>("DetailReport1");
            this.DetailReport2 = __reportInitializer.GetControl<DetailReportBand>("DetailReport2");
            this.xrTable3 = __reportInitializer.GetControl<XRTable>("xrTable3");
            this.xrTableRow3 = __reportInitializer.GetControl<XRTableRow>("xrTableRow3");
            this.xrTableCell3 = __reportInitializer.GetControl<XRTableCell>("xrTableCell3");
            this.xrTableCell1 = __reportInitializer.GetControl<XRTableCell>("xrTableCell1");
            this.xrTableCell5 = __reportInitializer.GetControl<XRTableCell>("xrTableCell5");
            this.xrTableCell13 = __reportInitializer.GetControl<XRTableCell>("xrTableCell13");
            this.xrTableCell15 = __reportInitializer.GetControl<XRTableCell>("xrTableCell15");
            this.xrTableCell14 = __reportInitializer.GetControl<XRTableCell>("xrTableCell14");
            this.xrTableCell2 = __reportInitializer.GetControl<XRTableCell>("xrTableCell2");
            this.Detail2 = __reportInitializer.GetControl<DetailBand>("Detail2");
            this.ReportHeader1 = __reportInitializer.GetControl<ReportHeaderBand>("ReportHeader1");
            this.xrTable2 = __reportInitializer.GetControl<XRTable>("xrTable2");
            this.xrTableRow2 = __reportInitializer.GetControl<XRTableRow>("xrTableRow2");
            this.xrTableCell7 = __reportInitializer.GetControl<XRTableCell>("xrTableCell7");
            this.xrTableCell8 = __reportInitializer.GetControl<XRTableCell>("xrTableCell8");
            this.xrTableCell9 = __reportInitializer.GetControl<XRTableCell>("xrTableCell9");
            this.xrTable7 = __reportInitializer.GetControl<XRTable>("xrTable7");
            this.xrTableRow4 = __reportInitializer.GetControl<XRTableRow>("xrTableRow4");
            this.xrTableCell10 = __reportInitializer.GetControl<XRTableCell>("xrTableCell10");
            this.xrTableCell11 = __reportInitializer.GetControl<XRTableCell>("xrTableCell11");
            this.xrTableCell12 = __reportInitializer.GetControl<XRTableCell>("xrTableCell12");
            this.Detail3 = __reportInitializer.GetControl<DetailBand>("Detail3");
            this.ReportHeader2 = __reportInitializer.GetControl<ReportHeaderBand>("ReportHeader2");
            this.ReportFooter = __reportInitializer.GetControl<ReportFooterBand>("ReportFooter");
            this.xrTable5 = __reportInitializer.GetControl<XRTable>("xrTable5");
            this.xrTableRow5 = __reportInitializer.GetControl<XRTableRow>("xrTableRow5");
            this.xrTableCell42 = __reportInitializer.GetControl<XRTableCell>("xrTableCell42");
            this.xrTableCell56 = __reportInitializer.GetControl<XRTableCell>("xrTableCell56");
            this.xrTableCell65 = __reportInitializer.GetControl<XRTableCell>("xrTableCell65");
            this.xrTableCell72 = __reportInitializer.GetControl<XRTableCell>("xrTableCell72");
            this.xrTableCell73 = __reportInitializer.GetControl<XRTableCell>("xrTableCell73");
            this.xrTable4 = __reportInitializer.GetControl<XRTable>("xrTable4");
            this.xrTableRow6 = __reportInitializer.GetControl<XRTableRow>("xrTableRow6");
            this.xrTableCell59 = __reportInitializer.GetControl<XRTableCell>("xrTableCell59");
            this.xrTableCell60 = __reportInitializer.GetControl<XRTableCell>("xrTableCell60");
            this.xrTableCell62 = __reportInitializer.GetControl<XRTableCell>("xrTableCell62");
            this.xrTableCell63 = __reportInitializer.GetControl<XRTableCell>("xrTableCell63");
            this.xrTableCell64 = __reportInitializer.GetControl<XRTableCell>("xrTableCell64");
            this.xrTable6 = __reportInitializer.GetControl<XRTable>("xrTable6");
            this.xrTableRow7 = __reportInitializer.GetControl<XRTableRow>("xrTableRow7");
            this.xrTableCell23 = __reportInitializer.GetControl<XRTableCell>("xrTableCell23");
            this.xrTableCell40 = __reportInitializer.GetControl<XRTableCell>("xrTableCell40");
            this.xrTableCell58 = __reportInitializer.GetControl<XRTableCell>("xrTableCell58");
            this.xrTableCell19 = __reportInitializer.GetControl<XRTableCell>("xrTableCell19");
            this.xrTableCell67 = __reportInitializer.GetControl<XRTableCell>("xrTableCell67");
            this.xrLabel4 = __reportInitializer.GetControl<XRLabel>("xrLabel4");
            this.xrPageInfo1 = __reportInitializer.GetControl<XRPageInfo>("xrPageInfo1");
            this.objectDataSource1 = __reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.TaxesByDocType);
        }
    }
}
