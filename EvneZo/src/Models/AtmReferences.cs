using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Referências Mb
    /// </summary>
    public sealed class AtmReferences
    {
        public int Id { get; set; } //- Id da conta
        public int DeviceId { get; set; } //- Id do dispositivo
        public String Entity { get; set; } //- Entidade
        public String Reference { get; set; } //- Referência
        /// <summary>
        /// Stored as decimal, so euro amounts keep exact cents.
        /// </summary>
        public decimal Value { get; set; } // Valor em euros
    }
}
