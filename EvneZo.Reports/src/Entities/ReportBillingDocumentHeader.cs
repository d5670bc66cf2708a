/*
 * The full data set for printing one billing document: its type, number, dates, totals, payment
 * and banking details, legal and printing messages, fiscal codes, loyalty card and ATM references.
 * It also nests transport, lines, taxes, allergen entries and payments.
 * EvneZoBillingReport.BoundDataSource takes an instance and rewrites CustomerTaxID when it equals
 * a fixed value. It then wraps the instance in a one-element array that serves as the data source
 * for both the report and its taxes subreport.
 */
using System;
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingDocumentHeader : BillingReportBase
    {
        /// <summary>
        /// In BoundDataSource, TypeId 2 turns the fixed customer tax ID value into the text
        /// Consumidor Final; every other TypeId turns it into dashes.
        /// </summary>
        public int TypeId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string Number { get; set; }
        public string BillingNumber { get; set; }
        public string Total { get; set; }
        public string VATValue { get; set; }
        public string AffectedValue { get; set; }
        public string Discount { get; set; }
        public string TotalDescription { get; set; }
        public string PaymentMechanism { get; set; }
        /// <summary>
        /// Nullable, unlike DocumentDate, so a document can have no payment date.
        /// </summary>
        public DateTime? PaymentDate { get; set; }
        public string HashString { get; set; }
        public string DocumentTypeCode { get; set; }
        public byte[] BillingLogo { get; set; }
        public int Status { get; set; }
        public string DocumentNo { get; set; }
        public string PrintingMessage { get; set; }
        public string PrintingMessage2 { get; set; }
        public string PrintingMessage3 { get; set; }
        public string DocumentNoBarCode { get; set; }
        public string SpecialRegimesMessages { get; set; }
        public string GoodsAvailableMessage { get; set; }
        public string Change { get; set; }
        public string TotalToPay { get; set; }
        public string TotalToPayDescription { get; set; }
        public string TotalSecondCurrency { get; set; }
        public string PaymentCustomer { get; set; }
        public string PaymentLoyaltyCard { get; set; }
        public string PaymentGiftCard { get; set; }
        public string TrainingMode { get; set; }
        public string WithholdingDescription { get; set; }
        /// <summary>
        /// The only nullable decimal among these fields; most other amounts here are preformatted
        /// strings.
        /// </summary>
        public decimal? WithholdingValue { get; set; }
        public string TotalWithWithholding { get; set; }
        public string DiscountHeader { get; set; }
        public string PaymentsTypes { get; set; }
        public string PaymentsExpiration { get; set; }
        public string NIB { get; set; }
        public string IBAN { get; set; }
        public string SwiftBic { get; set; }
        public string BanckingOther { get; set; }
        public string RegistryOffice { get; set; }
        public string JointStock { get; set; }
        public string DocumentDescription { get; set; }
        public string OperatorName { get; set; }
        public string DeviceName { get; set; }
        public string TableName { get; set; }
        public string RevokeReason { get; set; }
        public string LegalNotes { get; set; }
        public string LegalNoteRappel { get; set; }
        public string QtSum { get; set; }
        public string ETaxFreeBailment { get; set; }
        public string ATCUD { get; set; }
        public string ATQrCode { get; set; }
        /// <summary>
        /// BoundDataSource shows the bandAtmReferences page-footer sub-band only when AtmEntity is
        /// not null or whitespace; AtmReference and AtmValue play no part in that choice.
        /// </summary>
        public string AtmEntity { get; set; }
        public string AtmReference { get; set; }
        public string AtmValue { get; set; }
        public string CustomerCardNumber { get; set; }
        public string CustomerCardPoints { get; set; }
        public string CustomerCardTotalPoints { get; set; }
        public string RappelInfo { get; set; }
        public string RappelDescription { get; set; }
        public string PricePerPerson { get; set; }
        public string LinesTableHeader { get; set; }
        public string LinesTableSeparator { get; set; }
        public string ExchangeRate { get; set; }

        /// <summary>
        /// When null, BoundDataSource hides the bandTransport report-footer sub-band; any instance
        /// makes it visible.
        /// </summary>
        public ReportBillingDocumentTransport Transport { get; set; }
        public IEnumerable<ReportBillingDocumentLines> Lines { get; set; }
        public IEnumerable<ReportBillingDocumentTaxes> Taxes { get; set; }
        public IEnumerable<Allergenic> Allergenics { get; set; }
        public IEnumerable<ReportBillingDocumentPayments> Payments { get; set; }
    }
}
