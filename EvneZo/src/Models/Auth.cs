/*
 * These are data shapes for registration, organization data and sign-in results. All are sealed
 * property bags. The only behavior is ApiOrganization.GetOrganization, which projects the API
 * organization onto an Organization model. Nullable annotations mark values that may be missing.
 * For example, AddressId and ContactId are optional, while CountryId reads 0 when unset.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Pairs a registration with the list of country regions; either may be null.
    /// </summary>
    public sealed class RegisterAccountData
    {
        public Registration? Registration { get; set; }
        public IEnumerable<CountryRegion>? Regions { get; set; }
    }

    /// <summary>
    /// An organization as exchanged with the API. It carries both Address/Contact objects and their
    /// Id plus DeviceId pairs, and nothing here checks that they agree.
    /// </summary>
    public sealed class ApiOrganization
    {
        public int Id { get; set; }
        public int ModelId { get; set; }
        public string? Name { get; set; }
        public string? BusinessName { get; set; }
        public string? TaxID { get; set; }
        public int DecimalPlaces { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public int? AddressId { get; set; }
        public int? AddressDeviceId { get; set; }
        public int? ContactId { get; set; }
        public int? ContactDeviceId { get; set; }
        public byte[]? BillingLogo { get; set; }
        public bool CashVatSchema { get; set; }
        public bool? UseWithHoldingTax { get; set; }
        public bool UseOfflineStorage { get; set; }
        public int CountryId { get; set; }
        public string? EacCodePrincipal { get; set; }
        public string? EacCodeSecondary1 { get; set; }
        public string? EacCodeSecondary2 { get; set; }
        public string? EacCodeSecondary3 { get; set; }
        public string? RegistryOffice { get; set; }
        public string? CommercialRegister { get; set; }

        public Address? Address { get; set; }
        public Contact? Contact { get; set; }
        public IEnumerable<ApiUserModel>? Users { get; set; }
        public License? License { get; set; }

        public decimal? JointStock { get; set; }

        /// <summary>
        /// Copies the matching fields into a new Organization. ModelId, BusinessName,
        /// UseOfflineStorage, RegistryOffice, CommercialRegister, Users, License and JointStock are
        /// not carried over.
        /// </summary>
        public Organization GetOrganization()
        {
            // Address and BillingLogo are assigned by reference, not copied. Editing the address
            // or logo bytes through either object therefore shows in both.
            return new Organization()
            {
                Id = this.Id,
                Name = this.Name,
                TaxID = this.TaxID,
                DecimalPlaces = this.DecimalPlaces,
                LastUpdateDate = this.LastUpdateDate,
                AddressId = this.AddressId,
                AddressDeviceId = this.AddressDeviceId,
                ContactId = this.ContactId,
                ContactDeviceId = this.ContactDeviceId,
                BillingLogo = this.BillingLogo,
                CashVatSchema = this.CashVatSchema,
                UseWithHoldingTax = this.UseWithHoldingTax,
                CountryId = this.CountryId,
                EacCodePrincipal = this.EacCodePrincipal,
                EacCodeSecondary1 = this.EacCodeSecondary1,
                EacCodeSecondary2 = this.EacCodeSecondary2,
                EacCodeSecondary3 = this.EacCodeSecondary3,
                Address = this.Address,
                Contact = this.Contact,
            };
        }

    }
    /// <summary>
    /// A user is identified both by a string GUID and by a long integer id.
    /// </summary>
    public sealed class ApiUserModel
    {
        public string? UserName { get; set; }
        public string? UserGuidId { get; set; }
        public long UserIntId { get; set; }
    }
    /// <summary>
    /// The sign-in result: a user token plus account state flags and the server's current date.
    /// </summary>
    public sealed class ApiAuthenticationModel
    {
        public string? UserToken { get; set; }
        public int OrganizationId { get; set; }
        public string? UserId { get; set; }
        public int Id { get; set; }
        public int OperatorId { get; set; }
        public string? UserName { get; set; }
        public string? Name { get; set; }
        public string? PasswordHash { get; set; }
        /// <summary>
        /// Being nullable, this separates an absent value from an explicit false.
        /// </summary>
        public bool? PasswordReset { get; set; }
        public bool EmailConfirmed { get; set; }
        public DateTime ServerDate { get; set; }
        public bool Canceled { get; set; }
    }
}
