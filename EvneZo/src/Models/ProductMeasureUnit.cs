/*
 * Stores a product's unit code and whether a value is asked for when it is used.
 */
namespace EvneZo.Models
{
    public sealed class ProductMeasureUnit
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public string Code { get; set; }

        public bool AskForValue { get; set; }
    }
}
