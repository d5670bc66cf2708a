/*
 * Pairs a code with a decimal stock quantity, which can keep fractional amounts.
 */
namespace EvneZo.Models.Ecommerce
{
    public sealed class StockUpdate
    {
        public string Code { get; set; }
        public decimal StockQuantity { get; set; }
    }
}
