/*
 * One product's entry, given by code and name, with HTML text and raw file bytes; billing document
 * headers carry a list of these.
 */
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class Allergenic : ReportBase
    {
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string HtmlString { get; set; }
        public byte[] FileContent { get; set; }
    }
}
