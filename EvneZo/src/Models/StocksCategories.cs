/*
 * Plain data holder for a stock category: Id, Code and Name.
 */
namespace EvneZo.Models
{
    public sealed class StocksCategories
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
