using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class PopupPrintBillingDocumentViewModel : FlyoutViewModelBase
    {
        /// <summary>
        /// Allergen text and files passed in by Init; they reach the printed copy only when
        /// PrintAllergenic and CanPrintAllergenic are both true.
        /// </summary>
        private string[] allergenics;
        private IEnumerable<byte[]> allergenicFiles;

        /// <summary>
        /// Every active payment mechanism, including the DE and CO ones that PaymentMechanisms
        /// leaves out; the lookups for those two codes and the workflow use this full list.
        /// </summary>
        private IEnumerable<PaymentMechanism> allPaymentMechanisms;
        /// <summary>
        /// Loaded only when the document has a customer card, so the workflow receives null
        /// otherwise.
        /// </summary>
        private LoyaltyOptions customerCardOptions;
        /// <summary>
        /// Set by CheckCustomerCardDocumentPaymentMethod to whether a DE mechanism exists; it gates
        /// the loyalty commands and makes the saved loyalty movement deduct PointsToDiscount
        /// instead of adding earned points. Init resets it to false.
        /// </summary>
        private bool useCardDiscount;
        /// <summary>
        /// Copied from the request in Init; decides whether SaveDocumentAsync opens the change
        /// popup.
        /// </summary>
        private bool showChangePopup;
        private bool showOpenCashDrawer;

        /// <summary>
        /// Holds all payment arithmetic; created anew in each Init and read back by
        /// UpdateDocumentTotals, UpdateCustomerCardTotals, UpdatePaymentInfos and
        /// SaveDocumentAsync.
        /// </summary>
        private PaymentTypesWorkflow paymentTypeWorkflow;

        /// <summary>
        /// Caller's callback, assigned last in Init and invoked on save, print, cancel and switch
        /// to report the outcome.
        /// </summary>
        private Action<PrintBillingDocumentChangePubSub> onClose;

        private DocumentHeader document;
        public DocumentHeader Document
        {
            get => document;
            set
            {
                _ = SetProperty(ref document, value);
            }
        }

        private TransportDocument transport;
        public TransportDocument Transport
        {
            get => transport;
            set
            {
                _ = SetProperty(ref transport, value);
            }
        }

        /// <summary>
        /// True unless the document type is FT, GA, GC, GD, GR or GT, as computed in Init.
        /// </summary>
        private bool hideTransport;
        public bool HideTransport
        {
            get => hideTransport;
            set
            {
                _ = SetProperty(ref hideTransport, value);
            }
        }

        private GiftCard customerGiftCard;
        public GiftCard CustomerGiftCard
        {
            get => customerGiftCard;
            set
            {
                _ = SetProperty(ref customerGiftCard, value);
            }
        }

        private LoyaltyCustomer customerCard;
        public LoyaltyCustomer CustomerCard
        {
            get => customerCard;
            set
            {
                _ = SetProperty(ref customerCard, value);
            }
        }

        /// <summary>
        /// Loyalty value used, copied from the workflow by UpdateCustomerCardTotals.
        /// </summary>
        private decimal customerCardBalance;
        public decimal CustomerCardBalance
        {
            get => customerCardBalance;
            set => SetProperty(ref customerCardBalance, value);
        }

        /// <summary>
        /// Loyalty discount percentage held as a fraction: a workflow value of 10 is stored here as
        /// 0.10.
        /// </summary>
        private decimal customerCardBalancePercent;
        public decimal CustomerCardBalancePercent
        {
            get => customerCardBalancePercent;
            set => SetProperty(ref customerCardBalancePercent, value);
        }

        /// <summary>
        /// Text passed unchanged to the corrective-document search.
        /// </summary>
        private string correctionDocumentsFilter;
        public string CorrectionDocumentsFilter
        {
            get => correctionDocumentsFilter;
            set
            {
                _ = SetProperty(ref correctionDocumentsFilter, value);
            }
        }

        private PaymentMechanism paymentMechanism;

        public PaymentMechanism PaymentMechanism
        {
            get => paymentMechanism;
            set
            {
                _ = SetProperty(ref paymentMechanism, value);
                // Setting the mechanism also drives ShowChange: only a code equal to NU, in any
                // letter case, turns it on; null or any other code turns it off.
                if (paymentMechanism != null && string.Equals(paymentMechanism.Code, "NU", StringComparison.OrdinalIgnoreCase))
                {
                    ShowChange = true;
                }
                else
                {
                    ShowChange = false;
                }
            }
        }

        /// <summary>
        /// The mechanisms offered to the user; Init fills it with the active ones minus codes DE
        /// and CO.
        /// </summary>
        private IEnumerable<PaymentMechanism> paymentMechanisms;
        public IEnumerable<PaymentMechanism> PaymentMechanisms
        {
            get => paymentMechanisms;
            set
            {
                _ = SetProperty(ref paymentMechanisms, value);
            }
        }

        private bool canPrintGiftCard;
        public bool CanPrintGiftCard
        {
            get => canPrintGiftCard;
            set
            {
                _ = SetProperty(ref canPrintGiftCard, value);
            }
        }

        private bool printAllergenic;
        public bool PrintAllergenic
        {
            get => printAllergenic;
            set
            {
                _ = SetProperty(ref printAllergenic, value);
            }
        }

        private bool canPrintAllergenic;
        public bool CanPrintAllergenic
        {
            get => canPrintAllergenic;
            set
            {
                _ = SetProperty(ref canPrintAllergenic, value);
            }
        }

        private bool showChange;
        public bool ShowChange
        {
            get => showChange;
            set
            {
                _ = SetProperty(ref showChange, value);
            }
        }

        /// <summary>
        /// Number of gift receipts to print; PrintDocument turns gift printing on when this is
        /// above zero.
        /// </summary>
        private int numberOfGiftCards;
        public int NumberOfGiftCards
        {
            get => numberOfGiftCards;
            set
            {
                _ = SetProperty(ref numberOfGiftCards, value);
            }
        }

        private decimal paymentAmount;
        public decimal PaymentAmount
        {
            get => paymentAmount;
            set
            {
                _ = SetProperty(ref paymentAmount, value);
                // Totals are recalculated on every assignment, even an unchanged value, so this
                // setter must not be used before Init has created the workflow.
                UpdateDocumentTotals();
            }
        }

        /// <summary>
        /// Amount still owed after credits, gift card and loyalty, as returned by the workflow; it
        /// is also what the coin machine is asked to take and what the customer display shows.
        /// </summary>
        private decimal totalToPay;
        public decimal TotalToPay
        {
            get => totalToPay;
            set => SetProperty(ref totalToPay, value);
        }

        /// <summary>
        /// Sum over the added corrective documents of Total minus CreditUsedValue, with null
        /// counted as 0; one of 40 with 10 used and one of 25 with none give 30 + 25 = 55.
        /// </summary>
        private decimal totalCorrective;
        public decimal TotalCorrective
        {
            get => totalCorrective;
            set => SetProperty(ref totalCorrective, value);
        }

        /// <summary>
        /// The workflow's change for the customer, already formatted as currency in the current
        /// culture.
        /// </summary>
        private string change;
        public string Change
        {
            get => change;
            set
            {
                _ = SetProperty(ref change, value);
            }
        }

        /// <summary>
        /// Non-empty EAC codes of the organization; EACCode starts as the first one and is written
        /// to the document on save.
        /// </summary>
        private IEnumerable<string> eacCodes;
        public IEnumerable<string> EACCodes
        {
            get => eacCodes;
            set => SetProperty(ref eacCodes, value);
        }

        private string eacCode;
        public string EACCode
        {
            get => eacCode;
            set
            {
                _ = SetProperty(ref eacCode, value);
            }
        }

        private string searchGiftCards;
        public string SearchGiftCards
        {
            get => searchGiftCards;
            set
            {
                _ = SetProperty(ref searchGiftCards, value);
            }
        }


        private bool isPrinting;
        public bool IsPrinting
        {
            get => isPrinting;
            set
            {
                _ = SetProperty(ref isPrinting, value);
                // Both save commands test IsPrinting in their can-execute check, so they are
                // re-queried here to disable or re-enable their buttons around a save.
                PrintDocumentCommand.NotifyCanExecuteChanged();
                SaveDocumentCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Search results; CorrectiveDocument is the one picked among them,
        /// SelectedCorrectiveDocuments holds those already added, and SelectedCorrectiveDocument is
        /// the one picked among the added ones.
        /// </summary>
        private IEnumerable<DocumentHeader> correctiveDocuments;
        public IEnumerable<DocumentHeader> CorrectiveDocuments
        {
            get => correctiveDocuments;
            set
            {
                _ = SetProperty(ref correctiveDocuments, value);
            }
        }

        private DocumentHeader correctiveDocument;
        public DocumentHeader CorrectiveDocument
        {
            get => correctiveDocument;
            set
            {
                _ = SetProperty(ref correctiveDocument, value);
                // The add command can run only with a picked search result, so it is re-queried on
                // each change.
                AddCorrectionDocumentCommand.NotifyCanExecuteChanged();
            }
        }

        private ObservableCollection<DocumentHeader> selectedCorrectiveDocuments;
        public ObservableCollection<DocumentHeader> SelectedCorrectiveDocuments
        {
            get => selectedCorrectiveDocuments;
            set
            {
                _ = SetProperty(ref selectedCorrectiveDocuments, value);
            }
        }

        private DocumentHeader selectedCorrectiveDocument;
        public DocumentHeader SelectedCorrectiveDocument
        {
            get => selectedCorrectiveDocument;
            set
            {
                _ = SetProperty(ref selectedCorrectiveDocument, value);
                // The remove command can run only with a picked added document, so it is
                // re-queried on each change.
                RemoveCorrectionDocumentCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Text of the form "name: amount" built by UpdatePaymentInfos; empty when the workflow has
        /// no mechanism for that kind of payment.
        /// </summary>
        private string paymentInfoGiftCard;
        public string PaymentInfoGiftCard
        {
            get => paymentInfoGiftCard;
            set
            {
                _ = SetProperty(ref paymentInfoGiftCard, value);
            }
        }

        private string paymentInfoLoyaltyCard;
        public string PaymentInfoLoyaltyCard
        {
            get => paymentInfoLoyaltyCard;
            set
            {
                _ = SetProperty(ref paymentInfoLoyaltyCard, value);
            }
        }

        private string paymentInfoCustomer;
        public string PaymentInfoCustomer
        {
            get => paymentInfoCustomer;
            set
            {
                _ = SetProperty(ref paymentInfoCustomer, value);
            }
        }

        /// <summary>
        /// Popup opened by ShowChangePopup, kept so a failed add can close it again.
        /// </summary>
        private PopupDocumentTotalChangeViewModel popupChange;

        public PopupPrintBillingDocumentViewModel()
        {
            // Printing and saving can run only for a document with a positive total while no save
            // is underway; the two search commands are always enabled.
            PrintDocumentCommand = new AsyncRelayCommand(OnPrintDocument, CanPrintDocument);
            SaveDocumentCommand = new AsyncRelayCommand(OnSaveDocument, CanSaveDocument);
            CancelPrintingCommand = new RelayCommand(OnCancelPrinting);
            GetEACCodesCommand = new RelayCommand(OnOnGetEACCodes);
            SearchGiftCardsCommand = new AsyncRelayCommand(OnSearchGiftCards, CanSearchGiftCards);
            SearchCorrectionDocumentsCommand = new AsyncRelayCommand(OnSearchCorrectionDocuments, CanSearchCorrectionDocuments);
            AddCorrectionDocumentCommand = new RelayCommand(OnAddCorrectionDocument, CanAddCorrectionDocument);
            RemoveCorrectionDocumentCommand = new RelayCommand(OnRemoveCorrectionDocument, CanRemoveCorrectionDocument);
            SetDocumentPaymentCommand = new RelayCommand(OnSetDocumentPayment);
            SetDocumentPercentCommand = new RelayCommand(OnSetDocumentPercent);
            RemoveDocumentPercentCommand = new RelayCommand(OnRemoveSetDocumentPercent);
            SetTransportCommand = new AsyncRelayCommand(OnSetTransport);
            ClearTransportCommand = new RelayCommand(OnClearTransport);
        }

        public void Init(PrintBillingDocumentPubSub c, ETaxFree eTaxFree, Action<PrintBillingDocumentChangePubSub> onClose)
        {
            // The caller's document object is used directly, so every change below and each later
            // save writes to the object the caller passed in.
            Document = c.Document;
            // Attached even when null; a non-null value makes the save send or write the eTaxFree
            // data and makes the save command print it.
            Document.ETaxFree = eTaxFree;
            Transport = Document.Transport;

            // Transport fields are shown only for these six types; any other type hides them.
            HideTransport = !(Document.TypeId == DocumentType.FT ||
                            Document.TypeId == DocumentType.GA ||
                            Document.TypeId == DocumentType.GC ||
                            Document.TypeId == DocumentType.GD ||
                            Document.TypeId == DocumentType.GR ||
                            Document.TypeId == DocumentType.GT);

            // DiscountManual keeps each line's discount from before any loyalty percentage, so the
            // percent commands can set Discount to DiscountManual plus the current percentage
            // instead of stacking on an already raised value.
            foreach (var item in Document.DocumentLines)
            {
                item.DiscountManual = item.Discount;
            }

            allPaymentMechanisms = DatabaseRepository.PaymentMechanismsGetActive();
            // DE and CO are left out of the choices; ToArray takes one snapshot so the filter does
            // not rerun each time the bound list is enumerated.
            PaymentMechanisms = allPaymentMechanisms.Where(p => p.Code != "DE" && p.Code != "CO").ToArray();

            if (Document.CustomerCard != null)
            {
                customerCardOptions = DatabaseRepository.GetLoyaltyOptions();
            }

            CustomerCard = Document.CustomerCard;

            // The workflow must exist before PaymentAmount is assigned below, since that setter
            // refreshes totals through it; CustomerGiftCard is whatever the instance already
            // holds.
            paymentTypeWorkflow = new PaymentTypesWorkflow();
            paymentTypeWorkflow.Init(Document.Total, customerCardOptions, CustomerCard, CustomerGiftCard, allPaymentMechanisms);

            showChangePopup = c.ShowChangePopup;
            useCardDiscount = false;

            // Default mechanism, in order: the billing series' default if it is among the offered
            // ones; else, for FS and FR only, the first NU mechanism; else, for FS and FR, the
            // first offered one. Other types without a usable series default keep whatever
            // PaymentMechanism already holds.
            if (Document.BillingNumber.DefaultPaymentMechanismId != null)
            {
                PaymentMechanism = PaymentMechanisms.FirstOrDefault(p => p.Id == Document.BillingNumber.DefaultPaymentMechanismId);
            }

            if (PaymentMechanism == null)
            {
                if (Document.TypeId == DocumentType.FS || Document.TypeId == DocumentType.FR)
                {
                    PaymentMechanism = PaymentMechanisms.FirstOrDefault(p => string.Equals(p.Code, "NU", StringComparison.OrdinalIgnoreCase));
                }
            }

            if (PaymentMechanism == null)
            {
                if (Document.TypeId == DocumentType.FS || Document.TypeId == DocumentType.FR)
                {
                    PaymentMechanism = PaymentMechanisms.FirstOrDefault();
                }
            }

            allergenics = c.Allergenics;
            allergenicFiles = c.AllergenicFiles;
            PrintAllergenic = c.LocalDevice.PrintAllergenic;

            showOpenCashDrawer = c.LocalDevice.ShowOpenCashDrawer;

            // Starts the amount received at the document total, and this assignment runs
            // UpdateDocumentTotals for the first time.
            PaymentAmount = Document.Total;

            // Codes are loaded only when none are held, so repeated Init calls on the same
            // instance reuse them; GetEACCodesCommand reloads them on demand.
            if (EACCodes == null || !EACCodes.Any())
            {
                InitEACCodes();
            }

            Document.Organization ??= DatabaseRepository.GetCurrentOrganization();

            IsPrinting = false;
            NumberOfGiftCards = 0;
            CanPrintGiftCard = c.LocalDevice.CanPrintGiftReport;
            // Allergen printing is offered when either the text array or the file list has at
            // least one entry.
            CanPrintAllergenic = (allergenics != null && allergenics.Length > 0) ||
                                 (allergenicFiles != null && allergenicFiles.Any());
            UpdateDocumentTotals();
            UpdateCustomerCardTotals();
            // Assigned last; none of the steps above invoke it.
            this.onClose = onClose;
        }

        public AsyncRelayCommand SetTransportCommand { get; }

        private async Task OnSetTransport()
        {
            await ShowTransportDialog();
        }

        public RelayCommand ClearTransportCommand { get; }

        private void OnClearTransport()
        {
            Transport = null;
        }

        public AsyncRelayCommand PrintDocumentCommand { get; }

        private bool CanPrintDocument()
        {
            // Blocks a document whose total is zero or below, and blocks a second save while
            // IsPrinting is true.
            return Document != null && Document.Total > 0 && !IsPrinting;
        }

        private async Task OnPrintDocument()
        {
            // CloseMe runs after DoPrintDocumentAsync returns, whether it saved, failed to save or
            // stopped at the transport check.
            await DoPrintDocumentAsync();
            CloseMe();
        }

        public AsyncRelayCommand SaveDocumentCommand { get; }
        private bool CanSaveDocument()
        {
            return Document != null && Document.Total > 0 && !IsPrinting;
        }
        /// <summary>
        /// Saves without printing the document itself: the same order prompt and save as
        /// DoPrintDocumentAsync, without the transport check, followed by the cash drawer and
        /// eTaxFree printing.
        /// </summary>
        private async Task OnSaveDocument()
        {
            IsPrinting = true;

            if (Document.Order != null)
            {
                // For a document tied to an order the user is asked a yes/no question; only an
                // explicit No (false) detaches the order, so a null answer keeps it.
                bool? resultYesNo = MainWindow.ShowMessageBox(AppResources.Order, "Quer marcar a encomenda " + Document.Order.Reference + " como faturada?", true, dialogIcon: Icons.PackIconMaterialKind.InformationOutline);
                if (resultYesNo == false)
                {
                    Document.Order = null;
                }
            }

            // A failed save reports PrintCanceled to the caller and leaves the flyout open.
            if (!await SaveDocumentAsync())
            {
                onClose.Invoke(new PrintBillingDocumentChangePubSub
                {
                    PrintCanceled = true
                });

                return;
            }

            DataSyncService.SyncBillingDocumentsEvneZo().SafeFireAndForget();
            DataSyncService.SyncBillingDocumentsAT().SafeFireAndForget();
            DataSyncService.SyncCustomersEvneZo().SafeFireAndForget();

            // The reported total subtracts the corrective credit and never goes below zero: a
            // total of 80 with 100 of credit reports 0.
            onClose.Invoke(new PrintBillingDocumentChangePubSub
            {
                PrintCanceled = false,
                Number = Document.Number,
                Total = Math.Max(Document.Total - TotalCorrective, 0)
            });

            // The preference is read from the database once and cached; later saves use the cached
            // value.
            if (CacheService.OpenCashDrawerOnDocumentSave == null)
            {
                CacheService.OpenCashDrawerOnDocumentSave = DatabaseRepository.GetPreferences<bool>(nameof(SettingsOptions.OpenCashDrawerOnDocumentSave), false);
            }
            // The drawer opens only when every condition holds: the preference is on, the saved
            // customer mechanism code is NU, a roll printer is cached, the device has a roll
            // printer id above zero and that printer is set to open the drawer.
            if ((bool)CacheService.OpenCashDrawerOnDocumentSave)
            {
                if (string.Equals(Document.PaymentMechanismCustomer?.Code, "NU", StringComparison.OrdinalIgnoreCase))
                {
                    if (CacheService.RollPrinter != null)
                    {
                        if (CacheService.LocalDevice.RollPrinterId > 0)
                        {
                            if (CacheService.RollPrinter.DoOpenCashDrawer)
                            {
                                // abrir gaveta monetaria 
                                PrintingService.OpenCashDrawer();
                            }
                        }
                    }
                }
            }

            if (Document.ETaxFree != null)
            {
                // Paper size falls back to Roll when the series has none.
                PrintingService.PrintETaxFree(Document, Document.Organization, Document.BillingNumber.PaperSize ?? ReportPaperSizes.Roll);
            }

            IsPrinting = false;
            CloseMe();
        }
        public RelayCommand CancelPrintingCommand { get; }

        private void OnCancelPrinting()
        {
            // Reports PrintCanceled and closes without saving anything.
            onClose.Invoke(new PrintBillingDocumentChangePubSub
            {
                PrintCanceled = true
            });

            CloseMe();
        }

        public RelayCommand GetEACCodesCommand { get; }
        private void OnOnGetEACCodes()
        {
            // Reloads the codes and resets EACCode to the first one.
            InitEACCodes();
        }

        public AsyncRelayCommand SearchCorrectionDocumentsCommand { get; }

        private bool CanSearchCorrectionDocuments()
        {
            return true;
        }
        private async Task OnSearchCorrectionDocuments()
        {
            // The query runs on a thread-pool thread so the UI thread is not held while the
            // repository searches.
            CorrectiveDocuments = await Task.Run(() => DatabaseRepository.GetBillingDocumentsCorrective(CorrectionDocumentsFilter));

            if (CorrectiveDocuments != null)
            {
                // The first result becomes the picked one; a null result clears the pick.
                CorrectiveDocument = CorrectiveDocuments.FirstOrDefault();
            }
            else
            {
                CorrectiveDocument = null;
            }

            // A search that finds exactly one document adds it at once, provided the add command
            // is enabled.
            if (CorrectiveDocuments != null && CorrectiveDocuments.Count() == 1 && AddCorrectionDocumentCommand.CanExecute(null))
            {
                DoAddCorrectionDocument();
            }
        }

        public RelayCommand AddCorrectionDocumentCommand { get; }

        private bool CanAddCorrectionDocument()
        {
            return CorrectiveDocument != null;
        }

        private void OnAddCorrectionDocument()
        {
            DoAddCorrectionDocument();
        }

        public RelayCommand RemoveCorrectionDocumentCommand { get; }

        private bool CanRemoveCorrectionDocument()
        {
            return SelectedCorrectiveDocument != null;
        }

        private void OnRemoveCorrectionDocument()
        {
            // An empty list is created when none exists yet, so Remove and Sum work before
            // anything was added.
            SelectedCorrectiveDocuments ??= [];

            _ = SelectedCorrectiveDocuments.Remove(SelectedCorrectiveDocument);
            // TotalCorrective is rebuilt from the documents that remain, then all totals are
            // refreshed.
            TotalCorrective = SelectedCorrectiveDocuments.Sum(c => c.Total - (c.CreditUsedValue ?? 0));
            UpdateDocumentTotals();
        }

        public AsyncRelayCommand SearchGiftCardsCommand { get; }

        private bool CanSearchGiftCards()
        {
            return true;
        }
        private async Task OnSearchGiftCards()
        {
            // The previous gift card payment is cleared from the workflow and the document, and
            // totals recalculated, before the new code is looked up.
            paymentTypeWorkflow.TotalGiftCard = 0;
            Document.PaymentMechanismGiftCard = null;
            Document.PaymentMechanismGiftCardId = null;
            Document.PaymentGiftCard = null;
            Document.PaymentGiftCardDate = null;

            UpdateDocumentTotals();

            // An empty search string removes the gift card; any other text is looked up as a card
            // code.
            if (!string.IsNullOrEmpty(SearchGiftCards))
            {
                GiftCard giftCard = await DatabaseRepository.GiftCardsGetAsync(SearchGiftCards);

                if (giftCard == null)
                {
                    MainWindow.ShowMessageBox(AppResources.Error,
                        AppResources.GiftCardNotFound,
                        dialogIcon: Icons.PackIconMaterialKind.InformationOutline);

                    return;
                }

                // Cards that carry a discount are refused as payment.
                if (giftCard.Discount > 0)
                {
                    MainWindow.ShowMessageBox(AppResources.Error,
                        AppResources.GiftCardDiscountCannotUsedAsPayment,
                        dialogIcon: Icons.PackIconMaterialKind.InformationOutline);

                    return;
                }

                // Cards with nothing left are refused: Total 50 with TotalUsed 50 fails here,
                // while 50 with 32 used leaves 18 to spend.
                if (giftCard.TotalUsed >= giftCard.Total)
                {
                    MainWindow.ShowMessageBox(AppResources.Error,
                        string.Format(CultureInfo.CurrentCulture, AppResources.GiftCardUsed, giftCard.Total, giftCard.TotalUsed),
                        dialogIcon: Icons.PackIconMaterialKind.InformationOutline);

                    return;
                }

                CustomerGiftCard = giftCard;
            }
            else
            {
                CustomerGiftCard = null;
            }

            // This check only warns when no CO mechanism exists; the card stays set and totals are
            // refreshed anyway.
            CheckCustomerGiftCardDocumentPaymentMethod();
            UpdateDocumentTotals();
        }



        public RelayCommand SetDocumentPaymentCommand { get; }

        private void OnSetDocumentPayment()
        {
            // Without a customer card the check returns early and useCardDiscount keeps its value,
            // false after Init; with one, it becomes true only when a DE mechanism exists.
            CheckCustomerCardDocumentPaymentMethod();

            if (useCardDiscount)
            {
                // The workflow recomputes the loyalty value, then the full refresh rebuilds every
                // total from it.
                paymentTypeWorkflow.RefreshTotalLoyaltyCard();
                UpdateDocumentTotals();
            }
        }

        public RelayCommand SetDocumentPercentCommand { get; }

        private void OnSetDocumentPercent()
        {
            CheckCustomerCardDocumentPaymentMethod();

            if (useCardDiscount)
            {
                // Each line's discount becomes its manual discount plus the workflow's loyalty
                // percentage, so a line with 5 and a percentage of 10 gets 15; the document then
                // recalculates its totals and the new total is given to the workflow before the
                // refresh.
                paymentTypeWorkflow.AddTotalLoyaltyCardPercent();
                foreach (var line in Document.DocumentLines)
                {
                    line.Discount = line.DiscountManual + paymentTypeWorkflow.TotalLoyaltyCardDiscountUsed;
                }
                Document.UpdateTotalsSummary();
                paymentTypeWorkflow.Total = Document.Total;
                UpdateDocumentTotals();
            }
        }

        public RelayCommand RemoveDocumentPercentCommand { get; }

        private void OnRemoveSetDocumentPercent()
        {
            CheckCustomerCardDocumentPaymentMethod();

            if (useCardDiscount)
            {
                // Lines go back to their manual discount plus whatever percentage the workflow
                // reports after removal, and the totals are rebuilt the same way as when adding.
                paymentTypeWorkflow.RemoveTotalLoyaltyCardPercent();
                foreach (var line in Document.DocumentLines)
                {
                    line.Discount = line.DiscountManual + paymentTypeWorkflow.TotalLoyaltyCardDiscountUsed;
                }
                Document.UpdateTotalsSummary();
                paymentTypeWorkflow.Total = Document.Total;
                UpdateDocumentTotals();
            }
        }

        /// <summary>
        /// The toolkit generates a command for this method; the flyout closes before the caller is
        /// told to switch to the complete view, and nothing is saved.
        /// </summary>
        [RelayCommand]
        private void OnSwitch()
        {
            CloseMe();

            onClose.Invoke(new PrintBillingDocumentChangePubSub
            {
                SwitchCompleteView = true
            });
        }

        /// <summary>
        /// Loads the codes, drops null or empty ones, and makes the first remaining code current.
        /// </summary>
        private void InitEACCodes()
        {
            EACCodes = DatabaseRepository.GetOrganizationEACCodes();
            EACCodes = EACCodes.Where(c => !string.IsNullOrEmpty(c));
            if (EACCodes != null)
            {
                EACCode = EACCodes.FirstOrDefault();
            }
        }

        private void UpdateDocumentTotals()
        {
            // The inputs are copied into the workflow before any Refresh call, and the Refresh
            // calls keep this order: to pay, credit, gift card, then payment methods.
            paymentTypeWorkflow.Total = Document.Total;
            paymentTypeWorkflow.TotalCredit = TotalCorrective;
            paymentTypeWorkflow.CustomerTotalPaid = PaymentAmount;

            // Remaining gift card value: a card of 30 with 12 used gives 18; without a card it is
            // 0.
            paymentTypeWorkflow.TotalGiftCard = CustomerGiftCard != null ? (CustomerGiftCard.Total - CustomerGiftCard.TotalUsed) : 0;

            paymentTypeWorkflow.RefreshTotalToPay();
            paymentTypeWorkflow.RefreshTotalCredit();
            paymentTypeWorkflow.RefreshTotalGiftCard();
            // The loyalty balance is taken only by SetDocumentPaymentCommand, not on every refresh.
            paymentTypeWorkflow.SetPaymentMethods();

            // Results are read back only after all refresh calls have run.
            TotalToPay = paymentTypeWorkflow.TotalToPay;
            Change = paymentTypeWorkflow.CustomerChange.ToString("C", CultureInfo.CurrentCulture);

            // Stored on the document too, so the saved document carries the current amount owed.
            Document.TotalToPay = TotalToPay;

            UpdatePaymentInfos();
            UpdateCustomerCardTotals();

            ShowDocumentInfoOnDisplay();
        }

        private void UpdateCustomerCardTotals()
        {
            CustomerCardBalance = paymentTypeWorkflow.TotalLoyaltyCardUsed;
            CustomerCardBalancePercent = paymentTypeWorkflow.TotalLoyaltyCardDiscountUsed / 100;
        }

        private void CheckCustomerCardDocumentPaymentMethod()
        {
            if (CustomerCard == null)
            {
                return;
            }

            // DE is looked up in the full list because PaymentMechanisms leaves it out; its
            // presence alone sets useCardDiscount, and when it is missing the user is told.
            var discountPaymentMechanism = allPaymentMechanisms.FirstOrDefault(c => string.Equals(c.Code, "DE", StringComparison.OrdinalIgnoreCase));
            useCardDiscount = discountPaymentMechanism != null;
            if (discountPaymentMechanism == null)
            {
                MainWindow.ShowMessageBox(AppResources.Error,
                    AppResources.NoPaymentMechanism,
                    dialogIcon: Icons.PackIconMaterialKind.InformationOutline);
            }
        }

        private void CheckCustomerGiftCardDocumentPaymentMethod()
        {
            if (CustomerGiftCard == null)
            {
                return;
            }

            // CO is looked up in the full list only to warn when it is missing; the result is not
            // stored.
            var paymentMechanism = allPaymentMechanisms.FirstOrDefault(c => string.Equals(c.Code, "CO", StringComparison.OrdinalIgnoreCase));

            if (paymentMechanism == null)
            {
                MainWindow.ShowMessageBox(AppResources.Error,
                    AppResources.NoPaymentMechanism,
                    dialogIcon: Icons.PackIconMaterialKind.InformationOutline);
            }
        }

        private async Task<bool> SaveDocumentAsync()
        {
            // Cash goes through the device's cash machine, when one is set, before anything is
            // saved; a machine that doesn't start or doesn't take the amount owed stops the save.
            if (CacheService.LocalDevice?.CoinerMachineType != null && string.Equals(PaymentMechanism?.Code, "NU", StringComparison.OrdinalIgnoreCase))
            {
                bool paid = await CoinerMachine.Init() && await CoinerMachine.AcceptPayment(TotalToPay);
                await CoinerMachine.Close();

                if (!paid)
                {
                    MainWindow.ShowMessageBox(AppResources.Error, AppResources.CoinerMachineNotPaid, dialogIcon: Icons.PackIconMaterialKind.InformationOutline);
                    return false;
                }
            }

            // The change popup is shown before the save so the customer sees the change at once;
            // it is closed again only if the document is not added.
            ShowChangePopup();

            // The customer mechanism is always written, null when none is picked; the customer,
            // gift card and loyalty payments are written only when their workflow amount is above
            // zero, each stamped with the current time.
            Document.PaymentMechanismCustomerId = PaymentMechanism?.Id;
            Document.PaymentMechanismCustomer = PaymentMechanism;

            if (paymentTypeWorkflow.CustomerTotalPaid > 0)
            {
                Document.PaymentCustomer = paymentTypeWorkflow.CustomerTotalPaid;
                Document.PaymentCustomerDate = DateTime.Now;
            }

            if (paymentTypeWorkflow.TotalGiftCardUsed > 0)
            {
                Document.PaymentGiftCard = paymentTypeWorkflow.TotalGiftCardUsed;
                Document.PaymentGiftCardDate = DateTime.Now;
                Document.PaymentMechanismGiftCardId = paymentTypeWorkflow.PaymentMechanismGiftCardId;
                Document.PaymentMechanismGiftCard = paymentTypeWorkflow.PaymentMechanismGiftCard;
            }

            if (paymentTypeWorkflow.TotalLoyaltyCardUsed > 0)
            {
                Document.PaymentLoyaltyCard = paymentTypeWorkflow.TotalLoyaltyCardUsed;
                Document.PaymentLoyaltyDate = DateTime.Now;
                Document.PaymentMechanismLoyaltyCardId = paymentTypeWorkflow.PaymentMechanismLoyaltyCardId;
                Document.PaymentMechanismLoyaltyCard = paymentTypeWorkflow.PaymentMechanismLoyaltyCard;
            }

            Document.EACCode = EACCode;

            bool documentAdded = false;

            try
            {
                // Runs before the add so TotalToPayDescription and each corrective document's
                // CreditUsedValue are set when the document is stored.
                UpdateCorrectionDocuments();

                string resultMessage = await DatabaseRepository.AddBillingDocumentAsync(Document);

                // A non-blank message means the add failed: the change popup is closed, the
                // message shown and false returned.
                if (!string.IsNullOrWhiteSpace(resultMessage))
                {
                    CloseChangePopup();

                    MainWindow.ShowMessageBox(AppResources.Error,
                        resultMessage,
                        dialogIcon: Icons.PackIconMaterialKind.InformationOutline);

                    return false;
                }

                // From here on the document exists in the database, so an exception in a later
                // step is logged and the method still returns true.
                documentAdded = true;

                // Stores the CreditUsedValue amounts that UpdateCorrectionDocuments set on the
                // added corrective documents.
                await DatabaseRepository.UpdateBillingCorrectiveValuesAsync(SelectedCorrectiveDocuments);

                await SaveETaxFreeForAT();

                if (Document.CustomerCard != null)
                {
                    // Loyalty options are read again here instead of reusing customerCardOptions.
                    LoyaltyOptions loyaltyOptions = await Task.Run(DatabaseRepository.GetLoyaltyOptions);

                    var newMovement = new LoyaltyMovement
                    {
                        CustomerId = Document.CustomerCard.Id,
                        CustomerDeviceId = Document.CustomerCard.DeviceId,
                        DateOfMovement = DateTime.Now,
                        InvoiceNumber = $"{Document.TypeId} {Document.BillingNumber.Code}/{Document.Number}",
                        DocumentId = Document.Id,
                        DocumentDeviceId = Document.DeviceId
                    };

                    // With the loyalty discount in use, PointsToDiscount is deducted; otherwise
                    // points are earned on TotalToPay, at the birthday ratio when IsDateInRange
                    // places the date of birth between today minus BirthDateRacioDaysBefore days
                    // and today plus BirthDateRacioDaysAfter days, else at the normal ratio.
                    if (useCardDiscount)
                    {
                        newMovement.Points = -paymentTypeWorkflow.PointsToDiscount;
                    }
                    else if (Document.CustomerCard.DateOfBirth != null && ((DateTime)Document.CustomerCard.DateOfBirth).IsDateInRange(DateTime.Now.AddDays(-loyaltyOptions.BirthDateRacioDaysBefore), DateTime.Now.AddDays(loyaltyOptions.BirthDateRacioDaysAfter)))
                    {
                        newMovement.Points = Math.Round(paymentTypeWorkflow.TotalToPay * loyaltyOptions.PointsRacioBirthDate, loyaltyOptions.RoundPointDecimals, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // TotalToPay 25 at a ratio of 0.1 gives 2.5, which with RoundPointDecimals
                        // 0 rounds away from zero to 3; with 2 decimals it stays 2.50.
                        newMovement.Points = Math.Round(paymentTypeWorkflow.TotalToPay * loyaltyOptions.PointsRacio, loyaltyOptions.RoundPointDecimals, MidpointRounding.AwayFromZero);
                    }

                    newMovement.Total = newMovement.Points;
                    // A card holding 100 points that earns 3 gets a balance of 103, and with
                    // RoundPointDecimals 2 both strings use the N2 format.
                    newMovement.Balance = Document.CustomerCard.TotalPoints + newMovement.Points;

                    Document.CustomerCard.TotalPoints = newMovement.Balance;
                    Document.CustomerCard.TotalPointsString = newMovement.Balance.ToString("N" + loyaltyOptions.RoundPointDecimals.ToString(), CultureInfo.CurrentCulture);
                    Document.CustomerCard.PointsLastMovementString = newMovement.Points.ToString("N" + loyaltyOptions.RoundPointDecimals.ToString(), CultureInfo.CurrentCulture);

                    // Both saves run in one thread-pool task, the movement first and then the
                    // card.
                    await Task.Run(() =>
                    {
                        DatabaseRepository.SaveMovementLoyalty(newMovement);
                        DatabaseRepository.SaveCustomerLoyalty(Document.CustomerCard);
                    });
                }

                // The card's use grows by the amount taken on this document: 12 already used plus
                // 18 gives 30.
                if (CustomerGiftCard != null && paymentTypeWorkflow.TotalGiftCardUsed > 0)
                {
                    CustomerGiftCard.TotalUsed += paymentTypeWorkflow.TotalGiftCardUsed;

                    await DatabaseRepository.GiftCardUpdateAsync(CustomerGiftCard);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
                // The popup is closed only when the add did not happen; after a successful add it
                // stays open.
                if (!documentAdded)
                {
                    CloseChangePopup();
                }

                // The result is false for a failure before or during the add and true once the
                // document was added.
                return documentAdded;
            }

            return true;
        }

        private async Task SaveETaxFreeForAT()
        {
            // Runs only when the document carries eTaxFree data.
            if (Document.ETaxFree != null)
            {
                var fiscComunication = await DatabaseRepository.GetFiscalComunicationAsync();

                // When fiscal communication is set to send eTaxFree documents, the data is sent
                // and whatever the service returns replaces Document.ETaxFree and is stored;
                // otherwise an XML file is written to the desktop.
                if (fiscComunication != null && fiscComunication.ComunicateETaxFreeDocuments)
                {
                    Document.ETaxFree = await FiscalComunicationService.SendETaxFreeAsync(fiscComunication, Document.ETaxFree, Document, CacheService.Organization, CacheService.LogATWebservice);

                    await DatabaseRepository.UpdateETaxFreeAsync(Document.ETaxFree);
                }
                else
                {
                    // Named from type and number, so an FT numbered 57 gives FT_57_eTaxFree.xml in
                    // the Desktop folder.
                    string filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), $"{Document.TypeId}_{Document.Number}_eTaxFree.xml");
                    var resultList = await FiscalComunicationService.SaveETaxFreeXml(Document.ETaxFree, Document, CacheService.Organization, filename);
                    // A non-blank result is shown as an error; otherwise the folder holding the
                    // file is opened when the file exists.
                    if (!string.IsNullOrWhiteSpace(resultList))
                    {
                        NotificationService.ShowError(resultList);
                    }
                    else
                    {
                        if (File.Exists(filename))
                        {
                            FileService.OpenFileInFolder(filename);
                        }
                    }
                }
            }
        }

        private void ShowChangePopup()
        {
            // A new popup is built on each call, only when the caller asked for it, with the
            // document, the drawer option and the gift-card option.
            if (showChangePopup)
            {
                popupChange = new PopupDocumentTotalChangeViewModel();
                popupChange.Init(Document, showOpenCashDrawer, CanPrintGiftCard, true);
                MainWindow.ShowFlyout(popupChange);
            }
        }

        private void CloseChangePopup()
        {
            // Closes the popup last opened by ShowChangePopup.
            MainWindow.CloseFlyout(popupChange);
        }

        public async Task DoPrintDocumentAsync()
        {
            (TransportDocument newTransport, bool cancel) = await ValidationsService.CheckForTransport(Document, Transport, Document.Customer);
            // Cancelling the transport check stops before anything is saved, without notifying the
            // caller.
            if (cancel)
            {
                return;
            }

            // The checked transport is stored, but a Transport chosen through the dialog takes
            // precedence.
            Document.Transport = newTransport;
            if (Transport != null)
            {
                Document.Transport = Transport;
            }

            // IsPrinting is set only after the transport check, so cancelling there never disables
            // the commands.
            IsPrinting = true;

            if (Document.Order != null)
            {
                bool? resultYesNo = MainWindow.ShowMessageBox(AppResources.Order, "Quer marcar a encomenda " + Document.Order.Reference + " como faturada?", true, dialogIcon: Icons.PackIconMaterialKind.InformationOutline);
                if (resultYesNo == false)
                {
                    Document.Order = null;
                }
            }

            // A failed save reports PrintCanceled and skips all printing and syncing.
            if (!await SaveDocumentAsync())
            {
                onClose.Invoke(new PrintBillingDocumentChangePubSub
                {
                    PrintCanceled = true
                });

                return;
            }

            try
            {
                // The print data is prepared on the object returned by Cloner.DeepClone, not on
                // Document; a blank customer address is built from zip code, building and floor
                // only when the zip code id is above zero.
                var docCopy = Cloner.DeepClone(Document);

                if (string.IsNullOrWhiteSpace(docCopy.CustomerAddress))
                {
                    if ((docCopy.CustomerZipCodeId ?? 0) > 0)
                    {
                        docCopy.CustomerAddress = await DatabaseRepository.GetBillingFullAddressAsync((int)docCopy.CustomerZipCodeId, docCopy.CustomerBuildingNr, docCopy.CustomerFloorNr);
                    }
                }

                // A missing organization is loaded, a blank full address is resolved when
                // AddressId is above zero, and a null contact is loaded.
                docCopy.Organization ??= DatabaseRepository.GetCurrentOrganization();
                if (string.IsNullOrWhiteSpace(docCopy.Organization.FullAddress))
                {
                    if ((docCopy.Organization.AddressId ?? 0) > 0)
                    {
                        docCopy.Organization.FullAddress = await DatabaseRepository.AddressFullGetAsync(docCopy.Organization.AddressId.Value, docCopy.Organization.AddressDeviceId.Value, true);
                    }
                }

                docCopy.Organization.Contact ??= await DatabaseRepository.GetOrganizationContactAsync(docCopy.Organization.ContactId, docCopy.Organization.ContactDeviceId);

                // Allergens are attached only when the user wants them and some exist; otherwise
                // both fields are cleared on the printed object.
                if (PrintAllergenic && CanPrintAllergenic)
                {
                    docCopy.Allergenics = allergenics;
                    docCopy.AllergenicFiles = allergenicFiles;
                }
                else
                {
                    docCopy.Allergenics = null;
                    docCopy.AllergenicFiles = null;
                }

                // Printing and the three syncs start without waiting; an exception while preparing
                // the print data is logged and the method carries on, since the document is
                // already saved.
                PrintDocument(docCopy).SafeFireAndForget();
                DataSyncService.SyncBillingDocumentsEvneZo().SafeFireAndForget();
                DataSyncService.SyncBillingDocumentsAT().SafeFireAndForget();
                DataSyncService.SyncCustomersEvneZo().SafeFireAndForget();
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
            }

            // The corrective selection is cleared for the next document, but TotalCorrective is
            // not, so the total reported below still subtracts the credit.
            SelectedCorrectiveDocument = null;
            SelectedCorrectiveDocuments = null;
            CorrectiveDocument = null;
            CorrectiveDocuments = null;

            onClose.Invoke(new PrintBillingDocumentChangePubSub
            {
                PrintCanceled = false,
                Number = Document.Number,
                Total = Math.Max(Document.Total - TotalCorrective, 0)
            });

            IsPrinting = false;
        }

        private async Task PrintDocument(DocumentHeader document)
        {
            // Gift printing is switched on exactly when at least one gift receipt is requested.
            var printOptions = new PrintOptions
            {
                PrintGift = NumberOfGiftCards > 0 ? true : false,
                NumberOfGiftCards = NumberOfGiftCards
            };

            await PrintingService.PrintBillingDocumentAsync(document, printOptions);
        }

        private void DoAddCorrectionDocument()
        {
            // An empty list is created when none exists yet, so the checks and Add below can use
            // it.
            SelectedCorrectiveDocuments ??= [];

            // nao adicionar o mesmo documento
            if (SelectedCorrectiveDocuments.Any(c => c.Id == CorrectiveDocument.Id && c.DeviceId == CorrectiveDocument.DeviceId))
            {
                return;
            }

            // nao permitir adicionar um valor maior do que o documento a pagar
            if ((Document.Total - SelectedCorrectiveDocuments.Sum(c => c.Total - (c.CreditUsedValue ?? 0))) < 0)
            {
                return;
            }

            // nao permitir adicionar um valor maior do que o documento a corrigir
            if (SelectedCorrectiveDocuments.Count > 0 && (Document.Total - (CorrectiveDocument.Total - (CorrectiveDocument.CreditUsedValue ?? 0))) < 0)
            {
                return;
            }

            // The two checks above use different sums: the first uses only the credit already
            // added, so a total of 100 with 120 already added blocks any further add; the second,
            // once something is added, blocks a document whose own remaining credit exceeds the
            // total, like 150 against 100. The series is loaded when missing so the description
            // can show its code.
            CorrectiveDocument.BillingNumber ??= DatabaseRepository.GetBillingNumber(CorrectiveDocument.BillingNumberId);

            SelectedCorrectiveDocuments.Add(CorrectiveDocument);
            // TotalCorrective is rebuilt from all added documents, then every total is refreshed.
            TotalCorrective = SelectedCorrectiveDocuments.Sum(c => c.Total - (c.CreditUsedValue ?? 0));

            UpdateDocumentTotals();
        }

        private void UpdatePaymentInfos()
        {
            // Each line shows the mechanism's name, falling back to its description, and the
            // amount used as currency in the current culture.
            if (paymentTypeWorkflow?.PaymentMechanismGiftCard != null)
            {
                PaymentInfoGiftCard = $"{paymentTypeWorkflow.PaymentMechanismGiftCard.Name ?? paymentTypeWorkflow.PaymentMechanismGiftCard.Description}: {paymentTypeWorkflow.TotalGiftCardUsed:C}";
            }
            else
            {
                PaymentInfoGiftCard = string.Empty;
            }

            if (paymentTypeWorkflow?.PaymentMechanismLoyaltyCard != null)
            {
                PaymentInfoLoyaltyCard = $"{paymentTypeWorkflow.PaymentMechanismLoyaltyCard.Name ?? paymentTypeWorkflow.PaymentMechanismLoyaltyCard.Description}: {paymentTypeWorkflow.TotalLoyaltyCardUsed:C}";
            }
            else
            {
                PaymentInfoLoyaltyCard = string.Empty;
            }
        }

        private void ShowDocumentInfoOnDisplay()
        {
            // Nothing is written when no customer display is configured.
            if (CacheService.CustomerDisplay == null)
            {
                return;
            }

            // The change is shown only when ShowChange is on and the amount received covers the
            // total: 20 received on 17.30 with DecimalPlaces 2 shows 17.30 and a change of 2.70,
            // while 15 received shows only the total.
            if (ShowChange && (PaymentAmount - TotalToPay) >= 0)
            {
                CustomerDisplayService.DisplayWriteToCustomerDisplay(CacheService.CustomerDisplay,
                $"Total: {TotalToPay.ToString("n" + Document.DecimalPlaces, CultureInfo.CurrentCulture)} Eur;" +
                $"Troco: {(PaymentAmount - TotalToPay).ToString("n" + Document.DecimalPlaces, CultureInfo.CurrentCulture)} Eur");
            }
            else
            {
                CustomerDisplayService.DisplayWriteToCustomerDisplay(CacheService.CustomerDisplay, "Total: " + TotalToPay.ToString("n" + Document.DecimalPlaces, CultureInfo.CurrentCulture));
            }
        }

        private void UpdateCorrectionDocuments()
        {
            // Nothing to spread when no corrective documents were added.
            if (SelectedCorrectiveDocuments == null || !SelectedCorrectiveDocuments.Any())
            {
                return;
            }

            // Credit is used largest remaining first until the total is covered. For a total of
            // 100 with A having 70 left and B 50: A uses 70, leaving 30; then 30 - 50 = -20, so
            // B's CreditUsedValue grows by 50 - 20 = 30, and a third document would hit the break.
            decimal documentTotal = Document.Total;
            decimal documentUsed;

            Document.TotalToPayDescription = null;
            foreach (var correctiveDocument in SelectedCorrectiveDocuments.OrderByDescending(c => c.Total - (c.CreditUsedValue ?? 0)))
            {
                if (documentTotal <= 0)
                {
                    break;
                }

                correctiveDocument.CreditUsedValue ??= 0;

                // The ?? applies to the whole subtraction, and CreditUsedValue was just set to at
                // least 0, so this is the document's remaining credit.
                documentUsed = correctiveDocument.Total - correctiveDocument.CreditUsedValue ?? 0;
                documentTotal += -documentUsed;

                correctiveDocument.CreditUsedValue += documentUsed + Math.Min(documentTotal, 0);
                correctiveDocument.MarkToUpdate = true;

                // One line per document: type, series code (empty when no series is loaded),
                // number and its remaining credit before this document, as currency.
                Document.TotalToPayDescription += $"{correctiveDocument.TypeId} {correctiveDocument.BillingNumber?.Code ?? string.Empty}/{correctiveDocument.Number}: {documentUsed:C}{Environment.NewLine}";
            }

            // TrimEnd removes every trailing newline character, so the description does not end
            // with an empty line.
            if (!string.IsNullOrWhiteSpace(Document.TotalToPayDescription) && Document.TotalToPayDescription.EndsWith(Environment.NewLine))
            {
                Document.TotalToPayDescription = Document.TotalToPayDescription.TrimEnd(Environment.NewLine.ToCharArray());
            }
        }

        private async Task ShowTransportDialog()
        {
            (TransportDocument newTransport, bool cancel) = await ValidationsService.ShowTransportDialog(Transport, Document.Customer);
            // Cancelling the dialog keeps the current Transport.
            if (cancel)
            {
                return;
            }

            Transport = newTransport;
        }
    }
}
