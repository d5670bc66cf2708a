/*
 * Turns the program's records into printed output: each public member gathers data from the
 * repository, the cache or its arguments and shapes it into a report entity. It then picks a
 * DevExpress layout class and binds the data to it. Layouts are picked from the ReportClasses map,
 * by building a type name and looking it up in the reports assembly, or as a plain XtraReport.
 * Every path ends in Output, which either shows a preview, writes text lines to a roll printer in
 * ESC/POS or text mode, or exports a PDF and sends it raw to the printer address the device gives
 * for that paper. Configuration, device, organization and roll printer are read anew from the
 * cache, with fallbacks, on each property access. Members callers do not await run inside Try, so
 * their failures are logged rather than thrown.
 */
using DevExpress.Drawing.Printing;
using DevExpress.XtraReports.UI;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.SaftV4;
using EvneZo.Reports;
using EvneZo.Reports.Definitions;
using EvneZo.Reports.Entities;
using EvneZo.Services.Printer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Customer = EvneZo.Models.Customer;
using Supplier = EvneZo.Models.Supplier;
using Product = EvneZo.Models.Product;

namespace EvneZo.Services
{
    /// <summary>
    /// Fills the 005 reports from the database and sends them out: to the main window's report
    /// viewer (preview), back to the caller as PDF bytes (export), or to the printer the device
    /// names for the paper. Page printers (A4, A5, labels, and the roll printer in report mode)
    /// are named by their network address ("host" or "host:port") and get the PDF on their raw
    /// port; a roll printer in ESC/POS or text mode gets text lines through its ThermalPrinter
    /// (PrintingService.Roll.cs).
    /// </summary>
    public sealed partial class PrintingService : IPrintingService
    {
        /// <summary>
        /// ReportsNames → the 005 class laid out for it. The _Code/_Name/_Qt/_Value/_Points sort
        /// variants share their base name's class; names with no class (resumes, roll layouts)
        /// print on a plain report.
        /// </summary>
        private static readonly Dictionary<string, Type> ReportClasses = new Dictionary<string, Type>
        {
            [ReportsNames.WORKING_CASH_DESK_REPORT_A4] = typeof(WorkingCashDeskReportA4),
            [ReportsNames.DASHBOARD_REPORT_A4] = typeof(DashboardReportA4),
            [ReportsNames.DASHBOARD_CHARTS_REPORT_A4] = typeof(DashboardChartReportA4),
            [ReportsNames.TAXES_BY_DOC_TYPE_REPORT_A4] = typeof(TaxesByDocTypeReportA4),
            [ReportsNames.TAXES_BY_DOC_TYPE_DETAILS_REPORT_A4] = typeof(TaxesByDocTypeDetailsReportA4),
            [ReportsNames.PRODUCTS_REPORT_A4] = typeof(ProductsReportA4),
            [ReportsNames.PRODUCTS_STOCK_WARNING_REPORT_A4] = typeof(ProductsReportA4),
            [ReportsNames.PRODUCTS_SELL_REPORT_A4] = typeof(ProductsSellReportA4),
            [ReportsNames.LOYALTY_REPORT_A4] = typeof(LoyaltyCustomersReportA4),
            [ReportsNames.LOYALTY_DETAILS_REPORT_A4] = typeof(LoyaltyCustomersDetailsReportA4),
            [ReportsNames.SUPPLIERS_ORDER_NAME_REPORT_A4] = typeof(SuppliersReportA4),
            [ReportsNames.CUSTOMERS_REPORT_A4] = typeof(CustomersReportA4),
            [ReportsNames.CUSTOMERS_SELL_REPORT_A4] = typeof(CustomersSellReportA4),
            [ReportsNames.CUSTOMERS_SELL_DETAILS_REPORT_A4] = typeof(CustomersSellDetailReportA4),
            [ReportsNames.SAFT_DOCUMENTS_REPORT] = typeof(SAFTDocumentsReportA4),
            [ReportsNames.BILLING_DOCUMENTS_REPORT] = typeof(BillingDocumentsReportA4),
            [ReportsNames.BILLING_DOCUMENTS_PAY_REPORT] = typeof(BillingDocumentsReportA4),
            [ReportsNames.GIFT_CARD_REPORT] = typeof(GiftCardReportA4),
        };

        /// <summary>
        /// Document types printed on another type's layout (005 has no layout of their own).
        /// </summary>
        private static readonly Dictionary<DocumentType, DocumentType> SharedLayouts = new Dictionary<DocumentType, DocumentType>
        {
            [DocumentType.FR] = DocumentType.FT,
            [DocumentType.ND] = DocumentType.NC,
            [DocumentType.GR] = DocumentType.GT,
            [DocumentType.GA] = DocumentType.GT,
            [DocumentType.GD] = DocumentType.GT,
            [DocumentType.RG] = DocumentType.RC,
        };

        /// <summary>
        /// Copy labels in order. A normal print takes the first CopyNumber of them, clamped to
        /// 1..4, so one copy prints only the first name. Internal documents always use the first.
        /// </summary>
        private static readonly string[] CopyNames = { "Original", "Duplicado", "Triplicado", "Quadruplicado" };
        /// <summary>
        /// Label of the single copy printed when PrintOptions.Duplicate is set; it replaces the
        /// whole CopyNames sequence.
        /// </summary>
        private const string ReprintName = "Cópia do documento original";
        /// <summary>
        /// Copy label passed to the layout for gift receipts.
        /// </summary>
        private const string GiftName = "Talão de Oferta";

        /// <summary>
        /// Repository used both as the fallback source for the cached settings below and for every
        /// report query.
        /// </summary>
        private readonly IDatabaseRepository db;
        private readonly ICacheService cache;
        private readonly ILoggerService logger;

        public PrintingService(IDatabaseRepository db, ICacheService cache, ILoggerService logger)
        {
            this.db = db;
            this.cache = cache;
            this.logger = logger;
        }

        /// <summary>
        /// Re-evaluated on every access: cache first, then the database, then an empty default, so
        /// it is never null. Methods that read many settings copy it to a local once so the chain
        /// and any database call run only one time.
        /// </summary>
        private PrintConfiguration Config => cache.PrintConfiguration ?? db.GetPrintConfigurations() ?? new PrintConfiguration();

        /// <summary>
        /// No database fallback. When the cache has no device, an empty LocalDevice is used, so
        /// printer names and Device.PrintAllergenic take their defaults.
        /// </summary>
        private LocalDevice Device => cache.LocalDevice ?? new LocalDevice();

        /// <summary>
        /// Same cache, database, empty-default chain as Config; never null, so callers read Name,
        /// Id and TaxID without checks.
        /// </summary>
        private Organization Organization => cache.Organization ?? db.GetCurrentOrganization() ?? new Organization();

        /// <summary>
        /// Null when the cache has none and the device has no RollPrinterId. A null roll printer
        /// sends roll output down the PDF path in Output and makes BillingLayout look for the 80 mm
        /// roll layout first.
        /// </summary>
        private RollPrinter RollPrinter => cache.RollPrinter ?? (Device.RollPrinterId is int id ? db.LocalRollPrinterGet(id) : null);

        #region Billing documents

