/*
 * Licensed add-on modules numbered 1 to 4. Zero is no module.
 */
namespace EvneZo.Models
{
    public enum LicenceModuleType
    {
        Calendar = 1,
        Loyalty = 2,
        Ecommerce = 3,
        EletronicBilling = 4
    }
}
