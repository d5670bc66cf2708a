/*
 * Holds the store's connection settings and a last-update timestamp for each synced area.
 */
using System;
using EvneZo.MVVM;

namespace EvneZo.Models.Ecommerce
{
    public sealed class StoreConfiguration : NotifyPropertyChanged
    {
        private string shippingProduct;
        
        #region Settings
        
        public string Url { get; set; }
        public string ApiKey { get; set; }
        public string ShippingProduct
        {
            get => shippingProduct;
            // Only this setter goes through the base class's SetProperty. The other properties are
            // plain auto-properties.
            set => SetProperty(ref shippingProduct, value, "ShippingProduct");
        }
        
        #endregion
        
        #region Timestamps
        
        /// <summary>
        /// These timestamps are DateTime.MinValue until they are assigned.
        /// </summary>
        public DateTime CategoriesLastUpdate { get; set; }
        public DateTime ProductsLastUpdate { get; set; }
        public DateTime OrdersLastUpdate { get; set; }
        public DateTime StocksLastUpdate { get; set; }

        #endregion
    }
}
