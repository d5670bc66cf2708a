/*
 * Base for page view models that send navigation through a shared navigation service, letting the
 * current page refuse to leave through CanClose. Each page registers itself as the service's
 * single load callback when it is constructed, and when that callback fires it runs OnInit and
 * then OnInitAsync once with the passed data. A target page is usually built before the current
 * page agrees to leave, so a refusal registers the current page again. The constructor also wires
 * the GoToMain, GoBack and LogOff commands.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.ViewModels;
using System.Threading.Tasks;

namespace EvneZo.MVVM
{
    public class BasePageViewModel : BaseViewModel
    {
        private readonly INavigationService navigationService;

        private bool isloaded;

        public BasePageViewModel()
        {
            GoToMainCommand = new RelayCommand(OnGoToMain);
            LogOffCommand = new RelayCommand(OnLogOff);
            GoBackCommand = new RelayCommand(OnGoBack);
            // The service must be resolved before InitNavigation, which skips registration while
            // it is null.
            navigationService = AppBootstrap.Resolve<INavigationService>();
            InitNavigation();
        }

        #region Navigation services 
        public void Navigate<T>(T viewModel) where T : BindableBase
        {
            if (CanClose())
            {
                navigationService.Navigate(viewModel);
                ClearNavigation();
            }
            else
            {
                // The refused page was built already and took the load callback; this page stays.
                InitNavigation();
            }
        }

        public void Navigate<T>(T viewModel, object parameter) where T : BindableBase
        {
            if (CanClose())
            {
                navigationService.Navigate(viewModel, parameter);
                ClearNavigation();
            }
            else
            {
                InitNavigation();
            }
        }

        /// <summary>
        /// No else branch is needed here: going back builds no new page, so the callback stays with
        /// this page on refusal.
        /// </summary>
        public void GoBack()
        {
            if (CanClose())
            {
                navigationService.GoBack();
                ClearNavigation();
            }
        }

        public void ClearHistory()
        {
            navigationService.ClearHistory();
        }

        public void Refresh()
        {
            navigationService.Refresh();
        }

        private void InitNavigation()
        {
            if (navigationService != null)
            {                
                // This is a single delegate, not an event. Each page constructed replaces the
                // previous page's handler; a refused Navigate hands it back to the page that stays.
                navigationService.LoadComplete = NavigationService_LoadCompleted;
            }
        }        

        private void ClearNavigation()
        {
        }        

        /// <summary>
        /// The flag makes this run at most once per page instance, and later callbacks return at
        /// once. OnInit finishes before OnInitAsync starts.
        /// </summary>
        private async void NavigationService_LoadCompleted(object data)
        {
            if (isloaded)
            {
                return;
            }

            isloaded = true;
            OnInit(data);
            await OnInitAsync(data).ConfigureAwait(false);
        }

        /// <summary>
        /// Override to return false to keep the user on this page; every method here that leaves
        /// the page, except log off, consults it.
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }

        public virtual void OnInit(object data)
        {
        }

        public virtual Task OnInitAsync(object data)
        {
            return Task.CompletedTask;
        }
        #endregion

        #region Common Commands
        /// <summary>
        /// Command to go to the main page
        /// </summary>
        public RelayCommand GoToMainCommand { get; }
        public virtual void OnGoToMain()
        {
            if (CanClose())
            {
                // The main page is built only after CanClose agrees, so a refusal here never moves
                // the load callback away from this page.
                navigationService.Navigate(new MainPageViewModel());
                ClearNavigation();
            }
        }

        /// <summary>
        /// Command to go back in the navigation
        /// </summary>
        public RelayCommand GoBackCommand { get; }
        public virtual void OnGoBack()
        {
            if (CanClose())
            {
                navigationService.GoBack();
                ClearNavigation();
            }
        }

        /// <summary>
        /// Command to go to the login page
        /// </summary>
        public RelayCommand LogOffCommand { get; }
        /// <summary>
        /// Log off skips CanClose and clears the cached denied modules. It opens the simplified
        /// login page when the local device asks for it, and otherwise the full login page.
        /// </summary>
        private void OnLogOff()
        {
            CacheService.UserDeniedModules = null;

            if (!CacheService.LocalDevice.ShowSimplifiedLogin)
            {
                navigationService.Navigate(new LoginPageViewModel());
                return;
            }

            navigationService.Navigate(new LoginSimplePageViewModel());
        }
        #endregion
    }
}
