namespace EvneZo.Models
{
    /// <summary>
    /// Anulação de documentos
    /// </summary>
    public sealed class BillingDocumentAnnulment
    {
        /// <summary>
        /// Id and DeviceId together identify the annulled document itself.
        /// </summary>
        public int Id { get; set; } // Id do documento
        public int DeviceId { get; set; } // Id do dispositivo
        public string Reason { get; set; } // Motivo da anulação
    }
}
