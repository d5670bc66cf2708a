/*
 * Bar code string keyed by Id and DeviceId, with entry and last-update timestamps; the type does
 * not validate the code.
 */
using System;

namespace EvneZo.Models
{
    public sealed class ProductsBarCode
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }
        public string BarCode { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
