/*
 * Defines a price discount valid between two dates and on a week day. It has unique or multiple
 * discount flags, channel availability flags, and per-category rows. Only PriceType and Discount
 * store through the base class's SetProperty; the other members are plain auto-properties.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    using EvneZo.MVVM;

    public sealed class PriceDiscount : NotifyPropertyChanged
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public bool? UseUniqueDiscount { get; set; }

        public bool? UseMultipleDiscount { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        public bool? AvailableOnFacebook { get; set; }

        public bool? AvailableOnlineStore { get; set; }

        public bool? AvailableOnStore { get; set; }

        public int OrganizationId { get; set; }

        public int WeekDay { get; set; }

        public IEnumerable<PriceDiscountCategory> PriceDiscountCategories { get; set; }

        // O tipo de preço nulo é para que os campos associados apareçam sempre
        private ProductPrice? priceType;

        public ProductPrice? PriceType
        {
            get => priceType;
            set => this.SetProperty(ref priceType, value, nameof(this.PriceType));
        }

        private decimal discount;

        public decimal Discount
        {
            get => discount;
            set => this.SetProperty(ref discount, value, nameof(this.Discount));
        }
    }
}
