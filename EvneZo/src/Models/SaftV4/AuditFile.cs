/*
 * Maps an SAF-T audit file onto classes that XmlSerializer converts to and from XML. AuditFile is
 * the root, with Header and MasterFiles under it, and the address, tax, reference and withholding
 * types are shared with the source-document classes. Every type here uses the namespace in
 * AuditFile.Ns. The flat [XmlIgnore] setters create the nested element on first write, and
 * Customer and Supplier compare by their ID so that duplicate rows collapse. Enums are written by
 * member name, and each decimal Item is written under the element that its ItemElementName picks.
 */
using System;
using System.Xml.Serialization;

// SAF-T PT 1.04_01 object model (XmlSerializer classes in the xsd.exe naming style), part 1: the file,
// its Header and MasterFiles, the shared structures and the enums. Element names and order follow the
// format; only the elements the generator, the repository and HashService use are present. Properties
// marked [XmlIgnore] are not part of the file: ids used to join query rows, and flat setters that let
// Dapper fill a nested element from one column (BillingAddressCity -> BillingAddress/City).
namespace EvneZo.Models.SaftV4
{
    /// <summary>
    /// Root element; XmlSerializer writes its children in the order the properties are declared and
    /// leaves out any that are null.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    [XmlRoot(Namespace = AuditFile.Ns, IsNullable = false)]
    public class AuditFile
    {
        /// <summary>
        /// Changing this value moves every element of the file into another namespace, because all
        /// the types here refer to it.
        /// </summary>
        public const string Ns = "urn:OECD:StandardAuditFile-Tax:PT_1.04_01";

        public Header Header { get; set; }

        public AuditFileMasterFiles MasterFiles { get; set; }

