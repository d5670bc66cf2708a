/*
 * Shows billing documents still to pay as a paged, sortable list filtered by search text and an
 * optional customer chosen in another dialog. The customer, sort column and sort direction are
 * held here and read by the count and page queries. Each filter, sort or payment change restarts
 * the pager through InitPaggerAsync, whose count and page come from the overrides below. Init must
 * run before the dialog is shown so the page size comes from stored preferences, and closing
 * writes it back. Other commands move the selection, export the current page and open a list of
 * the selected document's associated documents.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.MVVM;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// ViewModel for billing to pay dialog.
    /// </summary>
    public sealed class DialogInvoicesToPayViewModel : DialogViewModelPaggedBase<DocumentHeader>
    {
        #region Properties

        /// <summary>
        /// Customer to filter.
        /// </summary>
        private Customer customer;

        /// <summary>
        /// Column and direction to sort.
        /// </summary>
        private string sortColumn;

        /// <summary>
        /// Sort direction.
        /// </summary>
        private SortDirection sortDirection;

        /// <summary>
        /// Customer to filter.
        /// </summary>
        public Customer Customer { get => customer; set => SetProperty(ref customer, value); }

        #endregion

        #region Constructor

        /// <summary>
        /// Only wires the commands; no records are loaded until the pager is started.
        /// </summary>
        public DialogInvoicesToPayViewModel()
        {
            UpProductCommand = new RelayCommand(OnUpProduct);
            DownProductCommand = new RelayCommand(OnDownProduct);
            SearchCustomerCommand = new AsyncRelayCommand(OnSearchCustomer);
            FilterClearCommand = new AsyncRelayCommand(OnFilterClear);
            SetInvoicePayedCommand = new AsyncRelayCommand(OnSetInvoicePayed);
            ViewAssociatedDocumentsCommand = new AsyncRelayCommand(OnViewAssociatedDocuments);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passes 10 as the fallback page size when no preference is stored under this key.
        /// </summary>
        public void Init()
        {
            // Minimum search length
            MinSearchLength = 1;

            // Number of records to select for each page
            Take = DatabaseRepository.GetPreferences("DialogInvoicesToPay.Take", 10);
        }

        protected override void OnCloseDialog()
        {
            // Saved under the same key Init reads, so the next opening restores the page size last
            // used.
            DatabaseRepository.UpdatePreferences("DialogInvoicesToPay.Take", Take);

            base.OnCloseDialog();
        }

        #endregion

        #region Commands

        #region UpProduct Command

        public RelayCommand UpProductCommand { get; }

        /// <summary>
        /// Moves the selection one row up within the current page; at index 0 the selection stays
        /// put.
        /// </summary>
        private void OnUpProduct()
        {
            if (Records == null || SelectedRecord == null || !Records.Any())
            {
                return;
            }
            var recordsArray = Records.ToArray();
            // IndexOf gives -1 when the selected record is not in the page, which the check below
            // also leaves unchanged.
            var SelectedRecordIndex = Array.IndexOf(recordsArray, SelectedRecord);

            if (SelectedRecordIndex > 0)
            {
                // Pre-decrement so the previous row is taken, e.g. index 3 selects the record at
                // index 2.
                SelectedRecord = Records.ElementAt(--SelectedRecordIndex);
            }
        }

        #endregion

        #region DownProduct Command

        public RelayCommand DownProductCommand { get; }

        private void OnDownProduct()
        {
            if (Records == null || SelectedRecord == null || !Records.Any())
            {
                return;
            }
            var recordsArray = Records.ToArray();
            var SelectedRecordIndex = Array.IndexOf(recordsArray, SelectedRecord);

            // With 5 records, index 4 stops here; an index of -1 passes and the increment selects
            // the first row.
            if (Records.Count() - 1 > SelectedRecordIndex)
            {
                SelectedRecord = Records.ElementAt(++SelectedRecordIndex);
            }
        }

        #endregion

        #region SearchCustomer Command

        public AsyncRelayCommand SearchCustomerCommand { get; }

        private async Task OnSearchCustomer()
        {
            // Opens the dialog.
            var dialog = new DialogChooseCustomerViewModel();
            dialog.Init();
            MainWindow.ShowDialog(dialog, addOwner: true);

            // No customer means the choice dialog was left without a selection, so the current
            // filter and page stay as they are.
            if (dialog.Customer == null)
            {
                return;
            }

            Customer = dialog.Customer;
            await InitPaggerAsync().DiscardContext();
        }

        #endregion

        #region FilterClear Command.

        public AsyncRelayCommand FilterClearCommand { get; }

        private async Task OnFilterClear()
        {
            // Clears both filters but keeps the current sort before reloading.
            Customer = null;
            Search = string.Empty;
            await InitPaggerAsync().DiscardContext();
        }

        #endregion

        #region SetInvoicePayed Command.

        public AsyncRelayCommand SetInvoicePayedCommand { get; }

        private async Task OnSetInvoicePayed()
        {
            if (SelectedRecord == null)
            {
                return;
            }

            var result = MainWindow.ShowMessageBox(
                AppResources.Warning,
                string.Format(CultureInfo.CurrentCulture, AppResources.ConfirmSetInvoicePayed, SelectedRecord.Number),
                true,
                20,
                Icons.PackIconMaterialKind.InformationOutline,
                AlertType.Info);
            if (result == false)
            {
                return;
            }

            // The document is addressed by its Id together with its DeviceId, then the page is
            // reloaded so the list reflects the change.
            DatabaseRepository.SetBillingDocumentPayed(SelectedRecord.Id, SelectedRecord.DeviceId);
            await InitPaggerAsync().DiscardContext();
        }

        #endregion

        #region ViewAssociatedDocuments Command.

        public AsyncRelayCommand ViewAssociatedDocumentsCommand { get; }

        private async Task OnViewAssociatedDocuments()
        {
            if (SelectedRecord == null)
            {
                return;
            }

            // The query runs on a worker thread, and the code after this await shows message boxes
            // and a dialog, unlike the other awaits here, which use DiscardContext.
            var documents = await Task.Run(() => DatabaseRepository.GetDocumentAssociatedDocuments(SelectedRecord.Id, SelectedRecord.DeviceId)).CaptureContext();
            if (documents == null || !documents.Any())
            {
                MainWindow.ShowMessageBox(
                    AppResources.AssociatedDocuments,
                    AppResources.NoAssociatedDocuments,
                    false,
                    20,
                    Icons.PackIconMaterialKind.InformationOutline,
                    AlertType.Info);
                return;
            }

            // The billing number's Code is needed for the description below, so it is loaded when
            // absent and kept on the record.
            if (SelectedRecord.BillingNumber == null)
            {
                SelectedRecord.BillingNumber = DatabaseRepository.GetBillingNumber(SelectedRecord.BillingNumberId);
            }

            var dialog = new DialogInvoicesListViewModel();
            // The description reads as code, slash, number, then customer name, e.g. code FT and
            // number 15 give "FT/15" followed by the name.
            dialog.Init(documents, $"{SelectedRecord.BillingNumber.Code}/{SelectedRecord.Number} {SelectedRecord.CustomerName}");
            MainWindow.ShowDialog(dialog, addOwner: true);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The new column and direction are only read by the page query; restarting the pager
        /// reloads from the first page.
        /// </summary>
        public async Task OnSorting(DataGridSort dataGridSort)
        {
            sortColumn = dataGridSort.Column;
            sortDirection = dataGridSort.Sort;

            await InitPaggerAsync().DiscardContext();
        }

        /// <summary>
        /// Uses the same search text and customer filter as the page query, passing zero ids when
        /// no customer is chosen, so the count and the pages describe the same set.
        /// </summary>
        public override async Task<int> GetRecordsCountAsync()
        {
            return await Task.Run(() =>
            {
                var count = DatabaseRepository.GetBillingDocumentsToPayCount(
                    Search,
                    Customer?.Id ?? 0,
                    Customer?.DeviceId ?? 0);
                return count;

            }).DiscardContext();
        }

        /// <summary>
        /// Get the list of documents.
        /// </summary>
        public override async Task GetRecordsPageAsync()
        {
            await GetDocumentsPageAsync().DiscardContext();
        }

        /// <summary>
        /// Exports only the records of the current page. Row 1 holds the headers and each record
        /// fills one row from row 2 down.
        /// </summary>
        public override void GenerateExcelFile()
        {
            if (Records == null || !Records.Any())
            {
                return;
            }
            var filename = FileService.SaveFile("Excel (*.xlsx)|*.xlsx", "Faturas pendentes", "Guardar faturas pendentes");
            // An empty name means the save dialog was cancelled, so nothing is written.
            if (!string.IsNullOrWhiteSpace(filename))
            {
                using (var wb = new ClosedXML.Excel.XLWorkbook())
                {
                    var worksheet = wb.Worksheets.Add("Faturas a pagar");
                    worksheet.Cell(1, 1).Value = "Número";
                    worksheet.Cell(1, 2).Value = "Data";
                    worksheet.Cell(1, 3).Value = "Total";
                    worksheet.Cell(1, 4).Value = "NIF";
                    worksheet.Cell(1, 5).Value = "Nome";

                    var line = 2;
                    foreach (var bill in Records)
                    {
                        worksheet.Cell(line, 1).Value = bill.Number;
                        worksheet.Cell(line, 2).Value = bill.DocumentDate;
                        worksheet.Cell(line, 3).Value = bill.Total;
                        worksheet.Cell(line, 4).Value = bill.CustomerTaxID;
                        worksheet.Cell(line, 5).Value = bill.CustomerName;
                        line++;
                    }

                    // Adding filters by default
                    var start = worksheet.FirstCellUsed();
                    var end = worksheet.LastCellUsed();
                    var range = worksheet.Range(start.Address, end.Address);
                    // Column 3 of the range is the Total column.
                    range.Column(3).Style.NumberFormat.Format = "0.00 €";
                    var table = range.CreateTable();

                    // Eable show totals
                    table.ShowTotalsRow = true;
                    // Field lookup by name depends on the header text written to column 3.
                    table.Field("Total").TotalsRowFunction = ClosedXML.Excel.XLTotalsRowFunction.Sum;
                    // Field 0 is the first column, so the sum label sits under the numbers.
                    table.Field(0).TotalsRowLabel = "Soma";

                    // Auto adjust the column width
                    worksheet.Columns().AdjustToContents();
                    wb.SaveAs(filename);
                    FileService.OpenFileInFolder(filename);
                }
            }
        }

        /// <summary>
        /// The printed period runs from the earliest to the latest document date on the current
        /// page.
        /// </summary>
        public override void GeneratePdfFile()
        {
            if (Records == null || !Records.Any())
            {
                return;
            }
            var fromDate = Records.Min(c => c.DocumentDate);
            var toDate = Records.Max(c => c.DocumentDate);

            PrintingService.PrintInvoicesToPayAsync(Records.ToArray(), fromDate, toDate);
        }

        /// <summary>
        /// Passes no start or end date, so the page is bounded only by Skip, Take, the filters and
        /// the sort.
        /// </summary>
        private async Task GetDocumentsPageAsync()
        {
            var list = await Task.Run(() => DatabaseRepository.GetBillingDocumentsToPayRange(
                Skip, Take,
                Search,
                Customer?.Id ?? 0,
                Customer?.DeviceId ?? 0,
                start: null,
                end: null,
                sortColumn: sortColumn,
                sortDirection: sortDirection)).DiscardContext();
            if (list != null && list.Any())
            {
                // The first row of a new page is selected so the selection commands have a
                // starting point.
                Records = list.ToArray();
                SelectedRecord = list.FirstOrDefault();
            }
            else
            {
                // An empty result sets Records to null rather than to an empty list, which the
                // null checks in the commands and exports handle.
                Records = null;
                SelectedRecord = null;
            }

            await base.GetRecordsPageAsync().DiscardContext();
        }

        #endregion
    }
}
