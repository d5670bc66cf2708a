/*
 * Billing-style report header for a customer listing, adding a device name and the customer rows.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class CustomersHeader : BillingReportBase
    {
        public string DeviceName { get; set; }
        public IEnumerable<Customers> Customers { get; set; }
    }
}
