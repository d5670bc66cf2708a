/*
 * Gathers the content of a SAFT report. It holds company identity and address, fiscal year, period
 * and currency. It also holds counts with debit and credit totals for invoices, payments and
 * working documents. Master data (customers, suppliers, products, VAT entries) and document lists
 * (billing documents, receipts, goods movements, working documents) sit in separate sequences,
 * each null until assigned.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportSAFT : ReportBase
    {
        public string Name { get; set; }
        public string TaxID { get; set; }
        public string BusinessName { get; set; }
        public string FileVersion { get; set; }

        public string Address { get; set; }

        public string FiscalYear { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Counts and totals are strings, and this class does not check them against the document
        /// sequences below.
        /// </summary>
        public string NumberInvoices { get; set; }
        public string TotalDebitInvoices { get; set; }
        public string TotalCreditInvoices { get; set; }
        
        public string NumberPayments { get; set; }
        public string TotalDebitPayments { get; set; }
        public string TotalCreditPayments { get; set; }
       
        /// <summary>
        /// Movement lines carry a count and a total quantity issued instead of debit and credit
        /// totals.
        /// </summary>
        public string NumberOfMovementLines { get; set; }

        public string TotalQuantityIssued { get; set; }
       
        public string NumberWorkingDocuments { get; set; }
        public string TotalDebitWorkingDocuments { get; set; }
        public string TotalCreditWorkingDocuments { get; set; }

        public IEnumerable<ReportSAFTCustomer> Customers { get; set; }
        public IEnumerable<ReportSAFTSupplier> Suppliers { get; set; }
        public IEnumerable<ReportSAFTProduct> Products { get; set; }
        public IEnumerable<ReportSAFTVat> Vats { get; set; }

        public IEnumerable<ReportSAFTBillingDocument> Documents { get; set; }
        public IEnumerable<ReportSAFTReceipt> Receipts { get; set; }
        public IEnumerable<ReportSAFTMovementsGoods> Movements { get; set; }
        public IEnumerable<ReportSAFTWorkingDocument> WorkingDocuments { get; set; }
    }
}
