using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.ViewModels;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Asks for the reason and revokes the billing document through the repository. When the
    /// revoked document belongs to an earlier month, SaftViewPayload names that month, whose SAF-T
    /// has to be produced again.
    /// </summary>
    public sealed partial class DialogRevokeBillingDocViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// The SAF-T Reason field holds at most 50 characters.
        /// </summary>
        public const int MaxReasonLength = 50;

        [ObservableProperty] private DocumentHeader document;
        [ObservableProperty] private string revokeReason;
        [ObservableProperty] private string message;

        public SaftViewPayload SaftViewPayload { get; private set; }

        public void Init(DocumentHeader document)
        {
            Document = document;
            RevokeReason = null;
            SaftViewPayload = null;
            // Nothing is revoked until the user confirms.
            DialogCanceled = true;
        }

        /// <summary>
        /// Returns the first broken rule, or null: a reason is required and fits the SAF-T field.
        /// </summary>
        public string Validate()
        {
            if (string.IsNullOrWhiteSpace(RevokeReason))
                return "Indique o motivo da anulação";
            if (RevokeReason.Trim().Length > MaxReasonLength)
                return $"O motivo da anulação não pode ter mais de {MaxReasonLength} caracteres";
            return null;
        }

        /// <summary>
        /// The month whose SAF-T changes, or null when the document is from the current month.
        /// </summary>
        public static SaftViewPayload GetSaftViewPayload(DocumentHeader document, DateTime today)
        {
            var start = new DateTime(document.DocumentDate.Year, document.DocumentDate.Month, 1);
            if (start >= new DateTime(today.Year, today.Month, 1))
                return null;
            return new SaftViewPayload
            {
                StartDate = start,
                EndDate = start.AddMonths(1).AddTicks(-1),
                SelfBilling = document.BillingNumber?.SelfBillingIndicator ?? false,
                SelfBillingCustomer = document.BillingNumber?.SelfBillingIndicator == true ? document.Customer : null,
                SelfBillingSupplier = document.BillingNumber?.SelfBillingIndicator == true ? document.Supplier : null
            };
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            var error = await DatabaseRepository.RevokeBillingDocumentAsync(Document.Id, Document.DeviceId, Document.TypeId, RevokeReason.Trim());
            if (!string.IsNullOrEmpty(error))
            {
                Message = error;
                MainWindow.ShowMessageBox(AppResources.Revoke, error, false);
                return;
            }
            SaftViewPayload = GetSaftViewPayload(Document, DateTime.Today);
            await base.OnSaveDialogAsync();
        }
    }
}
