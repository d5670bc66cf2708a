/*
 * Value-type scale reading with a decimal Weight, a Stable flag and a double Tare; as a struct it
 * is copied on assignment.
 */
namespace EvneZo.Models
{
    public struct ScaleWeightData
    {
        public decimal Weight { get; set; }
        public bool Stable { get; set; }
        public double Tare { get; set; }
    }
}
