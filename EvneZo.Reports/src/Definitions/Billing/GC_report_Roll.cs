/*
 * Builds a DevExpress billing document report whose bands, tables, cells, barcodes and parameter
 * are defined in a layout resource, not in code. The constructor runs InitializeComponent, which
 * opens that resource through a ReportInitializer and copies each named element into a field so
 * code can reach it. It then binds the object data source to the billing document header entity
 * type. Every field stays null until InitializeComponent has run.
 */
namespace EvneZo.Reports.Definitions.Billing {
	using DevExpress.XtraReports.UI;

	using DevExpress.XtraReports;
	using DevExpress.XtraReports.Parameters;
	
	/// <summary>
	/// Each field below matches an element name in the layout resource, and the string passed to
	/// the lookup must equal that name exactly.
	/// </summary>
	public class GC_report_Roll : DevExpress.XtraReports.UI.XtraReport {
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private DetailBand Detail;
		private ReportHeaderBand ReportHeader;
		private PageHeaderBand PageHeader;
		private ReportFooterBand ReportFooter;
		private PageFooterBand PageFooter;
		private DetailReportBand DetailReport;
		private DetailReportBand DetailReport1;
		private XRTable xrTable4;
		private XRTableRow xrTableRow12;
		private XRTableRow xrTableRow4;
		private XRTableRow xrTableRowOrgName;
		private XRTableRow xrTableRow9;
		private XRTableRow xrTableRow11;
		private XRTableRow xrTableRow14;
		private XRTableRow xrTableRow13;
		private XRTableRow xrTableRow8;
		private XRTableRow xrTableRow10;
		private XRTableRow xrTableRow30;
		private XRTableRow xrTableRow31;
		private XRTableRow xrTableRow36;
		private XRTableRow xrTableRow17;
		private XRTableRow xrTableRow41;
		private XRTableRow xrTableRow19;
		private XRTableRow xrTableRow42;
		private XRTableCell xrTableCell25;
		private XRPictureBox xrPictureBox1;
		private XRTableCell xrTableCell4;
		private XRTableCell xrTableCell20;
		private XRTableCell xrTableCell18;
		private XRTableCell xrTableCell19;
		private XRTableCell xrTableCell21;
		private XRTableCell xrTableCell26;
		private XRTableCell xrTableCell22;
		private XRTableCell xrTableCell24;
		private XRTableCell xrTableCell23;
		private XRTableCell xrTableCell7;
		private XRTableCell xrTableCell28;
		private XRTableCell xrTableCell53;
		private XRTableCell xrTableCell29;
		private XRTableCell xrTableCell58;
		private XRTableCell xrTableCell31;
		private XRTableCell xrTableCell59;
		private XRTable xrTable1;
		private XRTableRow xrTableRow6;
		private XRTableCell xrTableCell12;
		private XRTableCell xrTableCell14;
		private XRTableCell xrTableCell6;
		private XRTableCell xrTableCell13;
		private XRTable xrTableTotalsAndMessages;
		private XRTableRow xrTableRow22;
		private XRTableRow xrTableRow25;
		private XRTableRow xrTableRow29;
		private XRTableRow xrTableRow43;
		private XRTableCell xrTableCell40;
		private XRTableCell xrTableCell41;
		private XRTableCell xrTableCell42;
		private XRTableCell xrTableCell48;
		private XRTableCell xrTableCell60;
		private XRLabel xrLabel5;
		private XRBarCode xrATQrCode;
		private XRBarCode xrBarCode1;
		private DetailBand Detail1;
		private ReportFooterBand ReportFooter1;
		private XRTable tableLines;
		private XRTableRow xrTableRow15;
		private XRTableRow xrTableRow5;
		private XRTableRow xrTableRow21;
		private XRTableRow xrTableRow2;
		private XRTableRow xrTableRow37;
		private XRTableRow xrTableRow38;
		private XRTableCell xrTableCell27;
		private XRTableCell xrTableCell38;
		private XRTableCell xrTableCell2;
		private XRTableCell xrTableCell1;
		private XRTableCell xrTableCell30;
		private XRTableCell xrTableCell3;
		private XRTableCell xrTableCell39;
		private XRTableCell xrTableCell11;
		private XRTableCell xrTableCell54;
		private XRTableCell xrTableCell55;
		private XRLabel xrLabel1;
		/// <summary>
		/// Only the entity type is assigned to this source and no instance is given, so the field
		/// schema comes from ReportBillingDocumentHeader and no data is attached within this class.
		/// </summary>
		private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
		private DetailBand Detail2;
		private ReportHeaderBand ReportHeader1;
		private XRTable xrTable2;
		private XRTableRow xrTableRow3;
		private XRTableRow xrTableRow1;
		private XRTableCell xrTableCell8;
		private XRTableCell xrTableCell9;
		private XRTableCell xrTableCell10;
		private XRTableCell xrTableCell5;
		private XRTable xrTable3;
		private XRTableRow xrTableRow7;
		private XRTableCell xrTableCell15;
		private XRTableCell xrTableCell16;
		private XRTableCell xrTableCell17;
		/// <summary>
		/// DocumentCopy is fetched by name from the layout, and its value is never set in this
		/// class, so the value in effect is whatever the layout or the caller provides.
		/// </summary>
		private Parameter DocumentCopy;
		
