namespace EvneZo.Models
{
    /// <summary>
    /// A tax region of a country (SAF-T TaxCountryRegion, e.g. PT, PT-AC, PT-MA).
    /// </summary>
    public sealed class CountryRegion
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int CountryId { get; set; }
        public string Region { get; set; }
        public string RegionDescription { get; set; }
    }
}
