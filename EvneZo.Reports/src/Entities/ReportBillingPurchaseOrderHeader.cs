/*
 * Holds what a purchase order report prints around its lines: dates, numbering, totals as strings,
 * seller, payment and bank details, registry data, notes and printing messages. The order's lines
 * and tax rows sit in the separate Lines and Taxes sequences, which stay null until assigned.
 */
using System;
using System.Collections.Generic;
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingPurchaseOrderHeader : BillingReportBase
    {
        public DateTime DocumentDate { get; set; }
        public int Number { get; set; }
        public string BillingNumber { get; set; }
        public string DocumentNo { get; set; }
        public string DocumentNoBarCode { get; set; }
        public string Total { get; set; }
        public string VATValue { get; set; }
        public string AffectedValue { get; set; }
        public string Discount { get; set; }
        /// <summary>
        /// Status is a plain int; this class gives its values no meaning.
        /// </summary>
        public int Status { get; set; } 
        /// <summary>
        /// Raw image bytes, null when no logo is set.
        /// </summary>
        public byte[] BillingLogo { get; set; }
        public string SellerName { get; set; }      
        public string DocumentTypeCode { get; set; }
        public string PaymentMechanism { get; set; }
        /// <summary>
        /// Nullable, unlike DocumentDate, so a missing payment date is null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? PaymentDate { get; set; }
        public string PrintingMessage { get; set; }
        public string PrintingMessage2 { get; set; }
        public string PrintingMessage3 { get; set; }
        public string HashString { get; set; }
        //dados bancarios
        public string NIB { get; set; }
        public string IBAN { get; set; }
        public string SwiftBic { get; set; }
        public string BanckingOther { get; set; }
        //conservatoria / registos
        public string RegistryOffice { get; set; }
        public string JointStock { get; set; }
        public string PaymentsTypes { get; set; }
        public string PaymentsExpiration { get; set; }
        public string DocumentDescription { get; set; }
        public string AvailableSizes { get; set; }
        public string LegalNotes { get; set; }

        /// <summary>
        /// Lines and Taxes are independent sequences; nothing here checks that the tax rows match
        /// the lines.
        /// </summary>
        public IEnumerable<ReportBillingPurchaseOrderLines> Lines { get; set; }
        public IEnumerable<ReportBillingPurchaseOrderTaxes> Taxes { get; set; }
    }
}
