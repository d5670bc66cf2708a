using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Customers list. The grid rows are a flattened view of the customer, so a customer is
    /// edited and saved in the customer dialog.
    /// </summary>
    public sealed class CustomersPageViewModel : MasterDataPageViewModel<CustomerViewModel>
    {
        public CustomersPageViewModel() : base(AppModule.ListCustomers)
        {
        }

        public override Task<int> GetRecordsCountAsync()
        {
            return DatabaseRepository.GetCustomersAllCountAsync(Search, null);
        }

        public override async Task GetRecordsPageAsync()
        {
            Records = await DatabaseRepository.GetCustomersAllAsync(Search, Skip, Take, new FilterDataGridCustomer(), null, SortDirection.NONE);
            await base.GetRecordsPageAsync();
        }

        protected override async Task SaveRecordAsync(CustomerViewModel record)
        {
            var vm = new DialogCustomerEditViewModel();
            await vm.InitAsync(new Customer { Id = record.Id, DeviceId = record.DeviceId });
            MainWindow.ShowDialog(vm);
        }
    }
}
