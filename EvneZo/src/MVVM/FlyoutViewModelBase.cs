using CommunityToolkit.Mvvm.Input;

namespace EvneZo.MVVM
{
    /// <summary>
    /// A view model for a flyout control.
    /// </summary>
    public class FlyoutViewModelBase : BaseViewModel
    {
        /// <summary>
        /// The flag dialog was canceled. Note the default is flayout in fact a dialog.
        /// </summary>
        public bool DialogCanceled { get; set; } = true;

        public FlyoutViewModelBase(): base()
        {
            CloseFlyoutCommand = new RelayCommand(OnClose);
        }

        public RelayCommand CloseFlyoutCommand { get; }
        private void OnClose()
        {
            // Closing through this command always counts as a cancel; a confirming path must set
            // DialogCanceled to false before it calls CloseMe.
            this.DialogCanceled = true;
            CloseMe();
        }

        public void CloseMe()
        {
            MainWindow.CloseFlyout(this);
        }
    }
}
