/*
 * Holds one product entry of a SAFT report: type, family, description and code.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportSAFTProduct
    {
        public string Type { get; set; }
        public string Family { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }

    }
}
