/*
 * Declares what callers need from the main window: message boxes, input and option prompts, modal
 * and modeless view models, flyouts, report viewer and designer dialogs, a second screen, a
 * waiting indicator, the status bar, training mode and a restart. RunOnUI takes an Action to run
 * on the window's behalf.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources;
using EvneZo.Icons;
using DevExpress.XtraReports.UI;

namespace EvneZo.Interfaces
{
    public interface IMainWindow
    {
        Action Text_Input { get; set; }
        void RestartApp();
        void HideStatusBar();
        void ShowStatusBar();
        void InitUsername(string user);
        void RunOnUI(Action action);

        bool ShowMessageBox(MessageBoxOptions messageBoxOptions);
        void ShowMessageBoxError(IEnumerable<ValidationResult> validations);
        /// <summary>
        /// Returns bool?, so callers must handle null as well as true and false. The
        /// MessageBoxOptions overload above returns a plain bool.
        /// </summary>
        bool? ShowMessageBox(string header, 
                             string message,
                             bool showCancel = true,
                             double messageFontSize = 20,
                             PackIconMaterialKind dialogIcon = PackIconMaterialKind.InformationOutline,
                             AlertType alertType = AlertType.Info);
        /// <summary>
        /// answer defaults to null and allowMultiline defaults to true, and the result is a string.
        /// </summary>
        string ShowMessageInput(string header,
                                string message,
                                string answer = null,
                                bool showCancel = true,
                                 double messageFontSize = 20,
                                 PackIconMaterialKind dialogIcon = PackIconMaterialKind.InformationOutline,
                                AlertType alertType = AlertType.Info,
                                bool allowMultiline = true);
        /// <summary>
        /// A three-argument call binds here, not to the generic overload below. That overload has
        /// no optional parameters and needs a bool as its fourth argument.
        /// </summary>
        string ShowMessageOptions(string title,
                                string message,
                                IEnumerable<string> options,
                                 double messageFontSize = 20,
                                 PackIconMaterialKind dialogIcon = PackIconMaterialKind.InformationOutline,
                                AlertType alertType = AlertType.Info);
        T ShowMessageOptions<T>(string title, T selectedItem, IEnumerable<T> items, bool selectOnTap);
        /// <summary>
        /// ShowDialog returns bool? while Show returns nothing. Both accept only BindableBase view
        /// models, and addOwner defaults to true.
        /// </summary>
        bool? ShowDialog<T>(T viewModel, bool addOwner = true) where T : BindableBase;
        void Show<T>(T viewModel) where T : BindableBase;
        void ShowReportViewerDialog(XtraReport report, bool showExport);
        void ShowReportDesignerDialog(XtraReport report, string reportCode, IDatabaseRepository databaseRepository);
        void ShowSecondScreen(ViewDialogModels.DialogSecondScreenViewModel viewModel);
        void CloseDialog();
        void CloseFlyout<T>(T viewModel) where T : BindableBase;
        void CloseFlyouts();
        void ShowFlyout<T>(T viewModel) where T : BindableBase;
        void ResetOverlay();
        void SetAppInTrainingMode();
        void SetWaitingIndicator(bool setVisible);
        /// <summary>
        /// Takes the work as a Func&lt;Task&gt; plus a CancellationTokenSource and returns void, so
        /// a caller cannot await completion through this call.
        /// </summary>
        void RunTaskWithWaitingIndicator(Func<Task> action, CancellationTokenSource cancellationToken);
        void SetStatusMessage(string message);
        void ShowThemeManager();
    }
}
