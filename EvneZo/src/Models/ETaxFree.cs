/*
 * Holds a tax-free refund record for one document header, with the traveler's identity, the
 * registry codes, the refund amount and the return and annulment results, together with its taxed
 * lines and the product classes. Changes to the observable members go through SetProperty on
 * NotifyPropertyChanged, so bound views see them. GetTaxResume folds Lines into one total per tax
 * percentage. Members marked JsonIgnore for both Newtonsoft and System.Text.Json are left out of
 * the serialized record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvneZo.Models
{
    public sealed class ETaxFree : MVVM.NotifyPropertyChanged
    {
        private string qrCode;
        private string previousRegistryCode;
        private string registryCode;
        private DateTime registryDate;
        private string travelerName;
        private string travelerRegistryCode;        
        private string travelerCardNumber;
        private string travelerCardType;
        private string travelerResidenceCountry;
        private string travelerCardCountry;
        private string travelerTaxID;
        private DateTime travelerBirthdate;

        /// <summary>
        /// Together with DocumentHeaderDeviceId this identifies the document header that owns the
        /// record. Each ETaxFreeLine carries the same pair of values.
        /// </summary>
        public int DocumentHeaderId { get; set; }
        public int DocumentHeaderDeviceId { get; set; }
        public string QrCode { get => qrCode; set => SetProperty(ref qrCode, value); }
        public string PreviousRegistryCode { get => previousRegistryCode; set => SetProperty(ref previousRegistryCode, value); }
        public string RegistryCode { get => registryCode; set => SetProperty(ref registryCode, value); }
        public DateTime RegistryDate { get => registryDate; set => SetProperty(ref registryDate, value); }
        public string TravelerName { get => travelerName; set => SetProperty(ref travelerName, value); }
        public string TravelerRegistryCode { get => travelerRegistryCode; set => SetProperty(ref travelerRegistryCode, value); }
        public string TravelerCardNumber { get => travelerCardNumber; set => SetProperty(ref travelerCardNumber, value); }
        public string TravelerCardType { get => travelerCardType; set => SetProperty(ref travelerCardType, value); }
        public string TravelerResidenceCountry { get => travelerResidenceCountry; set => SetProperty(ref travelerResidenceCountry, value); }
        public string TravelerCardCountry { get => travelerCardCountry; set => SetProperty(ref travelerCardCountry, value); }
        public string TravelerTaxID { get => travelerTaxID; set => SetProperty(ref travelerTaxID, value); }
        public DateTime TravelerBirthdate { get => travelerBirthdate; set => SetProperty(ref travelerBirthdate, value); }

        /// <summary>
        /// Refund is declared apart from the traveler fields but still goes through SetProperty, so
        /// it notifies like them.
        /// </summary>
        private decimal refund;

        public decimal Refund { get => refund; set => SetProperty(ref refund, value); }
        /// <summary>
        /// ReturnCode and ReturnMessage are plain auto-properties, as are the annulment members
        /// below. Setting them raises no change notification.
        /// </summary>
        public string ReturnCode { get; set; }
        public string ReturnMessage { get; set; }

        public string TaxFreeCommCode { get; set; }
        /// <summary>
        /// This is nullable, so a record can exist with no annulment timestamp at all.
        /// </summary>
        public DateTime? AnnulmentDateTime { get; set; }
        public string AnnulmentReturnCode { get; set;}
        public string AnnulmentReturnMessage { get; set; }

        /// <summary>
        /// MarkToUpdate starts false and is never serialized, so it only lives on the in-memory
        /// object.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool MarkToUpdate { get; set; } = false;

        /// <summary>
        /// Lines is excluded from JSON and may be null. GetTaxResume treats null the same as an
        /// empty list.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public IEnumerable<ETaxFreeLine> Lines { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string Invoice { get; set; }

        /// <summary>
        /// GetTaxResume builds one TaxSummary per distinct TaxPercentage, in the order each
        /// percentage first appears. For example, lines (23, 4.60), (23, 2.30) and (6, 0.60) give
        /// {23, 6.90} followed by {6, 0.60}. Null Lines returns an empty list.
        /// </summary>
        public IEnumerable<TaxSummary> GetTaxResume()
        {
            List<TaxSummary> taxSummaryList = new List<TaxSummary>();

            if (Lines != null)
            {
                foreach (ETaxFreeLine line in Lines)
                {

                    // The TaxCode stored here is the percentage itself. Decimal equality compares
                    // values, so 23 and 23.00 fall into the same summary.
                    TaxSummary taxSummary = taxSummaryList.FirstOrDefault(r => r.TaxCode == line.TaxPercentage);
                    if (taxSummary != null)
                    {
                        taxSummary.TaxAmount += line.TaxAmount;
                    }
                    else
                    {
                        taxSummaryList.Add(new TaxSummary
                        {
                            TaxCode = line.TaxPercentage,
                            TaxAmount = line.TaxAmount
                        });
                    }
                }
            }

            return taxSummaryList;
        }

    }



    /// <summary>
    /// ETaxFreeLine is one taxed item of the record, tied to the same header id pair. Product is
    /// serialized, while ProductId and ProductDeviceId are kept out of JSON.
    /// </summary>
    public sealed class ETaxFreeLine
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }

        public int DocumentHeaderId { get; set; }
        public int DocumentHeaderDeviceId { get; set; }

        public decimal Quantity { get; set; }
        public decimal TaxBaseTotal { get; set; }
        public decimal TaxPercentage { get; set; }
        public decimal TaxAmount { get; set; }
        public string ProductClass { get; set; }
        public string ProductDescription { get; set; }
        public string SerialNumbers { get; set; }

        public string Product { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public int ProductId { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public int ProductDeviceId { get; set; }

    }

    /// <summary>
    /// ETaxFreeProductClass is a code and description pair shown as "Code - Description". For
    /// example, Code "A" with Description "Books" displays as "A - Books".
    /// </summary>
    public sealed class ETaxFreeProductClass
    {
        public string Code { get; set; }
        public string Description { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string DisplayName => Code + " - " + Description;

        public override string ToString()
        {
            return DisplayName;
        }
    }

}