        /// <summary>
        /// Loads the document if needed, prints each copy on the billing number's paper, then any
        /// gift receipts.
        /// </summary>
        public async Task PrintBillingDocumentAsync(DocumentHeader document, PrintOptions printOptions)
        {
            // A null options object means defaults: no duplicate and no gift receipts unless the
            // defaults say otherwise.
            printOptions ??= new PrintOptions();
            document = await LoadAsync(document);
            // Without a billing number there is no paper setting, so billing documents go to the
            // roll.
            ReportPaperSizes paper = document.BillingNumber?.PaperSize ?? ReportPaperSizes.Roll;

            // Duplicate prints one copy labelled ReprintName; otherwise the copy count is clamped.
            // Example: CopyNumber 0 or null gives 1 copy labelled "Original"; CopyNumber 7 gives
            // 4, all of CopyNames.
            IEnumerable<string> copies = printOptions.Duplicate
                ? new[] { ReprintName }
                : CopyNames.Take(Math.Clamp(document.BillingNumber?.CopyNumber ?? 1, 1, CopyNames.Length));
            foreach (string copy in copies)
            {
                // ToReportAsync runs once per copy, so every copy binds its own report object.
                // When the device prints allergenics, the allergenics query also repeats per copy.
                PrintDocument(await ToReportAsync(document), document.TypeId, paper, copy, document.BillingNumber?.SelfBillingIndicator == true);
            }

            // The loop condition checks PrintGift on every pass; a NumberOfGiftCards of zero or
            // less prints no gift receipt.
            for (int i = 0; printOptions.PrintGift && i < printOptions.NumberOfGiftCards; i++)
            {
                // Each call reloads through LoadAsync, which returns the same document when its
                // lines are already present.
                await PrintBillingDocumentGift(document);
            }
        }

        /// <summary>
        /// Public, so it loads the document itself rather than relying on the caller having done
        /// so.
        /// </summary>
        public async Task PrintBillingDocumentGift(DocumentHeader document)
        {
            document = await LoadAsync(document);
            ReportBillingDocumentHeader gift = await ToReportAsync(document);

            // A gift receipt shows what was bought, not what it cost.
            gift.Total = gift.VATValue = gift.AffectedValue = gift.Discount = gift.TotalToPay = gift.Change = null;
            // Clearing the tax summary and payments as well keeps the layout from showing any
            // amount bands.
            gift.Taxes = null;
            gift.Payments = null;
            gift.PrintingMessage = Config.GiftFooterMessage;
            // Lines are rebuilt from only the descriptive fields, dropping unit price, discount,
            // VAT and line totals; QuantityValue stays for layouts that sum quantities.
            gift.Lines = gift.Lines.Select(l => new ReportBillingDocumentLines
            {
                LineDate = l.LineDate, Quantity = l.Quantity, QuantityValue = l.QuantityValue, ProductName = l.ProductName,
                ProductCode = l.ProductCode, ProductSerialNumber = l.ProductSerialNumber, Description = l.Description,
            }).ToList();

            // Same paper and self-billing lookup as the normal print, so a gift receipt uses the
            // same layout family as its document.
            PrintDocument(gift, document.TypeId, document.BillingNumber?.PaperSize ?? ReportPaperSizes.Roll, GiftName, document.BillingNumber?.SelfBillingIndicator == true);
        }

        /// <summary>
        /// The table's bill before it is paid: the table-bill layout (CM) on the roll.
        /// </summary>
        public async Task PrintPendingBillingDocument(DocumentHeader document)
        {
            // There is no LoadAsync here, so the document must arrive with its lines; with none,
            // Lines is empty and Taxes is null.
            ReportBillingDocumentHeader report = await ToReportAsync(document);
            // The type is overwritten so the bound data reports CM, matching the CM layout chosen
            // next.
            report.TypeId = (int)DocumentType.CM;
            // No copy label and no self-billing: the CM roll layout is looked up in the plain
            // billing namespace.
            PrintDocument(report, DocumentType.CM, ReportPaperSizes.Roll, null);
        }

        /// <summary>
        /// The third parameter is the paper. A roll gives the roll layout; anything else prints the
        /// A5 layout.
        /// </summary>
        public void PrintETaxFree(DocumentHeader document, Organization organization, ReportPaperSizes report)
        {
            Try(() =>
            {
                // A document without tax-free data still prints, with every field at the empty
                // object's defaults.
                Models.ETaxFree taxFree = document.ETaxFree ?? new Models.ETaxFree();
                var data = new Reports.Entities.ETaxFree
                {
                    RegistryCode = taxFree.TaxFreeCommCode,
                    RegistryDate = taxFree.RegistryDate.ToString("g", CultureInfo.CurrentCulture),
                    QrCode = taxFree.QrCode,
                    TravelerName = taxFree.TravelerName,
                    TravelerCardNumber = taxFree.TravelerCardNumber,
                    TravelerCardType = taxFree.TravelerCardType,
                    ShopName = (organization ?? Organization).Name,
                    Invoices = new[]
                    {
                        new ETaxFreeInvoice
                        {
                            // The invoice number uses the same "{type} {series}/{number}" form as
                            // every other document reference here.
                            Number = DocumentNo(document),
                            Date = document.DocumentDate.ToString("g", CultureInfo.CurrentCulture),
                            Refund = taxFree.Refund.ToString("C", CultureInfo.CurrentCulture),
                        },
                    },
                };
                // Only two layouts exist here: roll, or the A5 one for every other paper.
                var layout = report == ReportPaperSizes.Roll ? (XtraReport)new ETaxFreeReport_Roll() : new ETaxFreeReport_A5();
                // The paper passed on matches the layout, so an A4 request goes to the A5 printer,
                // which itself falls back to the A4 printer name. The roll text path uses
                // TextLines on the tax-free data.
                Output(Bind(layout, data), report == ReportPaperSizes.Roll ? report : ReportPaperSizes.A5, () => TextLines(data));
            });
        }

        /// <summary>
        /// Internal documents print on A4 with the first copy label and the same row, unit and
        /// discount settings as billing documents.
        /// </summary>
        public void PrintInternalDocument(InternalDocumentHeader document)
        {
            Try(() =>
            {
                // The repository builds the billing-style report data straight from the internal
                // document header.
                ReportBillingDocumentHeader data = db.GetInternalDocumentReportData(document);
                // The layout type name is built from the document type, e.g. type DI gives
                // "Internal_DI_report_A4". A type with no such class falls back to the DI layout.
                Type layout = typeof(EvneZoBillingReport).Assembly.GetType($"EvneZo.Reports.Definitions.Internal_{document.TypeId}_report_A4") ?? typeof(Internal_DI_report_A4);
                var report = (XtraReport)Activator.CreateInstance(layout);
                // Binds through the billing report's own binding, which also receives the copy
                // label and print flags, instead of the plain Bind.
                EvneZoBillingReport.BoundDataSource(report, data, CopyNames[0], Config.PrintRowNumber, Config.PrintMeasureUnit, Config.PrintDiscountLines);
                Output(report, ReportPaperSizes.A4, () => TextLines(data));
            });
        }

