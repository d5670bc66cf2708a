/*
 * Registers this device with the server using credentials passed to the page. OnInit stores the
 * UserAuth and shows its username, and the register command sends the entered device name with
 * those credentials. On failure it shows a translated message, otherwise it navigates to the main
 * page. IsRegistering disables the command while a request is pending.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using EvneZo.MVVM;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Resources.Strings;
using EvneZo.Services;
using Strings = EvneZo.Resources.Strings.AppResources;
using EvneZo.Models;
using EvneZo.Icons;
using System.Resources;

namespace EvneZo.ViewModels
{
    public sealed partial class AppRegisterDevicePageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Stays null unless OnInit receives a UserAuth.
        /// </summary>
        private UserAuth userAuth;
        [ObservableProperty]
        private bool isRegistering = false;

        [ObservableProperty]
        private string deviceName;

        [ObservableProperty]
        private string username;
        public override void OnInit(object data)
        {
            var authentication = data as UserAuth;
            if (authentication != null)
            {
                userAuth = authentication;
                Username = userAuth.Username;
            }
        }

        /// <summary>
        /// Re-evaluates CanRegister so the command's enabled state follows the flag.
        /// </summary>
        partial void OnIsRegisteringChanged(bool value)
        {
            RegisterCommand.NotifyCanExecuteChanged();
        }

        [RelayCommand(CanExecute = nameof(CanRegister))]
        private async Task Register()
        {
            await SaveLocalCodeToServerAsync();
        }

        private bool CanRegister()
        {
            return !IsRegistering;
        }

        /// <summary>
        /// A non-blank API result is used as a translation key for an error message; a null or
        /// whitespace result counts as success.
        /// </summary>
        private async Task SaveLocalCodeToServerAsync()
        {
            IsRegistering = true;
            string result = await ApiService.RegisterDeviceAsync(DeviceName, userAuth.Username, userAuth.Password);
            if (!string.IsNullOrWhiteSpace(result))
            {
                MainWindow.ShowMessageBox(Strings.Error, Languages.GetTranslation(result), false, 20,
                                   PackIconMaterialKind.InformationOutline, AlertType.Info);
            }
            else
            {

                MainPageViewModel test = new MainPageViewModel();
                this.Navigate(test, true);
            }
            IsRegistering = false;
        }


    }
}
