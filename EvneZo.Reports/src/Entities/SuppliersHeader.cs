/*
 * Gathers a supplier list report for one device name with its supplier rows.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{   
    public sealed class SuppliersHeader :BillingReportBase
    {
        public string DeviceName { get; set; }
        public IEnumerable<Suppliers> Suppliers { get; set; }
    }
}
