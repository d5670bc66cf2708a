namespace EvneZo.Models
{
    /// <summary>
    /// Ids de documentos para sincronização de dispositivos
    /// </summary>
    public sealed class ApiServerIdsSync
    {
        /// <summary>
        /// Maps a document's device-side key (Id, DeviceId) to its server key (ServerId,
        /// ServerDeviceId).
        /// </summary>
        public int Id { get; set; } // Id do documento
        public int DeviceId { get; set; } // Id do dispositivo móvel
        public int ServerId { get; set; } // Id no servidor
        public int ServerDeviceId { get; set; } //- Dispositivo no servidor
    }
}
