/*
 * Collects a product search text, a category and whether to match on name, code or barcode, and
 * sends them to the caller through a callback. The search command sends them while the flyout
 * stays open. OK sends them and then closes the flyout.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;

namespace EvneZo.ViewDialogModels
{
    public sealed class PopupProductsFilterViewModel : FlyoutViewModelBase
    {
        Action<FilterProductsChangePubSub> onClose;

        /// <summary>
        /// Follows the last of the three flags set to true. Setting a flag to false leaves it
        /// unchanged, and the flags do not clear one another here.
        /// </summary>
        ProductFilter filterType;
        string searchProduct;
        ProductCategories selectedCategory;
        IEnumerable<ProductCategories> categories;
        bool filterByProductName;
        bool filterByProductCode;
        bool filterByProductBarCode;



        public PopupProductsFilterViewModel()
        {
            SearchProductsCommand = new RelayCommand(OnSearchProducts);
            OkCommand = new RelayCommand(OnOk);
        }

        public void Init(FilterProductsPubSub c, Action<FilterProductsChangePubSub> onClose)
        {
            SelectedCategory = c.Category;
            Categories = c.Categories;

            // Starts out matching on code with an empty search text.
            FilterByProductCode = true;
            SearchProducts = string.Empty;

            this.onClose = onClose;
        }

        public string SearchProducts { get => searchProduct; set => SetProperty(ref searchProduct, value); }
        public ProductCategories SelectedCategory { get => selectedCategory; set => SetProperty(ref selectedCategory, value); }
        public IEnumerable<ProductCategories> Categories { get => categories; set => SetProperty(ref categories, value); }
        public bool FilterByProductName { get => filterByProductName; set { SetProperty(ref filterByProductName, value); if (filterByProductName) { filterType = ProductFilter.Name; } } }
        public bool FilterByProductCode { get => filterByProductCode; set { SetProperty(ref filterByProductCode, value); if (filterByProductCode) { filterType = ProductFilter.Code; } } }
        public bool FilterByProductBarCode { get => filterByProductBarCode; set { SetProperty(ref filterByProductBarCode, value); if (filterByProductBarCode) { filterType = ProductFilter.Barcode; } } }

        public RelayCommand SearchProductsCommand { get; private set; }

        private void OnSearchProducts()
        {
            SendEventWithFilteredProducts();
        }

        public RelayCommand OkCommand { get; private set; }

        private void OnOk()
        {
            // The callback is sent before the flyout closes. It can run many times per session,
            // since searching uses it too.
            SendEventWithFilteredProducts();
            CloseMe();
        }

        private void SendEventWithFilteredProducts()
        {
            // SearchProducts is passed as it is, including an empty string.
            onClose.Invoke(new FilterProductsChangePubSub
            {
                Filter = SearchProducts,
                Category = SelectedCategory,
                FilterType = filterType
            });
        }
    }
}
