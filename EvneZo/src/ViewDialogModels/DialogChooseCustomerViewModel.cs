using System.Threading.Tasks;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Paged, searchable list of the active customers. After the dialog closes, Customer holds the
    /// chosen customer, or null when the user cancelled or chose nothing.
    /// </summary>
    public sealed class DialogChooseCustomerViewModel : DialogViewModelPaggedBase<CustomerViewModel>
    {
        private readonly FilterDataGridCustomer filter = new FilterDataGridCustomer
        {
            IsActive = true,
            IsActiveFilter = FilterTypeBool.Equal
        };

        /// <summary>
        /// The chosen customer, loaded in full; null until the choice is confirmed.
        /// </summary>
        public Customer Customer { get; private set; }

        public void Init()
        {
            Customer = null;
            InitPaggerAsync().SafeFireAndForget();
        }

        public override async Task<int> GetRecordsCountAsync()
        {
            return await DatabaseRepository.GetCustomersAllCountAsync(Search, filter);
        }

        public override async Task GetRecordsPageAsync()
        {
            Records = await DatabaseRepository.GetCustomersAllAsync(Search, Skip, Take, filter, "Name", SortDirection.ASC);
            await base.GetRecordsPageAsync();
        }

        /// <summary>
        /// Confirms the selected row; without a selection the dialog stays open.
        /// </summary>
        protected override Task OnSaveDialogAsync()
        {
            if (SelectedRecord == null)
                return Task.CompletedTask;
            Customer = DatabaseRepository.GetCustomerById(SelectedRecord.Id, SelectedRecord.DeviceId);
            return base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            Customer = null;
            base.OnCancelDialog();
        }
    }
}
