using System.IO;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Confirms a folder, starting from the one given (e.g. the backup folder). After the dialog
    /// closes, SelectedFolderPath holds the confirmed folder, or null when the user cancelled.
    /// </summary>
    public sealed class DialogChooseFolderViewModel : BaseDialogViewModel
    {
        private string selectedFolderPath;
        private string message;

        public DialogChooseFolderViewModel()
        {
            ChooseFolderCommand = new RelayCommand(OnChooseFolder);
        }

        public string SelectedFolderPath
        {
            get => selectedFolderPath;
            set => SetProperty(ref selectedFolderPath, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public void Init(string folder)
        {
            SelectedFolderPath = folder;
            Message = null;
            DialogCanceled = true;
        }

        public RelayCommand ChooseFolderCommand { get; }
        private void OnChooseFolder()
        {
            var folder = FileService.ChooseFolder(SelectedFolderPath);
            // Closing the folder picker without a choice keeps the folder already shown.
            if (!string.IsNullOrWhiteSpace(folder))
                SelectedFolderPath = folder;
        }

        /// <summary>
        /// Only an existing folder is confirmed; otherwise the dialog stays open.
        /// </summary>
        protected override Task OnSaveDialogAsync()
        {
            if (string.IsNullOrWhiteSpace(SelectedFolderPath) || !Directory.Exists(SelectedFolderPath))
            {
                Message = "A pasta indicada não existe";
                return Task.CompletedTask;
            }
            return base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            SelectedFolderPath = null;
            base.OnCancelDialog();
        }

        protected override void OnCloseDialog()
        {
            SelectedFolderPath = null;
            base.OnCloseDialog();
        }
    }
}
