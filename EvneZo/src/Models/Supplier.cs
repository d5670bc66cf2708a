/*
 * Supplier record that notifies bound views only when Name, Number or SupplierTaxID change, while
 * every other property is a plain auto-property. The linked address and contact are held both as
 * Id/DeviceId pairs and as loaded objects, and setting Address or Contact does not change the
 * matching Id fields.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class Supplier : MVVM.NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        string name;
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        string number;
        public string Number { get { return number; } set { SetProperty(ref number, value); } }
        string supplierTaxID;
        public string SupplierTaxID { get { return supplierTaxID; } set { SetProperty(ref supplierTaxID, value); } }
        public string NameHash { get; set; }
        public string SupplierTaxIDHash { get; set; }
        public bool IsActive { get; set; }
        public int OrganizationId { get; set; }
        public int AddressId { get; set; }
        public int AddressDeviceId { get; set; }
        public int ContactId { get; set; }
        public int ContactDeviceId { get; set; }
        public string TaxIDCountry { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from an explicit true or false.
        /// </summary>
        public bool? SelfBillingIndicator { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
        public string FullAddress { get; set; }
    }
}
