namespace EvneZo.Models
{
    /// <summary>
    /// The second currency of a document, kept in its ExtraProperties JSON: the code, the exchange rate from EUR and the document total, credited total and received total in that currency.
    /// </summary>
    public sealed class DocumentCurrency
    {
        public string Code { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal Total { get; set; }
        public decimal TotalCredit { get; set; }
        public decimal TotalReceipt { get; set; }
    }
}
