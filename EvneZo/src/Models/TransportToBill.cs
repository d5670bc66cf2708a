/*
 * Summary row per customer and document type, with the total amount, number of documents, the
 * Start to End date range and an AllLines flag; it holds data only, with no notifications or
 * logic.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class TransportToBill
    {
        public int CustomerId { get; set; }
        public int CustomerDeviceId { get; set; }
        public int TypeId { get; set; }
        public decimal Total { get; set; }
        public int NumberDocuments { get; set; }
        public string CustomerName { get; set; }
        public string CustomerTaxID { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllLines { get; set; }
    }
}
