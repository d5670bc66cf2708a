using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Report accumulator: gross, net and tax totals (and quantity) of one group of documents or lines, before they are formatted into report rows.
    /// </summary>
    public sealed class TotalsByDoc
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Group { get; set; }
        public decimal VATPercentage { get; set; }
        public decimal Qt { get; set; }
        public decimal GrossTotal { get; set; }
        public decimal NetTotal { get; set; }
        public decimal TaxTotal { get; set; }
    }
}
