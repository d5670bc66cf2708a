using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Contas bancárias
    /// </summary>
    public sealed class Bank
    {
        public int Id { get; set; } //- Id do registo
        public int DeviceId { get; set; } //- Id do dispositivo
        public int OrganizationId { get; set; } // Id da organização
        public String Name { get; set; } // Nome
        /// <summary>
        /// IBAN and BIC_SWIFT are plain strings; no format is checked here.
        /// </summary>
        public String IBAN { get; set; } // IBAN
        public String BIC_SWIFT { get; set; } // Bic/Swift
        public bool IsActive { get; set; } // Se está activo
        public DateTime CreationDate { get; set; } // Data de criação do registo
        public DateTime LastUpdateDate { get; set; } // Última alteração efectuada
    }
}
