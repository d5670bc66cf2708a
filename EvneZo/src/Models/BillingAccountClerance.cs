namespace EvneZo.Models
{
    /// <summary>
    /// Cruzamentos de documentos a créditos
    /// </summary>
    public sealed class BillingAccountClerance
    {
        public int Id { get; set; } // Id do registo
        public int DeviceId { get; set; } // Id do dispositivo
        /// <summary>
        /// Each document is identified by an Id plus its DeviceId, and both halves are needed to
        /// match a record.
        /// </summary>
        public int BillingDocumentLiquidatedId { get; set; } // Id do documento a pagar
        public int BillingDocumentLiquidatedDeviceId { get; set; } // Id do dispositivo do documento a pagar
        public int BillingDocumentId { get; set; } // Id do documento
        public int BillingDocumentDeviceId { get; set; } // Id do dispositivo do documento
        /// <summary>
        /// These objects are separate from the id pairs above, and nothing here keeps them in step.
        /// </summary>
        public DocumentHeader BillingDocumentLiquidated { get; set; } // Documento a pagar
        public DocumentHeader BillingDocument { get; set; } // Documento
    }
}
