/*
 * Links one customer to one billing settlement, each side identified by its Id and DeviceId pair.
 */
namespace EvneZo.Models
{
    public sealed class CustomerBillingSettlements
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int CustomerId { get; set; }
        public int CustomerDeviceId { get; set; }
        public int BillingSettlementId { get; set; }
        public int BillingSettlementDeviceId { get; set; }
    }
}
