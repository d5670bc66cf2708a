using CommunityToolkit.Mvvm.Input;
using EvneZo.MVVM;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Customer loyalty movements page ViewModel
    /// </summary>
    public sealed class CustomerLoyaltyMovementsPageViewModel : BaseViewModelPaggedMaster<LoyaltyMovement>
    {
        #region Members

        /// <summary>
        /// Stays null until OnInitAsync receives a LoyaltyCustomer; without it the page leaves for
        /// the initial page before any query runs.
        /// </summary>
        private LoyaltyCustomer customer;
        private string customerName;
        private string sortColumn;

        /// <summary>
        /// Sort column and direction are kept between page loads, so every later page and the
        /// reload after a new movement use the last grid sort.
        /// </summary>
        private SortDirection sortDirection;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomerLoyaltyMovementsPageViewModel()
        {
            // Creates the commands
            NewMovementCommand = new AsyncRelayCommand(OnNewMovement, CanNewMovement);
            // Always enabled, so the customers list can be reached even when no customer is
            // loaded.
            CustomersListCommand = new RelayCommand(OnCustomersList, CanCustomersList);
        }

        #endregion Constructors

        #region BaseViewModelPagged

        /// <summary>
        /// Called to initialize the page/context.
        /// </summary>
        /// <param name="data">Additional data, if needed.</param>
        public override async Task OnInitAsync(object data)
        {
            // Checks for additional data
            if (data != null)
            {
                // Checks if it was specified a customer
                var customer = data as LoyaltyCustomer;
                // Data of any other type is ignored, and the customer already held, if any, is
                // kept.
                if (customer != null)
                {
                    // Selects the specified customer
                    this.Customer = customer;
                    // The name is copied once, so a later change to the customer's name does not
                    // update this label.
                    this.CustomerName = this.Customer.Name;
                }
            }

            // Checks if a customer was specified
            if (this.Customer == null)
            {
                // Goes to loyalty customer initial page
                this.Navigate<CustomerLoyaltyInitialPageViewModel>(new CustomerLoyaltyInitialPageViewModel());
                // History is cleared so going back cannot land on this page again without a
                // customer.
                this.ClearHistory();
                return;
            }

            // Inits the pager
            await this.InitPaggerAsync();

            // Checks if the movement view was open from customers list page
            if (this.Customer.AddMovement)
            {
                // Creates a movement to the loaded customer
                await this.CreateNewMovement();
            }
        }

        #endregion BaseViewModelPagged

        #region Properties

        /// <summary>
        /// The customer.
        /// </summary>
        public LoyaltyCustomer Customer
        {
            get { return this.customer; }
            set
            {
                // The new movement command depends on the customer, so its enabled state is
                // refreshed on every assignment.
                SetProperty(ref this.customer, value);
                NewMovementCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// The customer name.
        /// </summary>
        public string CustomerName
        {
            get { return this.customerName; }
            set
            {
                SetProperty(ref this.customerName, value);
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Creates a new movement
        /// </summary>
        public AsyncRelayCommand NewMovementCommand { get; }
        /// <summary>
        /// Blocks the dialog while no customer is set, since it is initialised with that customer.
        /// </summary>
        private bool CanNewMovement()
            => Customer != null;
        /// <summary>
        /// Runs the same path as the automatic movement opened from the customers list.
        /// </summary>
        private async Task OnNewMovement()
        {
            // Creates a new movement
            await this.CreateNewMovement();
        }

        /// <summary>
        /// Goes to customers list
        /// </summary>
        public RelayCommand CustomersListCommand { get; }
        private bool CanCustomersList()
            => true;
        private void OnCustomersList()
        {
            // Goes to customers list
            this.Navigate<CustomerLoyaltyListPageViewModel>(new CustomerLoyaltyListPageViewModel());
        }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Called to sort the data grid and reload the records.
        /// </summary>
        /// <param name="dataGridSort">The data grid sort.</param>
        public async Task OnSorting(DataGridSort dataGridSort)
        {
            // Saves the sort
            this.sortColumn = dataGridSort.Column;
            // The pager is rebuilt after the sort is saved so the count and first page are read
            // again with the new order.
            this.sortDirection = dataGridSort.Sort;

            // Inits the pager
            await this.InitPaggerAsync();
        }

        #endregion Methods

        #region Pagination

        /// <summary>
        /// Gets the total number of records.
        /// </summary>
        /// <returns>The total number of records.</returns>
        public override async Task<int> GetRecordsCountAsync()
            => await Task.Run(() => DatabaseRepository.GetCustomerLoyaltyMovementsCount(this.Customer.Id, this.Customer.DeviceId));

        /// <summary>
        /// Gets the records for the page.
        /// </summary>
        public override async Task GetRecordsPageAsync()
        {
            // Gets the records of the page
            Records = await Task.Run(() => DatabaseRepository.GetCustomerLoyaltyMovementsRange(this.Customer.Id, this.Customer.DeviceId, sortColumn, sortDirection, Skip, Take));

            // Checks if records were found
            if (Records != null && Records.Any())
            {
                // Selects the first row
                SelectedRecord = Records.FirstOrDefault();
            }
            else
            {
                // A null or empty page clears the selection instead of keeping a row from the
                // previous page.
                SelectedRecord = null;
            }

            // The base call runs last, after Records and SelectedRecord are set.
            await base.GetRecordsPageAsync();
        }

        #endregion Pagination

        #region Private Methods

        /// <summary>
        /// Creates a new movement.
        /// </summary>
        private async Task CreateNewMovement()
        {
            // Creates the ViewModel
            var vm = new DialogCustomerLoyaltyMovementViewModel();

            // Live inits
            vm.Init(this.Customer);

            // Shows the dialog
            MainWindow.ShowDialog(vm, true);

            // Updates the grid
            await this.InitPaggerAsync();
        }

        #endregion Private Methods
    }
}
