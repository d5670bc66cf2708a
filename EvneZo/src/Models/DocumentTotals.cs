using System;

namespace EvneZo.Models
{
    /// <summary>
    /// The three totals of a document, summed for the reports.
    /// </summary>
    public sealed class DocumentTotals
    {
        public decimal Total { get; set; }
        public decimal AffectedValue { get; set; }
        public decimal VATValue { get; set; }
    }
}
