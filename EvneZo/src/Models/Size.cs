/*
 * Size record with a code, a description, an owning organization, an active flag and an int Order,
 * keyed by Id and DeviceId; nothing here sorts by Order.
 */
namespace EvneZo.Models
{
    public sealed class Size
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int OrganizationId { get; set; }
        public bool IsActive { get; set; }
        public int Order { get; set; }
    }

}
