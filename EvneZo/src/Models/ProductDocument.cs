/*
 * Flat row describing one product's use on a document: document number, date and customer name
 * with quantity, unit price and discount. No totals are computed here.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

namespace EvneZo.Models 
{
    public sealed class ProductDocument
    {
        public int DeviceId { get; set; }
        public string DocNumber { get; set; }
        public DateTime DocDate { get; set; }
        public string CustomerName { get; set; }

        public decimal Quantity { get; set; }

        public decimal UnitPrice { get; set; }
        public decimal Discount { get; set; }
    }
}
