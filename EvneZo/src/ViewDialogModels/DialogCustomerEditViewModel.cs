using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits one customer. The form binds to Record; after a confirmed save, Customer holds the
    /// customer as re-read from the database, and stays null when the user cancelled.
    /// </summary>
    public sealed partial class DialogCustomerEditViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// The tax number of the final consumer, the only stored number that may be replaced.
        /// </summary>
        public const string FinalConsumerTaxID = "999999990";

        /// <summary>
        /// Portugal, the country the tax number is checked against when the customer has none.
        /// </summary>
        private const int DefaultCountryId = 175;

        [ObservableProperty] private Customer record;

        /// <summary>
        /// False once the customer has a real tax number, because the database keeps the stored
        /// number unless it is the final consumer's.
        /// </summary>
        [ObservableProperty] private bool canEditTaxNumber;

        [ObservableProperty] private string message;

        public Customer Customer { get; private set; }

        /// <summary>
        /// Loads the customer given by Id and DeviceId; an unknown or zero Id starts a new one.
        /// </summary>
        public Task InitAsync(Customer customer)
        {
            Customer = null;
            Record = (customer != null && customer.Id > 0 ? DatabaseRepository.GetCustomerById(customer.Id, customer.DeviceId) : null)
                     ?? new Customer { IsActive = true, TaxRegistrationNumberCountryId = DefaultCountryId };
            CanEditTaxNumber = Record.Id <= 0 || string.IsNullOrWhiteSpace(Record.TaxRegistrationNumber)
                               || string.Equals(Record.TaxRegistrationNumber, FinalConsumerTaxID, StringComparison.Ordinal);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns the first broken rule, or null when the customer can be saved: a name is
        /// required and the tax number must pass the check of its country (Portugal by default).
        /// </summary>
        public string Validate()
        {
            if (Record == null)
                return AppResources.Error;
            if (string.IsNullOrWhiteSpace(Record.Name))
                return "Indique o nome do cliente";
            if (!DatabaseRepository.ValidateTaxRegistrationNumber(Record.TaxRegistrationNumber?.Trim(), Record.TaxRegistrationNumberCountryId ?? DefaultCountryId))
                return "O número de contribuinte não é válido";
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            Record.TaxRegistrationNumber = Record.TaxRegistrationNumber.Trim();
            if (Record.Id > 0)
            {
                // Stored encrypted, as a new customer is; the tax number is compared in clear.
                string taxID = Record.TaxRegistrationNumber;
                await DatabaseRepository.UpdateCustomerAsync(DatabaseRepository.EncryptCustomerData(Record), taxID);
                Customer = DatabaseRepository.GetCustomerById(Record.Id, Record.DeviceId);
            }
            else
            {
                Customer = await DatabaseRepository.CreateNewCustomer(Record.TaxRegistrationNumberCountryId ?? DefaultCountryId, Record);
                if (Customer == null)
                {
                    Message = AppResources.Error;
                    return;
                }
            }
            await base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            Customer = null;
            base.OnCancelDialog();
        }
    }
}
