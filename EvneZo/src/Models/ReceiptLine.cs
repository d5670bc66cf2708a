/*
 * Plain data record for a receipt line, with VAT, retention and exemption fields named as on
 * DocumentLine plus a total and a document number; it has no behaviour or change notification.
 */
namespace EvneZo.Models
{
	public sealed class ReceiptLine
	{
        public decimal VATPercentage { get; set; }
        public decimal? Retention { get; set; }
        public string RetentionCode { get; set; }
        public string RetentionType { get; set; }
        public int VatsHistoryId { get; set; }
        public string VatExceptionReason { get; set; }
        public string VatExceptionCode { get; set; }
        public string VatCode { get; set; }
        public int VatCountryId { get; set; }
        public int VatRegionId { get; set; }
		public decimal Total { get; set; }
		public string DocumentNo { get; set; }
	}
}
