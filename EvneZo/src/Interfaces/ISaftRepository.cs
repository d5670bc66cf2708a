/*
 * Declares the queries that supply each part of a SaftV4 export: the header and its address, the
 * customer, supplier, product and tax table lists, and the sales invoice, movement of goods,
 * payment and working document sections with their records, lines and totals. Most queries take a
 * start date, an end date and a nullable device id. Several come in plain, SelfBilling,
 * per-Customer and per-Supplier forms. Return types are spelled in full as EvneZo.Models.SaftV4
 * because the aliases above make plain Customer and Supplier mean the app models.
 */
using EvneZo.Models;
using EvneZo.Models.SaftV4;
// Unqualified Customer/Supplier are the app's own (EvneZo.Models), not the SAF-T ones.
using Customer = EvneZo.Models.Customer;
using Supplier = EvneZo.Models.Supplier;
using System;
using System.Collections.Generic;

namespace EvneZo.Interfaces
{
    /// <summary>
    /// Where a Customer and a Supplier overload share every other parameter, a bare null in that
    /// slot matches both and fails to compile as ambiguous, so cast it to the intended type.
    /// </summary>
    public interface ISaftRepository
    {
		/// <summary>
		/// Header for a date range only; no header overload takes a device id.
		/// </summary>
		EvneZo.Models.SaftV4.Header SaftGetHeaderV4(DateTime start, 
                                                    DateTime end);

		/// <summary>
		/// The customer and supplier header overloads add one app party after the date range.
		/// </summary>
		EvneZo.Models.SaftV4.Header SaftGetHeaderV4(DateTime start, 
                                                    DateTime end,
                                                    Customer customer);

		EvneZo.Models.SaftV4.Header SaftGetHeaderV4(DateTime start, 
                                                    DateTime end, 
                                                    Supplier supplier);

        /// <summary>
        /// Takes no period or device, unlike the header queries above, and returns an
        /// AddressStructurePT.
        /// </summary>
        EvneZo.Models.SaftV4.AddressStructurePT SaftGetHeaderAddressV4();
		
		/// <summary>
		/// The customer, supplier and product queries each take the date range and a nullable
		/// deviceId. They return arrays of SaftV4 records rather than lazy sequences.
		/// </summary>
		EvneZo.Models.SaftV4.Customer[] SaftGetCustomersV4(DateTime start, 
                                                           DateTime end, 
                                                           int? deviceId);
		
        EvneZo.Models.SaftV4.Supplier[] SaftGetSuppliersV4(DateTime start, 
                                                           DateTime end, 
                                                           int? deviceId);
		
        /// <summary>
        /// Plain product list. The three SelfBilling overloads below take the same range and
        /// device, optionally followed by a Customer or Supplier.
        /// </summary>
        EvneZo.Models.SaftV4.Product[] SaftGetProductsV4(DateTime start, 
                                                         DateTime end,
                                                         int? deviceId);
        
        EvneZo.Models.SaftV4.Product[] SaftGetProductsSelfBillingV4(DateTime start, 
                                                                    DateTime end,
                                                                    int? deviceId,
                                                                    Customer customer);
		
        EvneZo.Models.SaftV4.Product[] SaftGetProductsSelfBillingV4(DateTime start, 
                                                                    DateTime end, 
                                                                    int? deviceId,
                                                                    Supplier supplier);
		
        /// <summary>
        /// A call with exactly start, end and deviceId binds here, since the other two SelfBilling
        /// overloads need a fourth argument.
        /// </summary>
        EvneZo.Models.SaftV4.Product[] SaftGetProductsSelfBillingV4(DateTime start, 
                                                                    DateTime end, 
                                                                    int? deviceId);
		
        /// <summary>
        /// Takes no period or device arguments, unlike the master lists above.
        /// </summary>
        EvneZo.Models.SaftV4.TaxTableEntry[] SaftGetTaxTableEntriesV4();
		
