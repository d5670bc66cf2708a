using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Creates or edits a loyalty card holder. A stored holder is read again decrypted (the access
    /// is logged); a new one gets the next free card number. Saving goes through the repository,
    /// which encrypts the personal data.
    /// </summary>
    public sealed class DialogCustomerLoyaltyDetailsViewModel : BaseDialogViewModel
    {
        private LoyaltyCustomer customer;
        private string message;

        public DialogCustomerLoyaltyDetailsViewModel()
        {
            DeleteCommand = new RelayCommand(OnDelete, () => Customer?.Id > 0);
        }

        public LoyaltyCustomer Customer
        {
            get => customer;
            set
            {
                SetProperty(ref customer, value);
                DeleteCommand.NotifyCanExecuteChanged();
            }
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public async Task InitAsync(LoyaltyCustomer customer)
        {
            Message = null;
            if (customer != null && customer.Id > 0)
            {
                Customer = await DatabaseRepository.DecryptLoyaltyCustomer(customer.Id, customer.DeviceId) ?? customer;
                return;
            }

            customer ??= new LoyaltyCustomer();
            if (string.IsNullOrWhiteSpace(customer.CardNumber))
                customer.CardNumber = (await Task.Run(DatabaseRepository.GetNextCardNumber)).ToString();
            Customer = customer;
        }

        /// <summary>
        /// Returns the first broken rule, or null: a name, a card number used by no other holder,
        /// a valid email when one is given, and a birth date not in the future.
        /// </summary>
        public string Validate()
        {
            if (string.IsNullOrWhiteSpace(Customer.Name))
                return "Indique o nome do cliente";
            if (string.IsNullOrWhiteSpace(Customer.CardNumber))
                return AppResources.CardNumberNotDefined;
            if (DatabaseRepository.IsCardNumberInUse(Customer.CardNumber.Trim(), Customer.Id, Customer.DeviceId))
                return $"O cartão {Customer.CardNumber.Trim()} já está atribuído a outro cliente";
            if (!string.IsNullOrWhiteSpace(Customer.Email) && !DatabaseRepository.ValidateEmail(Customer.Email.Trim()))
                return "Indique um email válido";
            if (Customer.DateOfBirth > System.DateTime.Today)
                return AppResources.BirthdateNotValid;
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            Customer.CardNumber = Customer.CardNumber.Trim();
            await Task.Run(() => DatabaseRepository.SaveCustomerLoyalty(Customer));
            await base.OnSaveDialogAsync();
        }

        public RelayCommand DeleteCommand { get; }
        /// <summary>
        /// Deletes the holder and its movements after the user confirms.
        /// </summary>
        private void OnDelete()
        {
            if (MainWindow.ShowMessageBox(AppResources.CustomerLoyalty, $"Apagar o cliente {Customer.Name} e os seus movimentos?", true, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Warning) != true)
                return;
            DatabaseRepository.DeleteCustomerLoyalty(Customer.Id, Customer.DeviceId);
            DialogCanceled = false;
            MainWindow.CloseDialog();
        }
    }
}
