using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Shows the documents linked to one billing document: those its lines refer to (for example
    /// the invoice a credit note corrects) and those that refer to it (its receipts and credit
    /// notes).
    /// </summary>
    public sealed partial class DialogBillingDocReferencesViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private DocumentHeader document;
        [ObservableProperty] private IList<DocumentHeader> referencedDocuments;
        [ObservableProperty] private IList<DocumentHeader> associatedDocuments;

        public void Init(DocumentHeader document)
        {
            Document = document;
            if (document == null)
                return;
            var (referencedDocs, assocDocs) = DatabaseRepository.GetBillingAssociatedDocuments(document.Id, document.DeviceId);
            ReferencedDocuments = referencedDocs?.ToList() ?? new List<DocumentHeader>();
            AssociatedDocuments = assocDocs?.ToList() ?? new List<DocumentHeader>();
        }
    }
}
