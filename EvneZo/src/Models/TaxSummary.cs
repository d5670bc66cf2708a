/*
 * Plain data holder for one tax summary line: code, base, amount and discount, plus VAT history,
 * region, code and exemption details.
 */
namespace EvneZo.Models;

public sealed class TaxSummary {
  public decimal TaxCode { get; set; }
  public decimal TaxBase { get; set; }
  public decimal TaxAmount { get; set; }
  public decimal DiscountAmount { get; set; }
  public int VatHistoryId { get; set; }
  public int VatRegion { get; set; }
  public string VatCode { get; set; }
  public string ExemptionCode { get; set; }
  public string ExemptionReason { get; set; }
}
