/*
 * Builds a DevExpress report whose bands, tables, labels, barcodes and parameter are defined in an
 * embedded layout resource rather than in code. The constructor runs InitializeComponent, which
 * creates a ReportInitializer for this report and that resource, then fetches each layout element
 * by its name and stores it in a field. Two things are added in code: the documentTaxes subreport
 * is given a new TaxesReportA4 as its source, and objectDataSource1 is bound to the
 * ReportBillingDocumentHeader type, which supplies the field schema the layout's bindings resolve
 * against.
 */
using DevExpress.XtraReports.UI;
namespace EvneZo.Reports.Definitions.Billing.SelfBilling
{
    /// <summary>
    /// Only InitializeComponent touches the fields below, so the class adds no behaviour beyond
    /// wiring the layout to typed references.
    /// </summary>
    public class FT_report_A4 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Each field is filled by a name lookup in InitializeComponent, so renaming a control in
        /// the layout resource also requires changing the matching string there.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRLabel lbSpecialRegimes;
        private XRLabel lbDocumentHash;
        private XRTable xrTable2;
        private XRTable xrTable1;
        private XRBarCode xrBarCode1;
        private XRTable xrTable3;
        private XRTable xrTable5;
        private XRLabel xrLabel2;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow16;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell6;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableRow xrTableRow15;
        private XRTableRow xrTableRow14;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell20;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private SubBand SubBand1;
        private SubBand bandTotals;
        private SubBand bandTransport;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel24;
        private XRLabel label1;
        private XRBarCode xrATQrCode;
        private XRLine xrLine2;
        private XRPanel xrPanel1;
        /// <summary>
        /// Its content comes from a separate report class that is assigned in code, not from the
        /// layout resource.
        /// </summary>
        private XRSubreport documentTaxes;
        private XRLabel lbDocumentTotal;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel lbDocumentAffectedValue;
        private XRLabel lbDocumentAffectedValueTitle;
        private XRLabel lbDocumentDiscountTitle;
        private XRLabel lbDocumentVatTitle;
        private XRLabel lbDocumentVat;
        private XRLabel lbDocumentTotalTitle;
        private XRLabel lbDocumentDiscount;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel23;
        private XRPageInfo pageInfo;
        private XRLabel lbDocumentGoodsAvailableMessage;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupHeaderBand GroupHeader2;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow30;
        private XRTableRow xrTableRow29;
        private XRTableRow xrTableRow27;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel9;
        private XRLabel xrLabel27;
        /// <summary>
        /// Only a type is assigned to this source here; no data instance is set anywhere in this
        /// file.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// This is a report parameter from the layout, fetched with GetParameter instead of
        /// GetControl.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DocumentCopy;

        public FT_report_A4()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The resource name passed to ReportInitializer must match the embedded layout's full
        /// name, or the name lookups below have nothing to read from. ReportSource is set right
        /// after documentTaxes is fetched because the subreport control must already be assigned
        /// before its source can be set.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer resources = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.SelfBilling.FT_report_A4.vsrepx");
            
