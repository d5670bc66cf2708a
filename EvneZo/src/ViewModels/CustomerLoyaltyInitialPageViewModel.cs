/*
 * Each command builds a fresh page view model on every press and navigates to it. The permission
 * check runs later, in OnInit, so the commands exist even for a user who is then turned away.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Entry page of the customer loyalty module: leads to the customer editor, the customers
    /// list and the loyalty options.
    /// </summary>
    public sealed class CustomerLoyaltyInitialPageViewModel : BasePageViewModel
    {
        public CustomerLoyaltyInitialPageViewModel()
        {
            CustomerCommand = new RelayCommand(() => Navigate(new CustomerLoyaltyPageViewModel()));
            CustomersListCommand = new RelayCommand(() => Navigate(new CustomerLoyaltyListPageViewModel()));
            OptionsCommand = new RelayCommand(() => Navigate(new CustomerLoyaltyOptionsPageViewModel()));
        }

        public override void OnInit(object data)
        {
            // Without the CustomerLoyalty permission, the error message is shown and the main page
            // opens in place of this one.
            if (!CacheService.HavePermission(AppModule.CustomerLoyalty))
            {
                MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
                Navigate(new MainPageViewModel());
            }
        }

        public RelayCommand CustomerCommand { get; }

        public RelayCommand CustomersListCommand { get; }

        public RelayCommand OptionsCommand { get; }
    }
}
