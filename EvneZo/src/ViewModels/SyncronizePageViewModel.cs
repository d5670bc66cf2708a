/*
 * Drives a page that syncs server data into the local database and exchanges billing data. OnInit
 * runs first: without the SyncWithServer permission it shows an error box and navigates to the
 * main page, otherwise it loads the current organization's offline-storage flag. Each command sets
 * IsOnDataBaseUpdate while it runs and clears it afterwards. A command treats an empty or
 * whitespace error string as success and shows a notification. ForceUpdate and the Sync* toggles
 * are bound values that the commands read when they are called.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using static EvneZo.Resources.Strings.Languages;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels;

public sealed partial class SyncronizePageViewModel : BasePageViewModel
{
    [ObservableProperty]
    private bool useOfflineStorage;

    [ObservableProperty]
    private bool isOnDataBaseUpdate;

    [ObservableProperty]
    private bool forceUpdate;

    [ObservableProperty]
    private bool syncOrganization = false;

    [ObservableProperty]
    private bool syncCustomers = false;

    [ObservableProperty]
    private bool syncReports = false;

    [ObservableProperty]
    private bool syncProducts = false;

    [ObservableProperty]
    private bool syncBilling = false;

    public override void OnInit(object? data)
    {
        if (!CacheService.HavePermission(AppModule.SyncWithServer))
        {
            MainWindow.ShowMessageBox(
                AppResources.Error,
                AppResources.NoPermission,
                false,
                20,
                PackIconMaterialKind.InformationOutline,
                AlertType.Error);
            // Returning right after Navigate skips loading the organization for a page the user is
            // leaving.
            Navigate(new MainPageViewModel());

            return;
        }

        var org = DatabaseRepository.GetCurrentOrganization();
        // A missing organization counts as not using offline storage.
        UseOfflineStorage = org?.UseOfflineStorage ?? false;

        return;
    }

    [RelayCommand]
    private async Task Syncronize()
    {
        IsOnDataBaseUpdate = true;

        // Only the categories switched on are requested, and the second argument is passed as
        // default.
        var onUpdateDatabaseResult = await ApiService.UpdateDatabaseAsync(ForceUpdate, default, SyncOrganization, SyncCustomers,
                                                                         SyncReports, SyncProducts, SyncBilling);

        if (string.IsNullOrWhiteSpace(onUpdateDatabaseResult))
        {
            NotificationService.ShowInfo(AppResources.UpdateOk);
        }
        else
        {
            NotificationService.ShowError(onUpdateDatabaseResult);
        }

        IsOnDataBaseUpdate = false;

        return;
    }

    [RelayCommand]
    private async Task IntegrateBillingData()
    {
        IsOnDataBaseUpdate = true;

        // A device that has a local server URL and is not the main device exchanges data with that
        // server instead, and this branch shows no notification.
        if (!string.IsNullOrWhiteSpace(ApiService.LocalServerUrl) && !ApiService.MainDevice)
        {
            // The uploads finish before the last update dates are read and the downloads start.
            await ApiService.SyncLocalProductsUpload();
            await ApiService.SyncLocalProductCategoriesUpload();
            await ApiService.SyncLocalCustomersUpload();
            await ApiService.SyncLocalDocumentsUpload();
            await ApiService.SyncLocalWorkingDocumentsUpload();

            var lastUpdataDates = DatabaseRepository.GetLastUpdateDate();

            // When ForceUpdate is on, null is passed instead of the stored date, asking for all
            // records rather than only changes since that date. Categories always download without
            // a date.
            await ApiService.SyncLocalProductsDownload(!ForceUpdate ? lastUpdataDates.LastUpdateProductsDate : null);
            await ApiService.SyncLocalProductCategoriesDowload();
            await ApiService.SyncLocalCustomersDownload(!ForceUpdate ? lastUpdataDates.LastUpdateCustomerDate : null);
            await ApiService.SyncLocalDocumentsDownload(!ForceUpdate ? lastUpdataDates.LastUpdateBillingDate : null);
        }
        else
        {
            var onIntegrateBillingDataResult = await ApiService.IntegrateBillingDataAsync();

            if (!string.IsNullOrWhiteSpace(onIntegrateBillingDataResult))
            {
                // The returned string is used as a translation key.
                NotificationService.ShowError(Resources.Strings.Languages.GetTranslation(onIntegrateBillingDataResult));
            }
            else
            {
                NotificationService.ShowInfo(AppResources.UpdateOk);
            }
        }

        IsOnDataBaseUpdate = false;

        return;
    }
    [RelayCommand]
    private async Task OnUpdateLocalFiles()
    {
        IsOnDataBaseUpdate = true;

        // Task.Run moves the file update off the calling thread.
        var error = await Task.Run(async () =>
        {
            return await ApiService.UpdateDatabaseLocalFilesAsync();
        });

        if (!string.IsNullOrWhiteSpace(error))
        {
            NotificationService.ShowError(error);
        }
        else
        {
            NotificationService.ShowInfo(AppResources.UpdateOk);
        }

        IsOnDataBaseUpdate = false;

        return;
    }

    partial void OnUseOfflineStorageChanged(bool value)
    {
        // Raises the command's CanExecuteChanged so that bound controls check again whether it can
        // run.
        IntegrateBillingDataCommand.NotifyCanExecuteChanged();
    }
}
