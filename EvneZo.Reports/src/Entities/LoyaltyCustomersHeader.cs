/*
 * Billing-style header for a loyalty customer listing, with a device name, optional start and end
 * dates, and the customer rows.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class LoyaltyCustomersHeader : BillingReportBase
    {
        public string DeviceName { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public IEnumerable<LoyaltyCustomer> Customers { get; set; }
    }
}
