/*
 * Lists all users and saves the edited user's properties on a thread-pool thread. The permissions
 * command opens a properties dialog for the selected user and then reloads the page. The command
 * is enabled only while a record is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Users list: saves the edited user's properties, and opens the user properties dialog,
    /// where the picture and the module permissions are edited.
    /// </summary>
    public sealed class UsersPageViewModel : MasterDataPageViewModel<User>
    {
        public UsersPageViewModel() : base(AppModule.ListUsers)
        {
            // The can-execute check keeps the dialog from opening without a user to edit.
            PermissionsCommand = new AsyncRelayCommand(OnPermissions, () => SelectedRecord != null);
        }

        public AsyncRelayCommand PermissionsCommand { get; }
        private async Task OnPermissions()
        {
            var vm = new DialogUserPropertiesViewModel();
            vm.Init(SelectedRecord);
            MainWindow.ShowDialog(vm);
            // The page is reloaded after ShowDialog returns, so changes saved in the dialog show
            // up in the list.
            await GetRecordsPageAsync();
        }

        public override void SelectedRecordChanged()
        {
            base.SelectedRecordChanged();
            // Without this re-evaluation, the permissions button would keep its enabled state from
            // the previous selection.
            PermissionsCommand.NotifyCanExecuteChanged();
        }

        public override Task<int> GetRecordsCountAsync()
        {
            return Task.Run(() => Load().Count());
        }

        public override async Task GetRecordsPageAsync()
        {
            SetPage(await Task.Run(Load));
            await base.GetRecordsPageAsync();
        }

        protected override Task SaveRecordAsync(User record)
        {
            return Task.Run(() => DatabaseRepository.UpdateUserProperties(record));
        }

        private IEnumerable<User> Load() => DatabaseRepository.GetUsersAll();
    }
}
