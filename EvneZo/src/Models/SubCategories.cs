/*
 * Carries one subcategory row with its POS display settings. It derives from
 * NotifyPropertyChanged, but every property is an auto-property, so setting one raises no change
 * notification.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// A subcategory of a product category (table SubCategories); products join it through
    /// ProductsSubCategories.
    /// </summary>
    public sealed class SubCategories : NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        /// <summary>
        /// CategoryId and CategoryDeviceId are two separate numbers, and no link between them is
        /// checked here.
        /// </summary>
        public int CategoryId { get; set; }
        public int CategoryDeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public bool IsPosVisible { get; set; }
        public string Color { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
        public int OrderPOS { get; set; }
        public int FontSize { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        /// <summary>
        /// IsDirty and MarkToUpdate are plain flags that nothing in this class sets or clears.
        /// </summary>
        public bool IsDirty { get; set; }
        public bool MarkToUpdate { get; set; }
    }
}
