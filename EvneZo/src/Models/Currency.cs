/*
 * Holds one currency: its code, description, decimal places, exchange rate, active flag and last
 * update time.
 */
namespace EvneZo.Models
{
    public sealed class Currency
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public int DecimalPlaces { get; set; }
        public decimal ExchangeRate { get; set; }
        public bool IsActive { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
