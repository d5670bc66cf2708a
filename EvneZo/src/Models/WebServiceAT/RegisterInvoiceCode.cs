/*
 * Holds a numeric code, a message and an error flag together.
 */
namespace EvneZo.Models.WebServiceAT
{
    public sealed class RegisterInvoiceCode
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public bool Error { get; set; }
    }
}
