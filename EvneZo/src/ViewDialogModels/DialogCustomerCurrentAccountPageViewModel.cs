/*
 * Backs a dialog that lists one customer's current-account entries between Start and End and shows
 * the closing balance. Init sets the range to the current year, loads the customer and its
 * currency, then starts InitCustomerCurrentAccount without awaiting it. That method refills
 * AccountData from the repository, then GetBalanceAsync takes the balance before Start, writes a
 * running balance into each entry and formats the last one into Balance. Payment, difference and
 * search commands reload the account this way after a confirmed change. The print commands read
 * the loaded entries, the date range and the opening balance kept in initialBalance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SkiaSharp;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class DialogCustomerCurrentAccountPageViewModel: BaseDialogViewModel
    {
        /// <summary>
        /// Written only in GetBalanceAsync and read only by OnPrintBalance.
        /// </summary>
        decimal initialBalance;

        [ObservableProperty]
        private Customer? _customer;

        [ObservableProperty]
        private string _balance;

        [ObservableProperty]
        private string _currency;

        [ObservableProperty]
        private ObservableCollection<CustomerBalance> _accountData;

        /// <summary>
        /// Changing the selection makes EditPaymentCommand and PayBillingDocumentCommand re-run
        /// their CanExecute checks, both of which test this entry.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(EditPaymentCommand))]
        [NotifyCanExecuteChangedFor(nameof(PayBillingDocumentCommand))]
        private CustomerBalance? _selectedAccountData;

        [ObservableProperty]
        private string? _searchDocuments;

        [ObservableProperty]
        private DateTime _start;

        [ObservableProperty]
        private DateTime _end;

        [ObservableProperty]
        private bool _showSecondCurrency;

        public void Init(int customerId, int customerDeviceId)
        {
            // A customerId of zero or less returns before anything is set, leaving AccountData
            // null, which OnPrintBalance and OnPrintInvoicesToPay test for.
            if (customerId <= 0) return;
            Start = DateTime.Now.StartOfYear();
            End = DateTime.Now.EndOfYear();

            Customer = DatabaseRepository.GetCustomerById(customerId, customerDeviceId);
            // A customer without a currency falls back to EUR for display.
            Currency = Customer.Currency ?? "EUR";
            // The collection is created once here; later loads clear and refill this same
            // instance.
            AccountData = new ObservableCollection<CustomerBalance>();

            // Loading runs in the background, so Init returns before AccountData and Balance are
            // filled.
            this.InitCustomerCurrentAccount().SafeFireAndForget();
        }

        [RelayCommand]
        private async Task OnViewAssociatedDocuments()
        {
            if (SelectedAccountData == null) return;
            var document = await DatabaseRepository.GetBillingDocumentAsync(SelectedAccountData.DocumentId, SelectedAccountData.DocumentDeviceId);
            if (document == null) return;

            var vm = new DialogBillingDocReferencesViewModel();
            vm.Init(document);
            MainWindow.ShowDialog(vm);
        }

        [RelayCommand]
        private void OnPrintBalance()
        {
            if (AccountData == null) return;
            PrintingService.PrintCustomerBalanceAsync(AccountData.ToArray(), Customer, Start, End, initialBalance, Customer.Currency);
        }

        [RelayCommand]
        private async Task OnAddPayment()
        {
            var vm = new DialogCustomerPaymentViewModel();
            // Zero ids are passed here, while OnEditPayment passes the selected entry's payment
            // ids. DialogCanceled and CustomerPayment are read after ShowDialog returns, so the
            // account is reloaded only after a confirmed payment.
            await vm.Init(0, 0, Customer);
            MainWindow.ShowDialog(vm);

            if (!vm.DialogCanceled && vm.CustomerPayment != null)
            {
                await InitCustomerCurrentAccount();
            }
        }

        [RelayCommand(CanExecute = nameof(CanEditPayment))]
        private async Task OnEditPayment()
        {
            var vm = new DialogCustomerPaymentViewModel();
            await vm.Init(SelectedAccountData.PaymentId, SelectedAccountData.PaymentDeviceId, Customer);
            MainWindow.ShowDialog(vm);

            if (!vm.DialogCanceled && vm.CustomerPayment != null)
            {
                await InitCustomerCurrentAccount();
            }
        }

        /// <summary>
        /// Only entries carrying a payment id above zero can be edited.
        /// </summary>
        private bool CanEditPayment() => SelectedAccountData != null && SelectedAccountData.PaymentId > 0;

        [RelayCommand(CanExecute = nameof(CanPayBillingDocument))]
        private async Task OnPayBillingDocument()
        {
            var document = await DatabaseRepository.GetBillingDocumentAsync(SelectedAccountData.DocumentId, SelectedAccountData.DocumentDeviceId);
            if (document == null) return;
            // The outstanding amount is Total minus CorrectiveTotal for tax-included documents,
            // and AffectedValue minus CorrectiveTotal otherwise. The payment dialog opens only
            // while that amount exceeds ReceiptTotal: with Total 100, CorrectiveTotal 20 and
            // ReceiptTotal 70, 80 > 70 opens it, while ReceiptTotal 80 does not.
            if (document.IsTaxIncluded)
            {
                if (document.Total - document.CorrectiveTotal > document.ReceiptTotal)
                {
                    var vm = new DialogPayDocumentPageViewModel();
                    await vm.Init(document);
                    MainWindow.ShowDialog(vm);
                }
            }
            else if (document.AffectedValue - document.CorrectiveTotal > document.ReceiptTotal)
            {
                var vm = new DialogPayDocumentPageViewModel();
                await vm.Init(document);
                MainWindow.ShowDialog(vm);
            }
            // Reached whether or not the payment dialog was shown, as long as the document was
            // found.
            MainWindow.CloseDialog();
        }

        /// <summary>
        /// Only entries with TypeId 1 pass; OnSetDocumentAsPaid repeats this test inside the method
        /// because its command has no CanExecute guard.
        /// </summary>
        private bool CanPayBillingDocument() => SelectedAccountData != null && SelectedAccountData.TypeId == 1;

        [RelayCommand]
        private void OnSetDocumentAsPaid()
        {
            if (SelectedAccountData == null || SelectedAccountData.TypeId != 1)
            {
                MainWindow.ShowMessageBox(AppResources.Receipt, "Escolha uma fatura");
                return;
            }
            var result = MainWindow.ShowMessageBox(AppResources.Receipt, string.Format(AppResources.SetDocumentAsPaidQuestion, SelectedAccountData.Description));
            // The repository is updated only when the message box returns true.
            if (result == true)
            {
                DatabaseRepository.SetDocumentPaid(SelectedAccountData.DocumentId, SelectedAccountData.DocumentDeviceId);
            }
        }

        [RelayCommand]
        private async Task OnResolveDiferences()
        {
            var result = MainWindow.ShowMessageBox(AppResources.Receipt, "Irá marcar todas as faturas com uma diferença igual ou inferior como pagas. Quer continuar e indicar o valor da diferença a corrigir?");
            if (result != true) return;
            var vm = new DialogKeypadPageViewModel { WindowCustomTitle = "Diferença" };
            MainWindow.ShowDialog(vm);

            // A cancelled keypad or a value of zero or less stops here, so the repository never
            // receives a non-positive difference.
            if (vm.DialogCanceled || vm.Value <= decimal.Zero) return;
            // The returned count is shown to the user after the account has been reloaded.
            int updated = DatabaseRepository.ResolveDocumentsPaided(vm.Value);

            await InitCustomerCurrentAccount();
            MainWindow.ShowMessageBox(AppResources.Receipt, $"Foram atualizados {updated} documentos", false);
        }

        [RelayCommand]
        private async Task OnSearchDocuments()
        {
            await InitCustomerCurrentAccount();
        }

        [RelayCommand]
        private void OnPrintInvoicesToPay()
        {
            if (AccountData == null || !AccountData.Any()) return;

            // Keeps only entries tied to a document with a positive debit and a positive missing
            // payment, and copies the customer's tax number and name into each header.
            var billingDocuments = AccountData.Where(a => a.DocumentId > 0 && a.Debit > decimal.Zero && a.MissingPayment > decimal.Zero)
                                              .Select(a => new DocumentHeader
                                              {
                                                  CustomerTaxID = Customer.TaxRegistrationNumber,
                                                  CustomerName = Customer.Name,
                                                  DocumentDate = a.Date,
                                                  Total = a.Debit,
                                                  MissingPayment = a.MissingPayment,
                                                  Number = a.Number,
                                              }).ToArray();
            PrintingService.PrintInvoicesToPayAsync(billingDocuments, Start, End);
        }

        async Task<string> GetBalanceAsync()
        {
            var balance = await DatabaseRepository.GetCustomerCurrentAccountBalanceAsync(Customer.Id, Customer.DeviceId, Start);
            // initialBalance keeps the balance before Start, which printing passes on as the
            // opening balance; the running total gives the closing balance that Balance shows.
            initialBalance = balance;
            decimal running = balance;

            if (AccountData != null && AccountData.Any())
            {
                foreach (var item in AccountData)
                {
                    // Types 0, 5, 12 and 21 lower the running total by Credit minus Retention, and
                    // every other type raises it by Debit minus Retention. For example, 100 before
                    // Start, then a type 1 entry with Debit 50, gives 150; a following type 0
                    // entry with Credit 30 gives 120.
                    switch (item.TypeId)
                    {
                        case 0:
                        case 5:
                        case 12:
                        case 21:
                            running -= (item.Credit - item.Retention);
                            break;
                        default:
                            running += (item.Debit - item.Retention);
                            break;
                    }
                    // Each entry keeps the balance after its own amount, so the order the
                    // repository returns entries in decides these values.
                    item.Balance = running;
                }
            }
            // Formatted with two decimals and group separators in the current culture, for example
            // 1234.5 becomes 1,234.50 under an English culture.
            return running.ToString("N2", CultureInfo.CurrentCulture);
        }

        async Task InitCustomerCurrentAccount()
        {
            var data = await DatabaseRepository.GetCustomerCurrentAccountAsync(Customer.Id, Customer.DeviceId, Start, End);
            // The list is cleared and refilled rather than replaced, so bindings on the same
            // collection instance keep working. This resumes on the calling (UI) thread.
            AccountData.Clear();
            AccountData.AddRange(data);

            // GetBalanceAsync must run after the refill, because it walks AccountData to compute
            // each entry's running balance.
            string balance = await GetBalanceAsync().ConfigureAwait(false);

            Balance = balance;
        }
    }
}
