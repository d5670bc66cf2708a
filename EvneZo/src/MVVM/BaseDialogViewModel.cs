/*
 * Gives dialog view models three bindable commands that each close the dialog through the main
 * window, recording in DialogCanceled whether the user cancelled. Save and close set it false,
 * cancel sets it true; each command is built on first read and then reused.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace EvneZo.MVVM
{
    public class BaseDialogViewModel : BaseViewModel
    {
        private AsyncRelayCommand saveDialogCommand;
        private RelayCommand closeDialogCommand;
        private RelayCommand cancelDialogCommand;

        /// <summary>
        /// When the user is closing the dialog with cancel option this property is true
        /// </summary>
        public bool DialogCanceled { get; set; }


        #region SaveDialogCommand
        public AsyncRelayCommand SaveDialogCommand => saveDialogCommand ??= new AsyncRelayCommand(OnSaveDialogAsync);

        /// <summary>
        /// An override that does not call the base keeps the dialog open and leaves DialogCanceled
        /// unchanged.
        /// </summary>
        protected virtual Task OnSaveDialogAsync()
        {
            this.DialogCanceled = false;
            this.MainWindow.CloseDialog();
            return Task.CompletedTask;
        }

        public RelayCommand CloseDialogCommand => closeDialogCommand ??= new RelayCommand(OnCloseDialog);

        protected virtual void OnCloseDialog()
        {
            this.DialogCanceled = false;
            this.MainWindow.CloseDialog();
        }

        public RelayCommand CancelDialogCommand => cancelDialogCommand ??= new RelayCommand(OnCancelDialog);

        protected virtual void OnCancelDialog()
        {
            this.DialogCanceled = true;
            this.MainWindow.CloseDialog();
        }
        #endregion
    }
}
