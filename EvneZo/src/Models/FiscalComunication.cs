using System;

namespace EvneZo.Models
{
    /// <summary>
    /// The organisation's settings for reporting to the tax authority (AT): which documents are
    /// communicated, from when, and the web-service user. UserPass is stored protected
    /// (HashService.ProtectString).
    /// </summary>
    public sealed class FiscalComunication
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public bool ComunicateBillingDocuments { get; set; }
        public bool ComunicateTransportDocuments { get; set; }
        public bool ComunicateBillingNumbers { get; set; }
        public bool ComunicateETaxFreeDocuments { get; set; }
        public DateTime? ComunicateBillingDocumentsFrom { get; set; }
        public string UserID { get; set; }
        public string UserPass { get; set; }
    }
}