        public SourceDocuments SourceDocuments { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class AuditFileMasterFiles
    {
        /// <summary>
        /// XmlElement on an array writes one Customer element per item straight under MasterFiles,
        /// with no wrapper; a null array writes nothing.
        /// </summary>
        [XmlElement("Customer")]
        public Customer[] Customer { get; set; }

        [XmlElement("Supplier")]
        public Supplier[] Supplier { get; set; }

        [XmlElement("Product")]
        public Product[] Product { get; set; }

        /// <summary>
        /// XmlArrayItem without XmlElement gives the opposite shape: a TaxTable wrapper element
        /// holding one TaxTableEntry per item.
        /// </summary>
        [XmlArrayItem("TaxTableEntry", IsNullable = false)]
        public TaxTableEntry[] TaxTable { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class Header
    {
        public string AuditFileVersion { get; set; }

        public string CompanyID { get; set; }

        public string TaxRegistrationNumber { get; set; }

        public TaxAccountingBasis TaxAccountingBasis { get; set; }

        public string CompanyName { get; set; }

        public AddressStructurePT CompanyAddress { get; set; }

        /// <summary>
        /// Kept as a string declared with the integer data type, so the year is assigned as text
        /// rather than as a number.
        /// </summary>
        [XmlElement(DataType = "integer")]
        public string FiscalYear { get; set; }

        /// <summary>
        /// The date data type writes only the year-month-day part, so any time of day on StartDate,
        /// EndDate or DateCreated is dropped from the file.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime StartDate { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime EndDate { get; set; }

        public string CurrencyCode { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime DateCreated { get; set; }

        public string TaxEntity { get; set; }

        public string ProductCompanyTaxID { get; set; }

        public string SoftwareCertificateNumber { get; set; }

        public string ProductID { get; set; }

        public string ProductVersion { get; set; }

        public string HeaderComment { get; set; }

        public string Telephone { get; set; }

        public string Website { get; set; }
    }

    /// <summary>
    /// The company-address shape, which adds BuildingNumber, StreetName and Region; only
    /// Header.CompanyAddress uses it here.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class AddressStructurePT
    {
        public string BuildingNumber { get; set; }

        public string StreetName { get; set; }

        public string AddressDetail { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string Region { get; set; }

        public string Country { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class AddressStructure
    {
        public string AddressDetail { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }
    }

    /// <summary>
    /// Has the same four members as AddressStructure but is a separate type, used by
    /// Supplier.BillingAddress.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class SupplierAddressStructure
    {
        public string AddressDetail { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class ShippingPointStructure
    {
        public AddressStructure Address { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class Customer
    {
        public string CustomerID { get; set; }

        public string AccountID { get; set; }

        public string CustomerTaxID { get; set; }

        public string CompanyName { get; set; }

        public AddressStructure BillingAddress { get; set; }

        [XmlElement(DataType = "integer")]
        public string SelfBillingIndicator { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }

        /// <summary>
        /// Each flat setter creates BillingAddress on first use and then writes one field, even
        /// when the value is null; the getter never creates it. Setting only BillingAddressCity on
        /// a customer without an address leaves a BillingAddress with City set and the other three
        /// fields null.
        /// </summary>
        [XmlIgnore]
        public string BillingAddressAddressDetail { get => BillingAddress?.AddressDetail; set => (BillingAddress ??= new AddressStructure()).AddressDetail = value; }

        [XmlIgnore]
        public string BillingAddressCity { get => BillingAddress?.City; set => (BillingAddress ??= new AddressStructure()).City = value; }

        [XmlIgnore]
        public string BillingAddressPostalCode { get => BillingAddress?.PostalCode; set => (BillingAddress ??= new AddressStructure()).PostalCode = value; }

        [XmlIgnore]
        public string BillingAddressCountry { get => BillingAddress?.Country; set => (BillingAddress ??= new AddressStructure()).Country = value; }

        // The stored (encrypted) address columns that SaftGetCustomersV4 decrypts with the key of AddressDeviceId.
        [XmlIgnore]
        public int AddressDeviceId { get; set; }

        [XmlIgnore]
        public string AddressDetailEcp { get; set; }

        [XmlIgnore]
        public string ZipCodeIdEcp { get; set; }

        // SaftGetCustomersV4 takes Distinct() of one row per document: a customer is one CustomerID.
        public override bool Equals(object obj) => obj is Customer other && string.Equals(CustomerID, other.CustomerID, StringComparison.Ordinal);

        /// <summary>
        /// Hashes the same string that Equals compares, using ordinal comparison. A null CustomerID
        /// hashes to 0 and equals any other null CustomerID, so Distinct keeps only one customer
        /// without an ID.
        /// </summary>
        public override int GetHashCode() => CustomerID?.GetHashCode(StringComparison.Ordinal) ?? 0;
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class Supplier
    {
        public string SupplierID { get; set; }

        public string AccountID { get; set; }

        public string SupplierTaxID { get; set; }

        public string CompanyName { get; set; }

        public SupplierAddressStructure BillingAddress { get; set; }

        [XmlElement(DataType = "integer")]
        public string SelfBillingIndicator { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }

        [XmlIgnore]
        public string BillingAddressAddressDetail { get => BillingAddress?.AddressDetail; set => (BillingAddress ??= new SupplierAddressStructure()).AddressDetail = value; }

        [XmlIgnore]
        public string BillingAddressCity { get => BillingAddress?.City; set => (BillingAddress ??= new SupplierAddressStructure()).City = value; }

        [XmlIgnore]
        public string BillingAddressPostalCode { get => BillingAddress?.PostalCode; set => (BillingAddress ??= new SupplierAddressStructure()).PostalCode = value; }

        [XmlIgnore]
        public string BillingAddressCountry { get => BillingAddress?.Country; set => (BillingAddress ??= new SupplierAddressStructure()).Country = value; }

        // SaftGetSuppliersV4 takes Distinct() of one row per document: a supplier is one SupplierID.
        public override bool Equals(object obj) => obj is Supplier other && string.Equals(SupplierID, other.SupplierID, StringComparison.Ordinal);

        /// <summary>
        /// Follows the same rule as Customer: SupplierID is compared ordinally, and all suppliers
        /// with a null SupplierID count as one.
        /// </summary>
        public override int GetHashCode() => SupplierID?.GetHashCode(StringComparison.Ordinal) ?? 0;
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class Product
    {
        /// <summary>
        /// Inside this namespace the name resolves to the SAF-T enum declared below (P, S, O, E,
        /// I), not to Models.ProductType, so a value of the latter cannot be assigned here without
        /// a conversion.
        /// </summary>
        public ProductType ProductType { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        public string ProductNumberCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class TaxTableEntry
    {
        public TaxType TaxType { get; set; }

        public string TaxCountryRegion { get; set; }

        public string TaxCode { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// XmlChoiceIdentifier writes the value under the element named by ItemElementName. With
        /// TaxPercentage and Item 23, the output is &lt;TaxPercentage&gt;23&lt;/TaxPercentage&gt;.
        /// An ItemElementName that is never set is TaxAmount, the first member.
        /// </summary>
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType2 ItemElementName { get; set; }

        /// <summary>VatHistory id that document lines carry as TaxId.</summary>
        [XmlIgnore]
        public int TaxId { get; set; }

        /// <summary>The line-level Tax element for this entry.</summary>
        public Tax GetTax()
        {
            // Returns a new Tax on each call, carrying the type, region, code and the value with
            // its element choice; Description and TaxId are not carried over.
            return new Tax
            {
                TaxType = TaxType,
                TaxCountryRegion = TaxCountryRegion,
                TaxCode = TaxCode,
                Item = Item,
                ItemElementName = ItemElementName
            };
        }
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class Tax
    {
        public TaxType TaxType { get; set; }

        public string TaxCountryRegion { get; set; }

        public string TaxCode { get; set; }

        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType2 ItemElementName { get; set; }
    }

    /// <summary>
    /// Movement lines carry a plain TaxPercentage with no amount choice. Their tax-type enum is a
    /// separate type, but its members are in the same order as TaxType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class MovementTax
    {
        public SAFTPTMovementTaxType TaxType { get; set; }

        public string TaxCountryRegion { get; set; }

        public string TaxCode { get; set; }

        public decimal TaxPercentage { get; set; }
    }

    /// <summary>
    /// Uses ItemChoiceType, where Tax and TaxTableEntry use ItemChoiceType2; both list TaxAmount
    /// before TaxPercentage, so TaxAmount is the default in each.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class PaymentTax
    {
        public TaxType TaxType { get; set; }

        public string TaxCountryRegion { get; set; }

        public string TaxCode { get; set; }

        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class WithholdingTax
    {
        public string WithholdingTaxDescription { get; set; }

        /// <summary>
        /// A plain decimal with no credit/debit choice, written after the description.
        /// </summary>
        public decimal WithholdingTaxAmount { get; set; }

        /// <summary>Id of the document the withholding belongs to.</summary>
        [XmlIgnore]
        public int Id { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }
    }

    /// <summary>
    /// Written as Reference and Reason child elements; the invoice line fills its first entry
    /// through flat setters.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public class References
    {
        public string Reference { get; set; }

        public string Reason { get; set; }
    }

    /// <summary>
    /// Enum values are written by member name, so these names are exactly the text that appears in
    /// the file.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum TaxAccountingBasis
    {
        F,
        S,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum ProductType
    {
        P,
        S,
        O,
        E,
        I,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum TaxType
    {
        IVA,
        NS,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum SAFTPTMovementTaxType
    {
        IVA,
        NS,
    }

    /// <summary>
    /// Only guides the serializer, which matches member names against the XmlElement names on Item;
    /// renaming a member breaks that match.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        TaxAmount,
        TaxPercentage,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType2
    {
        TaxAmount,
        TaxPercentage,
    }

    /// <summary>
    /// P is member 0, so it is the value of SourceBilling when it is never set and the value the
    /// flat status getters return when DocumentStatus is null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum SAFTPTSourceBilling
    {
        P,
        I,
        M,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum SAFTPTSourcePayment
    {
        P,
        I,
        M,
    }
}
