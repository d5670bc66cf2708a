using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Loyalty customers list; opens the movements of the selected customer, optionally starting
    /// a new movement there.
    /// </summary>
    public sealed class CustomerLoyaltyListPageViewModel : BaseViewModelPaggedMaster<LoyaltyCustomer>
    {
        private string sortColumn;
        private SortDirection sortDirection;

        public CustomerLoyaltyListPageViewModel()
        {
            MovementsCommand = new RelayCommand(() => OpenMovements(false), () => SelectedRecord != null);
            AddMovementCommand = new RelayCommand(() => OpenMovements(true), () => SelectedRecord != null);
        }

        public override async Task OnInitAsync(object data)
        {
            await InitPaggerAsync();
        }

        public RelayCommand MovementsCommand { get; }

        public RelayCommand AddMovementCommand { get; }

        public override void SelectedRecordChanged()
        {
            MovementsCommand.NotifyCanExecuteChanged();
            AddMovementCommand.NotifyCanExecuteChanged();
        }

        public async Task OnSorting(DataGridSort dataGridSort)
        {
            sortColumn = dataGridSort.Column;
            sortDirection = dataGridSort.Sort;
            await GetRecordsPageAsync();
        }

        /// <summary>
        /// The count is of all loyalty customers; the repository's count takes no search.
        /// </summary>
        public override Task<int> GetRecordsCountAsync()
        {
            return Task.Run(() => DatabaseRepository.GetCustomersLoyaltyCount(null));
        }

        public override async Task GetRecordsPageAsync()
        {
            // Names are stored encrypted, so the page is decrypted for display.
            Records = await Task.Run(() => DatabaseRepository.DecryptLoyaltyCustomers(
                DatabaseRepository.GetCustomersLoyaltyRange(Search, null, sortColumn, sortDirection, Skip, Take)?.ToArray(), false));
            SelectedRecord = Records?.FirstOrDefault();
            await base.GetRecordsPageAsync();
        }

        /// <summary>
        /// The movements page reads AddMovement to open a new movement at once.
        /// </summary>
        private void OpenMovements(bool addMovement)
        {
            SelectedRecord.AddMovement = addMovement;
            Navigate(new CustomerLoyaltyMovementsPageViewModel(), SelectedRecord);
        }
    }
}