        /// <summary>
        /// A null report name makes Create use the explicit layout type instead of ReportClasses.
        /// </summary>
        public void PrintSupplierDocument(SupplierDocument stockInvoice, IEnumerable<SupplierDocLine> lines)
        {
            Try(() => Print(null, ToReport(stockInvoice, lines), ReportPaperSizes.A4, typeof(SupplierDocReportA4)));
        }

        /// <summary>
        /// A stock document made at the POS: its lines on the roll.
        /// </summary>
        public void PrintStocks(SupplierDocument doc, IEnumerable<SupplierDocLine> lines)
        {
            // Uses the same layout class as supplier documents but roll paper. A roll printer in
            // ESC/POS or text mode gets TextLines of the report data instead.
            Try(() => Print(null, ToReport(doc, lines), ReportPaperSizes.Roll, typeof(SupplierDocReportA4)));
        }

        #endregion

        #region Resumes and cash desk

        /// <summary>
        /// Closing report of a cash desk: totals are computed over the documents issued while the
        /// desk was open.
        /// </summary>
        public async Task PrintWorkingCashDeskAsync(int workingCashDeskId, int workingCashDeskDeviceId, int? deviceId, string name, bool printRollPaper)
        {
            // The desk is keyed by its id together with the device id.
            WorkingCashDesk desk = await db.GetWorkingCashDeskAsync(workingCashDeskId, workingCashDeskDeviceId);
            PrintConfiguration config = Config;
            Organization organization = Organization;
            // An open desk has no EndDate, so its documents are counted up to now. Materialised
            // once because up to eight totals queries below reuse the list.
            var documents = db.GetDocumentHeaders(organization.Id, desk.StartDate, desk.EndDate ?? DateTime.Now, deviceId).ToList();

            // Every section is filled only when its setting is on; a section left null is hidden
            // later by FormatUnusedFields.
            var header = new WorkingCashDeskHeader
            {
                DocumentTypeName = "Fecho de Caixa",
                UserId = desk.UserId,
                StartDate = desk.StartDate,
                EndDate = desk.EndDate,
                Number = desk.Number.ToString(CultureInfo.CurrentCulture),
                DeviceMame = name ?? Device.Name,
                OpeningBalance = desk.OpeningBalance.ToString("C", CultureInfo.CurrentCulture),
                ClosingBalance = desk.ClosingBalance.ToString("C", CultureInfo.CurrentCulture),
                Totals = config.ShowCashDeskValues ? db.GetWorkingCashDeskTotals(documents) : null,
                Documents = config.ShowDocumentsCreated ? db.GetWorkingCashDeskDocuments(documents) : null,
                TotalsByDoc = config.TotalsByDocument ? db.GetWorkingCashDeskTotalsByDoc(documents) : null,
                TotalsByBillingNumber = config.TotalsByBillingNumber ? db.GetWorkingCashDeskTotalsByBillingNumber(documents) : null,
                Movements = config.ShowCashDesckLines ? db.GetWorkingCashDeskMovementsReport(workingCashDeskId, workingCashDeskDeviceId) : null,
                TotalsByCategory = config.TotalsByCategory ? db.GetWorkingCashDeskTotalsByCategory(documents) : null,
                TotalsByPayments = config.TotalsByPaymentMechanism ? db.GetWorkingCashDeskTotalsByPayments(documents) : null,
                TotalsByProduct = config.TotalsByProduct ? db.GetWorkingCashDeskTotalsByProduct(documents) : null,
                TotalsByProductType = config.TotalsByProductType ? db.GetWorkingCashDeskTotalsByProductType(documents) : null,
            };
            // Issuer name, business name, tax number and address come from the organization read
            // above, not from the documents.
            SetIssuer(header, organization);

            // Create looks the name up in ReportClasses, first exactly and then by its part before
            // the first underscore; with no match it binds a plain report.
            XtraReport report = Create(printRollPaper ? ReportsNames.WORKING_CASH_DESK_REPORT_ROLL : ReportsNames.WORKING_CASH_DESK_REPORT_A4, header);
            // Sections are hidden before Output so the preview, PDF and roll output all match the
            // settings.
            Output(FormatUnusedFields(report, config), printRollPaper ? ReportPaperSizes.Roll : ReportPaperSizes.A4, () => TextLines(header));
        }

        /// <summary>
        /// The opening slip of a cash desk, on the roll.
        /// </summary>
        public async Task PrintWorkingCashDeskOpenAsync(int workingCashDeskId, int workingCashDeskDeviceId)
        {
            // The opening slip reads the same desk record as the closing report but shows only who
            // opened it, when, and the opening balance.
            WorkingCashDesk desk = await db.GetWorkingCashDeskAsync(workingCashDeskId, workingCashDeskDeviceId);
            var header = new WorkingCashDeskHeader
            {
                DocumentTypeName = "Abertura de Caixa",
                UserId = desk.UserId,
                StartDate = desk.StartDate,
                Number = desk.Number.ToString(CultureInfo.CurrentCulture),
                DeviceMame = Device.Name,
                OpeningBalance = desk.OpeningBalance.ToString("C", CultureInfo.CurrentCulture),
            };
            SetIssuer(header, Organization);
            // Sent to the roll whatever the page settings; the roll printer's mode decides between
            // text lines and PDF.
            Print(ReportsNames.WORKING_CASH_DESK_REPORT_ROLL, header, ReportPaperSizes.Roll);
        }

        /// <summary>
        /// Returns the PDF when exported or printed as PDF. It returns null when previewed or
        /// written as roll text.
        /// </summary>
        public async Task<byte[]> PrintResume(DateTime startDate, DateTime endDate, int? deviceId, string name, bool printRollPaper, bool? preview = null, bool exportArray = false)
        {
            PrintConfiguration config = Config;
            Organization organization = Organization;
            // The document query runs on the thread pool; the totals queries below run on the
            // caller's thread.
            var documents = await Task.Run(() => db.GetDocumentHeaders(organization.Id, startDate, endDate, deviceId).ToList());

            var header = new ReportBillingResumeHeader
            {
                DocumentTypeName = ReportsNames.BILLING_RESUME_REPORT,
                StartDate = startDate,
                EndDate = endDate,
                DeviceName = name,
                Totals = db.GetResumeTotals(documents),
                Documents = config.ShowDocumentsCreated ? db.GetResumeDocuments(documents) : null,
                TotalsByDoc = config.TotalsByDocument ? db.GetResumeTotalsByDoc(documents) : null,
                TotalsByBillingNumber = config.TotalsByBillingNumber ? db.GetResumeTotalsByBillingNumber(documents) : null,
                TotalsByTaxes = config.ShowTaxResume ? db.GetResumeTotalsByTaxes(documents) : null,
                TotalsByWithholding = config.TotalsByWithholding ? db.GetResumeTotalsByWithholding(documents) : null,
                TotalsByCategory = config.TotalsByCategory ? db.GetResumeTotalsByCategory(documents) : null,
                TotalsByPayments = config.TotalsByPaymentMechanism ? db.GetResumeTotalsByPayments(documents) : null,
                TotalsByProduct = config.TotalsByProduct ? db.GetResumeTotalsByProduct(documents) : null,
                TotalsByProductType = config.TotalsByProductType ? db.GetResumeTotalsByProductType(documents) : null,
            };
            SetIssuer(header, organization);

            XtraReport report = Create(printRollPaper ? ReportsNames.BILLING_RESUME_REPORT_ROLL : ReportsNames.BILLING_RESUME_REPORT_A4, header);
            // A non-null preview overrides Output's default choice; true shows the viewer even
            // when exportArray is set, and then nothing is returned.
            return Output(FormatUnusedFields(report, config), printRollPaper ? ReportPaperSizes.Roll : ReportPaperSizes.A4, () => TextLines(header), preview, exportArray);
        }

