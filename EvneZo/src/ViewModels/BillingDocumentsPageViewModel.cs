/*
 * Lists billing documents page by page once the user holds the list permission; otherwise it shows
 * an error and goes back to the main page. The pager then asks for a count and for pages. Both go
 * through GetRange, which runs the repository query on a worker thread with the search text and
 * every other filter left empty.
 */
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Billing documents list, newest first; the search matches document numbers (several can
    /// be given, separated by ';').
    /// </summary>
    public sealed class BillingDocumentsPageViewModel : BaseViewModelPaggedMaster<DocumentHeader>
    {
        public override async Task OnInitAsync(object data)
        {
            if (!CacheService.HavePermission(AppModule.ListDocuments))
            {
                MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
                Navigate(new MainPageViewModel());
                return;
            }

            await InitPaggerAsync();
        }

        public override Task<int> GetRecordsCountAsync()
        {
            // A one-row page is enough, since the result carries the total number of matching
            // rows.
            return Task.Run(() => GetRange(0, 1).NumberOfRows);
        }

        public override async Task GetRecordsPageAsync()
        {
            var data = await Task.Run(() => GetRange(Skip, Take));
            Records = data.Data;
            NumberOfRecords = data.NumberOfRows;
            await base.GetRecordsPageAsync();
        }

        private PaggedData<DocumentHeader> GetRange(int skip, int take)
        {
            return DatabaseRepository.GetBillingDocumentsRange(skip, take, Search, null, null, 0, 0, 0, 0, false, null, SortDirection.NONE);
        }
    }
}
