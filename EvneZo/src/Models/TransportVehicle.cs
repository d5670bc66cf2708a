/*
 * Vehicle record whose ToString combines Name and VehicleID.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace EvneZo.Models
{
    /// <summary>
    /// Veículos de transporte
    /// </summary>
    public sealed class TransportVehicle
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string VehicleID { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Name "Van" with VehicleID "X1" gives "Van (X1)"; a null Name leaves " (X1)".
        /// </summary>
        public override string ToString()
        {
            return this.Name + " (" + this.VehicleID + ")";
        }
    }
}