        /// <summary>
        /// The section-level objects for sales invoices, movements of goods, payments and working
        /// documents take no arguments. The record, line and totals queries below take a date range
        /// and device.
        /// </summary>
        EvneZo.Models.SaftV4.SourceDocumentsSalesInvoices SaftGetSourceDocumentsSalesInvoicesV4();
		
        EvneZo.Models.SaftV4.SourceDocumentsMovementOfGoods SaftGetSourceDocumentsMovementOfGoodsV4();
		
        /// <summary>
        /// Transport form of the movements-of-goods section. Unlike the general one above, it takes
        /// a date range and a nullable device id.
        /// </summary>
        EvneZo.Models.SaftV4.SourceDocumentsMovementOfGoods SaftGetTransportSourceDocumentsMovementOfGoodsV4(DateTime start,
                                                                                                              DateTime end,
                                                                                                              int? deviceId);
		
        EvneZo.Models.SaftV4.SourceDocumentsPayments SaftGetSourceDocumentsPaymentsV4();
		
        EvneZo.Models.SaftV4.SourceDocumentsWorkingDocuments SaftGetSourceDocumentsWorkingDocumentsV4();
		
        /// <summary>
        /// Invoices of one DocumentType for the range and device. The SelfBilling, Customer and
        /// Supplier forms below keep these four parameters, and the last two add one party.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceV4(DocumentType invoiceType, 
                                                                                                                                                        DateTime start, 
                                                                                                                                                        DateTime end, 
                                                                                                                                                        int? deviceId);
		
