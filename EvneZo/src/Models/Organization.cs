/*
 * Holds an organization's identity, tax and registry details, and the decimal places used for
 * amounts and taxes. It also keeps last-update timestamps for several areas and optional tax and
 * storage flags. Address and contact appear both as optional id and device-id pairs and as loaded
 * objects, beside a FullAddress string.
 */
namespace EvneZo.Models
{
    using System;

    public sealed class Organization
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string BusinessName { get; set; }

        public string TaxID { get; set; }

        public int DecimalPlaces { get; set; }

        public int DecimalPlacesTaxes { get; set; }

        public DateTime? LastUpdateDate { get; set; }

        public DateTime? LastUpdateCustomerDate { get; set; }

        public DateTime? LastUpdateReportsDate { get; set; }

        public DateTime? LastUpdateProductsDate { get; set; }

        public DateTime? LastUpdateBillingDate { get; set; }

        public DateTime? LastBillingIntegrationDate { get; set; }

        public int? AddressId { get; set; }

        public int? AddressDeviceId { get; set; }

        public int? ContactId { get; set; }

        public int? ContactDeviceId { get; set; }

        public byte[] BillingLogo { get; set; }

        public bool CashVatSchema { get; set; }

        public bool? UseWithHoldingTax { get; set; }

        public int CountryId { get; set; }

        public string EacCodePrincipal { get; set; }

        public string EacCodeSecondary1 { get; set; }

        public string EacCodeSecondary2 { get; set; }

        public string EacCodeSecondary3 { get; set; }

        public bool UseOfflineStorage { get; set; }

        public string RegistryOffice { get; set; }

        public string CommercialRegister { get; set; }

        public decimal? JointStock { get; set; }

        /// <summary>
        /// The loaded Address is separate from AddressId and AddressDeviceId, and nothing in this
        /// class keeps the object and the ids in step.
        /// </summary>
        public Address Address { get; set; }

        public string FullAddress { get; set; }

        public Contact Contact { get; set; }

    }
}
