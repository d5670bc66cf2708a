/*
 * Shared header fields for billing-style reports: the document type name, the issuer's business,
 * organization, tax number and addresses, the customer's identity, and contact details. Because it
 * extends ReportBase, every subclass also exposes the current date and the software name and
 * certification texts. The customer, loyalty customer, product, product sales, gift card and
 * billing document headers derive from it.
 */
namespace EvneZo.Reports.Entities
{
    public class BillingReportBase : ReportBase
    {
        public string DocumentTypeName { get; set; }

        public string BusinessName { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationTaxRegistrationNumber { get; set; }
        public string OrganizationAddress { get; set; }
        public string StoreAddress { get; set; }

        public string CustomerName { get; set; }
        public string CustomerTaxID { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerNumber { get; set; }
        public int CustomerDeviceId { get; set; }

        public string ContactCellPhone { get; set; }
        public string ContactMessage { get; set; }
        public string ContactFax { get; set; }
        public string ContactEmail { get; set; }
        public string ContactWebsite { get; set; }
    }
}
