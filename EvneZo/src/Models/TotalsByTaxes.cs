using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Report row: taxable base and tax of one VAT rate in a group (Name, e.g. sales or returns).
    /// </summary>
    public sealed class TotalsByTaxes
    {
        public string Name { get; set; }
        public decimal VatPercentage { get; set; }
        public decimal NetTotal { get; set; }
        public decimal TaxAmount { get; set; }
    }
}
