/*
 * Licence for one extra module of a device, with dates, JSON properties and hash fields, plus a
 * typed view and display name of ModuleId.
 */
using System.Globalization;

namespace EvneZo.Models;

public sealed class LicenseModule
{
    public int Id { get; set; }

    public string OrganizationTaxID { get; set; }

    public int DeviceId { get; set; }

    public int ModuleId { get; set; }

    public DateTime Start { get; set; }

    public DateTime End { get; set; }

    public string JsonProperties { get; set; }

    public string HashSerialized { get; set; }

    public string HashCheck { get; set; }

    public LicenceModuleType LicenseType
    {
        get
        {
            // Same numeric parse as for licences: ModuleId 7 yields (LicenceModuleType)7 whether
            // or not such a member exists.
            Enum.TryParse(this.ModuleId.ToString(CultureInfo.CurrentCulture), out LicenceModuleType modules);

            return modules;
        }
    }

    public string LicenseName
    {
        get
        {
            // Only four module types have a display name; any other value, including an undefined
            // number, gives an empty string.
            return this.LicenseType switch
            {
                LicenceModuleType.Calendar => "Calendário",
                LicenceModuleType.Loyalty => "Cartão cliente",
                LicenceModuleType.Ecommerce => "Ecommerce",
                LicenceModuleType.EletronicBilling => "CIUS-PT",
                _ => string.Empty,
            };
        }
    }
}
