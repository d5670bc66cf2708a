using System;

namespace EvneZo.Models
{
    /// <summary>
    /// One row of a customer's account statement: a document (DocumentId &gt; 0) or a payment
    /// (PaymentId &gt; 0). Balance is the running balance the dialog computes; only it raises
    /// change notifications.
    /// </summary>
    public sealed class CustomerBalance : MVVM.NotifyPropertyChanged
    {
        public int Number { get; set; }
        public int PaymentId { get; set; }
        public int PaymentDeviceId { get; set; }
        public int DocumentId { get; set; }
        public int DocumentDeviceId { get; set; }
        public DateTime Date { get; set; }
        public int TypeId { get; set; }
        public string Description { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal DebitSecondCurrency { get; set; }
        public decimal CreditSecondCurrency { get; set; }
        public decimal MissingPayment { get; set; }
        public decimal Retention { get; set; }
        public double CurrencyExchangeRate { get; set; }
        public string Currency { get; set; }
        decimal balance;
        public decimal Balance { get { return balance; } set { SetProperty(ref balance, value); } }
    }
}
