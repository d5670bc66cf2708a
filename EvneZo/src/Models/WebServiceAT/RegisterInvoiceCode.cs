namespace EvneZo.Models.WebServiceAT
{
    /// <summary>
    /// Message is an int, so a text message in the reply cannot bind to it.
    /// </summary>
    public sealed class RegisterInvoiceCode
    {
        public int Code { get; set; }
        public int Message { get; set; }
        public bool Error { get; set; }
    }
}
