/*
 * Shows a paged list of stock countings, filtered by a search text matched against one product
 * field, and loads the product lines of the selected counting into Lines. GetRecordsCountAsync and
 * GetRecordsPageAsync give the paging base a count and a page for the same search and filter. A
 * page load sets Records and SelectedRecord. SelectedRecordChanged loads and caches that
 * counting's lines. The commands start or resume a counting, export counted quantities to CSV,
 * print a report and close the year, and RefreshMenuButtons re-checks which of them may run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Reports.Entities;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels
{
    /// <inheritdoc />
    public sealed class StocksManagerPageViewModel : BaseViewModelPaggedMaster<StockFileCounting>
    {
        #region Properties

        /// <summary>
        /// Holds the field of the last filter flag set to true; clearing a flag never resets it, so
        /// with all flags off the previous field stays in use.
        /// </summary>
        private ProductFilter filterType;
        private string searchProduct;
        private bool filterByProductName;
        private bool filterByProductCode;
        private bool filterByProductBarCode;
        /// <summary>
        /// Backing field for Lines, the product lines of the selected counting, or null when
        /// nothing is selected.
        /// </summary>
        private IEnumerable<StockFileCountingProducts> lines;

        /// <summary>
        /// Constructor.
        /// </summary>
        public StocksManagerPageViewModel()
        {
            FilterCommand = new AsyncRelayCommand(OnFilter);
            FilterClearCommand = new AsyncRelayCommand(OnFilterClear);
            NewCountingCommand = new RelayCommand(OnNewCounting);
            // Commands that take a predicate are re-checked only when RefreshMenuButtons raises
            // NotifyCanExecuteChanged.
            ContinueCountingCommand = new RelayCommand(OnContinueCounting, CanContinueCounting);
            ExportReportCommand = new AsyncRelayCommand(OnExportReport, CanExportReport);
            CloseYearCommand = new AsyncRelayCommand(OnCloseYear, CanCloseYear);
        }

        /// <inheritdoc />
        public override async Task OnInitAsync(object data)
        {
            // Set before the first load so the first count and page query run with the Code filter
            // and an empty search.
            FilterByProductCode = true;
            SearchProduct = string.Empty;
            await InitPaggerAsync();
        }

        /// <inheritdoc />
        public override void OnGoBack()
        {
            Navigate(new ProductsPageViewModel());
        }

        /// <summary>
        /// Search product.
        /// </summary>
        public string SearchProduct
        {
            get => searchProduct;
            set => SetProperty(ref searchProduct, value);
        }

        /// <summary>
        /// Filter settings.
        /// </summary>
        public bool FilterByProductName
        {
            get => filterByProductName;
            set
            {
                SetProperty(ref filterByProductName, value);
                // The other two flags are not cleared here, so more than one flag can be true;
                // filterType follows whichever was set to true last.
                if (filterByProductName) filterType = ProductFilter.Name;
            }
        }

        /// <summary>
        /// Filter settings.
        /// </summary>
        public bool FilterByProductCode
        {
            get => filterByProductCode;
            set
            {
                SetProperty(ref filterByProductCode, value);
                if (filterByProductCode) filterType = ProductFilter.Code;
            }
        }

        /// <summary>
        /// Filter settings.
        /// </summary>
        public bool FilterByProductBarCode
        {
            get => filterByProductBarCode;
            set
            {
                SetProperty(ref filterByProductBarCode, value);
                if (filterByProductBarCode) filterType = ProductFilter.Barcode;
            }
        }

        /// <summary>
        /// Counting item lines.
        /// </summary>
        public IEnumerable<StockFileCountingProducts> Lines
        {
            get => lines;
            set => SetProperty(ref lines, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Filter command.
        /// </summary>
        public AsyncRelayCommand FilterCommand { get; }

        /// <summary>
        /// Clear and filter both recount and re-read from the first page with the current
        /// SearchProduct and filterType; changing a filter flag alone does not reload.
        /// </summary>
        private async Task OnFilter()
        {
            await InitPaggerAsync();
        }

        /// <summary>
        /// Filter clear command.
        /// </summary>
        public AsyncRelayCommand FilterClearCommand { get; }

        private async Task OnFilterClear()
        {
            // Cleared to null, not string.Empty as in OnInitAsync, and passed unchanged to both
            // the count and the range queries.
            SearchProduct = null;
            await InitPaggerAsync();
        }

        /// <summary>
        /// Continue counting command.
        /// </summary>
        public RelayCommand ContinueCountingCommand { get; }

        private bool CanContinueCounting()
        {
            // Resuming needs a selected counting that is not yet integrated and a current page
            // with at least one record.
            return SelectedRecord is { IsIntegrated: false } && Records != null && Records.Any();
        }

        private void OnContinueCounting()
        {
            // The selected counting goes along as navigation data, so the counting page receives
            // the record to continue.
            Navigate(new StocksCountingPageViewModel(), SelectedRecord);
        }

        /// <summary>
        /// New counting command.
        /// </summary>
        public RelayCommand NewCountingCommand { get; }

        private void OnNewCounting()
        {
            Navigate(new StocksCountingPageViewModel());
        }

        /// <summary>
        /// Export report command.
        /// </summary>
        public AsyncRelayCommand ExportReportCommand { get; }

        private bool CanExportReport()
        {
            return SelectedRecord != null;
        }

        private async Task OnExportReport()
        {
            var folder = FileService.ChooseFolder(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // Directory.Exists returns false for a null or empty path, so a cancelled or invalid
            // folder choice ends the export without writing.
            if (Directory.Exists(folder))
            {
                // Lines are read again from the database instead of from SelectedRecord.Lines, so
                // the export reflects stored quantities.
                var lines = await DatabaseRepository.GetStockCountingProductsAsync(SelectedRecord.Id, SelectedRecord.DeviceId);
                if (lines != null)
                {
                    var sb = new StringBuilder();
                    // Only positive quantities are written. For example, product 5 from device 1
                    // with code A10 and quantity 3 becomes "5;1;A10;3". There is no header row.
                    foreach (var c in lines.Where(c => c.CountingQuantity > 0))
                    {
                        sb.AppendLine($"{c.ProductId};{c.ProductDeviceId};{c.Code};{c.CountingQuantity}");
                    }

                    // The file name is fixed, so every export targets stocks.csv in the chosen
                    // folder.
                    FileService.WriteText(Path.Combine(folder, "stocks.csv"), sb.ToString(), Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// Close year command.
        /// </summary>
        public AsyncRelayCommand CloseYearCommand { get; }

        private bool CanCloseYear()
        {
            // Closing the year is offered only for a counting that is already integrated, the
            // reverse of the condition for resuming.
            return SelectedRecord is { IsIntegrated: true };
        }

        private async Task OnCloseYear()
        {
            // The IsLoading flag blocks a second run while the confirmation or the save is still
            // pending; it is set back to false at the end.
            if (IsLoading) return;
            IsLoading = true;
            var result = MainWindow.ShowMessageBox(AppResources.CloseYear, AppResources.CloseYearMessage, true);
            // Comparing with true treats a false result and a null result the same, as a refusal.
            if (result == true)
            {
                if (await DatabaseRepository.CloseYearAsync(SelectedRecord))
                {
                    // After a successful close the view leaves for the products page instead of
                    // reloading this list.
                    Navigate(new ProductsPageViewModel());
                }
                else
                {
                    MainWindow.ShowMessageBox(AppResources.Error, AppResources.CannotSave);
                }
            }

            IsLoading = false;
        }

        #endregion

        #region Functions

        /// <inheritdoc />
        public override async void SelectedRecordChanged()
        {
            // The method is async void, so the caller is not awaited. Lines are fetched once and
            // cached on the record, but a cached empty list is fetched again on each selection.
            if (SelectedRecord != null)
            {
                if (SelectedRecord.Lines == null || !SelectedRecord.Lines.Any())
                {
                    SelectedRecord.Lines = await DatabaseRepository.GetStockCountingProductsAsync(SelectedRecord.Id, SelectedRecord.DeviceId);
                }

                Lines = SelectedRecord.Lines;
            }
            else
            {
                Lines = null;
            }

            RefreshMenuButtons();
        }

        /// <inheritdoc />
        public override async void GeneratePdfFile()
        {
            // If there are no active categories nothing is printed, even when the counting has
            // lines.
            var categories = DatabaseRepository.ProductCategoriesGetActive();
            var lines = await DatabaseRepository.GetStockCountingProductsAsync(SelectedRecord.Id, SelectedRecord.DeviceId);
            if (categories != null && categories.Any())
            {
                var rootCategory = new List<StockCategories>();
                foreach (var category in categories)
                {
                    rootCategory.Add(
                        new StockCategories
                        {
                            Id = category.Id,
                            Code = category.Code
                        });
                }

                var itemLines = new List<StockLines>();
                if (lines != null && lines.Any())
                {
                    foreach (var item in lines)
                    {
                        // Lines are matched to categories by code, so a line whose category code
                        // matches no active category is left out of the report.
                        var category = categories.FirstOrDefault(c => c.Code == item.CategoryCode);
                        if (category != null)
                        {
                            itemLines.Add(
                                new StockLines
                                {
                                    CategoryCode = category.Code,
                                    Code = item.Code,
                                    Name = item.Name,
                                    Quantity = item.CountingQuantity,
                                    PurchasePrice = item.PurchasePrice,
                                    Value = item.CountingQuantity * item.PurchasePrice.GetValueOrDefault()
                                });
                        }
                    }
                }

                // Generate pdf report.
                var header = new StockHeader
                {
                    Header = "Contagem de stock",
                    SubHeader = $"Listagem de produtos {SelectedRecord.CountingDate:yyyy-MM-dd}",
                    Products = itemLines.ToArray()
                };

                // All product lines go into one report section under a single header.
                PrintingService.PrintStocksProductsReport(new[] { header });
            }
        }

        /// <inheritdoc />
        public override async Task<int> GetRecordsCountAsync()
        {
            // Uses the same SearchProduct and filterType as the range query, so the total and the
            // pages agree.
            return await DatabaseRepository.GetStockCountingsCountAsync(SearchProduct, filterType);
        }

        /// <inheritdoc />
        public override async Task GetRecordsPageAsync()
        {
            // Skip and Take come from the paging base and choose the slice of countings for the
            // current page.
            var records = await DatabaseRepository.GetStockCountingsRangeAsync(Skip, Take, SearchProduct, filterType);
            if (records != null && records.Any())
            {
                Records = records.ToArray();
                // Each page load selects its first record; an empty or null result clears both
                // Records and SelectedRecord.
                SelectedRecord = Records.FirstOrDefault();
            }
            else
            {
                Records = null;
                SelectedRecord = null;
            }

            await base.GetRecordsPageAsync();

            // Called after the base step so the command states reflect the new Records and
            // selection.
            RefreshMenuButtons();
        }

        private void RefreshMenuButtons()
        {
            // Re-checks all six commands, including those without a predicate.
            FilterCommand.NotifyCanExecuteChanged();
            FilterClearCommand.NotifyCanExecuteChanged();
            ContinueCountingCommand.NotifyCanExecuteChanged();
            NewCountingCommand.NotifyCanExecuteChanged();
            ExportReportCommand.NotifyCanExecuteChanged();
            CloseYearCommand.NotifyCanExecuteChanged();
        }

        #endregion
    }
}
