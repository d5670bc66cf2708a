using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Counts the cash desk at closing, one amount per active payment mechanism. Total is the sum
    /// of the counted amounts (the closing balance) and Payments records how it was counted.
    /// </summary>
    public sealed class DialogCloseCashDeskViewModel : BaseDialogViewModel
    {
        private decimal total;

        public WorkingCashDesk WorkingCashDesk { get; private set; }

        /// <summary>
        /// One row per payment mechanism: Id and Code name it, GrossTotalValue is the amount
        /// counted.
        /// </summary>
        public ObservableCollection<WorkingCashDeskTotalsByPayments> Payments { get; } = new ObservableCollection<WorkingCashDeskTotalsByPayments>();

        public decimal Total
        {
            get => total;
            private set => SetProperty(ref total, value);
        }

        public void Init(WorkingCashDesk workingCashDesk)
        {
            WorkingCashDesk = workingCashDesk;
            foreach (var payment in Payments)
                payment.PropertyChanged -= Payment_PropertyChanged;
            Payments.Clear();
            foreach (var mechanism in DatabaseRepository.PaymentMechanismsGetActive() ?? Enumerable.Empty<PaymentMechanism>())
            {
                var payment = new WorkingCashDeskTotalsByPayments { Id = mechanism.Id, Code = mechanism.Name ?? mechanism.Code };
                payment.PropertyChanged += Payment_PropertyChanged;
                Payments.Add(payment);
            }
            UpdateTotal();
        }

        private void Payment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WorkingCashDeskTotalsByPayments.GrossTotalValue))
                UpdateTotal();
        }

        /// <summary>
        /// A negative counted amount keeps the dialog open.
        /// </summary>
        protected override Task OnSaveDialogAsync()
        {
            UpdateTotal();
            if (Payments.Any(p => p.GrossTotalValue < 0))
                return Task.CompletedTask;
            return base.OnSaveDialogAsync();
        }

        private void UpdateTotal()
        {
            Total = Payments.Sum(p => p.GrossTotalValue);
        }
    }
}