        /// <summary>
        /// Same four parameters as the plain query, so callers pick the SelfBilling form by name
        /// alone.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceSelfBillingV4(DocumentType invoiceType, 
                                                                                                                                                               DateTime start, 
                                                                                                                                                               DateTime end, 
                                                                                                                                                               int? deviceId);
		
        /// <summary>
        /// The Customer and Supplier overloads add the party after deviceId. Pass a typed value or
        /// a cast null to choose between them.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceV4(DocumentType invoiceType,
                                                                                                                                                        DateTime start, 
                                                                                                                                                        DateTime end, 
                                                                                                                                                        int? deviceId, 
                                                                                                                                                        Customer customer);
        
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceV4(DocumentType invoiceType, 
                                                                                                                                                        DateTime start, 
                                                                                                                                                        DateTime end, 
                                                                                                                                                        int? deviceId, 
                                                                                                                                                        Supplier supplier);
		
        /// <summary>
        /// Invoice lines mirror the invoice queries one for one (plain, SelfBilling, per Customer
        /// and per Supplier), all taking a DocumentType, a range and a device.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(DocumentType invoiceType, 
                                                                                                                                                                DateTime start, 
                                                                                                                                                                DateTime end, 
                                                                                                                                                                int? deviceId);
		
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineSelfBillingV4(DocumentType invoiceType, 
                                                                                                                                                                       DateTime start, 
                                                                                                                                                                       DateTime end, 
                                                                                                                                                                       int? deviceId);
		
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(DocumentType invoiceType, 
                                                                                                                                                                DateTime start, 
                                                                                                                                                                DateTime end, 
                                                                                                                                                                int? deviceId, 
                                                                                                                                                                Customer customer);
		
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(DocumentType invoiceType, 
                                                                                                                                                                DateTime start, 
                                                                                                                                                                DateTime end, 
                                                                                                                                                                int? deviceId, 
                                                                                                                                                                Supplier supplier);
		
        /// <summary>
        /// Takes the range and device with no DocumentType parameter, unlike the invoice and line
        /// queries, and returns WithholdingTax records.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.WithholdingTax> SaftInvoiceWithholdingTaxes(DateTime start, 
                                                                                                                 DateTime end, 
                                                                                                                 int? deviceId);
		
        /// <summary>
        /// Payment records and their lines take only the range and device. This interface declares
        /// no SelfBilling or party forms for them.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsPaymentsPayment> SaftGetSourceDocumentsPaymentsPaymentV4(DateTime start, 
                                                                                                                                             DateTime end, 
                                                                                                                                             int? deviceId);
		
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsPaymentsPaymentLine> SaftGetSourceDocumentsPaymentsPaymentLineV4(DateTime start, 
                                                                                                                                                     DateTime end, 
                                                                                                                                                     int? deviceId);
		
        /// <summary>
        /// Working document records and lines take only the range and device, like payments.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsWorkingDocumentsWorkDocument> SaftGetSourceDocumentsWorkingDocumentsWorkDocumentV4(DateTime start, 
                                                                                                                                                                         DateTime end, 
                                                                                                                                                                         int? deviceId);
		
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine> SaftGetSourceDocumentsWorkingDocumentsWorkDocumentLineV4(DateTime start, 
                                                                                                                                                                                 DateTime end, 
                                                                                                                                                                                 int? deviceId);
		
        /// <summary>
        /// Stock movement records and their lines for the general movements-of-goods section, by
        /// range and device.
        /// </summary>
        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsMovementOfGoodsStockMovement> SaftGetSourceDocumentsMovementOfGoodsStockMovementV4(DateTime start, 
                                                                                                                                                                             DateTime end, 
                                                                                                                                                                             int? deviceId);

        System.Collections.Generic.IEnumerable<EvneZo.Models.SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine> SaftGetSourceDocumentsMovementOfGoodsStockMovementLineV4(DateTime start, 
                                                                                                                                                                                     DateTime end, 
                                                                                                                                                                                     int? deviceId);
		
        /// <summary>
        /// Totals come back as arrays, while the record and line queries return IEnumerable. Sales
        /// totals have the same plain, SelfBilling, Customer and Supplier forms as invoices but
        /// take no DocumentType.
        /// </summary>
        EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(DateTime start, 
                                                                                                                                           DateTime end, 
                                                                                                                                           int? deviceId);
		
        EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsSelfBillingV4(DateTime start,
                                                                                                                                                        DateTime end, 
                                                                                                                                                        int? deviceId);
		
        /// <summary>
        /// As with invoices, the Customer and Supplier totals overloads differ only in their last
        /// parameter, so a null there must be cast.
        /// </summary>
        EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(DateTime start, 
                                                                                                                                           DateTime end, 
                                                                                                                                           int? deviceId, 
                                                                                                                                           Customer customer);
		
        EvneZo.Models.SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(DateTime start, 
                                                                                                                                           DateTime end, 
                                                                                                                                           int? deviceId, 
                                                                                                                                           Supplier supplier);
		
        /// <summary>
        /// Movement totals come in a general and a transport form, matching the two
        /// movements-of-goods section queries.
        /// </summary>
        EvneZo.Models.SaftV4.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals[] SaftGetSourceDocumentsMovementOfGoodsStockMovementDocumentTotalsV4(DateTime start, 
                                                                                                                                                            DateTime end, 
                                                                                                                                                            int? deviceId);
		
        EvneZo.Models.SaftV4.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals[] SaftGetTransportSourceDocumentsMovementOfGoodsStockMovementDocumentTotalsV4(DateTime start,
                                                                                                                                                                    DateTime end,
                                                                                                                                                                    int? deviceId);

        /// <summary>
        /// Payment and working document totals take only the range and device.
        /// </summary>
        EvneZo.Models.SaftV4.SourceDocumentsPaymentsPaymentDocumentTotals[] SaftGetSourceDocumentsPaymentsPaymentDocumentTotalsV4(DateTime start, 
                                                                                                                                  DateTime end, 
                                                                                                                                  int? deviceId);
		
        EvneZo.Models.SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals[] SaftGetSourceDocumentsWorkingDocumentsWorkDocumentDocumentTotalsV4(DateTime start, 
                                                                                                                                                             DateTime end, 
                                                                                                                                                             int? deviceId);
    }
}
