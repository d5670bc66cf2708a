using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Adds, edits or deletes a payment on account by a customer. Init with id 0 starts a new
    /// payment. The caller reloads the account when DialogCanceled is false and CustomerPayment
    /// is set; a delete also counts as a change.
    /// </summary>
    public sealed partial class DialogCustomerPaymentViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private Customer customer;
        [ObservableProperty] private string description;
        [ObservableProperty] private decimal total;
        [ObservableProperty] private DateTime date;
        [ObservableProperty] private string message;

        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
        private CustomerPayment customerPayment;

        public async Task Init(int id, int deviceId, Customer customer)
        {
            Customer = customer;
            CustomerPayment payment = id > 0 ? await DatabaseRepository.CustomerPaymentGetAsync(id, deviceId) : null;
            CustomerPayment = payment ?? new CustomerPayment
            {
                CustomerId = customer?.Id ?? 0,
                CustomerDeviceId = customer?.DeviceId ?? 0,
                Date = DateTime.Now
            };
            Description = CustomerPayment.Description;
            Total = CustomerPayment.Total;
            Date = CustomerPayment.Date == DateTime.MinValue ? DateTime.Now : CustomerPayment.Date;
        }

        /// <summary>
        /// Returns the first broken rule, or null: the payment needs a customer and an amount above
        /// zero, and cannot be dated in the future.
        /// </summary>
        public string Validate()
        {
            if (CustomerPayment == null || CustomerPayment.CustomerId <= 0)
                return "Escolha um cliente";
            if (Total <= decimal.Zero)
                return "O valor do pagamento tem de ser superior a zero";
            if (Date.Date > DateTime.Today)
                return "A data do pagamento não pode ser futura";
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            CustomerPayment.Description = Description;
            CustomerPayment.Total = Math.Round(Total, 2);
            CustomerPayment.Date = Date;
            CustomerPayment.MarkToUpdate = true;
            if (!await DatabaseRepository.CustomerPaymentSaveAsync(CustomerPayment))
            {
                Message = AppResources.Error;
                return;
            }
            await base.OnSaveDialogAsync();
        }

        [RelayCommand(CanExecute = nameof(CanDelete))]
        private async Task OnDelete()
        {
            if (MainWindow.ShowMessageBox(AppResources.Warning, "Quer eliminar este pagamento?") != true)
                return;
            if (!await DatabaseRepository.CustomerPaymentDeleteAsync(CustomerPayment))
            {
                Message = AppResources.Error;
                return;
            }
            await base.OnSaveDialogAsync();
        }

        private bool CanDelete() => CustomerPayment != null && CustomerPayment.Id > 0;
    }
}
