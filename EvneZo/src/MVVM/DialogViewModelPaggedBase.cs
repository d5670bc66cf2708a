/*
 * Base view model for a dialog that shows a paged record list. The paging commands move Skip, and
 * each reload goes through GetRecordsPageAsync, which recomputes NumberOfPages, refreshes the
 * commands' CanExecute state and rebuilds the pager text. Setting Take, Search or ShowActive
 * restarts the list at the first page through InitPaggerAsync without awaiting it. Subclasses
 * supply the data by overriding GetRecordsCountAsync and GetRecordsPageAsync; the defaults load
 * nothing and report zero records. The count must be known before a page loads, because the page
 * count and the pager text are both derived from NumberOfRecords.
 */
using EvneZo.Infrastructure;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace EvneZo.MVVM
{
    public abstract class DialogViewModelPaggedBase<Master> : BaseDialogViewModel
    {
        public bool ShowPaggerInfo { get; set; } = true;
        /// <summary>
        /// A negative value makes every Search change reload the list, a positive value requires
        /// Search to be at least that many characters long, and zero stops Search changes from
        /// reloading at all.
        /// </summary>
        public int MinSearchLength { get; set; } = -1;
        public DialogViewModelPaggedBase()
        {
            // Pagination commands
            RefreshCommand = new AsyncRelayCommand(new Func<Task>(OnRefresh), new Func<bool>(CanRefresh));
            // First, Back and Next use RelayCommand with async void handlers, so the command does
            // not track when the reload finishes; Refresh and Last use AsyncRelayCommand instead.
            FirstPageCommand = new RelayCommand(OnFirstPage, CanFirstPage);
            BackPageCommand = new RelayCommand(OnBackPage, CanBackPage);
            NextPageCommand = new RelayCommand(OnNextPage, CanNextPage);
            LastPageCommand = new AsyncRelayCommand(new Func<Task>(OnLastPage), new Func<bool>(CanLastPage));

            // Export commands
            PdfFileCommand = new RelayCommand(new Action(OnPdfFile), new Func<bool>(CanPdfFile));
            ExcelFileCommand = new RelayCommand(new Action(OnExcelFile), new Func<bool>(CanExcelFile));
            // Synchronization commands
            SyncCommand = new RelayCommand(OnSync);
            SyncTotalCommand = new RelayCommand(OnSyncTotal);

            // Search command
            SearchRecordsCommand = new AsyncRelayCommand(new Func<Task>(OnSearchRecords));
        }

        public int NumberOfRecords { get; set; }
        public int NumberOfPages { get; set; }
        /// <summary>
        /// Zero-based offset of the first record on the current page; the pager text shows it as
        /// Skip + 1.
        /// </summary>
        public int Skip { get; set; }

        private int take = 10;
        public int Take
        {
            get => take;
            set
            {
                // The return value of SetProperty is ignored, so every assignment reloads from the
                // first page, even one that sets the same value again.
                SetProperty(ref this.take, value);
                // The setter returns before the reload finishes, because the task is fired and not
                // awaited.
                this.InitPaggerAsync().SafeFireAndForget();
            }
        }

        private bool showColumnEditor;
        public bool ShowColumnEditor
        {
            get => showColumnEditor;
            set { SetProperty(ref showColumnEditor, value); }
        }
        private bool showCustomFilter;
        public bool ShowCustomFilter
        {
            get => showCustomFilter;
            set { SetProperty(ref showCustomFilter, value); }
        }

        private bool isloading;
        public bool IsLoading
        {
            get => isloading;
            set { SetProperty(ref isloading, value); }
        }

        private string paggerInfo;
        public string PaggerInfo
        {
            get => paggerInfo;
            set { SetProperty(ref paggerInfo, value); }
        }

        private string search;
        public string Search
        {
            get => search;
            set
            {
                SetProperty(ref search, value);
                // Unlike Take and ShowActive, this reload goes through InitPagger, so the
                // MinSearchLength check decides whether it runs.
                InitPagger().SafeFireAndForget();
            }
        }

        private bool showActive;
        public bool ShowActive
        {
            get => showActive;
            set
            {
                SetProperty(ref showActive, value);
                // Toggling this flag always reloads from the first page, whatever the length of
                // Search.
                this.InitPaggerToogleActive().SafeFireAndForget();
            }
        }


        private IList<Master> records;
        public IList<Master> Records
        {
            get => records;
            set { SetProperty(ref records, value); }
        }
        private Master selectedRecord;
        public Master SelectedRecord
        {
            get => selectedRecord;
            set
            {
                SetProperty(ref selectedRecord, value);
                // The hook is handed to MainWindow.RunOnUI rather than being called inline from
                // the setter.
                MainWindow.RunOnUI(SelectedRecordChanged);
            }
        }

        public AsyncRelayCommand RefreshCommand { get; private set; }
        private bool CanRefresh()
        {
            // Only Records is checked here, so paging and export stay disabled until a subclass
            // fills Records.
            return Records != null && Records.Any();
        }
        private async Task OnRefresh()
        {
            await GetRecordsPageAsync();
        }

        /// <summary>
        /// Primera página
        /// </summary>
        public RelayCommand FirstPageCommand { get; private set; }
        public virtual bool CanFirstPage()
        {
            return Records != null && Records.Any() && this.Skip > 0;
        }
        public virtual async void OnFirstPage()
        {
            this.Skip = 0;
            await GetRecordsPageAsync();
        }

        /// <summary>
        /// Página previa
        /// </summary>
        public RelayCommand BackPageCommand { get; private set; }
        public virtual bool CanBackPage()
        {
            return Records != null && Records.Any() && this.Skip > 0;
        }
        public virtual async void OnBackPage()
        {
            // With Take 10 and Skip 20, Skip becomes 10. CanBackPage only allows this while Skip >
            // 0.
            this.Skip = this.Skip - this.Take;
            await GetRecordsPageAsync();
        }

        /// <summary>
        /// Página Siguiente
        /// </summary>
        public RelayCommand NextPageCommand { get; private set; }
        public virtual bool CanNextPage()
        {
            // With 25 records and Take 10, Skip values 0 and 10 pass (both are below 15), but at
            // Skip 20 the check fails, which disables Next on the last page.
            return Records != null && Records.Any() && this.Skip < this.NumberOfRecords - this.Take;
        }
        public virtual async void OnNextPage()
        {
            this.Skip = this.Skip + this.Take;
            await GetRecordsPageAsync();
        }

        /// <summary>
        /// Página final
        /// </summary>
        public AsyncRelayCommand LastPageCommand { get; private set; }
        private bool CanLastPage()
        {
            // With 3 pages and Take 10, this stays enabled until Skip reaches 20.
            return Records != null && Records.Any() && this.Skip < (this.NumberOfPages - 1) * this.Take;
        }
        private async Task OnLastPage()
        {
            // With 3 pages and Take 10, Skip becomes 20, and the pager then reads "21 a 25 de 25"
            // for 25 records.
            this.Skip = (this.NumberOfPages - 1) * this.Take;
            await GetRecordsPageAsync();
        }

        /// <summary>
        /// Pdf file
        /// </summary>
        public RelayCommand PdfFileCommand { get; private set; }
        private bool CanPdfFile()
        {
            return Records != null && Records.Any();
        }
        private void OnPdfFile()
        {
            GeneratePdfFile();
        }

        /// <summary>
        /// Excel file
        /// </summary>
        public RelayCommand ExcelFileCommand { get; private set; }
        private bool CanExcelFile()
        {
            return Records != null && Records.Any();
        }
        private void OnExcelFile()
        {
            GenerateExcelFile();
        }

        public RelayCommand SyncCommand { get; private set; }
        private void OnSync()
        {
            Sync();
        }

        public RelayCommand SyncTotalCommand { get; private set; }
        private void OnSyncTotal()
        {
            SyncTotal();
        }
        public AsyncRelayCommand SearchRecordsCommand { get; private set; }
        private async Task OnSearchRecords()
        {
            await InitPaggerAsync();
        }

        #region Pagner
        /// <summary>
        /// Does the same as InitPaggerAsync, so a refresh also goes back to the first page.
        /// </summary>
        protected async Task RefreshPagger()
        {
            await InitPaggerAsync();
        }
        public virtual async Task InitPaggerAsync()
        {
            Skip = 0;
            // The count must be stored before the page loads, because the page count and pager
            // text computed in GetRecordsPageAsync read NumberOfRecords.
            NumberOfRecords = await GetRecordsCountAsync();
            await GetRecordsPageAsync();
        }

        protected async Task InitPagger()
        {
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
        /// The default returns zero, so without an override the pager shows NoData.
        /// </summary>
        public virtual async Task<int> GetRecordsCountAsync()
        {
            var data = 0;

            return await Task.FromResult(data);

        }
        /// <summary>
        /// The default does no loading. An override that fills Records still needs these steps to
        /// run afterwards, because the CanExecute checks and the pager text read the new state.
        /// </summary>
        public virtual async Task GetRecordsPageAsync()
        {
            //Aqui se ponen los elementos sincronos de la carga

            //calculate the amount of pages
            NumberOfPages = (int)Math.Ceiling((decimal)NumberOfRecords / (decimal)Take);

            //refresh the pagner commands
            this.RefreshPaggerCommands();

            //refresh the pagger info
            this.RefreshPaggerInfo();

            await Task.FromResult(0);
        }
        /// <summary>
        /// Refresca la información del paginador
        /// </summary>
        public virtual void RefreshPaggerInfo()
        {
            if (NumberOfRecords == 0)
            {
                // With no records the range text is skipped, since it would otherwise read "1 a 0
                // de 0".
                PaggerInfo = EvneZo.Resources.Strings.AppResources.NoData;
                return;
            }

            // With Skip 20, Take 10 and 25 records, Math.Min caps the upper bound, giving "21 a 25
            // de 25".
            PaggerInfo = $"{Skip + 1} a {Math.Min(Skip + Take, NumberOfRecords)} de {NumberOfRecords}";
        }
        public virtual void RefreshPaggerCommands()
        {
            // Bound controls query CanExecute again only after these notifications, so without
            // this call the buttons would keep their old enabled state after Skip or Records
            // change.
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

        /// <summary>
        /// Empty hook that the SelectedRecord setter calls through RunOnUI; subclasses override it
        /// to react to the selection.
        /// </summary>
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
