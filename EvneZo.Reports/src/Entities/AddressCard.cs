/*
 * Holds an address card's report data: logo image bytes and the address text.
 */
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class AddressCard : ReportBase
    {
        public byte[] Logo { get; set; }
        public string Address { get; set; }
    }
}
