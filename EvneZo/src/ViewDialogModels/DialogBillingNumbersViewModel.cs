/*
 * Lets the user pick one billing number from a supplied array: Init resets the result and
 * preselects the current one, a save copies the selection into BillingNumber only when something
 * is selected, and a cancel clears it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Picks one series from the list given. BillingNumber is the choice after a confirmed close,
    /// and null after a cancel.
    /// </summary>
    public sealed partial class DialogBillingNumbersViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private IList<BillingNumber> billingNumbers;
        [ObservableProperty] private BillingNumber selectedBillingNumber;

        public BillingNumber BillingNumber { get; private set; }

        public void Init(BillingNumber current, BillingNumber[] billingNumbers)
        {
            // Cleared first so a reused instance never reports a choice from an earlier opening.
            BillingNumber = null;
            BillingNumbers = billingNumbers;
            SelectedBillingNumber = current;
        }

        protected override Task OnSaveDialogAsync()
        {
            // With nothing selected the base save is skipped and BillingNumber is left unchanged.
            if (SelectedBillingNumber == null)
                return Task.CompletedTask;
            BillingNumber = SelectedBillingNumber;
            return base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            BillingNumber = null;
            base.OnCancelDialog();
        }
    }
}
