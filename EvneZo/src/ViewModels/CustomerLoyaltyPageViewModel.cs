using CommunityToolkit.Mvvm.Input;
using EvneZo.MVVM;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using System.Threading.Tasks;

namespace EvneZo.ViewModels
{
    using Resources = EvneZo.Resources.Strings.AppResources;

    /// <summary>
    /// Customer loyalty ViewModel
    /// </summary>
    public sealed class CustomerLoyaltyPageViewModel : BasePageViewModel
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomerLoyaltyPageViewModel()
        {
            // Create the commands
            NewCustomerCommand = new AsyncRelayCommand(OnNewCustomer);
            // The edit command asks for a card number and opens the same editor used for new
            // customers.
            EditCustomerCommand = new(OnEditCustomer);
            CustomerListCommand = new(OnCustomerList);
        }

        #endregion Constructors

        #region Commands

        /// <summary>
        /// Called to create a new customer.
        /// </summary>
        public AsyncRelayCommand NewCustomerCommand { get; }
        /// <summary>
        /// A fresh, unsaved customer is handed to the editor, which then creates it.
        /// </summary>
        private async Task OnNewCustomer()
        {
            await ShowCustomerEditor(new LoyaltyCustomer());
        }

        /// <summary>
        /// Called to edit a customer.
        /// </summary>
        public AsyncRelayCommand EditCustomerCommand { get; }
        private async Task OnEditCustomer()
        {
            // The card text is passed to the lookup exactly as typed, without trimming.
            string card = MainWindow.ShowMessageInput(Resources.Card, Resources.CardNumberQuestion, null, true);
            // Cancelling the prompt or entering only whitespace ends the command without any
            // lookup.
            if (string.IsNullOrWhiteSpace(card)) { return; }

            // Gets the customer
            var customer = DatabaseRepository.GetCustomerLoyaltyFromCard(card);
            // A card with no associated customer shows a message instead of opening the editor.
            if (customer != null)
            {
                // Shows the editor
                await ShowCustomerEditor(customer);
            }
            else
            {
                MainWindow.ShowMessageBox(Resources.Search, Resources.NoCustomerAssociatedToCard, false);
            }
        }

        /// <summary>
        /// Called to go to customers list page.
        /// </summary>
        public RelayCommand CustomerListCommand { get; }
        private void OnCustomerList()
        {
            // Goes to customers list
            this.Navigate<CustomerLoyaltyListPageViewModel>(new CustomerLoyaltyListPageViewModel());
        }

        #endregion Commands

        #region Private Methods

        /// <summary>
        /// Shows the customer editor.
        /// </summary>
        private async Task ShowCustomerEditor(LoyaltyCustomer customer)
        {
            // Creates the view model
            var vm = new DialogCustomerLoyaltyDetailsViewModel();
            // The dialog model is fully initialised before it is shown, so the view opens with the
            // customer's data already loaded.
            await vm.InitAsync(customer);

            // Shows the dialog
            MainWindow.ShowDialog(vm, true);
        }

        #endregion Private Methods
    }
}
