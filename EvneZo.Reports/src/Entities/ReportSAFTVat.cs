/*
 * Holds one VAT entry of a SAFT report: type, code, description and country.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportSAFTVat
    {
        public string Type { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Country { get; set; }
    }
}
