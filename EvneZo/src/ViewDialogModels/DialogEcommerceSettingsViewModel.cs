using System;
using System.Threading.Tasks;
using EvneZo.Models.Ecommerce;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits the online shop connection (address, API key and the product used for shipping) and
    /// stores it; the shop service is pointed at the saved address straight away.
    /// </summary>
    public sealed class DialogEcommerceSettingsViewModel : BaseDialogViewModel
    {
        private StoreConfiguration settings;
        private string message;

        public StoreConfiguration Settings
        {
            get => settings;
            set => SetProperty(ref settings, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public void Init()
        {
            Settings = DatabaseRepository.GetStoreConfiguration() ?? new StoreConfiguration();
            Message = null;
        }

        /// <summary>
        /// Returns the first broken rule, or null: the address must be an absolute http(s) URL and
        /// the key is required.
        /// </summary>
        public static string Validate(StoreConfiguration settings)
        {
            if (string.IsNullOrWhiteSpace(settings?.Url)
                || !Uri.TryCreate(settings.Url.Trim(), UriKind.Absolute, out var uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return "Indique o endereço da loja (http:// ou https://)";
            if (string.IsNullOrWhiteSpace(settings.ApiKey))
                return "Indique a chave de acesso da loja";
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate(Settings);
            if (Message != null)
                return;

            Settings.Url = Settings.Url.Trim();
            Settings.ApiKey = Settings.ApiKey.Trim();
            if (!DatabaseRepository.UpdateStoreConfiguration(Settings))
            {
                Message = AppResources.Error;
                return;
            }
            EcommerceService.SetApiParameters(Settings.Url, Settings.ApiKey);
            await base.OnSaveDialogAsync();
        }
    }
}
