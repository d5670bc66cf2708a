namespace EvneZo.Models.CIUS_PT
{
    /// <summary>
    /// Connection settings of the electronic invoicing broker, kept as JSON in
    /// EletronicBillingBrokers.Config: the API address, the organisation's tax id and its API key.
    /// </summary>
    public sealed class ILINK
    {
        public string ApiAddress { get; set; }
        public string TaxID { get; set; }
        public string ApiKey { get; set; }
    }
}
