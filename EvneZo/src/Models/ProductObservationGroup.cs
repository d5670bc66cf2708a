/*
 * Named observation group with an active flag, keyed by Id and DeviceId, without custom equality.
 */
namespace EvneZo.Models
{
    public sealed class ProductObservationGroup
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }

    }
}
