/*
 * Ties a supplier document and an internal document to a date, type, number, debit, credit,
 * missing-payment amount and Balance. Balance is the only property that raises change
 * notification, so it is the only one whose later changes reach bound views.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using System;

namespace EvneZo.Models
{
    public sealed class SupplierBalance : MVVM.NotifyPropertyChanged
    {
        public int SupplierDocId { get; set; }
        public int SupplierDocDeviceId { get; set; }
        public int InternalDocId { get; set; }
        public int InternalDocDeviceId { get; set; }
        public int TypeId { get; set; }
        public DateTime Date { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal MissingPayment { get; set; }
        decimal balance;
        public decimal Balance { get { return balance; } set { SetProperty(ref balance, value); } }
        public string Number { get; set; }
    }
}
