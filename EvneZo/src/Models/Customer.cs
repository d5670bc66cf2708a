/*
 * Holds one customer as read from and written to the database. Only Name and TaxRegistrationNumber
 * go through SetProperty, so only they raise change notifications; every other property is a plain
 * auto-property that notifies nothing.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// A customer (table Customer). Name and TaxRegistrationNumber are stored encrypted, with
    /// NameHash/TaxRegistrationNumberHash for searching. Address, Contact, FullAddress, Seller,
    /// TaxExemption, TaxRegistrationNumberCountry and CustomerBillingSettlements are loaded
    /// beside the row.
    /// </summary>
    public sealed class Customer : MVVM.NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields of Name and TaxRegistrationNumber; assigning them directly bypasses
        /// SetProperty and raises no notification.
        /// </summary>
        string name;
        string taxRegistrationNumber;

        /// <summary>
        /// Id and DeviceId together form the customer's key.
        /// </summary>
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Number { get; set; }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public string TaxRegistrationNumber { get { return taxRegistrationNumber; } set { SetProperty(ref taxRegistrationNumber, value); } }
        public string NameHash { get; set; }
        public string TaxRegistrationNumberHash { get; set; }
        /// <summary>
        /// The country, tax exemption and seller references have no DeviceId partner, unlike the
        /// address and contact references.
        /// </summary>
        public int? TaxRegistrationNumberCountryId { get; set; }
        public Country TaxRegistrationNumberCountry { get; set; }
        /// <summary>
        /// Both addresses are optional, each an id paired with a DeviceId;
        /// CustomerViewModel.SqlSelect joins the billing pair to fill AddressFull.
        /// </summary>
        public int? BillingAddressId { get; set; }
        public int? BillingAddressDeviceId { get; set; }
        public int? ShipToAddressId { get; set; }
        public int? ShipToAddressDeviceId { get; set; }
        /// <summary>
        /// The contact pair is not nullable, unlike the address pairs, so a customer always carries
        /// a contact key.
        /// </summary>
        public int ContactId { get; set; }
        public int ContactDeviceId { get; set; }
        public bool? RetentionTax { get; set; }
        public int? TaxExemptionId { get; set; }
        public TaxExemption TaxExemption { get; set; }
        public bool IsActive { get; set; }
        public bool IsFavorite { get; set; }
        public bool? IsSystemOwned { get; set; }
        public ProductPrice? UsePrice { get; set; }
        public decimal? ComissionPercent { get; set; }
        public decimal? DiscountPercent { get; set; }
        public decimal? MaxCurrentAccount { get; set; }
        public string Notes { get; set; }
        public string SellerId { get; set; }
        public User Seller { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public DateTime CreationDate { get; set; }
        public bool? SelfBillingIndicator { get; set; }
        public bool PaperLessIndicator { get; set; }
        public string Currency { get; set; }
        public string InvoiceLanguage { get; set; }
        public bool MarkToUpdate { get; set; }
        /// <summary>
        /// Not initialized here, so it is null on a new Customer until something assigns it; the
        /// same holds for Address, Contact and Seller.
        /// </summary>
        public List<BillingSettlement> CustomerBillingSettlements { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
        public string FullAddress { get; set; }
    }
}
