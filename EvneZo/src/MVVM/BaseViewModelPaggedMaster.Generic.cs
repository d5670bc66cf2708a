using EvneZo.Infrastructure;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace EvneZo.MVVM
{
    /// <summary>
    /// ViewModel base for a master grid page with paging, searching, and common actions.
    /// </summary>
    /// <typeparam name="Master">Record type bound to the grid.</typeparam>
    public abstract class BaseViewModelPaggedMaster<Master> : BasePageViewModel
    {
        #region Properties

        /// <summary>
        /// Controls whether the pager info is displayed.
        /// </summary>
        public bool ShowPaggerInfo { get; set; } = true;

        /// <summary>
        /// Minimum search length required before filtering updates. Negative disables enforcement.
        /// </summary>
        public int MinSearchLength { get; set; } = -1;

        /// <summary>
        /// Initializes commands used by the master list page.
        /// </summary>
        public BaseViewModelPaggedMaster()
        {
            // Pagination commands
            RefreshCommand = new AsyncRelayCommand(OnRefresh, CanRefresh);
            FirstPageCommand = new AsyncRelayCommand(OnFirstPage, CanFirstPage);
            BackPageCommand = new AsyncRelayCommand(OnBackPage, CanBackPage);
            NextPageCommand = new AsyncRelayCommand(OnNextPage, CanNextPage);
            LastPageCommand = new AsyncRelayCommand(OnLastPage, CanLastPage);

            // Export commands
            PdfFileCommand = new RelayCommand(OnPdfFile, CanPdfFile);
            ExcelFileCommand = new RelayCommand(OnExcelFile, CanExcelFile);

            // Synchronization commands
            SyncCommand = new RelayCommand(OnSync);
            SyncTotalCommand = new RelayCommand(OnSyncTotal);

            // Search command
            SearchRecordsCommand = new AsyncRelayCommand(OnSearchRecords);
        }

        // Page/paging state
        public int NumberOfRecords { get; set; }
        public int NumberOfPages { get; set; }
        public int Skip { get; set; }

        /// <summary>
        /// Starts at 10 so Take is never zero before a subclass sets it; zero would make the page
        /// count divide by zero and throw.
        /// </summary>
        private int take = 10;
        /// <summary>
        /// Number of records to display per page.
        /// Updates trigger a repage of the list.
        /// </summary>
        public int Take
        {
            get => take;
            set
            {
                // Any new value, even the same one, restarts paging from the first page and
                // refetches the count; the task is not awaited, so the setter returns before the
                // reload ends.
                SetProperty(ref take, value);
                InitPaggerAsync().SafeFireAndForget();
            }
        }
        private bool showColumnEditor;
        /// <summary>
        /// Indicates whether the UI should display a column chooser.
        /// </summary>
        public bool ShowColumnEditor
        {
            get => showColumnEditor;
            set { SetProperty(ref showColumnEditor, value); }
        }
        private bool showCustomFilter;
        /// <summary>
        /// Indicates whether the UI should display advanced filter inputs.
        /// </summary>
        public bool ShowCustomFilter
        {
            get => showCustomFilter;
            set { SetProperty(ref showCustomFilter, value); }
        }
        private string paggerInfo;
        /// <summary>
        /// Human-readable pager summary (e.g., “1 a 10 de 234”).
        /// </summary>
        public string PaggerInfo
        {
            get => paggerInfo;
            set { SetProperty(ref paggerInfo, value); }
        }
        private bool isloading;
        /// <summary>
        /// True while a data operation is in progress.
        /// </summary>
        public bool IsLoading
        {
            get => isloading;
            set { SetProperty(ref isloading, value); }
        }

        private string search;
        /// <summary>
        /// Search expression applied to list results when supported.
        /// </summary>
        public string Search
        {
            get => search;
            set
            {
                SetProperty(ref search, value);
                // Every keystroke starts a reload, gated by MinSearchLength in InitPagger;
                // overlapping reloads are not cancelled, and the one that finishes last sets the
                // visible page.
                InitPagger().SafeFireAndForget();
            }
        }

        private bool showActive;
        /// <summary>
        /// Toggling “active only” filter updates the search/result query.
        /// </summary>
        public bool ShowActive
        {
            get => showActive;
            set
            {
                SetProperty(ref showActive, value);
                // Toggling always reloads from the first page, whatever the search length.
                InitPaggerToogleActive().SafeFireAndForget();
            }
        }
        private IList<Master> records;
        /// <summary>
        /// Current result set for the master grid (non-observable).
        /// </summary>
        public IList<Master> Records
        {
            get => records;
            set { SetProperty(ref records, value); }
        }
        private ObservableCollection<Master> recordscollection;
        /// <summary>
        /// Observable collection version of the result set (optional binding target).
        /// </summary>
        public ObservableCollection<Master> RecordsCollection
        {
            get => recordscollection;
            set { SetProperty(ref recordscollection, value); }
        }

        private Master selectedRecord;
        /// <summary>
        /// Currently selected record in the grid; calls <see cref="SelectedRecordChanged"/>.
        /// </summary>
        public Master SelectedRecord
        {
            get => selectedRecord;
            set
            {
                SetProperty(ref selectedRecord, value);
                // The hook is marshalled to the UI thread because the setter may run from a
                // background continuation.
                MainWindow.RunOnUI(() => { SelectedRecordChanged(); });
            }
        }

        #endregion

        #region Commands

        public AsyncRelayCommand RefreshCommand { get; }
        private bool CanRefresh()
        {
            // A grid may bind to either Records or RecordsCollection, so both are checked; if both
            // are null or empty the command stays disabled.
            return (Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any());
        }
        private async Task OnRefresh()
        {
            await GetRecordsPageAsync();
        }

        public AsyncRelayCommand FirstPageCommand { get; }
        private bool CanFirstPage()
        {
            return ((Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any())) && Skip > 0;
        }
        private async Task OnFirstPage()
        {
            Skip = 0;
            await GetRecordsPageAsync();
        }

        public AsyncRelayCommand BackPageCommand { get; }
        private bool CanBackPage()
        {
            return ((Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any())) && Skip > 0;
        }
        private async Task OnBackPage()
        {
            // Skip only drops below zero if it was not a multiple of Take; with Take 10 and Skip
            // 10 it returns to 0.
            Skip -= Take;
            await GetRecordsPageAsync();
        }

        public AsyncRelayCommand NextPageCommand { get; }
        private bool CanNextPage()
        {
            // With 25 records and Take 10, Next is enabled for Skip 0 and 10 (both below 15) and
            // disabled at Skip 20, the last page.
            return ((Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any())) && Skip < NumberOfRecords - Take;
        }
        private async Task OnNextPage()
        {
            Skip += Take;
            await GetRecordsPageAsync();
        }

        public AsyncRelayCommand LastPageCommand { get; }
        private bool CanLastPage()
        {
            // With 25 records, Take 10 and 3 pages, the last page starts at Skip 20; at zero pages
            // this bound is negative, so the command stays disabled.
            return ((Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any())) && Skip < (NumberOfPages - 1) * Take;
        }
        private async Task OnLastPage()
        {
            // NumberOfPages must already be computed by AfterRecordsLoad; if it is 0 this sets
            // Skip to minus Take.
            Skip = (NumberOfPages - 1) * Take;
            await GetRecordsPageAsync();
        }

        public RelayCommand PdfFileCommand { get; }
        private bool CanPdfFile()
        {
            return (Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any());
        }
        private void OnPdfFile()
        {
            GeneratePdfFile();
        }

        public RelayCommand ExcelFileCommand { get; }
        private bool CanExcelFile()
        {
            return (Records != null && Records.Any()) || (RecordsCollection != null && RecordsCollection.Any());
        }
        private void OnExcelFile()
        {
            GenerateExcelFile();
        }
        public RelayCommand SyncCommand { get; }
        private void OnSync()
        {
            Sync();
        }

        public RelayCommand SyncTotalCommand { get; }
        private void OnSyncTotal()
        {
            SyncTotal();
        }

        public AsyncRelayCommand SearchRecordsCommand { get; }
        private async Task OnSearchRecords()
        {
            await InitPaggerAsync();
        }

        #endregion

        #region Pagner

        /// <summary>
        /// Main method to initialize the pagger, calling sub methods need for a complete load.
        /// </summary>
        /// <returns></returns>
        public virtual async Task InitPaggerAsync()
        {
            // The placeholder text stays until RefreshPaggerInfo replaces it after the page load.
            PaggerInfo = AppResources.Loading;
            // Skip is reset before counting so a narrower filter cannot leave the page offset
            // beyond the new total.
            Skip = 0;
            // The count must be set before the page load, because AfterRecordsLoad derives the
            // page count and the pager text from it.
            NumberOfRecords = await GetRecordsCountAsync();
            await GetRecordsPageAsync();
        }
        protected async Task RefreshPagger()
        {
            await InitPaggerAsync();
        }
        protected async Task InitPagger()
        {
            // A negative MinSearchLength always reloads; a positive one reloads only once the text
            // reaches that length, so clearing the search does not reload; zero never reloads.
            if ((MinSearchLength > 0 && (Search?.Length ?? 0) >= MinSearchLength) || (MinSearchLength < 0))
            {
                await InitPaggerAsync();
            }
        }
        protected async Task InitPaggerToogleActive()
        {
            await InitPaggerAsync();
        }
        /// <summary>
        /// Subclasses override this to return the total for the current filter; the base returns 0,
        /// which shows NoData.
        /// </summary>
        public virtual async Task<int> GetRecordsCountAsync()
        {
            var data = 0;

            return await Task.FromResult(data);

        }

        public virtual async Task GetRecordsPageAsync()
        {
            // The base load runs synchronously; subclasses that override the async form must still
            // call AfterRecordsLoad themselves.
            GetRecordsPage();
            await Task.FromResult(0);
        }
        public virtual void GetRecordsPage()
        {
            AfterRecordsLoad();
        }
        /// <summary>
        /// Must run after NumberOfRecords and Skip are final, since both the page count and the
        /// text derive from them.
        /// </summary>
        public void AfterRecordsLoad()
        {
            //calculate the amount of pages
            NumberOfPages = (int)Math.Ceiling((decimal)NumberOfRecords / (decimal)Take);

            //refresh the pagner commands
            RefreshPaggerCommands();
            //refresh the pagger info
            RefreshPaggerInfo();
        }
        public virtual void RefreshPaggerInfo()
        {
            if (NumberOfRecords == 0)
            {
                PaggerInfo = EvneZo.Resources.Strings.AppResources.NoData;
                return;
            }

            // With Skip 20, Take 10 and 25 records this shows "21 a 25 de 25"; the Min keeps the
            // last page from reading past the total.
            PaggerInfo = $"{Skip + 1} a {Math.Min(Skip + Take, NumberOfRecords)} de {NumberOfRecords}";
        }
        public virtual void RefreshPaggerCommands()
        {
            // Command state changes raise CanExecuteChanged, which bound controls must receive on
            // the UI thread.
            MainWindow.RunOnUI(() =>
            {
                RefreshCommand.NotifyCanExecuteChanged();
                FirstPageCommand.NotifyCanExecuteChanged();
                BackPageCommand.NotifyCanExecuteChanged();
                NextPageCommand.NotifyCanExecuteChanged();
                LastPageCommand.NotifyCanExecuteChanged();
                PdfFileCommand.NotifyCanExecuteChanged();
                ExcelFileCommand.NotifyCanExecuteChanged();
            });
        }

        public virtual void SelectedRecordChanged()
        {
            //Complete by the needs of the UI
        }
        public virtual void GeneratePdfFile()
        {
            //Complete by the needs of the UI
        }
        public virtual void GenerateExcelFile()
        {
            //Complete by the needs of the UI
        }
        public virtual void Sync()
        {
            //Complete by the needs of the UI
        }
        public virtual void SyncTotal()
        {
            //Complete by the needs of the UI
        }
        #endregion
    }
}