        public async Task PrintSAFTResumeAsync(AuditFile auditFile, ReportLayoutLocal report)
        {
            // Missing header or source sections become empty objects, so their fields read as
            // defaults instead of throwing.
            Header h = auditFile.Header ?? new Header();
            SourceDocuments s = auditFile.SourceDocuments ?? new SourceDocuments();
            var data = new ReportSAFT
            {
                Name = h.CompanyName,
                TaxID = h.TaxRegistrationNumber,
                FileVersion = h.AuditFileVersion,
                Address = h.CompanyAddress == null ? null : $"{h.CompanyAddress.AddressDetail}, {h.CompanyAddress.PostalCode} {h.CompanyAddress.City}",
                FiscalYear = h.FiscalYear,
                Start = h.StartDate.ToString("d", CultureInfo.CurrentCulture),
                End = h.EndDate.ToString("d", CultureInfo.CurrentCulture),
                Currency = h.CurrencyCode,
                NumberInvoices = s.SalesInvoices?.NumberOfEntries,
                TotalDebitInvoices = s.SalesInvoices?.TotalDebit.ToString("N2", CultureInfo.CurrentCulture),
                TotalCreditInvoices = s.SalesInvoices?.TotalCredit.ToString("N2", CultureInfo.CurrentCulture),
                NumberPayments = s.Payments?.NumberOfEntries,
                TotalDebitPayments = s.Payments?.TotalDebit.ToString("N2", CultureInfo.CurrentCulture),
                TotalCreditPayments = s.Payments?.TotalCredit.ToString("N2", CultureInfo.CurrentCulture),
                NumberOfMovementLines = s.MovementOfGoods?.NumberOfMovementLines,
                TotalQuantityIssued = s.MovementOfGoods?.TotalQuantityIssued.ToString("N2", CultureInfo.CurrentCulture),
                NumberWorkingDocuments = s.WorkingDocuments?.NumberOfEntries,
                TotalDebitWorkingDocuments = s.WorkingDocuments?.TotalDebit.ToString("N2", CultureInfo.CurrentCulture),
                TotalCreditWorkingDocuments = s.WorkingDocuments?.TotalCredit.ToString("N2", CultureInfo.CurrentCulture),
                Documents = s.SalesInvoices?.Invoice?.Select(i => new ReportSAFTBillingDocument
                {
                    ATCUD = i.ATCUD,
                    Type = i.InvoiceType.ToString(),
                    Number = i.InvoiceNo,
                    Data = i.InvoiceDate.ToString("d", CultureInfo.CurrentCulture),
                    Customer = i.CustomerID,
                }).ToList(),
            };

            // The caller names the layout by code ("SAFTReportA4", "SAFTReportRoll"); its paper
            // follows the code's ending.
            string code = report?.Code ?? ReportsNames.SAFT_REPORTS;
            // The paper follows the code's ending: ReportsNames.ROLL gives roll, ReportsNames.A5
            // gives A5, anything else A4. A null layout uses ReportsNames.SAFT_REPORTS.
            ReportPaperSizes paper = code.EndsWith(ReportsNames.ROLL, StringComparison.OrdinalIgnoreCase) ? ReportPaperSizes.Roll
                : code.EndsWith(ReportsNames.A5, StringComparison.OrdinalIgnoreCase) ? ReportPaperSizes.A5 : ReportPaperSizes.A4;
            // Whatever the paper, the data is bound under SAFT_DOCUMENTS_REPORT, so the same
            // layout class is used on every paper.
            await Task.Run(() => Print(ReportsNames.SAFT_DOCUMENTS_REPORT, data, paper));
        }

        public async Task PrintSAFTDocumentsReport(DateTime startdate, DateTime enddate, Customer customer, Supplier supplier)
        {
            // The customer or supplier is passed to the repository as a filter.
            var data = await db.GetBillingDocumentsResumeAsync(Organization.Id, startdate, enddate, customer, supplier);
            Print(ReportsNames.SAFT_DOCUMENTS_REPORT, data, ReportPaperSizes.A4);
        }

        public async Task PrintTaxResume(DateTime start, DateTime end, int? deviceId, bool detailReport)
        {
            // No repository member sums taxes per document type, so they are summed here from the
            // documents' own tax summaries.
            Organization organization = Organization;
            // The document query runs on the thread pool; grouping and summing below run in
            // memory.
            var documents = await Task.Run(() => db.GetDocumentHeaders(organization.Id, start, end, deviceId).ToList());
            var data = new
            {
                DocumentTypeName = "Resumo de Impostos",
                StartDate = start.ToString("d", CultureInfo.CurrentCulture),
                EndDate = end.ToString("d", CultureInfo.CurrentCulture),
                organization.BusinessName,
                OrganizationName = organization.Name,
                OrganizationTaxRegistrationNumber = organization.TaxID,
                Details = documents.GroupBy(d => d.TypeId).Select(g => new
                {
                    DocumentType = g.Key.ToString(),
                    Taxes = g.SelectMany(d => d.GetTaxSummary()).GroupBy(t => t.TaxCode).Select(t => new
                    {
                        VATPercentage = t.Key,
                        TaxBase = t.Sum(x => x.TaxBase),
                        TaxAmount = t.Sum(x => x.TaxAmount),
                    }).ToList(),
                    Documents = detailReport ? g.Select(DocumentNo).ToList() : null,
                }).ToList(),
            };
            // The anonymous object has no type of its own, so the layout comes from ReportClasses
            // by name.
            Print(detailReport ? ReportsNames.TAXES_BY_DOC_TYPE_DETAILS_REPORT_A4 : ReportsNames.TAXES_BY_DOC_TYPE_REPORT_A4, data, ReportPaperSizes.A4);
        }

        public async Task PrintDashboard(int startYear, int endYear, string userId, string username, int? deviceId, bool printCharts)
        {
            // The whole data object, with all eight repository queries, is built on the thread
            // pool.
            var data = await Task.Run(() => new DashboardReportData
            {
                OrganizationName = Organization.Name,
                DeviceName = Device.Name,
                Date = DateTime.Now.ToString("g", CultureInfo.CurrentCulture),
                UserName = username,
                Billing = db.GetChartSellingResumeData(new DateTime(startYear, 1, 1), new DateTime(endYear, 12, 31, 23, 59, 59), userId, deviceId),
                BillingMonth = db.GetChartSellingMonthResumeData(startYear, endYear, userId, deviceId),
                BillingQuarter = db.GetChartSellingQuarterResumeData(startYear, endYear, userId, deviceId),
                BillingSemester = db.GetChartSellingSemesterResumeData(startYear, endYear, userId, deviceId),
                CashDeskTotals = db.GetChartCashDeskResumeData(userId, deviceId),
                TopCategories = db.GetChartTopCategoriesResumeData(10, userId, deviceId),
                TopClients = db.GetChartTopClientsResumeData(10, userId, deviceId),
                TopProducts = db.GetChartTopProductsResumeData(10, userId, deviceId),
            });
            // The chart and table versions share the data; only the layout name differs.
            Print(printCharts ? ReportsNames.DASHBOARD_CHARTS_REPORT_A4 : ReportsNames.DASHBOARD_REPORT_A4, data, ReportPaperSizes.A4);
        }

