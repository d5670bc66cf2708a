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
    /// The active tables. Choosing a table opens the POS on it; when the page was opened with a
    /// document to move, that document is moved to the chosen table first. A table's pending bill
    /// can also be divided.
    /// </summary>
    public sealed class TablesPageViewModel : BasePageViewModel
    {
        private readonly DocumentHeader documentToMove;
        private IEnumerable<Table> tables;

        public TablesPageViewModel(DocumentHeader documentToMove)
        {
            this.documentToMove = documentToMove;
            SelectTableCommand = new AsyncRelayCommand<Table>(OnSelectTable);
            DivideTableCommand = new AsyncRelayCommand<Table>(OnDivideTable);
        }

        public IEnumerable<Table> Tables
        {
            get => tables;
            set => SetProperty(ref tables, value);
        }

        public override void OnInit(object data)
        {
            if (!CacheService.HavePermission(AppModule.Tables))
            {
                MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20, Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
                Navigate(new MainPageViewModel());
                return;
            }

            Tables = DatabaseRepository.GetTablesActive();
        }

        public AsyncRelayCommand<Table> SelectTableCommand { get; }
        private async Task OnSelectTable(Table table)
        {
            if (table == null)
                return;

            if (documentToMove != null)
            {
                await DatabaseRepository.ChangeDocumentTableAsync(documentToMove.Id, documentToMove.DeviceId, table.Id, table.DeviceId);
            }

            Navigate(new PosSellingPageViewModel(), table);
        }

        /// <summary>
        /// Opens the first pending bill of the table in the divide page; a table without one does
        /// nothing.
        /// </summary>
        public AsyncRelayCommand<Table> DivideTableCommand { get; }
        private async Task OnDivideTable(Table table)
        {
            if (table == null)
                return;

            var document = (await DatabaseRepository.GetTablePendingDocumentAsync(table.Id, table.DeviceId))?.FirstOrDefault();
            if (document != null)
            {
                Navigate(new TableDivideDocumentPageViewModel(), document);
            }
        }
    }
}
