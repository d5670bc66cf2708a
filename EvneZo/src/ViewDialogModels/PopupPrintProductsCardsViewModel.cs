/*
 * Lets the user choose a product label layout and the IgnoreFirstLabels, SkipProducts and
 * TakeProducts values, then sends them back with the label settings through a callback. Init
 * attaches or creates settings on the incoming message, loads the layouts, seeds the take count
 * and its limit from the message and stores the callback. The print command saves the settings and
 * then invokes that callback.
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
    public sealed class PopupPrintProductsCardsViewModel : FlyoutViewModelBase
    {
        /// <summary>
        /// Set by Init, which must run before the print command invokes it.
        /// </summary>
        Action<PrintProductsChangePubSub> onClose;

        ReportLayoutLocal[] reports;
        ReportLayoutLocal selectedReport;
        bool printProductsNoQuantity;
        int ignoreFirstLabels;
        int skipProducts;
        int takeProducts;
        int maxProducts;
        LabelReportSettings reportSettings;



        public PopupPrintProductsCardsViewModel()
        {
            PrintCommand = new RelayCommand(OnPrint);
            OpenDesignerCommand = new RelayCommand(OnOpenDesigner);
        }

        public void Init(PrintProductsPubSub c, Action<PrintProductsChangePubSub> onClose)
        {
            InitPrinterSettings(c);
            InitReports();

            // Take and its limit both start at the incoming MaxProducts, so the take count begins
            // at the full limit.
            TakeProducts = c.MaxProducts;
            MaxProducts = c.MaxProducts;

            SetMessages();

            this.onClose = onClose;
        }

        public ReportLayoutLocal[] Reports { get => reports; set => SetProperty(ref reports, value); }
        public ReportLayoutLocal SelectedReport { get => selectedReport; set => SetProperty(ref selectedReport, value); }
        public bool PrintProductsNoQuantity { get => printProductsNoQuantity; set => SetProperty(ref printProductsNoQuantity, value); }
        public int IgnoreFirstLabels { get => ignoreFirstLabels; set => SetProperty(ref ignoreFirstLabels, value); }
        public int SkipProducts { get => skipProducts; set => SetProperty(ref skipProducts, value); }
        public int TakeProducts { get => takeProducts; set => SetProperty(ref takeProducts, value); }
        public int MaxProducts { get => maxProducts; set => SetProperty(ref maxProducts, value); }
        public LabelReportSettings ReportSettings { get => reportSettings; set => SetProperty(ref reportSettings, value); }

        public RelayCommand PrintCommand { get; }

        private void OnPrint()
        {
            // Only the settings object goes to the save. The paging values and the no-quantity
            // flag are passed only in the callback message.
            DatabaseRepository.UpdateLabelReportSettings(ReportSettings);

            // ReportId falls back to 0 when no layout is selected.
            onClose.Invoke(new PrintProductsChangePubSub
            {
                ReportSettings = ReportSettings,
                PrintProductsNoQuantity = PrintProductsNoQuantity,
                IgnoreFirstLabels = IgnoreFirstLabels,
                SkipProducts = SkipProducts,
                TakeProducts = TakeProducts,
                ReportId = SelectedReport?.Id ?? 0
            });
        }

        public RelayCommand OpenDesignerCommand { get; private set; }

        private void OnOpenDesigner()
        {
            // With no selection, the designer opens the fixed code "PosLabelsReport". Any text it
            // returns is shown in an info box.
            var repCode = SelectedReport?.Code ?? "PosLabelsReport";
            var msg = ReportEditor.EditReport(DatabaseRepository, MainWindow, repCode);

            if (!string.IsNullOrWhiteSpace(msg))
                MainWindow.ShowMessageBox(AppResources.Report, msg, true, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
        }


        private void SetMessages()
        {
        }

        private void InitReports()
        {
            var allReports = DatabaseRepository.GetReportsLocal("PosLabelsReport");

            // When nothing is found, Reports and SelectedReport keep their previous values, which
            // are null on first use.
            if (allReports != null && allReports.Any())
            {
                Reports = allReports.ToArray();
                SelectedReport = Reports.FirstOrDefault();
            }
        }

        void InitPrinterSettings(PrintProductsPubSub c)
        {
            // Creates product-identification settings on the caller's message when it has none, so
            // both sides share one settings object.
            c.ReportSettings ??= new LabelReportSettings { TypeId = LabelReportSettingsType.ProductIdentification };

            ReportSettings = c.ReportSettings;
        }

    }
}
