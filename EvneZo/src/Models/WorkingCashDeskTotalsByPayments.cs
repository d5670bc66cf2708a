/*
 * Holds cash-desk totals for one payment code, with each total kept both as display text and as a
 * decimal. Only the three decimal properties go through SetProperty. The strings, Id and Code are
 * plain properties that this class does not keep in step with the decimals.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class WorkingCashDeskTotalsByPayments : NotifyPropertyChanged
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }
        /// <summary>
        /// Assigning this field or the other backing fields directly skips SetProperty, so always
        /// set the values through their properties.
        /// </summary>
        decimal grossTotalValue;
        public decimal GrossTotalValue
        {
            get { return grossTotalValue; }
            set => SetProperty(ref grossTotalValue, value);
        }
        decimal taxTotalValue;
        public decimal TaxTotalValue
        {
            get { return taxTotalValue; }
            set => SetProperty(ref taxTotalValue, value);
        }
        decimal netTotalValue;
        public decimal NetTotalValue
        {
            get { return netTotalValue; }
            set => SetProperty(ref netTotalValue, value);
        }
    }
}
