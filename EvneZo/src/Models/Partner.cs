/*
 * Holds a partner's names, contact details and logo image bytes.
 */
namespace EvneZo.Models
{
    public sealed class Partner
    {
        public string BusinessName { get; set; }

        public string Name { get; set; }

        public string Contact { get; set; }

        public string ContactEvneZo { get; set; }

        public byte[] Logo { get; set; }
    }
}