        #endregion

        #region Balances and document lists

        public void PrintCustomerBalanceAsync(CustomerBalance[] customerBalance, Customer customer, DateTime start, DateTime end, decimal startBalance, string currency)
        {
            // Customer lines map Description to the tuple's description, and the customer's
            // MaxCurrentAccount is shown as the limit.
            Try(() => PrintBalance(customerBalance.Select(b => (b.Date, b.Description, b.Debit, b.Credit, b.Balance)), customer.Name, customer.TaxRegistrationNumber, customer.DeviceId, customer.MaxCurrentAccount, start, end, startBalance, currency));
        }

        public void PrintSupplierBalanceAsync(SupplierBalance[] supplierBalance, Supplier supplier, DateTime start, DateTime end, decimal startBalance)
        {
            // Supplier lines use the document number as description; no limit and no currency are
            // printed.
            Try(() => PrintBalance(supplierBalance.Select(b => (b.Date, b.Number, b.Debit, b.Credit, b.Balance)), supplier.Name, supplier.SupplierTaxID, supplier.DeviceId, null, start, end, startBalance, null));
        }

        private void PrintBalance(IEnumerable<(DateTime Date, string Description, decimal Debit, decimal Credit, decimal Balance)> balance, string name, string taxId, int deviceId, decimal? maxBalance, DateTime start, DateTime end, decimal startBalance, string currency)
        {
            // Materialised once so the count and the last element can both be read without
            // enumerating twice.
            var lines = balance.ToList();
            Organization organization = Organization;
            var data = new ReportBalanceHeader
            {
                OrgName = organization.Name,
                BillingLogo = organization.BillingLogo,
                DocumentTypeName = "Extrato de Conta Corrente",
                Date = $"{start.ToString("d", CultureInfo.CurrentCulture)} - {end.ToString("d", CultureInfo.CurrentCulture)}",
                DeviceId = deviceId,
                TaxID = taxId,
                Name = name,
                StartBalance = startBalance.ToString("N2", CultureInfo.CurrentCulture),
                Balance = (lines.Count > 0 ? lines[^1].Balance : startBalance).ToString("N2", CultureInfo.CurrentCulture),
                MaxBalance = maxBalance?.ToString("N2", CultureInfo.CurrentCulture),
                Currency = currency,
                Documents = lines.Select(l => new ReportBalanceDocuments
                {
                    Date = l.Date.ToString("d", CultureInfo.CurrentCulture),
                    Number = l.Description,
                    Debit = l.Debit.ToString("N2", CultureInfo.CurrentCulture),
                    Credit = l.Credit.ToString("N2", CultureInfo.CurrentCulture),
                    Balance = l.Balance.ToString("N2", CultureInfo.CurrentCulture),
                }).ToList(),
            };
            // No report name, so Create binds a plain report.
            Print(null, data, ReportPaperSizes.A4);
        }

        public void PrintInvoicesToPayAsync(DocumentHeader[] documents, DateTime start, DateTime end)
        {
            // Same list and layout as PrintBillingDocumentsToPayReport, but for documents the
            // caller already has; no device name is shown.
            Try(() => PrintDocumentList(ReportsNames.BILLING_DOCUMENTS_PAY_REPORT, "Documentos por Pagar", documents, start, end, null));
        }

        public async Task PrintBillingDocumentsReport(DateTime startdate, DateTime enddate, int? deviceId, string deviceName, bool selfbilling, Customer customer, Supplier supplier, IEnumerable<DocumentHeader> documents = null)
        {
            // Documents passed by the caller are printed as given; the repository is queried only
            // when none are passed.
            documents ??= await db.GetBillingDocumentsByDateAsync(startdate, enddate, deviceId, selfbilling, customer, supplier);
            PrintDocumentList(ReportsNames.BILLING_DOCUMENTS_REPORT, selfbilling ? "Documentos de Autofaturação" : "Documentos de Faturação", documents, startdate, enddate, deviceName);
        }

        public async Task PrintBillingDocumentsToPayReport(DateTime startdate, DateTime enddate)
        {
            var documents = await db.GetBillingDocumentsToPayByDateAsync(startdate, enddate);
            PrintDocumentList(ReportsNames.BILLING_DOCUMENTS_PAY_REPORT, "Documentos por Pagar", documents, startdate, enddate, null);
        }

        /// <summary>
        /// Shared by the billing and to-pay lists; only the title and layout name differ.
        /// </summary>
        private void PrintDocumentList(string reportName, string title, IEnumerable<DocumentHeader> documents, DateTime start, DateTime end, string deviceName)
        {
            var data = new BillingDocumentsData
            {
                Header = title,
                Dates = $"{start.ToString("d", CultureInfo.CurrentCulture)} - {end.ToString("d", CultureInfo.CurrentCulture)}",
                OrgName = Organization.Name,
                DeviceName = deviceName,
                Documents = documents.Select(d => new BillingDocumentsDataList
                {
                    Number = DocumentNo(d),
                    Date = d.DocumentDate,
                    DocType = d.TypeId.ToString(),
                    CustomerTaxID = d.CustomerTaxID,
                    Customer = d.CustomerName,
                    CustomerDeviceId = d.CustomerDeviceId ?? 0,
                    AffectedValue = d.AffectedValue,
                    VatValue = d.VATValue,
                    Discount = d.Discount,
                    Total = d.Total,
                    TotalToPay = d.MissingPayment ?? d.TotalToPay ?? d.Total,
                    AffectedValueString = d.AffectedValue.ToString("C", CultureInfo.CurrentCulture),
                    VatValueString = d.VATValue.ToString("C", CultureInfo.CurrentCulture),
                    DiscountString = d.Discount.ToString("C", CultureInfo.CurrentCulture),
                    TotalString = d.Total.ToString("C", CultureInfo.CurrentCulture),
                }).ToList(),
            };
            Print(reportName, data, ReportPaperSizes.A4);
        }

        #endregion

        #region Lists, stocks and labels

        public async Task PrintCustomersSell(DateTime start, DateTime end, int? deviceId, string name, string orderBy, bool loadDetails, string reportCode)
        {
            var data = await db.GetCustomersSellAsync(start, end, deviceId, name, orderBy, loadDetails);
            // A caller's report code, such as a sort variant, wins over the default. Create maps a
            // variant name to its base class by the part before the first underscore.
            Print(reportCode ?? (loadDetails ? ReportsNames.CUSTOMERS_SELL_DETAILS_REPORT_A4 : ReportsNames.CUSTOMERS_SELL_REPORT_A4), data, ReportPaperSizes.A4);
        }

