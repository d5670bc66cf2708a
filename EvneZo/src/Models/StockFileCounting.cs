/*
 * Header of a stock count: description and counting date set through SetProperty, identifiers
 * linking it to a device and a supplier stock file, an integration flag, and the counted product
 * rows.
 */
using System;
using System.Collections.Generic;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class StockFileCounting : NotifyPropertyChanged
    {
        string description;
        DateTime countingDate;

        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int SupplierStockFileId { get; set; }
        public int SupplierStockFileDeviceId { get; set; }
        public bool IsIntegrated { get; set; }

        public string Description
        {
            get { return this.description; }
            set { this.SetProperty(ref description, value, nameof(Description)); }
        }

        public DateTime CountingDate
        {
            get { return this.countingDate; }
            set { this.SetProperty(ref countingDate, value, nameof(CountingDate)); }
        }

        public DateTime SystemEntryDate { get; set; }

        /// <summary>
        /// Plain property, null until assigned. Each row carries both the expected and counted
        /// quantities.
        /// </summary>
        public IEnumerable<StockFileCountingProducts> Lines { get; set; }
    }
}
