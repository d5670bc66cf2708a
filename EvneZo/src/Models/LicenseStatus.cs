/*
 * License check outcomes, where Valid is zero and thus the default value.
 */
namespace EvneZo.Models
{
    public enum LicenseStatus
    {
        Valid = 0,
        Invalid = 1,
        ValidWidhNoSupport = 2,
        ValidExpirationNear = 3,
        Trial = 4,
        InvalidApp = 5
    }
}
