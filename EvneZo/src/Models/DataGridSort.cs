namespace EvneZo.Models
{
    /// <summary>
    /// The column and direction a data grid asks to sort by.
    /// </summary>
    public sealed class DataGridSort
    {
        public string Column { get; set; }
        public SortDirection Sort { get; set; }
    }
}
