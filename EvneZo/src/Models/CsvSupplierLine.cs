namespace EvneZo.Models
{
    /// <summary>
    /// One supplier line of the supplier CSV export; text fields arrive encrypted.
    /// </summary>
    public sealed class CsvSupplierLine
    {
        public int DeviceId { get; set; }
        public int AddressDeviceId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string TaxID { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string Mobilephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }
}