		/// <summary>
		/// The constructor only loads the layout, so every instance starts from the same resource.
		/// </summary>
		public GC_report_Roll() {
			InitializeComponent();
		}
		
		/// <summary>
		/// The resource string must match the embedded layout's full name. The data source type is
		/// set last because objectDataSource1 is null until GetDataSource has returned it.
		/// </summary>
		private void InitializeComponent() {
			DevExpress.XtraReports.ReportInitializer c = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.Billing.GC_report_Roll.vsrepx");
			this.TopMargin = c.GetControl<TopMarginBand>("TopMargin");
			this.BottomMargin = c.GetControl<BottomMarginBand>("BottomMargin");
			this.Detail = c.GetControl<DetailBand>("Detail");
			this.ReportHeader = c.GetControl<ReportHeaderBand>("ReportHeader");
			this.PageHeader = c.GetControl<PageHeaderBand>("PageHeader");
			this.ReportFooter = c.GetControl<ReportFooterBand>("ReportFooter");
			this.PageFooter = c.GetControl<PageFooterBand>("PageFooter");
			this.DetailReport = c.GetControl<DetailReportBand>("DetailReport");
			this.DetailReport1 = c.GetControl<DetailReportBand>("DetailReport1");
			this.xrTable4 = c.GetControl<XRTable>("xrTable4");
			this.xrTableRow12 = c.GetControl<XRTableRow>("xrTableRow12");
			this.xrTableRow4 = c.GetControl<XRTableRow>("xrTableRow4");
			this.xrTableRowOrgName = c.GetControl<XRTableRow>("xrTableRowOrgName");
			this.xrTableRow9 = c.GetControl<XRTableRow>("xrTableRow9");
			this.xrTableRow11 = c.GetControl<XRTableRow>("xrTableRow11");
			this.xrTableRow14 = c.GetControl<XRTableRow>("xrTableRow14");
			this.xrTableRow13 = c.GetControl<XRTableRow>("xrTableRow13");
			this.xrTableRow8 = c.GetControl<XRTableRow>("xrTableRow8");
			this.xrTableRow10 = c.GetControl<XRTableRow>("xrTableRow10");
			this.xrTableRow30 = c.GetControl<XRTableRow>("xrTableRow30");
			this.xrTableRow31 = c.GetControl<XRTableRow>("xrTableRow31");
			this.xrTableRow36 = c.GetControl<XRTableRow>("xrTableRow36");
			this.xrTableRow17 = c.GetControl<XRTableRow>("xrTableRow17");
			this.xrTableRow41 = c.GetControl<XRTableRow>("xrTableRow41");
			this.xrTableRow19 = c.GetControl<XRTableRow>("xrTableRow19");
			this.xrTableRow42 = c.GetControl<XRTableRow>("xrTableRow42");
			this.xrTableCell25 = c.GetControl<XRTableCell>("xrTableCell25");
			this.xrPictureBox1 = c.GetControl<XRPictureBox>("xrPictureBox1");
			this.xrTableCell4 = c.GetControl<XRTableCell>("xrTableCell4");
			this.xrTableCell20 = c.GetControl<XRTableCell>("xrTableCell20");
			this.xrTableCell18 = c.GetControl<XRTableCell>("xrTableCell18");
			this.xrTableCell19 = c.GetControl<XRTableCell>("xrTableCell19");
			this.xrTableCell21 = c.GetControl<XRTableCell>("xrTableCell21");
			this.xrTableCell26 = c.GetControl<XRTableCell>("xrTableCell26");
			this.xrTableCell22 = c.GetControl<XRTableCell>("xrTableCell22");
			this.xrTableCell24 = c.GetControl<XRTableCell>("xrTableCell24");
			this.xrTableCell23 = c.GetControl<XRTableCell>("xrTableCell23");
			this.xrTableCell7 = c.GetControl<XRTableCell>("xrTableCell7");
			this.xrTableCell28 = c.GetControl<XRTableCell>("xrTableCell28");
			this.xrTableCell53 = c.GetControl<XRTableCell>("xrTableCell53");
			this.xrTableCell29 = c.GetControl<XRTableCell>("xrTableCell29");
			this.xrTableCell58 = c.GetControl<XRTableCell>("xrTableCell58");
			this.xrTableCell31 = c.GetControl<XRTableCell>("xrTableCell31");
			this.xrTableCell59 = c.GetControl<XRTableCell>("xrTableCell59");
			this.xrTable1 = c.GetControl<XRTable>("xrTable1");
			this.xrTableRow6 = c.GetControl<XRTableRow>("xrTableRow6");
			this.xrTableCell12 = c.GetControl<XRTableCell>("xrTableCell12");
			this.xrTableCell14 = c.GetControl<XRTableCell>("xrTableCell14");
			this.xrTableCell6 = c.GetControl<XRTableCell>("xrTableCell6");
			this.xrTableCell13 = c.GetControl<XRTableCell>("xrTableCell13");
			this.xrTableTotalsAndMessages = c.GetControl<XRTable>("xrTableTotalsAndMessages");
			this.xrTableRow22 = c.GetControl<XRTableRow>("xrTableRow22");
			this.xrTableRow25 = c.GetControl<XRTableRow>("xrTableRow25");
			this.xrTableRow29 = c.GetControl<XRTableRow>("xrTableRow29");
			this.xrTableRow43 = c.GetControl<XRTableRow>("xrTableRow43");
			this.xrTableCell40 = c.GetControl<XRTableCell>("xrTableCell40");
			this.xrTableCell41 = c.GetControl<XRTableCell>("xrTableCell41");
			this.xrTableCell42 = c.GetControl<XRTableCell>("xrTableCell42");
			this.xrTableCell48 = c.GetControl<XRTableCell>("xrTableCell48");
			this.xrTableCell60 = c.GetControl<XRTableCell>("xrTableCell60");
			this.xrLabel5 = c.GetControl<XRLabel>("xrLabel5");
			this.xrATQrCode = c.GetControl<XRBarCode>("xrATQrCode");
			this.xrBarCode1 = c.GetControl<XRBarCode>("xrBarCode1");
			this.Detail1 = c.GetControl<DetailBand>("Detail1");
			this.ReportFooter1 = c.GetControl<ReportFooterBand>("ReportFooter1");
			this.tableLines = c.GetControl<XRTable>("tableLines");
			this.xrTableRow15 = c.GetControl<XRTableRow>("xrTableRow15");
			this.xrTableRow5 = c.GetControl<XRTableRow>("xrTableRow5");
			this.xrTableRow21 = c.GetControl<XRTableRow>("xrTableRow21");
			this.xrTableRow2 = c.GetControl<XRTableRow>("xrTableRow2");
			this.xrTableRow37 = c.GetControl<XRTableRow>("xrTableRow37");
			this.xrTableRow38 = c.GetControl<XRTableRow>("xrTableRow38");
			this.xrTableCell27 = c.GetControl<XRTableCell>("xrTableCell27");
			this.xrTableCell38 = c.GetControl<XRTableCell>("xrTableCell38");
			this.xrTableCell2 = c.GetControl<XRTableCell>("xrTableCell2");
			this.xrTableCell1 = c.GetControl<XRTableCell>("xrTableCell1");
			this.xrTableCell30 = c.GetControl<XRTableCell>("xrTableCell30");
			this.xrTableCell3 = c.GetControl<XRTableCell>("xrTableCell3");
			this.xrTableCell39 = c.GetControl<XRTableCell>("xrTableCell39");
			this.xrTableCell11 = c.GetControl<XRTableCell>("xrTableCell11");
			this.xrTableCell54 = c.GetControl<XRTableCell>("xrTableCell54");
			this.xrTableCell55 = c.GetControl<XRTableCell>("xrTableCell55");
			this.xrLabel1 = c.GetControl<XRLabel>("xrLabel1");
			this.Detail2 = c.GetControl<DetailBand>("Detail2");
			this.ReportHeader1 = c.GetControl<ReportHeaderBand>("ReportHeader1");
			this.xrTable2 = c.GetControl<XRTable>("xrTable2");
			this.xrTableRow3 = c.GetControl<XRTableRow>("xrTableRow3");
			this.xrTableRow1 = c.GetControl<XRTableRow>("xrTableRow1");
			this.xrTableCell8 = c.GetControl<XRTableCell>("xrTableCell8");
			this.xrTableCell9 = c.GetControl<XRTableCell>("xrTableCell9");
			this.xrTableCell10 = c.GetControl<XRTableCell>("xrTableCell10");
			this.xrTableCell5 = c.GetControl<XRTableCell>("xrTableCell5");
			this.xrTable3 = c.GetControl<XRTable>("xrTable3");
			this.xrTableRow7 = c.GetControl<XRTableRow>("xrTableRow7");
			this.xrTableCell15 = c.GetControl<XRTableCell>("xrTableCell15");
			this.xrTableCell16 = c.GetControl<XRTableCell>("xrTableCell16");
			this.xrTableCell17 = c.GetControl<XRTableCell>("xrTableCell17");
			this.DocumentCopy = c.GetParameter("DocumentCopy");
			this.objectDataSource1 = c.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
			// objectDataSource1
			this.objectDataSource1.DataSource = typeof(EvneZo.Reports.Entities.ReportBillingDocumentHeader);
		}
	}
}
