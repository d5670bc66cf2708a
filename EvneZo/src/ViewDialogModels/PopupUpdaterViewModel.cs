/*
 * Drives an update dialog that shows the running version, lets the user check for a newer one and
 * then install it. DevicesVersion holds the latest check result, and null is treated as no update
 * found. Both the three displayed texts and whether UpdateCommand can run depend on it. Init or a
 * check sets it, then SetMessages refreshes the texts, and IsOnUpdate is true while a check or
 * install runs.
 */
using CommunityToolkit.Mvvm.Input;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    public sealed class PopupUpdaterViewModel : MVVM.BaseDialogViewModel
    {
        private string title;
        private string titleMessage;
        private string updateMessage;
        private Models.DevicesVersion devicesVersion;
        private string searchProduct;
        private string currentVersion;
        private bool isOnUpdate;

        public PopupUpdaterViewModel()
        {            
            CheckForUpdatesCommand = new AsyncRelayCommand(OnCheckForUpdates);
            UpdateCommand = new AsyncRelayCommand(OnUpdateApp, CanUpdate);
            // The running version is read once, at construction, and not refreshed after an
            // install.
            CurrentVersion = Updater.GetCurrentVersion().ToString();
            // With DevicesVersion still null here, the texts start in the searching or no-update
            // state.
            SetMessages();
        }

        /// <summary>
        /// Lets the opener pass an already known check result so the dialog opens showing it.
        /// </summary>
        public void Init(Models.DevicesVersion devicesVersion)
        {
            DevicesVersion = devicesVersion;
            SetMessages();
        }

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public string TitleMessage
        {
            get => titleMessage;
            set => SetProperty(ref titleMessage, value);
        }

        public string UpdateMessage
        {
            get => updateMessage;
            set => SetProperty(ref updateMessage, value);
        }

        public Models.DevicesVersion DevicesVersion
        {
            get => devicesVersion;
            set
            {
                SetProperty(ref devicesVersion, value);
                // The can-execute notification is raised only off background threads, so an
                // assignment from a background thread leaves the update button's enabled state
                // unchanged.
                if (!System.Threading.Thread.CurrentThread.IsBackground)
                {
                    UpdateCommand.NotifyCanExecuteChanged();
                }

            }
        }

        public string SearchProducts
        {
            get => searchProduct;
            set => SetProperty(ref searchProduct, value);
        }

        public string CurrentVersion
        {
            get => currentVersion;
            set => SetProperty(ref currentVersion, value);
        }

        public bool IsOnUpdate
        {
            get => isOnUpdate;
            set => SetProperty(ref isOnUpdate, value);
        }

        public AsyncRelayCommand CheckForUpdatesCommand { get; private set; }

        private async Task OnCheckForUpdates()
        {
            IsOnUpdate = true;
            // Assigning through the property, not the field, is what re-evaluates CanUpdate after
            // the check.
            DevicesVersion = await Updater.CheckForUpdatesAsync();
            SetMessages();
            IsOnUpdate = false;
        }


        public AsyncRelayCommand UpdateCommand { get; private set; }

        private bool CanUpdate()
        {
            // Updating is allowed only once a check result exists.
            return DevicesVersion != null;            
        }

        private async Task OnUpdateApp()
        {
            IsOnUpdate = true;
            await Updater.DoUpdatesAsync(MainNotificationService);
            IsOnUpdate = false;
        }


        /// <summary>
        /// Picks one of two fixed sets of resource texts, with no text taken from the version data
        /// itself.
        /// </summary>
        private void SetMessages()
        {
            if(DevicesVersion != null)
            {
                Title = Resources.Strings.AppResources.UpdateAvailable;
                TitleMessage = Resources.Strings.AppResources.UpdateAvailableMessage;
                UpdateMessage = Resources.Strings.AppResources.NewVersionFound;
            } else
            {
                Title = Resources.Strings.AppResources.SearchUpdate;
                TitleMessage = Resources.Strings.AppResources.UpdaterMessage;
                UpdateMessage = Resources.Strings.AppResources.NoUpdatesFound;
            }
        }
             
    }
}
