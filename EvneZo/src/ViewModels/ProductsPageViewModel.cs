/*
 * Supplies the master-data list page with products that match the search text: it counts them,
 * fetches one page of them, and writes an edited product back through the repository. It also
 * opens the stock-counting view. The inherited Skip, Take and Search values drive the queries.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Products list: pages the products matching the search and saves the edited one.
    /// </summary>
    public sealed class ProductsPageViewModel : MasterDataPageViewModel<Product>
    {
        public ProductsPageViewModel() : base(AppModule.ListProducts)
        {
            StocksCommand = new RelayCommand(OnStocks);
        }

        /// <summary>
        /// Opens the stock countings, whose back command returns here.
        /// </summary>
        public RelayCommand StocksCommand { get; }
        private void OnStocks()
        {
            Navigate(new StocksManagerPageViewModel());
        }

        public override async Task<int> GetRecordsCountAsync()
        {
            // Asks for a single row only to read NumberOfRows, the total number of matches. A null
            // result counts as zero.
            var data = await DatabaseRepository.ProductsGetAsync(0, 1, Search, 0, 0, null);
            return data?.NumberOfRows ?? 0;
        }

        public override async Task GetRecordsPageAsync()
        {
            var data = await DatabaseRepository.ProductsGetAsync(Skip, Take, Search, 0, 0, null);
            // If the query returns nothing, Records becomes null and NumberOfRecords falls back to
            // zero.
            Records = data?.Data;
            NumberOfRecords = data?.NumberOfRows ?? 0;
            // The base call runs last, so it sees the Records and NumberOfRecords values just set
            // for this page.
            await base.GetRecordsPageAsync();
        }

        protected override async Task SaveRecordAsync(Product record)
        {
            await DatabaseRepository.UpdateProductUpdate(record);
        }
    }
}
