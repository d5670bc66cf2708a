using System.Globalization;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Numeric keypad dialog. The caller sets WindowCustomTitle (and optionally a starting Value),
    /// shows it, and reads Value when DialogCanceled is false. A cancel leaves Value as it was.
    /// </summary>
    public sealed partial class DialogKeypadPageViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private string windowCustomTitle;

        /// <summary>
        /// The digits typed so far, as shown on the keypad display.
        /// </summary>
        [ObservableProperty] private string text = string.Empty;

        private decimal value;
        private bool replaceText;

        /// <summary>
        /// The value confirmed by the user. A starting value is shown on the display and is
        /// replaced by the first key typed.
        /// </summary>
        public decimal Value
        {
            get => value;
            set
            {
                this.value = value;
                Text = value == decimal.Zero ? string.Empty : value.ToString(CultureInfo.CurrentCulture);
                replaceText = true;
            }
        }

        /// <summary>
        /// Appends a digit, or the decimal separator (only once).
        /// </summary>
        [RelayCommand]
        private void OnAddKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return;
            if (replaceText)
            {
                Text = string.Empty;
                replaceText = false;
            }
            if (key is "," or ".")
            {
                if (Text.Contains(',') || Text.Contains('.'))
                    return;
                key = Text.Length == 0 ? "0," : ",";
            }
            Text += key;
        }

        [RelayCommand]
        private void OnBackspace()
        {
            replaceText = false;
            if (Text.Length > 0)
                Text = Text[..^1];
        }

        [RelayCommand]
        private void OnClear()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// Parses the typed text into Value; both ',' and '.' are accepted as the decimal
        /// separator. An empty display keeps the starting Value. Unreadable text keeps the dialog
        /// open.
        /// </summary>
        protected override Task OnSaveDialogAsync()
        {
            if (!string.IsNullOrWhiteSpace(Text))
            {
                if (!TryParse(Text, out var value))
                    return Task.CompletedTask;
                Value = value;
            }
            return base.OnSaveDialogAsync();
        }

        public static bool TryParse(string text, out decimal value)
        {
            return decimal.TryParse(text?.Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
        }
    }
}
