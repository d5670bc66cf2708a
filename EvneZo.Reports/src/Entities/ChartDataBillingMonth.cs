namespace EvneZo.Reports.Entities
{
    /// <summary>
    /// Month label is text ("01".."12"); Year separates equal labels across years.
    /// </summary>
    public sealed class ChartDataBillingMonth
    {
        public string Month { get; set; }
        public int Year { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
    }
}
