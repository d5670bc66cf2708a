/*
 * Licence record for an organization and app-local code, with validity dates, price plan, hash
 * fields, and the plan id exposed as a LicenseType.
 */
namespace EvneZo.Models;

public sealed class License
{
    public int Id { get; set; }

    //Organization data
    public string OrganizationName { get; set; }
    public string OrganizationTaxID { get; set; }

    //App local data
    public string AppLocalCode { get; set; }
    public string AppLocalName { get; set; }

    //Licence data
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public DateTime? Support { get; set; }
    public int MaxBillingDocuments { get; set; }
    public int PricePlanId { get; set; }
    public string HashSerialized { get; set; }
    public string HashCheck { get; set; }
    public bool Trial { get; set; }
    public bool? OfflineStorage { get; set; }
    public int DeviceId { get; set; }

    public LicenseType LicenseType
    {
        get
        {
            // An int always formats as digits, so the parse yields (LicenseType)PricePlanId; for
            // example, 2 gives value 2 even when no member is defined for it.
            Enum.TryParse(this.PricePlanId.ToString(), out LicenseType licenseType);

            return licenseType;
        }
    }
}
