/*
 * Lets the user pick a food label layout and enter Data, Lote and Peso texts, then hands the label
 * settings and the chosen layout back through a callback. Init loads the layouts, attaches or
 * creates settings on the incoming message, fills a display name from the organization and stores
 * the callback. The print command saves the settings and then invokes that callback.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Linq;

namespace EvneZo.ViewDialogModels
{
    public sealed class PopupPrintFoodReportsViewModel : FlyoutViewModelBase
    {
        /// <summary>
        /// Set by Init, which must run before the print command invokes it.
        /// </summary>
        Action<PrintProductsChangePubSub> onClose;

        ReportLayoutLocal[] reports;
        ReportLayoutLocal selectedReport;
        LabelReportSettings reportSettings;

        private string data;
        private string lote;
        private string peso;



        public PopupPrintFoodReportsViewModel()
        {
            PrintCommand = new RelayCommand(OnPrint);
            OpenDesignerCommand = new RelayCommand(OnOpenDesigner);
        }

        public void Init(PrintProductsPubSub c, Action<PrintProductsChangePubSub> onClose)
        {
            InitReports();
            // Runs before the DisplayName check, because that check reads the settings this call
            // guarantees exist.
            InitPrinterProperties(c);

            // An empty display name falls back to the business name, then to the plain
            // organization name.
            if (string.IsNullOrEmpty(ReportSettings.DisplayName))
                ReportSettings.DisplayName = c.Organization.BusinessName ?? c.Organization.Name;

            SetMessages();

            this.onClose = onClose;
        }

        public ReportLayoutLocal[] Reports { get => reports; set => SetProperty(ref reports, value); }
        public ReportLayoutLocal SelectedReport { get => selectedReport; set => SetProperty(ref selectedReport, value); }
        public LabelReportSettings ReportSettings { get => reportSettings; set => SetProperty(ref reportSettings, value); }
        public string Data { get => data; set => SetProperty(ref data, value); }
        public string Lote { get => lote; set => SetProperty(ref lote, value); }
        public string Peso { get => peso; set => SetProperty(ref peso, value); }

        public RelayCommand PrintCommand { get; }

        private void OnPrint()
        {
            // The save runs first. The current date and time and the Data, Lote and Peso texts are
            // written onto the same settings object afterwards, for the callback.
            DatabaseRepository.UpdateLabelReportSettings(ReportSettings);
            ReportSettings.Data_atual = DateTime.Now.ToShortDateString();
            ReportSettings.Hora_atual = DateTime.Now.ToShortTimeString();
            ReportSettings.Data = Data;
            ReportSettings.Lote = Lote;
            ReportSettings.Peso = Peso;

            // ReportId is 0 when no layout is selected.
            onClose.Invoke(new PrintProductsChangePubSub
            {
                ReportSettings = ReportSettings,
                ReportId = SelectedReport?.Id ?? 0
            });
        }

        public RelayCommand OpenDesignerCommand { get; }

        private void OnOpenDesigner()
        {
            // With no selection, the designer opens the fixed code "PosProductLabelsReport". Any
            // text it returns is shown in an info box.
            var repCode = SelectedReport?.Code ?? "PosProductLabelsReport";
            var msg = ReportEditor.EditReport(DatabaseRepository, MainWindow, repCode);

            if (!string.IsNullOrWhiteSpace(msg))
                MainWindow.ShowMessageBox(AppResources.Report, msg, true, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
        }


        private void SetMessages()
        {
        }

        private void InitReports()
        {
            var allReports = DatabaseRepository.GetReportsLocal("PosProductLabelsReport");

            // When nothing is found, Reports and SelectedReport keep their previous values, which
            // are null on first use.
            if (allReports != null && allReports.Any())
            {
                Reports = allReports.ToArray();
                SelectedReport = Reports.FirstOrDefault();
            }
        }

        void InitPrinterProperties(PrintProductsPubSub c)
        {
            // Creates food-type settings on the caller's message when it has none, so the caller
            // and this view model share one settings object.
            c.ReportSettings ??= new LabelReportSettings { TypeId = LabelReportSettingsType.Food };

            ReportSettings = c.ReportSettings;
        }

    }
}
