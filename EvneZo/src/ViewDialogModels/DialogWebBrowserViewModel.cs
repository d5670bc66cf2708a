using System;
using System.Threading.Tasks;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Shows a web page in a dialog. The view reports every page it reaches through NavigatedAsync,
    /// which hands the address to the caller's callback (e.g. the SAFE sign-in reads its result
    /// from the address it is sent back to).
    /// </summary>
    public sealed class DialogWebBrowserViewModel : BaseDialogViewModel
    {
        private string url;
        private Func<string, Task> onNavigated;

        /// <summary>
        /// The address shown; the view navigates to it.
        /// </summary>
        public string Url
        {
            get => url;
            set => SetProperty(ref url, value);
        }

        public void Init(string url, Func<string, Task> onNavigated)
        {
            Url = url;
            this.onNavigated = onNavigated;
        }

        /// <summary>
        /// Called by the view after each navigation; blank addresses are ignored.
        /// </summary>
        public async Task NavigatedAsync(string newUrl)
        {
            if (string.IsNullOrWhiteSpace(newUrl))
                return;

            Url = newUrl;
            if (onNavigated != null)
                await onNavigated(newUrl);
        }
    }
}
