using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    /// <summary>
    /// Morada de origem ou destino do documento de transporte
    /// Pode ter várias moradas de origem(armazens) e destino(clientes)
    /// </summary>
    public sealed class TransportAddressConfig
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Name { get; set; }
        public bool IsFavorite { get; set; }
        public int AddressId { get; set; }
        public int AddressDeviceId { get; set; }
        public int TransportVehicleId { get; set; }
        public int TransportVehicleDeviceId { get; set; }
        public Address ShipAddress { get; set; }
        public TransportVehicle Vehicle { get; set; }
        /// <summary>
        /// Shows the name alone, for list display.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
