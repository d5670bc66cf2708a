/*
 * Copies each StockFileCountingProducts entry into a new StockFileCountingProductsService that
 * keeps only the product Id, product DeviceId and counted quantity, and returns them as an array
 * of the same length and order.
 */
using Newtonsoft.Json;
using EvneZo.Services;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Linq;

namespace EvneZo.Models
{
    public sealed class StockFileCountingProductsService
    {
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public decimal CountingQuantity { get; set; }

        /// <summary>
        /// An empty input gives an empty array; a null input makes the foreach throw a
        /// NullReferenceException.
        /// </summary>
        public static StockFileCountingProductsService[] ParseProducts(StockFileCountingProducts[] products)
        {
            List<StockFileCountingProductsService> lines = new List<StockFileCountingProductsService>();

            foreach (var item in products)
            {
                lines.Add(new StockFileCountingProductsService
                {
                    ProductId = item.ProductId,
                    ProductDeviceId = item.ProductDeviceId,
                    CountingQuantity = item.CountingQuantity
                });
            }

            return lines.ToArray();
        }
    }
}
