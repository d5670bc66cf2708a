using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Login page: checks the user against the local password hash and opens the main page.
    /// </summary>
    public class LoginPageViewModel : BasePageViewModel
    {
        private string username;
        private string password;
        private bool isLoggingIn;

        public LoginPageViewModel()
        {
            LoginCommand = new AsyncRelayCommand(OnLogin, CanLogin);
        }

        public string Username
        {
            get => username;
            set
            {
                SetProperty(ref username, value);
                LoginCommand.NotifyCanExecuteChanged();
            }
        }

        public string Password
        {
            get => password;
            set
            {
                SetProperty(ref password, value);
                LoginCommand.NotifyCanExecuteChanged();
            }
        }

        public bool IsLoggingIn
        {
            get => isLoggingIn;
            set => SetProperty(ref isLoggingIn, value);
        }

        public AsyncRelayCommand LoginCommand { get; }
        private bool CanLogin()
        {
            return !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password);
        }

        /// <summary>
        /// A refused login shows a message and stays on the page. On success the user's denied
        /// modules are cached (the menu is filtered by them) and the main page opens; a device
        /// that has no server code yet, outside training mode, is sent to registration first.
        /// </summary>
        private async Task OnLogin()
        {
            if (IsLoggingIn)
                return;

            IsLoggingIn = true;
            try
            {
                // The menu and the permissions of the previous user are dropped before the check.
                MainDataSource.ResetMenu();
                CacheService.IsUserAdmin = false;
                CacheService.UserDeniedModules = null;

                if (!await ApiService.AuthenticateLocalAsync(Username, Password))
                {
                    MainWindow.ShowMessageBox(AppResources.UILogin, AppResources.LoginFailed, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
                    return;
                }

                var user = CacheService.CurrentUser;
                CacheService.IsUserAdmin = CurrentUser.IsUserNameAdmin(user.UserName);
                CacheService.UserDeniedModules = DatabaseRepository.GetUserDeniedModules(user.UserId);

                var settings = LocalSettingsManager.GetLocalSettings();
                if (!settings.IntrainingMode && string.IsNullOrWhiteSpace(settings.AppServerCode))
                {
                    Navigate(new AppRegisterDevicePageViewModel(), new UserAuth { Username = Username, Password = Password });
                    return;
                }

                Password = string.Empty;
                Navigate(new MainPageViewModel());
            }
            finally
            {
                IsLoggingIn = false;
            }
        }
    }
}