        public async Task PrintLoyalty(DateTime start, DateTime end, string orderBy, bool loadDetails, string reportCode)
        {
            var data = await db.GetLoyaltyCustomersAsync(start, end, orderBy, loadDetails);
            // Same selection as the customers report: reportCode, else the detailed or the plain
            // loyalty layout.
            Print(reportCode ?? (loadDetails ? ReportsNames.LOYALTY_DETAILS_REPORT_A4 : ReportsNames.LOYALTY_REPORT_A4), data, ReportPaperSizes.A4);
        }

        public async Task PrintProductsSell(DateTime start, DateTime end, int? deviceId, string name, string orderBy, string reportCode)
        {
            var data = await db.GetProductsSellAsync(start, end, deviceId, name, orderBy);
            Print(reportCode ?? ReportsNames.PRODUCTS_SELL_REPORT_A4, data, ReportPaperSizes.A4);
        }

        public async Task PrintSuppliers()
        {
            var data = await db.GetSuppliersReportDataAsync();
            Print(ReportsNames.SUPPLIERS_ORDER_NAME_REPORT_A4, data, ReportPaperSizes.A4);
        }

        public Task PrintCustomersReport()
        {
            // The repository query and the print both run on the thread pool.
            return Task.Run(() => Print(ReportsNames.CUSTOMERS_REPORT_A4, db.GetCustomersReportHeader(), ReportPaperSizes.A4));
        }

        public Task PrintProductsReport(bool rollPrinter = false)
        {
            // With rollPrinter set, the same layout name goes to the roll; the roll printer's mode
            // may turn it into text lines.
            return Task.Run(() => Print(ReportsNames.PRODUCTS_REPORT_A4, db.GetProductsReportHeader(), rollPrinter ? ReportPaperSizes.Roll : ReportPaperSizes.A4));
        }

        public Task PrintProductsStockWarningReport()
        {
            return Task.Run(() => Print(ReportsNames.PRODUCTS_STOCK_WARNING_REPORT_A4, db.GetProductsStockWarningReportHeader(), ReportPaperSizes.A4));
        }

        public void PrintStocksProductsReport(StockHeader[] reportData)
        {
            // The layout class is given explicitly, so no name lookup happens.
            Try(() => Print(null, reportData, ReportPaperSizes.A4, typeof(Reports.Definitions.Billing.StocksProductsReportA4)));
        }

        public void PrintCustomerInfo(Customer customer)
        {
            // A single customer object is wrapped by Bind into a one-element source.
            Try(() => Print(null, customer, ReportPaperSizes.A4));
        }

        /// <summary>
        /// Each string is one CSV row; the rows print as they are.
        /// </summary>
        public void PrintCSV(string[] lines)
        {
            // Each row becomes an object with a Line property so a plain report can bind one row
            // per string.
            Try(() => Print(null, lines.Select(l => new { Line = l }).ToList(), ReportPaperSizes.A4));
        }

        public void PrintCountingMoney(CountMoney[] countMoney)
        {
            // Money counts always go to the roll.
            Try(() => Print(null, countMoney, ReportPaperSizes.Roll));
        }

        public Task PrintGiftCard(Gift[] giftCards, string reportCode)
        {
            // Only a code ending in ReportsNames.ROLL selects the roll; a null code prints on A4.
            bool roll = reportCode?.EndsWith(ReportsNames.ROLL, StringComparison.OrdinalIgnoreCase) == true;
            return Task.Run(() => Print(ReportsNames.GIFT_CARD_REPORT, giftCards, roll ? ReportPaperSizes.Roll : ReportPaperSizes.A4));
        }

        public Task PrintProductsLabelReport(IEnumerable<Product> productsList, LabelReportSettings reportSettings, int reportId)
        {
            // Each part prints only when its setting is on; the display name is the settings' own.
            var labels = productsList.Select(p => new ProductCards
            {
                DisplayName = reportSettings.PrintName ? reportSettings.DisplayName : null,
                Code = reportSettings.PrintCode ? p.Code : null,
                Name = reportSettings.PrintProductName ? p.Name : null,
                MainBarCode = reportSettings.PrintMainBarCode ? p.MainBarCode : null,
                UnitPrice = reportSettings.PrintUnitPrice ? p.UnitPrice.ToString("C", CultureInfo.CurrentCulture) : null,
            }).ToList();
            // The stored layout, not the report name, usually decides the label class; see
            // PrintLabels.
            return Task.Run(() => PrintLabels(ReportsNames.POS_PRODUCT_LABELS_REPORT, labels, reportId));
        }

        public Task PrintFoodReportAsync(IEnumerable<Product> productsList, LabelReportSettings reportSettings, int reportId)
        {
            // The batch, weight and date typed in the popup go on every label.
            decimal.TryParse(reportSettings.Peso, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal weight);
            // A date that does not parse is left at DateTime.MinValue, and that value goes on
            // every label.
            DateTime.TryParse(reportSettings.Data, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date);
            var labels = productsList.Select(p => new ProductFood
            {
                Nome = reportSettings.PrintProductName ? p.Name : null,
                Codigo = reportSettings.PrintCode ? p.Code : null,
                Barcode = reportSettings.PrintMainBarCode ? p.MainBarCode : null,
                UnitPrice = reportSettings.PrintUnitPrice ? p.UnitPrice : 0,
                Batch = reportSettings.Lote,
                Quantity = weight,
                ExpirationDate = date,
                SystemDate = DateTime.Now,
            }).ToList();
            return Task.Run(() => PrintLabels(ReportsNames.POS_ALLERGENICS_REPORT, labels, reportId));
        }

        /// <summary>
        /// Labels go to the device's label printer on the stored label layout's paper.
        /// </summary>
        private void PrintLabels(string reportName, object data, int reportId)
        {
            // The stored layout's code is used when one exists; otherwise the default report name
            // is.
            ReportLayoutLocal layout = db.GetReportLocal(reportId);
            XtraReport report = Create(layout?.Code ?? reportName, data);
            // Labels skip Output: no preview and no text mode, always a PDF sent to the device's
            // label printer.
            SendToPrinter(Device.PrinterNameLabels, Pdf(report));
        }

        #endregion

        #region Shared steps

        /// <summary>
        /// Reloads a document that comes without its lines (for example from a list).
        /// </summary>
        private async Task<DocumentHeader> LoadAsync(DocumentHeader document)
        {
            // Reloads only when the document has no lines and has an id; a document with id 0 is
            // returned as is.
            if ((document.DocumentLines == null || document.DocumentLines.Count == 0) && document.Id != 0)
            {
                // If the header cannot be reloaded, the passed document is kept and still receives
                // the freshly read lines.
                document = await db.GetBillingDocumentAsync(document.Id, document.DeviceId) ?? document;
                document.DocumentLines = await db.GetBillingDocumentLinesAsync(document.Id, document.DeviceId);
            }

            return document;
        }

