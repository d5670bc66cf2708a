using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Suppliers list: pages the suppliers matching the search (only the active ones when
    /// ShowActive is set) and saves the edited one.
    /// </summary>
    public sealed class SuppliersPageViewModel : MasterDataPageViewModel<Supplier>
    {
        public SuppliersPageViewModel() : base(AppModule.ListSuppliers)
        {
        }

        public override Task<int> GetRecordsCountAsync()
        {
            return DatabaseRepository.GetSuppliersCountAsync(Search, ShowActive, null);
        }

        public override async Task GetRecordsPageAsync()
        {
            Records = await DatabaseRepository.GetSuppliersPaggedAsync(Skip, Take, Search, ShowActive, null, SortDirection.NONE, null);
            await base.GetRecordsPageAsync();
        }

        protected override Task SaveRecordAsync(Supplier record)
        {
            return Task.Run(() => DatabaseRepository.UpdateSupplier(record));
        }
    }
}
