using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// The main page: shows the menu read from the MainMenu resource, already limited to the
    /// modules the signed-in user may use, and opens the page an item names.
    /// </summary>
    public sealed class MainPageViewModel : BasePageViewModel
    {
        private ObservableCollection<MenuDataItem> menuItems;

        public MainPageViewModel()
        {
            OpenMenuItemCommand = new RelayCommand<MenuDataItem>(OnOpenMenuItem);
        }

        /// <summary>
        /// The menu items; the menu cache rebuilds them after a login resets the menu.
        /// </summary>
        public ObservableCollection<MenuDataItem> MenuItems
        {
            get => menuItems;
            set => SetProperty(ref menuItems, value);
        }

        public override async Task OnInitAsync(object data)
        {
            MenuItems = await MenuCache.GetMainMenuAsync();
        }

        /// <summary>
        /// Opens the page named by the item's UniqueId. An unknown id does nothing.
        /// </summary>
        public RelayCommand<MenuDataItem> OpenMenuItemCommand { get; }
        private void OnOpenMenuItem(MenuDataItem item)
        {
            var page = CreatePage(item?.UniqueId);
            if (page != null)
            {
                Navigate(page);
            }
        }

        /// <summary>
        /// Maps a menu item's UniqueId (the page view model's name) to a new page.
        /// </summary>
        private static BindableBase CreatePage(string uniqueId) => uniqueId switch
        {
            nameof(PosSellingPageViewModel) => new PosSellingPageViewModel(),
            nameof(TablesPageViewModel) => new TablesPageViewModel(null),
            nameof(BillingDocumentsPageViewModel) => new BillingDocumentsPageViewModel(),
            nameof(CustomersPageViewModel) => new CustomersPageViewModel(),
            nameof(CustomerLoyaltyInitialPageViewModel) => new CustomerLoyaltyInitialPageViewModel(),
            nameof(RoomBookingPageViewModel) => new RoomBookingPageViewModel(),
            nameof(BackofficePurchaseOrderPageViewModel) => new BackofficePurchaseOrderPageViewModel(),
            nameof(ProductsPageViewModel) => new ProductsPageViewModel(),
            nameof(StocksManagerPageViewModel) => new StocksManagerPageViewModel(),
            nameof(StocksCountingPageViewModel) => new StocksCountingPageViewModel(),
            nameof(PosStocksTouchPageViewModel) => new PosStocksTouchPageViewModel(),
            nameof(SuppliersPageViewModel) => new SuppliersPageViewModel(),
            nameof(DbTablesPageViewModel) => new DbTablesPageViewModel(),
            nameof(BillingNumbersPageViewModel) => new BillingNumbersPageViewModel(),
            nameof(PaymentMechanismsPageViewModel) => new PaymentMechanismsPageViewModel(),
            nameof(VatsPageViewModel) => new VatsPageViewModel(),
            nameof(RetentionTaxesPageViewModel) => new RetentionTaxesPageViewModel(),
            nameof(CurrenciesPageViewModel) => new CurrenciesPageViewModel(),
            nameof(ReportsPageViewModel) => new ReportsPageViewModel(),
            nameof(SaftPageViewModel) => new SaftPageViewModel(),
            nameof(EcommercePageViewModel) => new EcommercePageViewModel(),
            nameof(UsersPageViewModel) => new UsersPageViewModel(),
            nameof(SyncronizePageViewModel) => new SyncronizePageViewModel(),
            nameof(DbManagementPageViewModel) => new DbManagementPageViewModel(),
            _ => null,
        };
    }
}
