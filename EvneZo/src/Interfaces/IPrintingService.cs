/*
 * Declares the printing entry points: billing documents, preparation-area and order-number
 * tickets, customer and supplier balances, cash desk and drawer, dashboards, summaries, labels,
 * gift cards, SAF-T summaries, stock reports and ETaxFree. Some return Task and some return void,
 * so only the Task ones can be awaited.
 */
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvneZo.Models.SaftV4;
using EvneZo.Reports.Entities;
// Unqualified Customer/Supplier/Product are the app's own (EvneZo.Models), not the SAF-T ones.
using Customer = EvneZo.Models.Customer;
using Supplier = EvneZo.Models.Supplier;
using Product = EvneZo.Models.Product;

namespace EvneZo.Interfaces
{
    public interface IPrintingService
    {
        /// <summary>
        /// The two PrintTest overloads differ in whether a RollPrinter is passed. The text and
        /// command tests both require one.
        /// </summary>
        Task PrintTest(PrintConfiguration printConfig, RollPrinter localRollPaper, LocalDevice localDevice);
        Task PrintTest(PrintConfiguration printConfig, LocalDevice localDevice);
        void PrintTextTest(PrintConfiguration printConfig, RollPrinter localRollPaper, LocalDevice localDevice);
        void PrintCommandTest(PrintConfiguration printConfig, RollPrinter localRollPaper, LocalDevice localDevice);
        /// <summary>
        /// The overloads take either a Table or a single PreparationArea, along with the document
        /// and OrderNumbering.
        /// </summary>
        void PrintBillingDocumentPreparationAreas(DocumentHeader document, Table table, OrderNumbering orderNumbering);
        void PrintBillingDocumentPreparationAreas(DocumentHeader document, OrderNumbering orderNumbering, PreparationArea preparationArea);
        void PrintBillingDocumentOrderNumbering(DocumentHeader document, OrderNumbering orderNumbering);
        /// <summary>
        /// These three return void, so callers get no Task to await. The customer balance also
        /// takes a currency string, which the supplier balance does not.
        /// </summary>
        void PrintCustomerBalanceAsync(CustomerBalance[] customerBalance, Customer customer, DateTime start, DateTime end, decimal startBalance, string currency);
        void PrintSupplierBalanceAsync(SupplierBalance[] supplierBalance, Supplier supplier, DateTime start, DateTime end, decimal startBalance);
        void PrintInvoicesToPayAsync(DocumentHeader[] documents, DateTime start, DateTime end);
        /// <summary>
        /// One overload names the roll printer and device explicitly, and the parameterless
        /// overload takes no target.
        /// </summary>
        void OpenCashDrawer(RollPrinter rollPrinter, LocalDevice localDevice);
        void OpenCashDrawer();
        void PrintCountingMoney (CountMoney[] countMoney);
        Task PrintBillingDocumentAsync(DocumentHeader document, PrintOptions printOptions);
        void PrintSupplierDocument(SupplierDocument stockInvoice, IEnumerable<SupplierDocLine> lines);
        void PrintInternalDocument(InternalDocumentHeader document);
        /// <summary>
        /// workingCashDeskId and workingCashDeskDeviceId match the open-desk call below, and
        /// deviceId is nullable.
        /// </summary>
        Task PrintWorkingCashDeskAsync(int workingCashDeskId, int workingCashDeskDeviceId, int? deviceId, string name, bool printRollPaper);
        Task PrintWorkingCashDeskOpenAsync(int workingCashDeskId, int workingCashDeskDeviceId);
        Task PrintDashboard(int startYear, int endYear, string userId, string username, int? deviceId, bool printCharts);
        /// <summary>
        /// This is the only call here that returns data, as Task&lt;byte[]&gt;. preview is a bool?
        /// defaulting to null, so it has three states, and exportArray defaults to false.
        /// </summary>
        Task<byte[]> PrintResume(DateTime startDate, DateTime endDate, int? deviceId, string name, bool printRollPaper, bool? preview = null, bool exportArray = false);
        Task PrintTaxResume(DateTime start, DateTime end, int? deviceId, bool detailReport);
        Task PrintBillingDocumentGift(DocumentHeader document);
        Task PrintGiftCard(Gift[] giftCards, string reportCode);
        Task PrintPendingBillingDocument(DocumentHeader document);
        /// <summary>
        /// The food and product label reports take the same product list, LabelReportSettings and
        /// report id.
        /// </summary>
        Task PrintFoodReportAsync(IEnumerable<Product> productsList, LabelReportSettings reportSettings, int reportId);
        Task PrintCustomersSell(DateTime start, DateTime end, int? deviceId, string name, string orderBy, bool loadDetails, string reportCode);
        Task PrintLoyalty(DateTime start, DateTime end, string orderBy, bool loadDetails, string reportCode);
        Task PrintSuppliers();
        Task PrintProductsSell(DateTime start, DateTime end, int? deviceId, string name, string orderBy, string reportCode);
        Task PrintSAFTResumeAsync(AuditFile auditFile, ReportLayoutLocal report);
        Task PrintProductsLabelReport(IEnumerable<Product> productsList, LabelReportSettings reportSettings, int reportId);
        /// <summary>
        /// documents defaults to null, so callers may omit the list.
        /// </summary>
        Task PrintBillingDocumentsReport(DateTime startdate, DateTime enddate, int? deviceId, string deviceName, bool selfbilling, Customer customer, Supplier supplier, IEnumerable<DocumentHeader> documents = null);
        Task PrintBillingDocumentsToPayReport(DateTime startdate, DateTime enddate);
        Task PrintSAFTDocumentsReport(DateTime startdate, DateTime enddate, Customer customer, Supplier supplier);
        Task PrintCustomersReport();
        /// <summary>
        /// rollPrinter defaults to false.
        /// </summary>
        Task PrintProductsReport(bool rollPrinter = false);
        void PrintCSV(string[] lines);
        Task PrintProductsStockWarningReport();
        void PrintStocksProductsReport(StockHeader[] reportData);
        void PrintCustomerInfo(Customer customer);
        void PrintETaxFree(DocumentHeader document, Organization organization, ReportPaperSizes report);
        void PrintStocks(SupplierDocument doc, IEnumerable<SupplierDocLine> lines);
    }
}
