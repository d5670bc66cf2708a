using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// State of the customer-facing second screen, shown by IMainWindow.ShowSecondScreen: the
    /// welcome or closed message, the images of the configured folder, and the current sale and
    /// customer. The screen service calls the Show methods.
    /// </summary>
    public sealed partial class DialogSecondScreenViewModel : BaseDialogViewModel
    {
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        [ObservableProperty] private SecondScreenConfig config;
        [ObservableProperty] private string message;
        [ObservableProperty] private IList<string> images;
        [ObservableProperty] private DocumentHeader document;
        [ObservableProperty] private string customerName;
        [ObservableProperty] private string customerTaxNumber;

        public void Init(SecondScreenConfig config)
        {
            Config = config ?? new SecondScreenConfig();
            Message = Config.DisplayMessage;
            Images = !string.IsNullOrWhiteSpace(Config.ImagesFolder) && Directory.Exists(Config.ImagesFolder)
                ? Directory.EnumerateFiles(Config.ImagesFolder)
                    .Where(f => ImageExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                    .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList()
                : new List<string>();
        }

        /// <summary>
        /// Shows the sale only when the configuration allows it.
        /// </summary>
        public void ShowBillingDocument(DocumentHeader document)
        {
            Message = Config?.DisplayMessage;
            Document = Config?.ShowDocument == true ? document : null;
        }

        public void ShowCustomerTaxNumber(string number)
        {
            CustomerTaxNumber = number;
        }

        public void ShowCustomerInfo(Customer customer)
        {
            CustomerName = customer?.Name;
            CustomerTaxNumber = customer?.TaxRegistrationNumber;
        }

        public void ShowClosedMessage()
        {
            Document = null;
            CustomerName = null;
            CustomerTaxNumber = null;
            Message = Config?.ClosedMessage;
        }
    }
}
