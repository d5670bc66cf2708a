using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Sincronização dos dispositivos
    /// </summary>
    public sealed class ApiDevice
    {
        public int Id { get; set; } // ID
        /// <summary>
        /// DeviceUniqueId is a non-nullable Guid, so an unset value is Guid.Empty. DeviceLocalId is
        /// nullable and may be absent altogether.
        /// </summary>
        public Guid DeviceUniqueId { get; set; } // Identificador do dispositivo
        public Guid? DeviceLocalId { get; set; } //- Identificador do dispositivo no dispositivo móvel
        public String Name { get; set; } //- Nome do dispositivo
        public String Description { get; set; } // Descrição do dispositivo
        public int OrganizationId { get; set; } // Organização
        public int MaxBillingDocuments { get; set; } //- Nº máximo de documentos
        public bool IsActive { get; set; } //- Dispositivo Activo
        public bool IsLocalServer { get; set; } //- É o próprio servidor
        public bool Canceled { get; set; } // Anulado
        public bool TablesApp { get; set; } // Bit da app
    }
}