        private void PrintDocument(ReportBillingDocumentHeader data, DocumentType type, ReportPaperSizes paper, string copy, bool selfBilling = false)
        {
            // The layout class depends on type, paper and self-billing; see BillingLayout.
            XtraReport report = (XtraReport)Activator.CreateInstance(BillingLayout(type, paper, selfBilling));
            PrintConfiguration config = Config;
            // An A5 request may fall back to an A4 layout class, so the paper kind is forced to A5
            // here.
            if (paper == ReportPaperSizes.A5)
            {
                report.PaperKind = DXPaperKind.A5;
            }

            // The copy label and the row-number, measure-unit and discount-line settings are bound
            // together with the data.
            EvneZoBillingReport.BoundDataSource(report, data, copy, config.PrintRowNumber, config.PrintMeasureUnit, config.PrintDiscountLines);
            // Roll text uses the receipt form with the copy label, and the QR code is passed for
            // ESC/POS output.
            Output(report, paper, () => ReceiptLines(data, copy), qrCode: data.ATQrCode);
        }

        /// <summary>
        /// The 005 layout of a document type on a paper: "{type}_report_{paper}" (self-billing
        /// ones in their own namespace), roll layouts by the roll's width, else the invoice's.
        /// </summary>
        private Type BillingLayout(DocumentType type, ReportPaperSizes paper, bool selfBilling)
        {
            // Types without their own layout borrow another's code. Example: FR looks for FT
            // layouts.
            string code = (SharedLayouts.TryGetValue(type, out DocumentType shared) ? shared : type).ToString();
            // Papers are tried in order. Roll tries Roll_57 first only when a roll printer exists
            // and is not 80 mm, otherwise Roll_80, then plain Roll.
            string[] papers = paper switch
            {
                ReportPaperSizes.A5 => new[] { "A5", "A4" },
                ReportPaperSizes.Roll => new[] { RollPrinter?.Is80 == false ? "Roll_57" : "Roll_80", "Roll" },
                _ => new[] { "A4", "A4_landscape" },
            };
            // Self-billing tries its own namespace first, then the normal one.
            var namespaces = selfBilling ? new[] { ".SelfBilling", "" } : new[] { "" };
            // The first type found wins, namespace before paper. Example: FR on A5, not
            // self-billing, tries Billing.FT_report_A5 and then Billing.FT_report_A4.
            Type layout = namespaces.SelectMany(ns => papers.Select(p => typeof(EvneZoBillingReport).Assembly.GetType($"EvneZo.Reports.Definitions.Billing{ns}.{code}_report_{p}"))).FirstOrDefault(t => t != null);
            // When no candidate exists, the lookup repeats with FT's layout on the same paper.
            return layout ?? BillingLayout(DocumentType.FT, paper, selfBilling);
        }

        private async Task<ReportBillingDocumentHeader> ToReportAsync(DocumentHeader d)
        {
            // A document carrying its own organization prints with that issuer instead of the
            // cached one.
            Organization organization = d.Organization ?? Organization;
            PrintConfiguration config = Config;
            var report = new ReportBillingDocumentHeader
            {
                TypeId = (int)d.TypeId,
                DocumentDate = d.DocumentDate,
                Number = d.Number.ToString(CultureInfo.CurrentCulture),
                BillingNumber = d.BillingNumber?.Code,
                DocumentNo = DocumentNo(d),
                DocumentNoBarCode = DocumentNo(d),
                DocumentTypeName = d.BillingNumber?.GetFullName() ?? d.TypeId.ToString(),
                DocumentTypeCode = d.TypeId.ToString(),
                Status = (int)d.Status,
                Total = d.Total.ToString("C", CultureInfo.CurrentCulture),
                VATValue = d.VATValue.ToString("C", CultureInfo.CurrentCulture),
                AffectedValue = d.AffectedValue.ToString("C", CultureInfo.CurrentCulture),
                Discount = d.Discount.ToString("C", CultureInfo.CurrentCulture),
                TotalToPay = d.TotalToPay?.ToString("C", CultureInfo.CurrentCulture),
                TotalToPayDescription = d.TotalToPayDescription,
                PaymentCustomer = d.PaymentCustomer?.ToString("C", CultureInfo.CurrentCulture),
                Change = config.ShowChange && d.PaymentCustomer > d.Total ? (d.PaymentCustomer.Value - d.Total).ToString("C", CultureInfo.CurrentCulture) : null,
                WithholdingValue = d.WithholdingValue,
                HashString = string.IsNullOrEmpty(d.HashString) ? d.HashString : d.GetHashStringPrint(),
                ATCUD = d.ATCUD,
                ATQrCode = d.ATQrCode,
                DocumentDescription = d.DocumentDescription,
                OperatorName = config.ShowOperator ? d.IssuerName : null,
                DeviceName = config.ShowDevice ? d.DeviceName : null,
                RevokeReason = d.RevokeReason,
                RappelInfo = d.RappelInfo,
                CustomerName = d.CustomerName,
                CustomerTaxID = d.CustomerTaxID,
                CustomerAddress = d.CustomerAddress,
                CustomerDeviceId = d.CustomerDeviceId ?? 0,
                PrintingMessage = config.FooterMessage1,
                PrintingMessage2 = config.FooterMessage2,
                PrintingMessage3 = config.FooterMessage3,
                NIB = config.NIB,
                IBAN = config.IBAN,
                SwiftBic = config.SwiftBic,
                BanckingOther = config.BanckingOther,
                Lines = (d.DocumentLines ?? new List<DocumentLine>()).Select(l => new ReportBillingDocumentLines
                {
                    LineDate = l.LineDate,
                    VATPercentage = l.VATPercentage.ToString("N2", CultureInfo.CurrentCulture),
                    UnitPrice = l.UnitPrice.ToString("N2", CultureInfo.CurrentCulture),
                    Quantity = l.Quantity.ToString("N2", CultureInfo.CurrentCulture),
                    Discount = l.Discount.ToString("N2", CultureInfo.CurrentCulture),
                    Total = l.Total.ToString("N2", CultureInfo.CurrentCulture),
                    VATPercentageValue = l.VATPercentage,
                    UnitPriceValue = l.UnitPrice,
                    QuantityValue = l.Quantity,
                    DiscountValue = l.Discount,
                    TotalValue = l.Total,
                    Value = l.UnitPrice * l.Quantity,
                    ProductName = l.ProductName,
                    ProductCode = l.ProductCode,
                    ProductSerialNumber = l.ProductSerialNumber,
                    Description = l.Description,
                    AssociatedDocument = l.AssociatedDocName,
                }).ToList(),
                Taxes = d.DocumentLines?.Count > 0 ? d.GetTaxSummary().Select(t => new ReportBillingDocumentTaxes
                {
                    VATPercentage = t.TaxCode.ToString("N2", CultureInfo.CurrentCulture),
                    NetTotal = t.TaxBase.ToString("C", CultureInfo.CurrentCulture),
                    TaxAmount = t.TaxAmount.ToString("C", CultureInfo.CurrentCulture),
                    ExemptionDetails = t.ExemptionReason,
                }).ToList() : null,
                Allergenics = Device.PrintAllergenic && d.Id != 0 ? await db.GetBillingDocumentAllergenicsAsync(d.Id, d.DeviceId) : null,
            };
            // Issuer fields are set after construction because SetIssuer fills the shared base
            // class fields.
            SetIssuer(report, organization);
            report.BillingLogo = organization.BillingLogo;
            return report;
        }

