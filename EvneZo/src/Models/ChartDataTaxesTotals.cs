using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Dashboard chart row: tax amount by VAT rate (Name is the formatted rate).
    /// </summary>
    public sealed class ChartDataTaxesTotals
    {
        public string Name { get; set; }
        public decimal Total { get; set; }
    }
}
