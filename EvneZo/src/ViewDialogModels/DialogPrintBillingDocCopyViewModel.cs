using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Asks how to print a copy of a billing document: as a duplicate or not, and how many gift
    /// receipts. PrintOptions holds the answer after a confirmed close, and is null after a cancel.
    /// </summary>
    public sealed partial class DialogPrintBillingDocCopyViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private BillingNumber billingNumber;
        [ObservableProperty] private string invoiceLanguage;
        [ObservableProperty] private bool duplicate = true;
        [ObservableProperty] private int numberOfGiftCards;

        public PrintOptions PrintOptions { get; private set; }

        public void Init(BillingNumber billingNumber, string invoiceLanguage)
        {
            BillingNumber = billingNumber;
            InvoiceLanguage = invoiceLanguage;
            PrintOptions = null;
        }

        protected override Task OnSaveDialogAsync()
        {
            PrintOptions = new PrintOptions
            {
                Duplicate = Duplicate,
                NumberOfGiftCards = NumberOfGiftCards > 0 ? NumberOfGiftCards : 0,
                PrintGift = NumberOfGiftCards > 0
            };
            return base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            PrintOptions = null;
            base.OnCancelDialog();
        }
    }
}
