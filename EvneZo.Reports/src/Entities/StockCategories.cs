/*
 * Pairs a numeric stock category id with its code string.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class StockCategories
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
