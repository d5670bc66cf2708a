/*
 * Sign-up payload bundling credentials, fiscal and business identity, address and country region,
 * a partner code, device identification and numeric settings. DeviceId is a string here, unlike
 * the int DeviceId fields of the other models, and LicenseType is a plain int with no range check.
 */
using System.CodeDom.Compiler;

namespace EvneZo.Models 
{
    public sealed class Registration
    {
        public string Name { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public string FiscalName { get; set; }
        public string BusinessName { get; set; }
        public string TaxID { get; set; }

        public Address Address { get; set; }

        public CountryRegion CountryRegion { get; set; }

        public string PartnerCode { get; set; }

        public string DeviceId { get; set; }

        public int DecimalPlaces { get; set; }

        public bool IsTaxIncluded { get; set; }

        public int LicenseType { get; set; }

        public string DeviceName { get; set; }

        public string DeviceInfo { get; set; }

    }
}
