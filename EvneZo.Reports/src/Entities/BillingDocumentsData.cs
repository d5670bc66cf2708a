/*
 * Report data for a list of billing documents. The header texts give the title, the dates, the
 * organization and the device. Below them sits one BillingDocumentsDataList row per document.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class BillingDocumentsData : ReportBase
    {
        public string Header { get; set; }
        public string Dates { get; set; }
        public string OrgName { get; set; }
        public string DeviceName { get; set; }
        public IList<BillingDocumentsDataList> Documents { get; set; }
    }
    public sealed class BillingDocumentsDataList
    {
        public string Number { get; set; }
        public System.DateTime Date { get; set; }
        public string DocType { get; set; }
        public string CustomerTaxID { get; set; }
        public string Customer { get; set; }
        public int CustomerDeviceId { get; set; }
        /// <summary>
        /// Most amounts appear twice, as a decimal here and as a preformatted string below. Nothing
        /// in this class links the two, so whoever fills a row must set both. TotalToPay has no
        /// string twin.
        /// </summary>
        public decimal AffectedValue { get; set; }
        public decimal VatValue { get; set; }
        public decimal Discount { get; set; }
        public decimal Total { get; set; }
        public decimal TotalToPay { get; set; }
        public string AffectedValueString { get; set; }
        public string VatValueString { get; set; }
        public string DiscountString { get; set; }
        public string TotalString { get; set; }
    }
}
