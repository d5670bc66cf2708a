/*
 * Header for a product sales report covering StartDate to EndDate, with rows split into sold and
 * credited lists. Its totals are kept both as decimals and as preformatted strings, and each must
 * be set on its own.
 */
using System;
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class ProductsSellHeader : BillingReportBase
    {
        public byte[] BillingLogo { get; set; }
        public string DeviceName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public decimal TotalProductsValue { get; set; }
        public decimal TotalQtProductsValue { get; set; }
        public string TotalProducts { get; set; }
        public string TotalQtProducts { get; set; }
        public IEnumerable<ProductsSellProducts> ProductsSell { get; set; }  
        public IEnumerable<ProductsSellProducts> ProductsCredit { get; set; }
    }
}
