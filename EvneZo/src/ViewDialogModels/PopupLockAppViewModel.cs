/*
 * Runs a lock screen flyout that re-authenticates a user locally. Init stores a callback and loads
 * the active users. Picking a user fills Username, and typing a Username clears the selection.
 * LoginCommand is enabled only when both the username and password are non-blank. Login resets the
 * menu and the admin flag, then authenticates. On success it passes CacheService.CurrentUser to
 * the callback, closes the flyouts and clears the password. A failure or an exception is shown in
 * a message box.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    public sealed class PopupLockAppViewModel : FlyoutViewModelBase
    {
        private Action<User> onLogin = null;
        private string username;
        private string password;
        private bool isLoggingIn = false;
        private IEnumerable<CurrentUser> users;
        private CurrentUser selectedUser;
        private string photoLoginPath;

        public RelayCommand GoNormalLoginCommand { get; private set; }
        public RelayCommand CloseCommand { get; private set; }
        public AsyncRelayCommand LoginCommand { get; private set; }
        public AsyncRelayCommand DoLoginCommand { get; private set; }

        public PopupLockAppViewModel()
        {
            GoNormalLoginCommand = new RelayCommand(OnGoNormalLogin);
            CloseCommand = new RelayCommand(OnCloseApp, CanCloseApp);
            LoginCommand = new AsyncRelayCommand(Login, CanLogin);
            // DoLoginCommand has no CanExecute, so it can start Login even while LoginCommand is
            // disabled.
            DoLoginCommand = new AsyncRelayCommand(DoLogin);
        }

        public void Init(Action<User> onLogin)
        {
            this.onLogin = onLogin;
            Users = DatabaseRepository.GetUsersActive();
        }

        public string Username
        {
            get { return username; }
            set
            {
                SetProperty(ref username, value);
                // Typing a name drops any picked user, so the selection cannot disagree with the
                // text.
                SelectedUser = null;
                LoginCommand.NotifyCanExecuteChanged();
            }
        }
        public string Password
        {
            get { return password; }
            set 
            { 
                SetProperty(ref password, value);
                LoginCommand.NotifyCanExecuteChanged();
            }
        }
        public bool IsLoggingIn
        {
            get { return isLoggingIn; }
            set { SetProperty(ref isLoggingIn, value); }
        }
        public IEnumerable<CurrentUser> Users
        {
            get { return users; }
            set { SetProperty(ref users, value); }
        }
        public CurrentUser SelectedUser
        {
            get { return selectedUser; }
            set
            {
                // Username is set before selectedUser because the Username setter nulls
                // SelectedUser. Storing the value afterwards is what keeps the picked user
                // selected.
                if (value != null)
                    Username = value.UserName;
                SetProperty(ref selectedUser, value);
            }
        }
        public string PhotoLoginPath
        {
            get { return photoLoginPath; }
            set { SetProperty(ref photoLoginPath, value); }
        }

        private void OnGoNormalLogin()
        {
        }

        private bool CanLogin()
        {
            return !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password);
        }

        private async Task Login()
        {
            // Stops re-entry while an attempt is running, and both commands share this guard.
            if (IsLoggingIn)
                return;

            IsLoggingIn = true;
            try
            {
                // This is checked again because DoLoginCommand bypasses CanLogin.
                if (string.IsNullOrWhiteSpace(Password))
                {
                    IsLoggingIn = false;
                    MainWindow.ShowMessageBox(AppResources.UILogin, AppResources.NoPassword, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
                    return;
                }

                // The menu and admin flag are reset before authenticating, so they stay reset even
                // if the attempt fails.
                MainDataSource.ResetMenu();
                CacheService.IsUserAdmin = false;
                bool authenticated = await ApiService.AuthenticateLocalAsync(Username, Password);
                if (!authenticated)
                {
                    MainWindow.ShowMessageBox(AppResources.UILogin, AppResources.LoginFailed, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
                } else
                {
                    onLogin?.Invoke(CacheService.CurrentUser);
                    MainWindow.CloseFlyouts();
                    // Clearing the password also disables LoginCommand through the Password
                    // setter.
                    Password = string.Empty;
                }

            } catch (Exception ex)
            {
              // Because exceptions are caught here, execution always reaches the IsLoggingIn reset
              // below.
              MainWindow.ShowMessageBox(AppResources.UILogin, ex.Message, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
            }
            IsLoggingIn = false;
        }
        private async Task DoLogin()
        {
            await Login();
        }

        private bool CanCloseApp()
        {
            return false;
        }
        private void OnCloseApp()
        {
        }
    }
}
