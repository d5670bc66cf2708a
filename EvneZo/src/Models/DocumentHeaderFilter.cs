/*
 * Fields a document header list can be filtered by, numbered 0 to 4.
 */
namespace EvneZo.Models
{
    public enum DocumentHeaderFilter
    {
        Product,
        Customer,
        BillingCode,
        Status,
        Number
    }
}
