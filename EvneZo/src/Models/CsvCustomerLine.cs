namespace EvneZo.Models
{
    /// <summary>
    /// One customer line of the customer CSV export; text fields arrive encrypted and are decrypted with the key of the device that owns them.
    /// </summary>
    public sealed class CsvCustomerLine
    {
        public int DeviceId { get; set; }
        public int AddressDeviceId { get; set; }
        public int ContactDeviceId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string TaxID { get; set; }
        public decimal? DiscountPercent { get; set; }
        public decimal? MaxCurrentAccount { get; set; }
        public string TaxExemption { get; set; }
        public ProductPrice? UsePrice { get; set; }
        public string Address { get; set; }
        public string ContactName { get; set; }
        public string Telephone { get; set; }
        public string Mobilephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
    }
}
