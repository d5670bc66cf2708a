namespace EvneZo.Models
{
    /// <summary>
    /// An installed printer.
    /// </summary>
    public sealed class Printer
    {
        public string Name { get; set; }
    }
}
