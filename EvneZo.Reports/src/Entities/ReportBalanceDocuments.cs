namespace EvneZo.Reports.Entities
{
    /// <summary>
    /// One document line of the balance statement; amounts are preformatted text.
    /// </summary>
    public sealed class ReportBalanceDocuments
    {
        public string Date { get; set; }
        public string Number { get; set; }
        public string Debit { get; set; }
        public string Credit { get; set; }
        public string Balance { get; set; }
    }
}
