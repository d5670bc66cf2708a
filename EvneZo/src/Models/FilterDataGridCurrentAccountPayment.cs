using System;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Filter values for the current account payment grid. SelectedDoneValue is one of
    /// Datasource.YesNoTristateValues (all, not done, done); Done, when set, filters on it directly.
    /// </summary>
    public sealed class FilterDataGridCurrentAccountPayment : NotifyPropertyChanged
    {
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public string SelectedDoneValue { get; set; }
        public bool? Done { get; set; }
        public bool OnlyWithoutSupplierDocument { get; set; }
        public string Description { get; set; }
        public string Document { get; set; }
        public int? CustomerId { get; set; }
        public int? CustomerDeviceId { get; set; }
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }
        public int? BankId { get; set; }
        public int? BankDeviceId { get; set; }
        public int? PaymentTypeId { get; set; }
        public int? PaymentTypeDeviceId { get; set; }
    }
}
