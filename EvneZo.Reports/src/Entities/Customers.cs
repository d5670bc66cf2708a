namespace EvneZo.Reports.Entities
{
    /// <summary>
    /// A customer row of the customer listing, with its address, contacts and billing settings.
    /// </summary>
    public sealed class Customers
    {
        public string Number { get; set; }
        public string TaxID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string MobilePhone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string ContactName { get; set; }
        public decimal? DiscountPercent { get; set; }
        public decimal? MaxCurrentAccount { get; set; }
        public string TaxExemption { get; set; }
        public string UsePrice { get; set; }
    }
}
