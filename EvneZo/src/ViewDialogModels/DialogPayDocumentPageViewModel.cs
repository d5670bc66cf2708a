/*
 * Pays the document in three steps. Init loads what is still owed per VAT group, sums it into
 * MissingPayment and fills Amount with that sum, then picks an active receipt series and a payment
 * mechanism. On save, the code validates, builds a receipt that copies the customer and tax
 * settings from the paid document, and takes its lines from SplitAmount. It then hands the receipt
 * to the repository and sets Receipt only if the repository accepts it. Init has to run before
 * save, because Document and missingLines are set only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Pays one billing document, in full or in part, by issuing a receipt (RG, or RC for the
    /// cash VAT scheme) for the amount typed. The amount still owed comes per VAT group from the
    /// repository; a partial amount is spread over the groups in proportion.
    /// </summary>
    public sealed partial class DialogPayDocumentPageViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Each line's UnitPrice is the amount still owed for one VAT group; Init fills the list
        /// and the save passes it to SplitAmount.
        /// </summary>
        private IList<DocumentLine> missingLines = new List<DocumentLine>();

        [ObservableProperty] private DocumentHeader document;
        [ObservableProperty] private decimal missingPayment;
        [ObservableProperty] private decimal amount;
        [ObservableProperty] private IList<BillingNumber> billingNumbers;
        [ObservableProperty] private BillingNumber billingNumber;
        [ObservableProperty] private IList<PaymentMechanism> paymentMechanisms;
        [ObservableProperty] private PaymentMechanism paymentMechanism;
        [ObservableProperty] private string message;

        /// <summary>
        /// The receipt issued, once the payment is saved.
        /// </summary>
        public DocumentHeader Receipt { get; private set; }

        /// <summary>
        /// RC is chosen when either the document or its series uses the cash VAT scheme; a missing
        /// document or series counts as not using it.
        /// </summary>
        private DocumentType ReceiptType => Document?.CashVatSchema == true || Document?.BillingNumber?.CashVatSchema == true ? DocumentType.RC : DocumentType.RG;

        public async Task Init(DocumentHeader document)
        {
            Document = document;
            Receipt = null;
            // A null answer becomes an empty list, so MissingPayment is 0 and Validate then
            // rejects every amount.
            missingLines = (await DatabaseRepository.GetBillingDocumentPartialPayments(document.Id, document.DeviceId))?.ToList() ?? new List<DocumentLine>();
            MissingPayment = missingLines.Sum(l => l.UnitPrice);
            // Starting at the full missing value means confirming without edits pays the document
            // in full.
            Amount = MissingPayment;

            // Only series active now for the receipt type are offered; ReceiptType reads Document,
            // which is why Document is set first.
            BillingNumbers = DatabaseRepository.GetBillingNumbersActive(DateTime.Now, ReceiptType)?.ToList() ?? new List<BillingNumber>();
            BillingNumber = BillingNumbers.FirstOrDefault();
            PaymentMechanisms = DatabaseRepository.PaymentMechanismsGetActive()?.ToList() ?? new List<PaymentMechanism>();
            // The series' default mechanism is preferred; with no match or no series, the first
            // active mechanism is used.
            PaymentMechanism = PaymentMechanisms.FirstOrDefault(p => p.Id == BillingNumber?.DefaultPaymentMechanismId) ?? PaymentMechanisms.FirstOrDefault();
        }

        /// <summary>
        /// Returns the first broken rule, or null: the amount must be above zero and not above
        /// what is still owed, and a receipt series and a payment mechanism must be chosen.
        /// </summary>
        public string Validate()
        {
            if (Amount <= decimal.Zero)
                return "O valor a pagar tem de ser superior a zero";
            // For example, with 120.00 still owed, 150 is rejected and 120 or 80 pass.
            if (Amount > MissingPayment)
                return $"O valor a pagar não pode ser superior ao valor em falta ({MissingPayment:N2})";
            if (BillingNumber == null)
                return AppResources.InvalidBillingNumber;
            if (PaymentMechanism == null)
                return "Escolha o meio de pagamento";
            return null;
        }

        /// <summary>
        /// The receipt lines for Amount: each group's missing value scaled by Amount over the total
        /// missing, rounded to cents, with the rounding rest on the last line so they add up to
        /// Amount exactly.
        /// </summary>
        public static IList<DocumentLine> SplitAmount(IList<DocumentLine> missing, decimal amount)
        {
            var total = missing.Sum(l => l.UnitPrice);
            var lines = new List<DocumentLine>();
            // A total of zero or below yields no lines at all.
            if (total <= 0)
                return lines;
            decimal given = 0;
            for (var i = 0; i < missing.Count; i++)
            {
                var source = missing[i];
                // Worked example: three groups of 10 each (total 30) and an amount of 10 give
                // 3.33, 3.33, and then 10 − 6.66 = 3.34 on the last line. Groups of 60 and 40 with
                // an amount of 50 give 30.00 and 20.00.
                var value = i == missing.Count - 1 ? amount - given : Math.Round(source.UnitPrice * amount / total, 2, MidpointRounding.AwayFromZero);
                given += value;
                lines.Add(new DocumentLine
                {
                    Quantity = 1,
                    UnitPrice = value,
                    VatsHistoryId = source.VatsHistoryId,
                    VATPercentage = source.VATPercentage,
                    VatExceptionReason = source.VatExceptionReason,
                    VatExceptionCode = source.VatExceptionCode,
                    VatCode = source.VatCode,
                    VatCountryId = source.VatCountryId,
                    VatRegionId = source.VatRegionId,
                    Retention = source.Retention,
                    RetentionCode = source.RetentionCode,
                    RetentionType = source.RetentionType,
                    Description = source.Description,
                    AssociatedDocId = source.AssociatedDocId,
                    AssociatedDocDeviceId = source.AssociatedDocDeviceId
                });
            }
            return lines;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            // AssociatedDocument fields link the receipt back to the paid document, and
            // DocumentDate and PaymentCustomerDate are both set to the current time.
            var receipt = new DocumentHeader
            {
                Status = DocumentStatus.Normal,
                TypeId = ReceiptType,
                BillingNumber = BillingNumber,
                BillingNumberId = BillingNumber.Id,
                IsTaxIncluded = Document.IsTaxIncluded,
                DecimalPlaces = Document.DecimalPlaces,
                DecimalPlacesTaxes = Document.DecimalPlacesTaxes,
                Organization = CacheService.Organization,
                OrganizationId = Document.OrganizationId,
                DocumentDate = DateTime.Now,
                CreatorUserId = CacheService.CurrentUser?.UserId,
                Customer = Document.Customer,
                CustomerId = Document.CustomerId,
                CustomerDeviceId = Document.CustomerDeviceId,
                CustomerName = Document.CustomerName,
                CustomerTaxID = Document.CustomerTaxID,
                CustomerCountry = Document.CustomerCountry,
                CustomerAddress = Document.CustomerAddress,
                CustomerZipCodeId = Document.CustomerZipCodeId,
                CustomerBuildingNr = Document.CustomerBuildingNr,
                CustomerFloorNr = Document.CustomerFloorNr,
                AssociatedDocumentId = Document.Id,
                AssociatedDocumentDeviceId = Document.DeviceId,
                AssociatedDocumentType = Document.TypeId,
                DocumentLines = SplitAmount(missingLines, Amount),
                PaymentMechanismCustomerId = PaymentMechanism.Id,
                PaymentMechanismCustomer = PaymentMechanism,
                PaymentCustomerDate = DateTime.Now
            };
            // Totals are worked out from the split lines first, so the amount paid equals the
            // receipt total.
            receipt.UpdateTotalsSummary();
            receipt.PaymentCustomer = receipt.Total;

            // A non-empty string is an error: it is shown in Message, the base save does not run
            // and Receipt stays null.
            var error = await DatabaseRepository.AddBillingDocumentAsync(receipt);
            if (!string.IsNullOrEmpty(error))
            {
                Message = error;
                return;
            }
            Receipt = receipt;
            await base.OnSaveDialogAsync();
        }
    }
}
