/*
 * Edits the traveler data of an e-tax-free record for a sales document. InitAsync must run first:
 * it keeps the VAT and tax exemption lists that Validate reads, loads countries and product
 * classes, takes the given record or a new one, and rebuilds its lines from the document lines.
 * The country pickers and SelectedRecord setters write into EtaxFree, so the bound record holds
 * country codes, not Country objects. The search commands fill Records by card number, name or tax
 * ID, and picking a result copies its traveler fields into the form. Closing needs Validate to
 * pass, and cancelling clears EtaxFree.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.MVVM;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    public sealed class DialogETaxFreeViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// This field and taxExemptions are set in InitAsync and read only by Validate.
        /// </summary>
        private IEnumerable<Vat> vats;
        private IEnumerable<TaxExemption> taxExemptions;
        private Country selectedCardCountry;
        private Country selectedResidenceCountry;
        private IEnumerable<Country> countries;
        private ETaxFree etaxFree;
        private string message;
        private string[] cardTypes;
        private bool isLoading;
        /// <summary>
        /// True means the form treats the traveler as having no tax ID, so Validate skips the tax
        /// ID check.
        /// </summary>
        private bool noTaxID;
        private IEnumerable<ETaxFree> records;
        private ETaxFree selectedRecord;
        private IEnumerable<ETaxFreeProductClass> productClasses;
        private IEnumerable<TaxSummary> taxes;
        private decimal documentTotal;

        public DialogETaxFreeViewModel()
        {
            SearchByCardNumberCommand = new AsyncRelayCommand(OnSearchByCardNumber);
            SearchByCustomerNameCommand = new AsyncRelayCommand(OnSearchByCustomerName);
            SearchByTaxIDCommand = new AsyncRelayCommand(OnSearchByTaxID);
            ClearAllFieldsCommand = new RelayCommand(OnClearAllFields);
        }

        public async Task InitAsync(ETaxFree eTaxFree, DocumentHeader documentHeader, IEnumerable<Vat> vats, IEnumerable<TaxExemption> taxExemptions)
        {
            this.vats = vats;
            this.taxExemptions = taxExemptions;

            // Stays true unless the given record's tax ID passes ValidateTaxRegistrationNumber
            // with 175.
            NoTaxID = true;
            Countries = await DatabaseRepository.GetCountriesAsync();
            ProductClasses = await DatabaseRepository.GetProductClasses();
            CardTypes = new string[] { "PASSAPORTE", "OUTRO" };

            if (eTaxFree == null)
            {
                // The birthdate starts at the current time. That is not MinValue and not later
                // than a check made afterwards, so it passes the birthdate rule unless changed.
                EtaxFree = new ETaxFree { TravelerBirthdate = DateTime.Now };
            }
            else
            {
                EtaxFree = eTaxFree;
                // EtaxFree is already assigned here, so these setters write back into it; a code
                // with no matching country leaves the picker null and clears that code on the
                // record.
                SelectedCardCountry = Countries.FirstOrDefault(c => c.Code == eTaxFree.TravelerCardCountry);
                SelectedResidenceCountry = Countries.FirstOrDefault(c => c.Code == eTaxFree.TravelerResidenceCountry);

                if (DatabaseRepository.ValidateTaxRegistrationNumber(eTaxFree.TravelerTaxID, 175))
                {
                    NoTaxID = false;
                }
            }

            // With a document, the total and refund come from its header and the lines are
            // rebuilt. Existing lines only add their ProductClass and SerialNumbers, matched on
            // product id and device id. Without a document the record's lines and Taxes stay
            // unchanged.
            if (documentHeader != null)
            {
                DocumentTotal = documentHeader.AffectedValue;
                EtaxFree.Refund = documentHeader.VATValue;
                var lines = new List<ETaxFreeLine>();

                // Document lines without a product are left out of the e-tax-free lines.
                foreach (var documentLine in documentHeader.DocumentLines.Where(c => c.Product != null))
                {
                    var etaxFreeLine = EtaxFree.Lines?.FirstOrDefault(c => c.ProductId == documentLine.Product.Id && c.ProductDeviceId == documentLine.Product.DeviceId);
                    // With tax-inclusive prices the base is taken out of the gross amount; for
                    // example a tax base of 123 at 23% gives 123 / 1.23 = 100 and a tax of 23.
                    // Otherwise the base is used as given and the tax comes from GetVatValue.
                    var taxBaseTotal = documentHeader.IsTaxIncluded ? documentLine.GetTaxBase() / (decimal.One + documentLine.VATPercentage * 0.01M) : documentLine.GetTaxBase();
                    var taxAmount = documentHeader.IsTaxIncluded ? documentLine.GetTaxBase() - taxBaseTotal : documentLine.GetVatValue();

                    lines.Add(new ETaxFreeLine
                    {
                        ProductId = documentLine.Product.Id,
                        ProductDeviceId = documentLine.Product.DeviceId,
                        ProductClass = etaxFreeLine?.ProductClass ?? documentLine.Product.ProductClass,
                        ProductDescription = documentLine.Product.Name,
                        SerialNumbers = etaxFreeLine?.SerialNumbers,
                        Quantity = documentLine.Quantity,
                        TaxPercentage = documentLine.VATPercentage,
                        TaxAmount = AccountRounding.Round(taxAmount, 2),
                        TaxBaseTotal = AccountRounding.Round(taxBaseTotal, 2)
                    });
                }

                EtaxFree.Lines = lines;
                // The tax summary is rebuilt from the new lines.
                Taxes = EtaxFree.GetTaxResume();
            }
        }

        public Country SelectedCardCountry
        {
            get => selectedCardCountry;
            // Writes the chosen country's code into EtaxFree, or null when the picker is cleared;
            // nothing is written while EtaxFree is null.
            set
            {
                SetProperty(ref selectedCardCountry, value);
                if (EtaxFree != null)
                {
                    if (selectedCardCountry != null)
                    {
                        EtaxFree.TravelerCardCountry = selectedCardCountry.Code;
                    }
                    else
                    {
                        EtaxFree.TravelerCardCountry = null;
                    }
                }
            }
        }

        public Country SelectedResidenceCountry
        {
            get => selectedResidenceCountry;
            // Same write-through as SelectedCardCountry, for the residence country code.
            set
            {
                SetProperty(ref selectedResidenceCountry, value);
                if (EtaxFree != null)
                {
                    if (selectedResidenceCountry != null)
                    {
                        EtaxFree.TravelerResidenceCountry = selectedResidenceCountry.Code;
                    }
                    else
                    {
                        EtaxFree.TravelerResidenceCountry = null;
                    }
                }
            }
        }

        public IEnumerable<Country> Countries
        {
            get => countries;
            set => SetProperty(ref countries, value);
        }

        public ETaxFree EtaxFree
        {
            get => etaxFree;
            set => SetProperty(ref etaxFree, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public string[] CardTypes
        {
            get => cardTypes;
            set => SetProperty(ref cardTypes, value);
        }

        public bool IsLoading
        {
            get => isLoading;
            set => SetProperty(ref isLoading, value);
        }

        public bool NoTaxID
        {
            get => noTaxID;
            set => SetProperty(ref noTaxID, value);
        }

        public IEnumerable<ETaxFree> Records
        {
            get => records;
            set => SetProperty(ref records, value);
        }

        public ETaxFree SelectedRecord
        {
            get => selectedRecord;
            set 
            {
                // Copies the chosen result's traveler fields into the current form rather than
                // replacing it, so lines, refund and PreviousRegistryCode stay as they were.
                // Country codes go through the picker setters, and NoTaxID is recomputed from the
                // copied tax ID. A null selection copies nothing.
                SetProperty(ref selectedRecord, value);
                if (selectedRecord != null)
                {
                    EtaxFree.TravelerName = selectedRecord.TravelerName;
                    EtaxFree.TravelerCardType = selectedRecord.TravelerCardType;
                    EtaxFree.TravelerCardNumber = selectedRecord.TravelerCardNumber;
                    EtaxFree.TravelerBirthdate = selectedRecord.TravelerBirthdate;
                    EtaxFree.TravelerTaxID = selectedRecord.TravelerTaxID;
                    SelectedResidenceCountry = Countries.FirstOrDefault(c => c.Code == selectedRecord.TravelerResidenceCountry);
                    SelectedCardCountry = Countries.FirstOrDefault(c => c.Code == selectedRecord.TravelerCardCountry);
                    NoTaxID = !(DatabaseRepository.ValidateTaxRegistrationNumber(EtaxFree.TravelerTaxID, 175));
                }
            }
        }

        public IEnumerable<ETaxFreeProductClass> ProductClasses
        {
            get => productClasses;
            set => SetProperty(ref productClasses, value);
        }

        public IEnumerable<TaxSummary> Taxes
        {
            get => taxes;
            set => SetProperty(ref taxes, value);
        }

        public decimal DocumentTotal
        {
            get => documentTotal;
            set => SetProperty(ref documentTotal, value);
        }


        public AsyncRelayCommand SearchByCardNumberCommand { get; private set; }
        private async Task OnSearchByCardNumber()
        {
            // Each search clears Message and passes a single criterion from the form, leaving the
            // other two null.
            Message = string.Empty;
            IsLoading = true;

            Records = await DatabaseRepository.GetETaxFreeAsync(null, EtaxFree.TravelerCardNumber, null);

            IsLoading = false;
        }
        public AsyncRelayCommand SearchByCustomerNameCommand { get; private set; }
        private async Task OnSearchByCustomerName()
        {
            Message = string.Empty;
            IsLoading = true;

            Records = await DatabaseRepository.GetETaxFreeAsync(EtaxFree.TravelerName, null, null);

            IsLoading = false;
        }

        public AsyncRelayCommand SearchByTaxIDCommand { get; private set; }
        private async Task OnSearchByTaxID()
        {
            Message = string.Empty;
            IsLoading = true;

            Records = await DatabaseRepository.GetETaxFreeAsync(null, null, EtaxFree.TravelerTaxID);

            IsLoading = false;
        }

        public RelayCommand ClearAllFieldsCommand { get; private set; }
        private void OnClearAllFields()
        {
            // The new form keeps the document lines and refund but has a default birthdate, so
            // closing straight after a clear fails validation.
            var previous = EtaxFree;
            EtaxFree = new ETaxFree();
            if (previous != null)
            {
                EtaxFree.Lines = previous.Lines;
                EtaxFree.Refund = previous.Refund;
            }
            // Clearing the selection first copies nothing back, and the two picker setters then
            // write null codes into the new record.
            SelectedRecord = null;
            SelectedResidenceCountry = null;
            SelectedCardCountry = null;
        }

        /// <summary>
        /// On failure the dialog stays open with Message giving the reason; only a record that
        /// passes Validate reaches the base close.
        /// </summary>
        protected override void OnCloseDialog()
        {
            if (!Validate())
            {
                return;
            }
            base.OnCloseDialog();

        }
        protected override void OnCancelDialog()
        {
            // EtaxFree is null by the time the base cancel runs.
            EtaxFree = null;
            base.OnCancelDialog();
        }

        /// <summary>
        /// Differs from the resume dialog's check: with a PreviousRegistryCode only the card number
        /// is required, and the tax ID is checked only when NoTaxID is false. After the traveler
        /// checks, the lines and the exemption and VAT lists are checked for every record. The
        /// first failure sets Message and returns false.
        /// </summary>
        private bool Validate()
        {
            if (EtaxFree == null)
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(EtaxFree.PreviousRegistryCode))
            {
                if (string.IsNullOrWhiteSpace(EtaxFree.TravelerCardNumber))
                {
                    Message = AppResources.CardNumberNotDefined;
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(EtaxFree.TravelerName))
                {
                    Message = AppResources.NameNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EtaxFree.TravelerCardNumber))
                {
                    Message = AppResources.CardNumberNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EtaxFree.TravelerCardType))
                {
                    Message = AppResources.CardTypeNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EtaxFree.TravelerCardCountry))
                {
                    Message = AppResources.CardCountryNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EtaxFree.TravelerResidenceCountry))
                {
                    Message = AppResources.ResidenceCountryNotDefined;
                    return false;
                }

                if (!NoTaxID && !string.IsNullOrWhiteSpace(EtaxFree.TravelerTaxID) && 
                    !DatabaseRepository.ValidateTaxRegistrationNumber(EtaxFree.TravelerTaxID, 175))
                {
                    Message = AppResources.TravelerTaxIDNotValid;
                    return false;
                }

                if (EtaxFree.TravelerBirthdate == DateTime.MinValue || EtaxFree.TravelerBirthdate > DateTime.Now)
                {
                    Message = AppResources.BirthdateNotValid;
                    return false;
                }
            }

            // A null or empty line list passes; otherwise every line needs a product class.
            if (EtaxFree.Lines != null && EtaxFree.Lines.Any())
            {
                if (EtaxFree.Lines.Any(c => string.IsNullOrWhiteSpace(c.ProductClass)))
                {
                    Message = AppResources.CheckLinesWithNoProductClass;
                    return false;
                }
            }

            // Needs the lists given to InitAsync; a null list fails the same way as a list without
            // the required code.
            if (taxExemptions == null || !taxExemptions.Any(c => c.Code == "M05"))
            {
                Message = AppResources.TaxExemptionNotDefined;
                return false;
            }

            if (vats == null || !vats.Any(c => c.Code == "ISE"))
            {
                Message = AppResources.VatIseNotDefined;
                return false;
            }


            return true;
        }
    }
}
