/*
 * Holds one working document row of a SAFT report: device id, ATCUD, type, number, Data, customer
 * and tax ID, status, reason, and gross, tax and net totals. Every field except the int device id
 * is a string.
 */
using System;

namespace EvneZo.Reports.Entities
{
    /*Documentos de trabalho SAFT*/
    public sealed class ReportSAFTWorkingDocument
    {
        public int DeviceId { get; set; }
        public string ATCUD { get; set; }
        public string Type { get; set; }
        public string Number { get; set; }
        public string Data { get; set; }
        public string Customer { get; set; }

        public string CustomerTaxID { get; set; }

        public string Status { get; set; }

        public string Reason { get; set; }
        //totais
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }
    }
}
