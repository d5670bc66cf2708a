namespace EvneZo.Models
{
    /// <summary>
    /// One product line of a product CSV import; CategoryId 0 means the category named Category does not exist yet.
    /// </summary>
    public sealed class CsvProductLine
    {
        public string Category { get; set; }
        public int CategoryId { get; set; }
    }
}
