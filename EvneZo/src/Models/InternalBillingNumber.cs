using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A numbering series for internal documents (table InternalBillingNumber), the internal
    /// counterpart of BillingNumber.
    /// </summary>
    public sealed class InternalBillingNumber
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public InternalDocumentType DocumentTypeId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int CopyNumber { get; set; }
        public bool IsTaxIncluded { get; set; }
        public int? PaperSizeId { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }

        /// <summary>
        /// The name printed as the document type: the series description, or the type code when the
        /// series has none.
        /// </summary>
        public string GetFullName()
        {
            return string.IsNullOrWhiteSpace(Description) ? DocumentTypeId.ToString() : Description;
        }
    }
}
