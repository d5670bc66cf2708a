/*
 * Billing-style header for a product listing, adding a device name and the product rows.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class ProductsHeader : BillingReportBase
    {
        public string DeviceName { get; set; }
        public IEnumerable<Products> Products { get; set; }
    }
}
