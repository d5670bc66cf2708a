/*
 * Plain color record with a code, a description, an owning organization id and an active flag,
 * keyed by an Id paired with a DeviceId.
 */
namespace EvneZo.Models
{
    public sealed class Color
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int OrganizationId { get; set; }
        public bool IsActive { get; set; }
    }

}
