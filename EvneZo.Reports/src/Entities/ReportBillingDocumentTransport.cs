/*
 * Describes transport for a billing document: loading and unloading dates and places, a document
 * code and a vehicle identifier.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingDocumentTransport
    {

        public DateTime? CargoDate { get; set; }
        public string CargoLocation { get; set; }
        public DateTime? DischargeDate { get; set; }
        public string DischargeLocation { get; set; }
        public string DocumentCode { get; set; }
        public string VehicleID { get; set; }
    }
}
