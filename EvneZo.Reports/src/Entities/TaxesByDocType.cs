/*
 * Gathers a report of taxes by document type: header texts for the period, organisation and
 * device, and a sequence of document details.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class TaxesByDocType: ReportBase
    {
        // Header
        public string DocumentTypeName { get; set; }
        /// <summary>
        /// StartDate and EndDate are strings, not DateTime values.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string BusinessName { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationTaxRegistrationNumber { get; set; }
        public string DeviceName { get; set; }

        // Detalhes dos documentos
        public IEnumerable<TaxesByDocTypeDetails> Details { get; set; }
    }
}
