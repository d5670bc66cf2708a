/*
 * Links a product, by id and device id, to a preparation center and a roll printer.
 */
namespace EvneZo.Models
{
    public sealed class PreparationCenterProducts
    {
        public int PreparationCenterId { get; set; }
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public int RollPrinterId { get; set; }
    }
}
