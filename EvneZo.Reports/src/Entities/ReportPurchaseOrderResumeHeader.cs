/*
 * Gathers a purchase order summary report for a period: logo, available sizes and four row
 * sequences, by product, by product detail, by customer and by seller. StartDate and EndDate are
 * not nullable and default to DateTime.MinValue if unset.
 */
using System;
using System.Collections.Generic;
namespace EvneZo.Reports.Entities
{
    public sealed class ReportPurchaseOrderResumeHeader : BillingReportBase
    {
        public byte[] BillingLogo { get; set; }


        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
        
        public string AvailableSizes { get; set; }

        public IEnumerable<ReportPurchaseOrderResumeProducts> Products { get; set; }
        public IEnumerable<ReportBillingPurchaseOrderResumeProductsDetail> ProductsDetailed { get; set; }
        public IEnumerable<ReportPurchaseOrderResumeClients> Clients { get; set; }
        public IEnumerable<ReportPurchaseOrderResumeSeller> Seller { get; set; }




    }
}
