/*
 * Stores an order number inside a group, with an entry date and an optional document reference.
 */
using System;

namespace EvneZo.Models
{
    public sealed class OrderNumbering
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public DateTime SystemEntryDate { get; set; }

        public int? DocId { get; set; }

        public int? DocDeviceId { get; set; }

        public int Group { get; set; }

        public int Number { get; set; }
    }
}
