/*
 * Stock report data: the organization's name and tax ID, a document date, and one
 * ProductStockLineInfo row per product.
 */
using System;
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class ProductStockInfo : ReportBase
    {
        public string OrganizationName { get; set; }
        public string OrganizationTaxID { get; set; }

        public DateTime DocumentDate { get; set; }
        public IEnumerable<ProductStockLineInfo> Lines { get; set; }
    }
}
