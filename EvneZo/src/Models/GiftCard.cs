using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A gift card (table GiftCard). Its balance is Total - TotalUsed; Discount is a percentage.
    /// Not the gift receipt report entity EvneZo.Reports.Entities.GiftCard.
    /// </summary>
    public sealed class GiftCard
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string UserId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public decimal Total { get; set; }
        public decimal TotalUsed { get; set; }
        public decimal Discount { get; set; }
        public int UsedTimes { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? UsedDate { get; set; }
        public DateTime? ValidUntil { get; set; }
        public bool MarkToInsert { get; set; }
        public bool MarkToUpdate { get; set; }
    }
}