        /// <summary>
        /// Supplier documents carry numbers unformatted; the layout formats them.
        /// </summary>
        private static ReportSupplierDocHeader ToReport(SupplierDocument doc, IEnumerable<SupplierDocLine> lines)
        {
            return new ReportSupplierDocHeader
            {
                DocumentTypeName = doc.TypeId.ToString(),
                DocCode = doc.Code,
                DocumentDate = doc.DocumentDate,
                Total = doc.Total,
                AffectedTotal = doc.AffectedTotal,
                TaxTotal = doc.Total - doc.AffectedTotal,
                SupplierName = doc.Supplier?.Name,
                SupplierTaxID = doc.Supplier?.SupplierTaxID,
                SupplierDeviceId = doc.SupplierDeviceId,
                Status = doc.Status.ToString(),
                RevokeReason = doc.RevokeReason,
                Description = doc.Description,
                ReportSupplierDocLines = (lines ?? doc.Lines ?? Array.Empty<SupplierDocLine>()).Select(l => new ReportSupplierDocLine
                {
                    VatCode = l.VatCode,
                    UnitPrice = l.UnitPrice,
                    SellingPrice = l.SellingPrice,
                    Quantity = l.Quantity,
                    Discount = l.Discount,
                    ProductName = l.ProductName,
                    ProductCode = l.ProductCode,
                    ProductBarcode = l.ProductBarcode,
                    ProductSerialNumber = l.ProductSerialNumber,
                    CategoryCode = l.CategoryCode,
                }).ToList(),
            };
        }

        /// <summary>
        /// Fills the issuer fields shared by every BillingReportBase report.
        /// </summary>
        private static void SetIssuer(BillingReportBase report, Organization organization)
        {
            report.OrganizationName = organization.Name;
            report.BusinessName = organization.BusinessName;
            report.OrganizationTaxRegistrationNumber = organization.TaxID;
            report.OrganizationAddress = organization.FullAddress;
        }

        /// <summary>
        /// Example: type FT, series A, number 12 gives "FT A/12"; without a billing number it gives
        /// "FT /12".
        /// </summary>
        private static string DocumentNo(DocumentHeader d) => $"{d.TypeId} {d.BillingNumber?.Code}/{d.Number}";

        private XtraReport FormatUnusedFields(XtraReport report, PrintConfiguration c)
        {
            // Passes every section setting, so sections left null in the header are hidden.
            return EvneZoBillingReport.FormatUnusedFields(report, c.ShowDocumentsCreated, c.TotalsByDocument, c.TotalsByBillingNumber, c.ShowCashDesckLines,
                c.TotalsByCategory, c.TotalsByPaymentMechanism, c.TotalsByProduct, c.TotalsByProductType, c.ShowTaxResume, c.TotalsByWithholding);
        }

        /// <summary>
        /// The report laid out for the name (a plain report where 005 has none), bound to data.
        /// </summary>
        private static XtraReport Create(string reportName, object data, Type layout = null)
        {
            // An explicit layout wins; a null name gives a plain report. Otherwise the exact name
            // is tried, then its part before the first underscore. Example: "X_Code" tries
            // "X_Code", then "X".
            layout ??= reportName == null ? null : ReportClasses.GetValueOrDefault(reportName) ?? ReportClasses.GetValueOrDefault(reportName.Split('_')[0]);
            return Bind(layout != null ? (XtraReport)Activator.CreateInstance(layout) : new XtraReport(), data);
        }

        private static XtraReport Bind(XtraReport report, object data)
        {
            // Enumerable data binds as is; a single object is wrapped in a one-element array, so
            // the report prints one record.
            report.DataSource = data as IEnumerable ?? new[] { data };
            return report;
        }

        /// <summary>
        /// Returns Output's result: PDF bytes when printed as PDF, null for preview or roll text.
        /// </summary>
        private byte[] Print(string reportName, object data, ReportPaperSizes paper, Type layout = null)
        {
            XtraReport report = Create(reportName, data, layout);
            if (paper == ReportPaperSizes.A5)
            {
                // The paper kind is set before Output, so preview and PDF both use A5.
                report.PaperKind = DXPaperKind.A5;
            }

            return Output(report, paper, () => TextLines(data));
        }

        /// <summary>
        /// Preview (asked for, or the page printers' default setting), export, or print: the roll
        /// in ESC/POS or text mode gets rollText (and qrCode, in ESC/POS); every other paper gets
        /// the report's PDF on the device's printer for it.
        /// </summary>
        private byte[] Output(XtraReport report, ReportPaperSizes paper, Func<IEnumerable<string>> rollText, bool? preview = null, bool export = false, string qrCode = null)
        {
            // An explicit preview value wins. By default, preview is shown only for page paper,
            // not for export, and only when the setting is on.
            if (preview ?? (!export && paper != ReportPaperSizes.Roll && Config.ShowPrintPreview))
            {
                // The report viewer on the main window takes over the report; nothing is returned.
                AppBootstrap.Resolve<IMainWindow>().ShowReportViewerDialog(report, true);
                return null;
            }

            // A roll printer is used only for roll paper that is not being exported.
            RollPrinter rollPrinter = paper == ReportPaperSizes.Roll && !export ? RollPrinter : null;
            if (rollPrinter != null && (rollPrinter.PrintRawInput || rollPrinter.PrintText))
            {
                // Text lines are built only here, through the delegate, so other paths never
                // format them.
                WriteRoll(rollPrinter, rollText(), qrCode: qrCode);
                return null;
            }

            // The PDF is built for both printing and export.
            byte[] pdf = Pdf(report);
            if (!export)
            {
                // Nothing is sent on export; the caller gets the bytes.
                SendToPrinter(PrinterName(paper), pdf);
            }

            // The bytes are returned even after printing.
            return pdf;
        }

        private string PrinterName(ReportPaperSizes paper)
        {
            // A5 falls back to the A4 printer when none is set; roll and A4 have no fallback.
            LocalDevice device = Device;
            return paper switch
            {
                ReportPaperSizes.A5 => device.PrinterNameA5 ?? device.PrinterNameA4,
                ReportPaperSizes.Roll => device.PrinterNameRoll,
                _ => device.PrinterNameA4,
            };
        }

        private static byte[] Pdf(XtraReport report)
        {
            // The stream is disposed after its bytes are copied out.
            using var stream = new MemoryStream();
            report.ExportToPdf(stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Sends a finished document to the printer on its raw network port.
        /// </summary>
        private static void SendToPrinter(string printerName, byte[] document)
        {
            // The printer name is parsed as a network address, "host" or "host:port".
            ThermalPrinter printer = NetworkThermalPrinter.FromAddress(printerName);
            try
            {
                // The PDF bytes are written raw, then flushed.
                printer.WriteRaw(document);
                printer.Flush();
            }
            finally
            {
                // Disconnect runs even when writing fails; the exception still reaches the caller,
                // and Try logs it for the members that use Try.
                printer.Disconnect();
            }
        }

        /// <summary>
        /// Members the callers do not await: a failed print is logged, not thrown at the view.
        /// </summary>
        private void Try(Action print)
        {
            // Every exception is caught, so the caller gets no sign that a print failed beyond the
            // log.
            try
            {
                print();
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        #endregion
    }
}
