/*
 * Defines a report whose controls, parameters and data source are all created outside this class
 * and only fetched here. The constructor runs InitializeComponent, which builds one
 * ReportInitializer from this report and a layout name, then pulls each band, table, label and
 * other control out of it by name into a typed field. After that it fetches four parameters and
 * one object data source the same way. The fields stay null until InitializeComponent has run, so
 * any code touching them must run after the constructor.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting;
namespace EvneZo.Reports
{
    /// <summary>
    /// Holds no layout or logic of its own. Each field below is a handle onto an element that the
    /// named layout defines, so the field set mirrors that layout rather than describing it.
    /// </summary>
    public class EmptyReport : DevExpress.XtraReports.UI.XtraReport
    {
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// The report's header and footer bands are fetched under the plain names ReportHeader and
        /// ReportFooter, while a second footer is fetched as ReportFooter1. The two footers are
        /// separate objects.
        /// </summary>
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private ReportFooterBand ReportFooter;
        private PageFooterBand PageFooter;
        private DetailReportBand DetailReport;
        private XRTable xrTable1;
        private XRTable xrTable2;
        private XRTable xrTable5;
        private XRLabel lbDocumentHash;
        private XRLabel lbSpecialRegimes;
        private XRLabel xrLabel2;
        private XRTableRow xrTableRow3;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableRow xrTableRow9;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableRow xrTableRow24;
        private XRTableRow xrTableRow22;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        /// <summary>
        /// The SubBand fields are looked up by name like the other controls. Renaming a sub-band in
        /// the layout without changing its string in InitializeComponent breaks that lookup.
        /// </summary>
        private SubBand bandPaymentTypes;
        private SubBand bandLinesHeader;
        private XRLabel label3;
        private XRLabel label1;
        private XRLabel label2;
        private XRLabel label4;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRow17;
        private XRTableCell tableCell1;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private XRLabel label5;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRPanel xrPanel1;
        private XRLabel xrLabel22;
        private XRBarCode xrATQrCode;
        /// <summary>
        /// Held as an XRSubreport control. This class only keeps a reference to it and sets nothing
        /// on it.
        /// </summary>
        private XRSubreport documentTaxes;
        private XRLine xrLine1;
        private XRLabel label6;
        private XRLabel lbDocumentTotal;
        private XRLabel lbDocumentTotalsTitle;
        private XRLabel lbDocumentAffectedValue;
        private XRLabel lbDocumentAffectedValueTitle;
        private XRLabel lbDocumentDiscountTitle;
        private XRLabel lbDocumentVatTitle;
        private XRLabel lbDocumentVat;
        private XRLabel lbDocumentTotalTitle;
        private XRLabel lbDocumentDiscount;
        private SubBand bandTransport;
        private SubBand bandBanking;
        private SubBand bandAtmReferences;
        private XRLabel xrLabel4;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRTable xrTable4;
        private XRTableRow xrTableRow18;
        private XRTableRow xrTableRow19;
        private XRTableRow xrTableRow20;
        private XRTableRow xrTableRow21;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRPictureBox xrPictureBox2;
        private XRLabel lbDocumentGoodsAvailableMessage;
        private SubBand bandPage;
        private XRLine xrLine2;
        private XRLabel xrLabel23;
        private XRPageInfo pageInfo;
        /// <summary>
        /// A second DetailBand, separate from detailBand1. Each is resolved by its own string, so
        /// the two must not be swapped or merged.
        /// </summary>
        private DetailBand Detail;
        private GroupHeaderBand GroupHeader1;
        private GroupHeaderBand GroupHeader2;
        private ReportFooterBand ReportFooter1;
        private GroupFooterBand GroupFooter1;
        private GroupHeaderBand GroupHeader3;
        private GroupFooterBand GroupFooter2;
        private GroupFooterBand GroupFooter3;
        private XRTable tableLines;
        private XRTableRow xrTableRow1;
        private XRTableRow xrTableRow30;
        private XRTableRow xrTableRow29;
        private XRTableRow xrTableRow4;
        private XRTableRow xrTableRow27;
        private XRTableRow xrTableRow2;
        private XRTableCell tableCell2;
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
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell11;
        private XRLabel xrLabel9;
        private XRLabel xrLabel27;
        private XRLabel xrLabel1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel15;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel3;
        private XRLabel label7;
        private XRLabel label8;
        /// <summary>
        /// The single object data source is retrieved by name after all controls and parameters, as
        /// the last step of InitializeComponent.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        /// <summary>
        /// The four Parameter fields come from GetParameter rather than GetControl. Their names
        /// must match parameter names in the layout, not control names.
        /// </summary>
        private Parameter DocumentCopy;
        private Parameter ShowMeasureUnitColumn;
        private Parameter ShowDiscountColumn;
        private Parameter ShowRowNumberColumn;
        private XRLabel label9;

        /// <summary>
        /// Runs InitializeComponent before returning, so a new instance has its fields filled as
        /// soon as construction finishes.
        /// </summary>
        public EmptyReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each lookup pairs a type argument with a name string that matches the field name. For
        /// example, tableLines is requested as XRTable under "tableLines". Changing a control's
        /// kind in the layout means updating both the field type and the type argument here. All
        /// lookups share the one initializer created at the start of this method.
        /// </summary>
        private void InitializeComponent()
        {
            var initializer = new ReportInitializer(this, "EvneZo.Reports.EmptyReport.vsrepx");

            topMarginBand1 = initializer.GetControl<TopMarginBand>("topMarginBand1");
            detailBand1 = initializer.GetControl<DetailBand>("detailBand1");
            bottomMarginBand1 = initializer.GetControl<BottomMarginBand>("bottomMarginBand1");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            ReportFooter = initializer.GetControl<ReportFooterBand>("ReportFooter");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            DetailReport = initializer.GetControl<DetailReportBand>("DetailReport");
            xrTable1 = initializer.GetControl<XRTable>("xrTable1");
            xrTable2 = initializer.GetControl<XRTable>("xrTable2");
            xrTable5 = initializer.GetControl<XRTable>("xrTable5");
            lbDocumentHash = initializer.GetControl<XRLabel>("lbDocumentHash");
            lbSpecialRegimes = initializer.GetControl<XRLabel>("lbSpecialRegimes");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            xrTableRow3 = initializer.GetControl<XRTableRow>("xrTableRow3");
            xrTableRow8 = initializer.GetControl<XRTableRow>("xrTableRow8");
            xrTableCell8 = initializer.GetControl<XRTableCell>("xrTableCell8");
            xrTableCell9 = initializer.GetControl<XRTableCell>("xrTableCell9");
            xrTableCell10 = initializer.GetControl<XRTableCell>("xrTableCell10");
            xrTableRow9 = initializer.GetControl<XRTableRow>("xrTableRow9");
            xrTableRow16 = initializer.GetControl<XRTableRow>("xrTableRow16");
            xrTableCell14 = initializer.GetControl<XRTableCell>("xrTableCell14");
            xrTableCell15 = initializer.GetControl<XRTableCell>("xrTableCell15");
            xrTableRow24 = initializer.GetControl<XRTableRow>("xrTableRow24");
            xrTableRow22 = initializer.GetControl<XRTableRow>("xrTableRow22");
            xrTableRow23 = initializer.GetControl<XRTableRow>("xrTableRow23");
            xrTableCell39 = initializer.GetControl<XRTableCell>("xrTableCell39");
            xrTableCell35 = initializer.GetControl<XRTableCell>("xrTableCell35");
            xrTableCell36 = initializer.GetControl<XRTableCell>("xrTableCell36");
            xrTableCell37 = initializer.GetControl<XRTableCell>("xrTableCell37");
            xrTableCell38 = initializer.GetControl<XRTableCell>("xrTableCell38");
            xrTableCell45 = initializer.GetControl<XRTableCell>("xrTableCell45");
            xrTableCell46 = initializer.GetControl<XRTableCell>("xrTableCell46");
            bandPaymentTypes = initializer.GetControl<SubBand>("bandPaymentTypes");
            bandLinesHeader = initializer.GetControl<SubBand>("bandLinesHeader");
            label3 = initializer.GetControl<XRLabel>("label3");
            label1 = initializer.GetControl<XRLabel>("label1");
            label2 = initializer.GetControl<XRLabel>("label2");
            label4 = initializer.GetControl<XRLabel>("label4");
            xrTableHeader = initializer.GetControl<XRTable>("xrTableHeader");
            xrTableRow17 = initializer.GetControl<XRTableRow>("xrTableRow17");
            tableCell1 = initializer.GetControl<XRTableCell>("tableCell1");
            xrTableCell23 = initializer.GetControl<XRTableCell>("xrTableCell23");
            xrTableCell24 = initializer.GetControl<XRTableCell>("xrTableCell24");
            xrTableCell25 = initializer.GetControl<XRTableCell>("xrTableCell25");
            xrTableCell47 = initializer.GetControl<XRTableCell>("xrTableCell47");
            xrTableCell40 = initializer.GetControl<XRTableCell>("xrTableCell40");
            xrTableCell27 = initializer.GetControl<XRTableCell>("xrTableCell27");
            xrTableCell28 = initializer.GetControl<XRTableCell>("xrTableCell28");
            xrTableCell26 = initializer.GetControl<XRTableCell>("xrTableCell26");
            label5 = initializer.GetControl<XRLabel>("label5");
            xrLabel14 = initializer.GetControl<XRLabel>("xrLabel14");
            xrLabel13 = initializer.GetControl<XRLabel>("xrLabel13");
            xrLabel10 = initializer.GetControl<XRLabel>("xrLabel10");
            xrLabel11 = initializer.GetControl<XRLabel>("xrLabel11");
            xrPanel1 = initializer.GetControl<XRPanel>("xrPanel1");
            xrLabel22 = initializer.GetControl<XRLabel>("xrLabel22");
            xrATQrCode = initializer.GetControl<XRBarCode>("xrATQrCode");
            documentTaxes = initializer.GetControl<XRSubreport>("documentTaxes");
            xrLine1 = initializer.GetControl<XRLine>("xrLine1");
            label6 = initializer.GetControl<XRLabel>("label6");
            lbDocumentTotal = initializer.GetControl<XRLabel>("lbDocumentTotal");
            lbDocumentTotalsTitle = initializer.GetControl<XRLabel>("lbDocumentTotalsTitle");
            lbDocumentAffectedValue = initializer.GetControl<XRLabel>("lbDocumentAffectedValue");
            lbDocumentAffectedValueTitle = initializer.GetControl<XRLabel>("lbDocumentAffectedValueTitle");
            lbDocumentDiscountTitle = initializer.GetControl<XRLabel>("lbDocumentDiscountTitle");
            lbDocumentVatTitle = initializer.GetControl<XRLabel>("lbDocumentVatTitle");
            lbDocumentVat = initializer.GetControl<XRLabel>("lbDocumentVat");
            lbDocumentTotalTitle = initializer.GetControl<XRLabel>("lbDocumentTotalTitle");
            lbDocumentDiscount = initializer.GetControl<XRLabel>("lbDocumentDiscount");
            bandTransport = initializer.GetControl<SubBand>("bandTransport");
            bandBanking = initializer.GetControl<SubBand>("bandBanking");
            bandAtmReferences = initializer.GetControl<SubBand>("bandAtmReferences");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            xrLabel6 = initializer.GetControl<XRLabel>("xrLabel6");
            xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
            xrLabel7 = initializer.GetControl<XRLabel>("xrLabel7");
            xrLabel8 = initializer.GetControl<XRLabel>("xrLabel8");
            xrTable4 = initializer.GetControl<XRTable>("xrTable4");
            xrTableRow18 = initializer.GetControl<XRTableRow>("xrTableRow18");
            xrTableRow19 = initializer.GetControl<XRTableRow>("xrTableRow19");
            xrTableRow20 = initializer.GetControl<XRTableRow>("xrTableRow20");
            xrTableRow21 = initializer.GetControl<XRTableRow>("xrTableRow21");
            xrTableCell30 = initializer.GetControl<XRTableCell>("xrTableCell30");
            xrTableCell32 = initializer.GetControl<XRTableCell>("xrTableCell32");
            xrTableCell33 = initializer.GetControl<XRTableCell>("xrTableCell33");
            xrTableCell34 = initializer.GetControl<XRTableCell>("xrTableCell34");
            xrLabel21 = initializer.GetControl<XRLabel>("xrLabel21");
            xrLabel20 = initializer.GetControl<XRLabel>("xrLabel20");
            xrLabel19 = initializer.GetControl<XRLabel>("xrLabel19");
            xrLabel18 = initializer.GetControl<XRLabel>("xrLabel18");
            xrLabel17 = initializer.GetControl<XRLabel>("xrLabel17");
            xrLabel16 = initializer.GetControl<XRLabel>("xrLabel16");
            xrPictureBox2 = initializer.GetControl<XRPictureBox>("xrPictureBox2");
            lbDocumentGoodsAvailableMessage = initializer.GetControl<XRLabel>("lbDocumentGoodsAvailableMessage");
            bandPage = initializer.GetControl<SubBand>("bandPage");
            xrLine2 = initializer.GetControl<XRLine>("xrLine2");
            xrLabel23 = initializer.GetControl<XRLabel>("xrLabel23");
            pageInfo = initializer.GetControl<XRPageInfo>("pageInfo");
            Detail = initializer.GetControl<DetailBand>("Detail");
            GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
            GroupHeader2 = initializer.GetControl<GroupHeaderBand>("GroupHeader2");
            ReportFooter1 = initializer.GetControl<ReportFooterBand>("ReportFooter1");
            GroupFooter1 = initializer.GetControl<GroupFooterBand>("GroupFooter1");
            GroupHeader3 = initializer.GetControl<GroupHeaderBand>("GroupHeader3");
            GroupFooter2 = initializer.GetControl<GroupFooterBand>("GroupFooter2");
            GroupFooter3 = initializer.GetControl<GroupFooterBand>("GroupFooter3");
            tableLines = initializer.GetControl<XRTable>("tableLines");
            xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
            xrTableRow30 = initializer.GetControl<XRTableRow>("xrTableRow30");
            xrTableRow29 = initializer.GetControl<XRTableRow>("xrTableRow29");
            xrTableRow4 = initializer.GetControl<XRTableRow>("xrTableRow4");
            xrTableRow27 = initializer.GetControl<XRTableRow>("xrTableRow27");
            xrTableRow2 = initializer.GetControl<XRTableRow>("xrTableRow2");
            tableCell2 = initializer.GetControl<XRTableCell>("tableCell2");
            xrTableCell2 = initializer.GetControl<XRTableCell>("xrTableCell2");
            xrTableCell1 = initializer.GetControl<XRTableCell>("xrTableCell1");
            xrTableCell5 = initializer.GetControl<XRTableCell>("xrTableCell5");
            xrTableCell48 = initializer.GetControl<XRTableCell>("xrTableCell48");
            xrTableCell29 = initializer.GetControl<XRTableCell>("xrTableCell29");
            xrTableCell31 = initializer.GetControl<XRTableCell>("xrTableCell31");
            xrTableCell3 = initializer.GetControl<XRTableCell>("xrTableCell3");
            xrTableCell4 = initializer.GetControl<XRTableCell>("xrTableCell4");
            xrTableCell49 = initializer.GetControl<XRTableCell>("xrTableCell49");
            xrTableCell44 = initializer.GetControl<XRTableCell>("xrTableCell44");
            xrTableCell43 = initializer.GetControl<XRTableCell>("xrTableCell43");
            xrTableCell41 = initializer.GetControl<XRTableCell>("xrTableCell41");
            xrTableCell11 = initializer.GetControl<XRTableCell>("xrTableCell11");
            xrLabel9 = initializer.GetControl<XRLabel>("xrLabel9");
            xrLabel27 = initializer.GetControl<XRLabel>("xrLabel27");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            xrLabel12 = initializer.GetControl<XRLabel>("xrLabel12");
            xrLabel15 = initializer.GetControl<XRLabel>("xrLabel15");
            xrLabel26 = initializer.GetControl<XRLabel>("xrLabel26");
            xrLabel25 = initializer.GetControl<XRLabel>("xrLabel25");
            xrLabel24 = initializer.GetControl<XRLabel>("xrLabel24");
            xrLabel3 = initializer.GetControl<XRLabel>("xrLabel3");
            label7 = initializer.GetControl<XRLabel>("label7");
            label8 = initializer.GetControl<XRLabel>("label8");
            label9 = initializer.GetControl<XRLabel>("label9");

            DocumentCopy = initializer.GetParameter("DocumentCopy");
            ShowMeasureUnitColumn = initializer.GetParameter("ShowMeasureUnitColumn");
            ShowDiscountColumn = initializer.GetParameter("ShowDiscountColumn");
            ShowRowNumberColumn = initializer.GetParameter("ShowRowNumberColumn");

            objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
        }
    }
}
