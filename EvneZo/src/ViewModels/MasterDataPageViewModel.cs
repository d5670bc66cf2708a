using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Common part of the master-data pages: the module permission is checked when the page
    /// loads, the records are paged by the subclass, and the save command writes the selected
    /// record through the repository's update member, then reloads the page.
    /// </summary>
    public abstract class MasterDataPageViewModel<T> : BaseViewModelPaggedMaster<T> where T : class
    {
        private readonly AppModule module;

        protected MasterDataPageViewModel(AppModule module)
        {
            this.module = module;
            SaveCommand = new AsyncRelayCommand(OnSave, CanSave);
        }

        public override async Task OnInitAsync(object data)
        {
            if (!CacheService.HavePermission(module))
            {
                MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
                Navigate(new MainPageViewModel());
                return;
            }

            await InitPaggerAsync();
        }

        public AsyncRelayCommand SaveCommand { get; }
        private bool CanSave() => SelectedRecord != null;
        private async Task OnSave()
        {
            await SaveRecordAsync(SelectedRecord);
            await InitPaggerAsync();
        }

        /// <summary>
        /// Writes the edited record.
        /// </summary>
        protected abstract Task SaveRecordAsync(T record);

        public override void SelectedRecordChanged()
        {
            SaveCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// For tables the repository returns whole: the count is the list's, and the current
        /// page is cut from it.
        /// </summary>
        protected void SetPage(IEnumerable<T> all)
        {
            var list = all?.ToList() ?? new List<T>();
            NumberOfRecords = list.Count;
            Records = list.Skip(Skip).Take(Take).ToList();
        }
    }
}
