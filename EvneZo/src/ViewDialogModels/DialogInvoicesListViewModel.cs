using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.MVVM;
using EvneZo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// ViewModel for the dialog that displays a list of documents.
    /// </summary>
    public sealed class DialogInvoicesListViewModel : BaseDialogViewModel
    {
        #region Properties

        /// <summary>
        /// Description of the dialog.
        /// </summary>
        private string description;

        /// <summary>
        /// List of documents
        /// </summary>
        private IEnumerable<DocumentHeader> documents;

        /// <summary>
        /// Slected document
        /// </summary>
        private DocumentHeader document;

        /// <summary>
        /// Description of the dialog.
        /// </summary>
        public string Description { get => description; set => SetProperty(ref description, value); }

        /// <summary>
        /// List of documents
        /// </summary>
        public IEnumerable<DocumentHeader> Documents { get => documents; set => SetProperty(ref documents, value); }

        /// <summary>
        /// Slected document
        /// </summary>
        public DocumentHeader Document { get => document; set => SetProperty(ref document, value); }

        #endregion

        #region Contructor

        /// <summary>
        /// Wires the print command; the list and description are supplied afterwards through Init.
        /// </summary>
        public DialogInvoicesListViewModel()
        {
            PrintCommand = new AsyncRelayCommand(OnPrint);
        }

        #endregion

        #region Methods

        public void Init(IEnumerable<DocumentHeader> documents, string description)
        {
            Documents = documents;
            Description = description;
        }

        #endregion

        #region Commands

        #region PrintCommand

        public AsyncRelayCommand PrintCommand { get; private set; }

        /// <summary>
        /// Prints a copy of the selected linked document with the options chosen in the print
        /// dialog. Nothing happens when no document is selected.
        /// </summary>
        private async Task OnPrint()
        {
            if (Document == null)
            {
                return;
            }

            // The header may arrive without its billing number loaded, so it is fetched by id and
            // set on the header, whose copy takes its number and paper from it.
            Document.BillingNumber ??= DatabaseRepository.GetBillingNumber(Document.BillingNumberId);
            // Its lines are read again with the name of the document each one corrects, which the
            // copy prints.
            Document.DocumentLines = await DatabaseRepository.GetBillingDocumentLinesAsync(Document.Id, Document.DeviceId);

            // The customer is loaded only for a positive id. It is stored on the header so the
            // print dialog gets the customer's invoice language; with no customer, a null language
            // is passed.
            if (Document.Customer == null && Document.CustomerId != null && Document.CustomerId > 0)
            {
                Document.Customer = DatabaseRepository.GetCustomerById((int)Document.CustomerId, (int)Document.CustomerDeviceId);
            }

            var dialog = new DialogPrintBillingDocCopyViewModel();
            dialog.Init(Document.BillingNumber, Document.Customer?.InvoiceLanguage);
            MainWindow.ShowDialog(dialog, addOwner: true);
            // Printing is skipped when the dialog is cancelled or returns no options.
            if (dialog.DialogCanceled || dialog.PrintOptions == null)
            {
                return;
            }

            await PrintingService.PrintBillingDocumentAsync(Document, dialog.PrintOptions);
        }

        #endregion

        #endregion
    }
}
