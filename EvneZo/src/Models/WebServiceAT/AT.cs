/*
 * Holds two fixed version strings, named for SAFT and billing.
 */
namespace EvneZo.Models.WebServiceAT
{
    public sealed class AT
    {
        public const string SAFT_VERSION = "1.04_01";
        public const string WEBSERVICE_BILLING = "0.0.1";
    }
}
