using System;
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    /// <summary>
    /// Sales by customer header; sales and credits are listed apart.
    /// </summary>
    public sealed class CustomersSellHeader : BillingReportBase
    {
        public byte[] BillingLogo { get; set; }
        public string DeviceName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public IEnumerable<CustomersSellProducts> CustomersSell { get; set; }
        public IEnumerable<CustomersSellProducts> CustomersCredit { get; set; }
    }
}
