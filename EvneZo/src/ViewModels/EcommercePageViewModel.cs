/*
 * Shows a paged grid of e-commerce products stored in the local database and keeps it in sync with
 * a remote store service. Opening the page checks ListEcommerce, then loads the stored URL and API
 * key into EcommerceService. Commands that reach the remote service first check that it is usable;
 * when it is not, they open the settings dialog and reload the configuration. A refresh downloads
 * the product list, writes it to the database on a background thread and rebuilds the pager. The
 * pager's page and count reads query that same database by Search, Skip and Take.
 */
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.Models.Ecommerce;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;
using Product = EvneZo.Models.Ecommerce.Product;

namespace EvneZo.ViewModels;

public sealed class EcommercePageViewModel : BaseViewModelPaggedMaster<Product>
{
    private string sortColumn;
    private SortDirection sortDirection;

    public EcommercePageViewModel()
    {
        ShowOrdersCommand = new RelayCommand(OnShowOrders);
        RefreshServerCommand = new AsyncRelayCommand(OnRefreshServer);
        EcommerceSettingsCommand = new RelayCommand(OnEcommerceSettings);
    }

    public override void OnInit(object data)
    {
        if (CacheService.HavePermission(AppModule.ListEcommerce) == false)
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
            Navigate<MainPageViewModel>(new MainPageViewModel());
            return;
        }

        InitSettings();
        // Page size for the product grid; Skip and Take go unchanged to the repository range
        // query.
        Take = 10;
    }
    
    public RelayCommand ShowOrdersCommand { get; }
    private void OnShowOrders()
    {
        if (!EcommerceService.CanUseService())
        {
            Show();
            InitSettings();
        }

        // Checked a second time because the settings dialog above may have supplied a usable
        // configuration; if it still fails, no orders dialog is shown.
        if (EcommerceService.CanUseService())
        {
            var vm = new DialogEcommerceOrdersViewModel();
            vm.Init(false);
            MainWindow.ShowDialog(vm, true);
        }
    }

    public AsyncRelayCommand RefreshServerCommand { get; }
    private async Task OnRefreshServer()
    {
        if (!EcommerceService.CanUseService())
        {
            Show();
            InitSettings();
        }

        if (EcommerceService.CanUseService())
        {
            IsLoading = true;
            try
            {
                var products = await EcommerceService.GetProductList();
                // The database write runs off the calling thread. InitPaggerAsync runs only after
                // it finishes, so the count and first page include the downloaded products.
                await Task.Run(() => { DatabaseRepository.UpdateEcommerceProducts(products); });
                await InitPaggerAsync();
            }
            finally
            {
                // Reset even if a step throws, so a failed sync does not leave the loading state on.
                IsLoading = false;
            }
        }
    }

    public RelayCommand EcommerceSettingsCommand { get; }
    private void OnEcommerceSettings()
    {
        Show();
    }
    
    public async Task OnSorting(DataGridSort dataGridSort)
    {
        sortColumn = dataGridSort.Column;
        sortDirection = dataGridSort.Sort;
        await GetProductsPageAsync();
    }

    public override async Task GetRecordsPageAsync()
    {
        await GetProductsPageAsync();
        await base.GetRecordsPageAsync();
    }

    public override async Task<int> GetRecordsCountAsync()
    {
        return await Task.Run(() => DatabaseRepository.GetEcommerceProductsCount(Search));
    }

    private async Task GetProductsPageAsync()
    {
        Records = await Task.Run(() => DatabaseRepository.GetEcommerceProductsRange(Search, Skip, Take));
        // After each page load the first row becomes the selection; a null or empty result leaves
        // SelectedRecord as it was.
        if (Records is not null && Records.Any())
        {
            SelectedRecord = Records.FirstOrDefault();
        }
    }
    
    private void Show()
    {
        var vm = new DialogEcommerceSettingsViewModel();
        vm.Init();
        MainWindow.ShowDialog(vm, true);
    }

    private void InitSettings()
    {
        var settings = DatabaseRepository.GetStoreConfiguration();
        // With no stored configuration the API parameters are left unchanged, and the following
        // CanUseService check decides whether the remote calls go ahead.
        if (settings is not null)
        {
            EcommerceService.SetApiParameters(settings.Url, settings.ApiKey);
        }
    }
}
