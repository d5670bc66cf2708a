/*
 * Tracks the cash handed over for a document and shows its total, the amount paid and the change
 * due as currency strings. Init sets the amount due and the print flags, and zeroes paid. The
 * denomination handlers add fixed sums to paid, Clear zeroes it, and keypad entry replaces it.
 * Each of these then calls UpdateTotals, which recomputes change, reformats the three strings and
 * re-queries the print commands. Two commands reprint the last document, either as a duplicate or
 * as a gift receipt.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class PopupDocumentTotalChangeViewModel : BaseDialogViewModel
    {
        private decimal total;
        private decimal paid;
        private decimal change;
        private bool canPrint;
        private EvneZo.Models.DocumentHeader lastDocument;

        [ObservableProperty]
        private string docTotal;

        [ObservableProperty]
        private string docChange;

        [ObservableProperty]
        private string docPaid;

        [ObservableProperty]
        private bool canUseCashDrawer;

        [ObservableProperty]
        private bool canPrintGift;

        /// <summary>
        /// Resets paid and change to zero, so reusing the dialog for a new document starts counting
        /// from nothing.
        /// </summary>
        public void Init(DocumentHeader lastDocument, bool canUseCashDrawer, bool canPrintGift, bool canPrint)
        {
            this.CanUseCashDrawer = canUseCashDrawer;
            this.lastDocument = lastDocument;
            this.canPrint = canPrint;
            // A null TotalToPay makes the lifted comparison false, so TotalToPay is used only when
            // it is positive. Otherwise total falls back to Total, or to 0 when the document is
            // null. Example: TotalToPay 0 and Total 12.50 gives total 12.50.
            if (lastDocument?.TotalToPay > 0)
                total = lastDocument.TotalToPay.Value;
            else 
              total = lastDocument?.Total ?? 0;
            CanPrintGift = canPrintGift;
            paid = 0;
            change = 0;
            UpdateTotals();
        }

        [RelayCommand]
        private void OnOpenCashDrawer()
        {
            PrintingService.OpenCashDrawer();
        }

        [RelayCommand(CanExecute = nameof(CanPrintLastDocument))]
        private async Task OnPrintLastDocument()
        {
            if (lastDocument != null)
            {
                // The Duplicate option asks for a duplicate copy of the document rather than a
                // plain print.
                await PrintingService.PrintBillingDocumentAsync(lastDocument, new PrintOptions() { Duplicate = true });
            }
        }
        /// <summary>
        /// Reads the flag captured by Init. Because it is a plain field, the command only sees a
        /// new value when UpdateTotals raises NotifyCanExecuteChanged.
        /// </summary>
        private bool CanPrintLastDocument()
        {
            return canPrint;
        }

        [RelayCommand(CanExecute = nameof(CanPrintLastDocumentGift))]
        private async Task OnPrintLastDocumentGift()
        {
            if (lastDocument != null)
            {
                await PrintingService.PrintBillingDocumentGift(lastDocument);
            }
        }
        private bool CanPrintLastDocumentGift()
        {
            return CanPrintGift;
        }

        [RelayCommand]
        private void OnClear()
        { 
            // Only paid is zeroed here, so the document total is kept.
            paid = 0;
            UpdateTotals();
        }

        /// <summary>
        /// Presses add up. For example, 20, then 5, then 0.5 gives a paid amount of 25.50.
        /// </summary>
        public void OnFiveHundred()
        {
            paid += 500;
            UpdateTotals();
        }
        public void OnTwoHundred()
        {
            paid += 200;
            UpdateTotals();
        }
        public void OnOneHundred()
        {
            paid += 100;
            UpdateTotals();
        }
        public void OnFifty()
        {
            paid += 50;
            UpdateTotals();
        }
        public void OnTwenty()
        {
            paid += 20;
            UpdateTotals();
        }
        public void OnTen()
        {
            paid += 10;
            UpdateTotals();
        }
        public void OnFive()
        {
            paid += 5;
            UpdateTotals();
        }
        public void OnTwo()
        {
            paid += 2;
            UpdateTotals();
        }
        public void OnOne()
        {
            paid += 1;
            UpdateTotals();
        }
        public void OnFiftyCents()
        {
            // The decimal literals keep cent sums exact, so ten 0.1 presses give exactly 1.00.
            paid += 0.5m;
            UpdateTotals();
        }
        public void OnTwentyCents()
        {
            paid += 0.2m;
            UpdateTotals();
        }
        public void OnTenCents()
        {
            paid += 0.1m;
            UpdateTotals();
        }
        public void OnFiveCents()
        {
            paid += 0.05m;
            UpdateTotals();
        }
        public void OnTwoCents()
        {
            paid += 0.02m;
            UpdateTotals();
        }
        public void OnOneCent()
        {
            paid += 0.01m;
            UpdateTotals();
        }

        public void OnSetPaidValue()
        {
            DialogKeypadPageViewModel data = new DialogKeypadPageViewModel()
            {
                WindowCustomTitle = AppResources.OpeningBalanceCash,
            };
            MainWindow.ShowDialog(data, true);

            // If the keypad is canceled, paid is left as it was.
            if (data.DialogCanceled)
                return;

            // Keypad entry replaces the running sum instead of adding to it.
            paid = data.Value;
            UpdateTotals();
        }

        private void UpdateTotals()
        { 
          // Change is never negative. With total 12.50, paying 20 gives 7.50, and paying 10 gives
          // 0.
          change = paid > total ? paid - total : 0;
          // Formatting uses the current culture's currency format.
          DocTotal = total.ToString("C", CultureInfo.CurrentCulture);
          DocPaid = paid.ToString("C", CultureInfo.CurrentCulture);
          DocChange = change.ToString("C", CultureInfo.CurrentCulture);
          // Lets bound buttons pick up flags that Init may have changed.
          PrintLastDocumentCommand.NotifyCanExecuteChanged();
          PrintLastDocumentGiftCommand.NotifyCanExecuteChanged();
          PrintLastDocumentGiftCommand.NotifyCanExecuteChanged();
        }
    }
}
