using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Header of an internal (non-fiscal) document (table InternalDocumentHeader).
    /// </summary>
    public sealed class InternalDocumentHeader
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public int BillingNumberId { get; set; }
        public InternalBillingNumber BillingNumber { get; set; }
        public InternalDocumentType TypeId { get; set; }
        public int Number { get; set; }
        public DocumentStatus Status { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string DocumentDescription { get; set; }
        public string CreatorUserId { get; set; }
        public int? CustomerId { get; set; }
        public int? CustomerDeviceId { get; set; }
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }
        public Supplier Supplier { get; set; }
        public Customer Customer { get; set; }
        public int DecimalPlaces { get; set; }
        public decimal Discount { get; set; }
        public bool IsTaxIncluded { get; set; }
        public decimal AffectedValue { get; set; }
        public decimal VATValue { get; set; }
        public decimal Total { get; set; }
        public bool Integrated { get; set; }
        /// <summary>
        /// Days between billings of a notice (type AV); 0 means none.
        /// </summary>
        public int RevenueDays { get; set; }
        public DateTime? NextBillingDate { get; set; }
        public IEnumerable<InternalDocumentLine> Lines { get; set; }

        /// <summary>
        /// The date the next billing is due: revenueDays days after the day of documentDate (the
        /// time of day is dropped).
        /// </summary>
        public static DateTime CalculateNextBillingDate(int revenueDays, DateTime documentDate)
        {
            return documentDate.Date.AddDays(revenueDays);
        }
    }
}
