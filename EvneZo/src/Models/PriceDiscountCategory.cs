/*
 * Gives one row of a price discount that can target a category, a subcategory, or neither, since
 * all are nullable, with an optional position and discount.
 */
namespace EvneZo.Models
{
    public sealed class PriceDiscountCategory
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public int? CategoryId { get; set; }

        public int? CategoryDeviceId { get; set; }

        public int? SubCategoryId { get; set; }

        public int? SubCategoryDeviceId { get; set; }

        public int PriceDiscountId { get; set; }

        public int PriceDiscountDeviceId { get; set; }

        /// <summary>
        /// Both Position and Discount are optional, so a row can exist without its own discount
        /// value.
        /// </summary>
        public int? Position { get; set; }

        public decimal? Discount { get; set; }
    }
}
