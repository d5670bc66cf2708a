/*
 * Observation entry tied to a group through GroupId and GroupDeviceId. Identity is the Id and
 * DeviceId pair, so Equals and GetHashCode ignore Name, IsActive and the group fields.
 */
namespace EvneZo.Models
{
    public sealed class ProductObservation
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }
        public int GroupId { get; set; }
        public int GroupDeviceId { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public override bool Equals(object obj)
        {
            ProductObservation obs = obj as ProductObservation;

            if (obs is null)
                return false;

            return Id == obs.Id && DeviceId == obs.DeviceId;
        }

        public override int GetHashCode()
        {
            // Unchecked lets Id * 397 wrap instead of throwing in a checked context. For example,
            // Id 2 and DeviceId 5 give 794 ^ 5 = 799.
            unchecked { return (Id * 397) ^ DeviceId; }
        }

    }
}
