namespace EvneZo.Models
{
    /// <summary>
    /// How a billing document is printed: as a duplicate, and with how many gift receipts.
    /// </summary>
    public sealed class PrintOptions
    {
        public bool Duplicate { get; set; }
        public bool PrintGift { get; set; }
        public int NumberOfGiftCards { get; set; }
    }
}
