/*
 * Plain data holder for a retention's tax, base, amount and tax type.
 */
namespace EvneZo.Models;

public sealed class RetentionSummary {
  public decimal RetentionTax { get; set; }
  public decimal RetentionBase { get; set; }
  public decimal RetentionAmount { get; set; }
  public string TaxType { get; set; }
}
