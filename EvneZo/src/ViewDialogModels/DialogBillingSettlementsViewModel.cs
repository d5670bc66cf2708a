using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits the list of billing settlements (payment terms with an optional discount). Saving
    /// writes the added and changed rows and deletes the removed ones; the caller reloads the list
    /// afterwards. The rows are copies, so a cancel leaves the caller's list untouched.
    /// </summary>
    public sealed partial class DialogBillingSettlementsViewModel : BaseDialogViewModel
    {
        private readonly List<BillingSettlement> deleted = new List<BillingSettlement>();

        [ObservableProperty] private ObservableCollection<BillingSettlement> items;

        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
        private BillingSettlement selectedItem;

        [ObservableProperty] private string message;

        public void Init(IEnumerable<BillingSettlement> billingSettlements)
        {
            deleted.Clear();
            Items = new ObservableCollection<BillingSettlement>((billingSettlements ?? Enumerable.Empty<BillingSettlement>())
                .Select(b => new BillingSettlement
                {
                    Id = b.Id,
                    DeviceId = b.DeviceId,
                    OrganizationId = b.OrganizationId,
                    Code = b.Code,
                    PaymentInDays = b.PaymentInDays,
                    Discount = b.Discount
                }));
        }

        [RelayCommand]
        private void OnAdd()
        {
            var item = new BillingSettlement { Code = string.Empty, PaymentInDays = 0 };
            Items.Add(item);
            SelectedItem = item;
        }

        [RelayCommand(CanExecute = nameof(CanDelete))]
        private void OnDelete()
        {
            if (SelectedItem.Id > 0)
                deleted.Add(SelectedItem);
            Items.Remove(SelectedItem);
            SelectedItem = null;
        }

        private bool CanDelete() => SelectedItem != null;

        /// <summary>
        /// Returns the first broken rule, or null: every row needs a code, codes are unique
        /// (ignoring case), days are not negative and the discount lies between 0 and 100.
        /// </summary>
        public string Validate()
        {
            foreach (var item in Items)
            {
                if (string.IsNullOrWhiteSpace(item.Code))
                    return "Indique o código de todas as condições de pagamento";
                if (Items.Count(c => string.Equals(c.Code?.Trim(), item.Code.Trim(), StringComparison.OrdinalIgnoreCase)) > 1)
                    return $"O código {item.Code} está repetido";
                if (item.PaymentInDays < 0)
                    return $"Os dias de pagamento de {item.Code} não podem ser negativos";
                if (item.Discount < 0 || item.Discount > 100)
                    return $"O desconto de {item.Code} deve estar entre 0 e 100";
            }
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;
            foreach (var item in Items)
                item.Code = item.Code.Trim();
            await DatabaseRepository.DeleteBillingSettlements(deleted);
            await DatabaseRepository.UpdateBillingSettlements(Items);
            await base.OnSaveDialogAsync();
        }
    }
}
