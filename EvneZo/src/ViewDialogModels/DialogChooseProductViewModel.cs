using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Paged, searchable product chooser with a category filter. In multi-select mode the user
    /// ticks several products; otherwise the selected row is the choice. GetProducts returns the
    /// choice after the dialog closes, or null when it was cancelled or empty.
    /// </summary>
    public sealed partial class DialogChooseProductViewModel : DialogViewModelPaggedBase<Product>
    {
        private bool hideProductsNoStock;
        private string initialSearch;

        [ObservableProperty] private IList<ProductCategories> categories;
        [ObservableProperty] private ProductCategories selectedCategory;
        [ObservableProperty] private bool multiSelect;

        public ObservableCollection<Product> SelectedProducts { get; } = new ObservableCollection<Product>();

        /// <summary>
        /// Opens on the first page of all active products.
        /// </summary>
        public void Init(bool hideProductsNoStock, IList<ProductCategories> categories, bool multiSelect)
        {
            this.hideProductsNoStock = hideProductsNoStock;
            Categories = categories;
            MultiSelect = multiSelect;
            InitPaggerAsync().SafeFireAndForget();
        }

        /// <summary>
        /// Opens on products already found for a search; paging continues with the same search.
        /// </summary>
        public void Init(string search, Product[] products, IList<ProductCategories> categories, bool multiSelect)
        {
            initialSearch = search;
            Categories = categories;
            MultiSelect = multiSelect;
            Records = products;
            NumberOfRecords = products?.Length ?? 0;
            base.GetRecordsPageAsync().SafeFireAndForget();
        }

        partial void OnSelectedCategoryChanged(ProductCategories value)
        {
            InitPaggerAsync().SafeFireAndForget();
        }

        private string Filter => string.IsNullOrWhiteSpace(Search) ? initialSearch : Search;

        /// <summary>
        /// The repository ignores the category for a global search, so a chosen category searches
        /// by name within it.
        /// </summary>
        private ProductFilter FilterType => SelectedCategory != null ? ProductFilter.Name : ProductFilter.All;

        public override async Task<int> GetRecordsCountAsync()
        {
            var data = await DatabaseRepository.ProductsGetActiveAsync(0, 1, Filter, SelectedCategory?.Id ?? 0, SelectedCategory?.DeviceId ?? 0, hideProductsNoStock, FilterType, false);
            return data?.NumberOfRows ?? 0;
        }

        public override async Task GetRecordsPageAsync()
        {
            var data = await DatabaseRepository.ProductsGetActiveAsync(Skip, Take, Filter, SelectedCategory?.Id ?? 0, SelectedCategory?.DeviceId ?? 0, hideProductsNoStock, FilterType, false);
            Records = data?.Data;
            NumberOfRecords = data?.NumberOfRows ?? 0;
            await base.GetRecordsPageAsync();
        }

        /// <summary>
        /// Ticks or unticks a product in multi-select mode.
        /// </summary>
        [RelayCommand]
        private void OnToggleProduct(Product product)
        {
            if (product == null)
                return;
            var existing = SelectedProducts.FirstOrDefault(p => p.Id == product.Id && p.DeviceId == product.DeviceId);
            if (existing != null)
                SelectedProducts.Remove(existing);
            else
                SelectedProducts.Add(product);
        }

        /// <summary>
        /// The chosen products, each with quantity 1, its unit price, no discount and no colour or
        /// size; null when the dialog was cancelled or nothing was chosen.
        /// </summary>
        public IEnumerable<(Product Product, decimal Quantity, decimal UnitPrice, decimal Discount, string Color, string Size)> GetProducts()
        {
            if (DialogCanceled)
                return null;
            var products = MultiSelect ? SelectedProducts.ToList() : new List<Product>();
            if (!MultiSelect && SelectedRecord != null)
                products.Add(SelectedRecord);
            if (products.Count == 0)
                return null;
            return products.Select(p => (p, 1m, p.UnitPrice, 0m, (string)null, (string)null)).ToArray();
        }
    }
}
