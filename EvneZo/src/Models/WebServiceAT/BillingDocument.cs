using Newtonsoft.Json;
using System;

namespace EvneZo.Models.WebServiceAT
{
    /// <summary>
    /// Invoice payload serialized to JSON under the camel-case names fixed by the attributes.
    /// </summary>
    public sealed class BillingDocument
    {
        //Number of NIF account submitting the request.
        [JsonProperty(PropertyName = "taxRegistrationNumber")]
        public string TaxRegistrationNumber { get; set; }
        //Alphanumerical characters describing the invoice.
        [JsonProperty(PropertyName = "invoiceNo")]
        public string InvoiceNo { get; set; }
        //Invoice Date.
        [JsonProperty(PropertyName = "invoiceDate")]
        public DateTime InvoiceDate { get; set; }
        //State of invoice.
        [JsonProperty(PropertyName = "invoiceStatus")]
        public string InvoiceStatus { get; set; }
        //NIF of the taxpayer who purchased the goods or service
        [JsonProperty(PropertyName = "customerTaxID")]
        public string CustomerTaxID { get; set; }
        //Every item invoice has a line.
        [JsonProperty(PropertyName = "line")]
        public BillingDocumentLine[] Lines { get; set; }
        //Overall result of the document invoice.
        [JsonProperty(PropertyName = "documentTotals")]
        public BillingDocumentTotals DocumentTotals { get; set; }
    }

    /// <summary>
    /// One invoice line; only the credit amount and the tax are sent per line.
    /// </summary>
    public sealed class BillingDocumentLine
    {
        //When the invoice is a credit note, this item has the invoiced values.
        [JsonProperty(PropertyName = "creditAmount")]
        public decimal CreditAmount { get; set; }
        //Tax is applicable to the line item.
        [JsonProperty(PropertyName = "tax")]
        public BillingDocumentTax Tax { get; set; }
    }
    /// <summary>
    /// Tax percentage is always written, even for tax types where it is not required.
    /// </summary>
    public sealed class BillingDocumentTax
    {
        //Tax type applicable to the line item.
        [JsonProperty(PropertyName = "taxType")]
        public string TaxType { get; set; }
        //Tax country region applicable to the line item.
        [JsonProperty(PropertyName = "taxCountryRegion")]
        public string TaxCountryRegion { get; set; }
        //Tax percentage applicable to the line item, is mandatory if the Tax type is equals with IVA
        [JsonProperty(PropertyName = "taxPercentage")]
        public decimal TaxPercentage { get; set; }
    }
    /// <summary>
    /// Decimals go out unrounded, so rounding must happen before they are set.
    /// </summary>
    public sealed class BillingDocumentTotals
    {
        //Total of IVA (TOTAL_TAXES_PAYABLE)
        [JsonProperty(PropertyName = "taxPayable")]
        public decimal TaxPayable { get; set; }
        //NET_TOTAL Total value as net.	
        [JsonProperty(PropertyName = "netTotal")]
        public decimal NetTotal { get; set; }
        //GROSS_TOTAL Total for the invoices including VAT
        [JsonProperty(PropertyName = "grossTotal")]
        public decimal GrossTotal { get; set; }
    }
}
