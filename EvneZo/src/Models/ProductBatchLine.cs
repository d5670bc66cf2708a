using System.Collections.Generic;
using System.Text.Json;

namespace EvneZo.Models
{
    /// <summary>
    /// The quantity a document line takes from one product batch. A line's ProductLot holds the
    /// JSON array of these, e.g. [{"BatchId":3,"BatchDeviceId":1,"Quantity":2}].
    /// </summary>
    public sealed class ProductBatchLine
    {
        public int BatchId { get; set; }
        public int BatchDeviceId { get; set; }
        public decimal Quantity { get; set; }

        /// <summary>
        /// Reads a ProductLot value. Blank input gives null; malformed JSON gives an empty
        /// sequence, so a bad value moves no stock.
        /// </summary>
        public static IEnumerable<ProductBatchLine>? Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            try
            {
                return JsonSerializer.Deserialize<List<ProductBatchLine>>(json) ?? new List<ProductBatchLine>();
            }
            catch (JsonException)
            {
                return new List<ProductBatchLine>();
            }
        }
    }
}