            // controls
            this.TopMargin = resources.GetControl<TopMarginBand>("TopMargin");
            this.BottomMargin = resources.GetControl<BottomMarginBand>("BottomMargin");
            this.Detail = resources.GetControl<DetailBand>("Detail");
            this.ReportHeader = resources.GetControl<ReportHeaderBand>("ReportHeader");
            this.PageHeader = resources.GetControl<PageHeaderBand>("PageHeader");
            this.ReportFooter = resources.GetControl<ReportFooterBand>("ReportFooter");
            this.PageFooter = resources.GetControl<PageFooterBand>("PageFooter");
            this.DetailReport = resources.GetControl<DetailReportBand>("DetailReport");
            this.lbSpecialRegimes = resources.GetControl<XRLabel>("lbSpecialRegimes");
            this.lbDocumentHash = resources.GetControl<XRLabel>("lbDocumentHash");
            this.xrTable2 = resources.GetControl<XRTable>("xrTable2");
            this.xrTable1 = resources.GetControl<XRTable>("xrTable1");
            this.xrBarCode1 = resources.GetControl<XRBarCode>("xrBarCode1");
            this.xrTable3 = resources.GetControl<XRTable>("xrTable3");
            this.xrTable5 = resources.GetControl<XRTable>("xrTable5");
            this.xrLabel2 = resources.GetControl<XRLabel>("xrLabel2");
            this.xrTableRow9 = resources.GetControl<XRTableRow>("xrTableRow9");
            this.xrTableRow16 = resources.GetControl<XRTableRow>("xrTableRow16");
            this.xrTableRow4 = resources.GetControl<XRTableRow>("xrTableRow4");
            this.xrTableCell14 = resources.GetControl<XRTableCell>("xrTableCell14");
            this.xrTableCell15 = resources.GetControl<XRTableCell>("xrTableCell15");
            this.xrTableCell6 = resources.GetControl<XRTableCell>("xrTableCell6");
            this.xrTableRow3 = resources.GetControl<XRTableRow>("xrTableRow3");
            this.xrTableRow8 = resources.GetControl<XRTableRow>("xrTableRow8");
            this.xrTableCell8 = resources.GetControl<XRTableCell>("xrTableCell8");
            this.xrTableCell9 = resources.GetControl<XRTableCell>("xrTableCell9");
            this.xrTableCell10 = resources.GetControl<XRTableCell>("xrTableCell10");
            this.xrTableRow15 = resources.GetControl<XRTableRow>("xrTableRow15");
            this.xrTableRow14 = resources.GetControl<XRTableRow>("xrTableRow14");
            this.xrTableRow13 = resources.GetControl<XRTableRow>("xrTableRow13");
            this.xrTableCell22 = resources.GetControl<XRTableCell>("xrTableCell22");
            this.xrTableCell21 = resources.GetControl<XRTableCell>("xrTableCell21");
            this.xrTableCell20 = resources.GetControl<XRTableCell>("xrTableCell20");
            this.xrTableRow24 = resources.GetControl<XRTableRow>("xrTableRow24");
            this.xrTableRow22 = resources.GetControl<XRTableRow>("xrTableRow22");
            this.xrTableRow23 = resources.GetControl<XRTableRow>("xrTableRow23");
            this.xrTableCell39 = resources.GetControl<XRTableCell>("xrTableCell39");
            this.xrTableCell36 = resources.GetControl<XRTableCell>("xrTableCell36");
            this.xrTableCell37 = resources.GetControl<XRTableCell>("xrTableCell37");
            this.xrTableCell45 = resources.GetControl<XRTableCell>("xrTableCell45");
            this.xrTableCell46 = resources.GetControl<XRTableCell>("xrTableCell46");
            this.xrTableHeader = resources.GetControl<XRTable>("xrTableHeader");
            this.xrTableRow17 = resources.GetControl<XRTableRow>("xrTableRow17");
            this.xrTableCell23 = resources.GetControl<XRTableCell>("xrTableCell23");
            this.xrTableCell24 = resources.GetControl<XRTableCell>("xrTableCell24");
            this.xrTableCell25 = resources.GetControl<XRTableCell>("xrTableCell25");
            this.xrTableCell47 = resources.GetControl<XRTableCell>("xrTableCell47");
            this.xrTableCell40 = resources.GetControl<XRTableCell>("xrTableCell40");
            this.xrTableCell27 = resources.GetControl<XRTableCell>("xrTableCell27");
            this.xrTableCell28 = resources.GetControl<XRTableCell>("xrTableCell28");
            this.xrTableCell26 = resources.GetControl<XRTableCell>("xrTableCell26");
            this.SubBand1 = resources.GetControl<SubBand>("SubBand1");
            this.bandTotals = resources.GetControl<SubBand>("bandTotals");
            this.bandTransport = resources.GetControl<SubBand>("bandTransport");
            this.xrLabel3 = resources.GetControl<XRLabel>("xrLabel3");
            this.xrLabel1 = resources.GetControl<XRLabel>("xrLabel1");
            this.xrLabel12 = resources.GetControl<XRLabel>("xrLabel12");
            this.xrLabel24 = resources.GetControl<XRLabel>("xrLabel24");
            this.label1 = resources.GetControl<XRLabel>("label1");
            this.xrATQrCode = resources.GetControl<XRBarCode>("xrATQrCode");
            this.xrLine2 = resources.GetControl<XRLine>("xrLine2");
            this.xrPanel1 = resources.GetControl<XRPanel>("xrPanel1");
            this.documentTaxes = resources.GetControl<XRSubreport>("documentTaxes");
            this.documentTaxes.ReportSource = new TaxesReportA4();
            this.lbDocumentTotal = resources.GetControl<XRLabel>("lbDocumentTotal");
            this.lbDocumentTotalsTitle = resources.GetControl<XRLabel>("lbDocumentTotalsTitle");
            this.lbDocumentAffectedValue = resources.GetControl<XRLabel>("lbDocumentAffectedValue");
            this.lbDocumentAffectedValueTitle = resources.GetControl<XRLabel>("lbDocumentAffectedValueTitle");
            this.lbDocumentDiscountTitle = resources.GetControl<XRLabel>("lbDocumentDiscountTitle");
            this.lbDocumentVatTitle = resources.GetControl<XRLabel>("lbDocumentVatTitle");
            this.lbDocumentVat = resources.GetControl<XRLabel>("lbDocumentVat");
            this.lbDocumentTotalTitle = resources.GetControl<XRLabel>("lbDocumentTotalTitle");
            this.lbDocumentDiscount = resources.GetControl<XRLabel>("lbDocumentDiscount");
            this.xrLabel4 = resources.GetControl<XRLabel>("xrLabel4");
            this.xrLabel5 = resources.GetControl<XRLabel>("xrLabel5");
            this.xrLabel6 = resources.GetControl<XRLabel>("xrLabel6");
            this.xrLabel7 = resources.GetControl<XRLabel>("xrLabel7");
            this.xrLabel8 = resources.GetControl<XRLabel>("xrLabel8");
            this.xrLabel23 = resources.GetControl<XRLabel>("xrLabel23");
            this.pageInfo = resources.GetControl<XRPageInfo>("pageInfo");
            this.lbDocumentGoodsAvailableMessage = resources.GetControl<XRLabel>("lbDocumentGoodsAvailableMessage");
            this.Detail1 = resources.GetControl<DetailBand>("Detail1");
            this.GroupHeader1 = resources.GetControl<GroupHeaderBand>("GroupHeader1");
            this.GroupHeader2 = resources.GetControl<GroupHeaderBand>("GroupHeader2");
            this.tableLines = resources.GetControl<XRTable>("tableLines");
            this.xrTableRow1 = resources.GetControl<XRTableRow>("xrTableRow1");
            this.xrTableRow30 = resources.GetControl<XRTableRow>("xrTableRow30");
            this.xrTableRow29 = resources.GetControl<XRTableRow>("xrTableRow29");
            this.xrTableRow27 = resources.GetControl<XRTableRow>("xrTableRow27");
            this.xrTableRow2 = resources.GetControl<XRTableRow>("xrTableRow2");
            this.xrTableCell2 = resources.GetControl<XRTableCell>("xrTableCell2");
            this.xrTableCell1 = resources.GetControl<XRTableCell>("xrTableCell1");
            this.xrTableCell5 = resources.GetControl<XRTableCell>("xrTableCell5");
            this.xrTableCell48 = resources.GetControl<XRTableCell>("xrTableCell48");
            this.xrTableCell29 = resources.GetControl<XRTableCell>("xrTableCell29");
            this.xrTableCell31 = resources.GetControl<XRTableCell>("xrTableCell31");
            this.xrTableCell3 = resources.GetControl<XRTableCell>("xrTableCell3");
            this.xrTableCell4 = resources.GetControl<XRTableCell>("xrTableCell4");
            this.xrTableCell49 = resources.GetControl<XRTableCell>("xrTableCell49");
            this.xrTableCell44 = resources.GetControl<XRTableCell>("xrTableCell44");
            this.xrTableCell41 = resources.GetControl<XRTableCell>("xrTableCell41");
            this.xrTableCell11 = resources.GetControl<XRTableCell>("xrTableCell11");
            this.xrLabel9 = resources.GetControl<XRLabel>("xrLabel9");
            this.xrLabel27 = resources.GetControl<XRLabel>("xrLabel27");
            this.DocumentCopy = resources.GetParameter("DocumentCopy");
            this.objectDataSource1 = resources.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");

            // binding data source
            this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
            
        }
    }
}
