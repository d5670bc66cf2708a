/*
 * Keeps a menu page of data tables behind per-module permissions from CacheService, and opens each
 * list page from it. The page itself needs ListTables; without it the user sees an error and is
 * sent to the main page. Each [RelayCommand] method becomes a toolkit-generated command bound by
 * the view. It first calls the private HavePermission helper, which shows a message and returns
 * false when access is denied, and only then navigates to a newly created page view model. Going
 * back always returns to the main page.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels;

public sealed partial class DbTablesPageViewModel : BasePageViewModel
{
    public override void OnInit(object data)
    {
        // Returning early skips base.OnInit, so a page the user may not open is never initialized.
        if (CacheService.HavePermission(AppModule.ListTables) == false)
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
            Navigate<MainPageViewModel>(new MainPageViewModel());
            return;
        }

        base.OnInit(data);
    }
    public override void OnGoBack() => Navigate<MainPageViewModel>(new MainPageViewModel());

    /// <summary>
    /// Wraps the cache lookup so every navigation command shows the same denial message; callers
    /// only need to return when it gives false.
    /// </summary>
    private bool HavePermission(AppModule module)
    {
        var result = CacheService.HavePermission(module);
        if (!result)
        {
            MainWindow.ShowMessageBox(AppResources.Permissions, @"Não têm permissão para aceder a este módulo", true, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
        }

        return result;
    }

    [RelayCommand]
    private void OnGoToProducts()
    {
        if (HavePermission(AppModule.ListProducts) == false)
        {
            return;
        }

        Navigate<ProductsPageViewModel>(new ProductsPageViewModel());
    }

    [RelayCommand]
    private void OnGoToCustomers()
    {
        if (HavePermission(AppModule.ListCustomers) == false)
        {
            return;
        }

        Navigate<CustomersPageViewModel>(new CustomersPageViewModel());
    }

    [RelayCommand]
    private void OnGoToSuppliers()
    {
        if (HavePermission(AppModule.ListSuppliers) == false)
        {
            return;
        }

        Navigate<SuppliersPageViewModel>(new SuppliersPageViewModel());
    }

    [RelayCommand]
    private void OnGoToBillingNumbers()
    {
        if (HavePermission(AppModule.ListBillingNumbers) == false)
        {
            return;
        }

        Navigate<BillingNumbersPageViewModel>(new BillingNumbersPageViewModel());
    }

    [RelayCommand]
    private void OnGoToPaymentMechanisms()
    {
        if (HavePermission(AppModule.ListPaymentMechanisms) == false)
        {
            return;
        }

        Navigate<PaymentMechanismsPageViewModel>(new PaymentMechanismsPageViewModel());
    }

    [RelayCommand]
    private void OnGoToCurrency()
    {
        // The currency page is guarded by the Admin module rather than by a list-specific one.
        if (HavePermission(AppModule.Admin) == false)
        {
            return;
        }

        Navigate<CurrenciesPageViewModel>(new CurrenciesPageViewModel());
    }

    [RelayCommand]
    private void OnGoToVats()
    {
        if (HavePermission(AppModule.ListVats) == false)
        {
            return;
        }

        Navigate<VatsPageViewModel>(new VatsPageViewModel());
    }

    [RelayCommand]
    private void OnGoToRetentionTaxes()
    {
        // Retention taxes use the same ListVats permission as the VAT page, so a user who can open
        // one can open the other.
        if (HavePermission(AppModule.ListVats) == false)
        {
            return;
        }

        Navigate<RetentionTaxesPageViewModel>(new RetentionTaxesPageViewModel());
    }

    [RelayCommand]
    private void OnGoToUsers()
    {
        if (HavePermission(AppModule.ListUsers) == false)
        {
            return;
        }

        Navigate<UsersPageViewModel>(new UsersPageViewModel());
    }

    [RelayCommand]
    private void OnGoToReports()
    {
        if (HavePermission(AppModule.ListReports) == false)
        {
            return;
        }

        Navigate<ReportsPageViewModel>(new ReportsPageViewModel());
    }
    
    [RelayCommand]
    private void OnGoToEcommerce()
    {
        if (HavePermission(AppModule.ListEcommerce) == false)
        {
            return;
        }

        Navigate<EcommercePageViewModel>(new EcommercePageViewModel());
    }
}
