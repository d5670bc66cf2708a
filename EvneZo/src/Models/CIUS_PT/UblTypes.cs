/*
 * Mirrors the subset of UBL 2.1 Invoice and CreditNote documents that CIUSPT builds, as classes
 * for XmlSerializer. InvoiceType and CreditNoteType are the roots. Every other class is either a
 * nested aggregate (cac) or a basic value (cbc) that carries its text through [XmlText] together
 * with its attributes. Dates, amounts, quantities and percentages are all strings, so formatting
 * them belongs to the caller. A member left null leaves its element or attribute out of the XML.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.CIUS_PT
{
    /// <summary>
    /// XML namespaces of the UBL 2.1 documents (CIUS-PT) that CIUSPT builds.
    /// </summary>
    internal static class Ubl
    {
        /// <summary>
        /// The namespace on each attribute sets the element's group: cbc for basic values, cac for
        /// aggregates. The two roots have different namespaces, which is why Invoice and CreditNote
        /// each need their own class.
        /// </summary>
        internal const string Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
        internal const string Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
        internal const string Invoice = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
        internal const string CreditNote = "urn:oasis:names:specification:ubl:schema:xsd:CreditNote-2";
    }

    /// <summary>
    /// UBL Invoice, with only the elements CIUSPT fills, in schema order.
    /// </summary>
    [XmlRoot("Invoice", Namespace = Ubl.Invoice)]
    public sealed class InvoiceType
    {
        /// <summary>
        /// No attribute sets Order, so the serialiser takes members in their declared order. A new
        /// element must therefore be declared at the place the schema gives it, not appended at the
        /// end.
        /// </summary>
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
        /// <summary>
        /// IssueDate and DueDate are strings, so the caller chooses the date text, and the
        /// serialiser writes it as given.
        /// </summary>
        [XmlElement("IssueDate", Namespace = Ubl.Cbc)]
        public string IssueDate { get; set; }
        [XmlElement("DueDate", Namespace = Ubl.Cbc)]
        public string DueDate { get; set; }
        [XmlElement("InvoiceTypeCode", Namespace = Ubl.Cbc)]
        public CodeTextType InvoiceTypeCode { get; set; }
        /// <summary>
        /// An array with XmlElement gives one Note element per entry, with no wrapping element. A
        /// null or empty array writes no Note at all.
        /// </summary>
        [XmlElement("Note", Namespace = Ubl.Cbc)]
        public string[] Note { get; set; }
        [XmlElement("DocumentCurrencyCode", Namespace = Ubl.Cbc)]
        public CodeTextType DocumentCurrencyCode { get; set; }
        [XmlElement("AccountingCost", Namespace = Ubl.Cbc)]
        public string AccountingCost { get; set; }
        [XmlElement("InvoicePeriod", Namespace = Ubl.Cac)]
        public PeriodType InvoicePeriod { get; set; }
        /// <summary>
        /// OrderReference, ContractDocumentReference, ProjectReference, DueDate and AccountingCost
        /// exist only on the invoice; CreditNoteType has BillingReference instead.
        /// </summary>
        [XmlElement("OrderReference", Namespace = Ubl.Cac)]
        public DocumentReferenceType OrderReference { get; set; }
        [XmlElement("ContractDocumentReference", Namespace = Ubl.Cac)]
        public DocumentReferenceType ContractDocumentReference { get; set; }
        /// <summary>
        /// Repeated element. Each entry can embed a file through its Attachment.
        /// </summary>
        [XmlElement("AdditionalDocumentReference", Namespace = Ubl.Cac)]
        public DocumentReferenceType[] AdditionalDocumentReference { get; set; }
        [XmlElement("ProjectReference", Namespace = Ubl.Cac)]
        public CodeType ProjectReference { get; set; }
        [XmlElement("AccountingSupplierParty", Namespace = Ubl.Cac)]
        public SupplierPartyType AccountingSupplierParty { get; set; }
        /// <summary>
        /// The customer side uses ASSupplierType, whose party has no PartyName or Contact, so those
        /// elements can never appear for the customer.
        /// </summary>
        [XmlElement("AccountingCustomerParty", Namespace = Ubl.Cac)]
        public ASSupplierType AccountingCustomerParty { get; set; }
        [XmlElement("Delivery", Namespace = Ubl.Cac)]
        public DeliveryType Delivery { get; set; }
        [XmlElement("TaxTotal", Namespace = Ubl.Cac)]
        public TaxTotalType TaxTotal { get; set; }
        [XmlElement("LegalMonetaryTotal", Namespace = Ubl.Cac)]
        public MonetaryTotalType LegalMonetaryTotal { get; set; }
        /// <summary>
        /// One InvoiceLine element per array entry. The serialiser numbers nothing: each line's ID
        /// is whatever the caller sets.
        /// </summary>
        [XmlElement("InvoiceLine", Namespace = Ubl.Cac)]
        public InvoiceLineType[] InvoiceLine { get; set; }
    }

    /// <summary>
    /// UBL CreditNote, with only the elements CIUSPT fills, in schema order.
    /// </summary>
    [XmlRoot("CreditNote", Namespace = Ubl.CreditNote)]
    public sealed class CreditNoteType
    {
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
        [XmlElement("IssueDate", Namespace = Ubl.Cbc)]
        public string IssueDate { get; set; }
        /// <summary>
        /// Takes the role that InvoiceTypeCode has in InvoiceType.
        /// </summary>
        [XmlElement("CreditNoteTypeCode", Namespace = Ubl.Cbc)]
        public CodeTextType CreditNoteTypeCode { get; set; }
        [XmlElement("Note", Namespace = Ubl.Cbc)]
        public string[] Note { get; set; }
        [XmlElement("DocumentCurrencyCode", Namespace = Ubl.Cbc)]
        public CodeTextType DocumentCurrencyCode { get; set; }
        [XmlElement("InvoicePeriod", Namespace = Ubl.Cac)]
        public PeriodType InvoicePeriod { get; set; }
        /// <summary>
        /// Points at the credited invoices, with one BillingReference per entry, each wrapping an
        /// InvoiceDocumentReference.
        /// </summary>
        [XmlElement("BillingReference", Namespace = Ubl.Cac)]
        public BillingReferenceType[] BillingReference { get; set; }
        [XmlElement("AdditionalDocumentReference", Namespace = Ubl.Cac)]
        public DocumentReferenceType[] AdditionalDocumentReference { get; set; }
        [XmlElement("AccountingSupplierParty", Namespace = Ubl.Cac)]
        public SupplierPartyType AccountingSupplierParty { get; set; }
        [XmlElement("AccountingCustomerParty", Namespace = Ubl.Cac)]
        public ASSupplierType AccountingCustomerParty { get; set; }
        [XmlElement("Delivery", Namespace = Ubl.Cac)]
        public DeliveryType Delivery { get; set; }
        [XmlElement("TaxTotal", Namespace = Ubl.Cac)]
        public TaxTotalType TaxTotal { get; set; }
        [XmlElement("LegalMonetaryTotal", Namespace = Ubl.Cac)]
        public MonetaryTotalType LegalMonetaryTotal { get; set; }
        /// <summary>
        /// Credit note lines use CreditedQuantity and have no AllowanceCharge, unlike invoice
        /// lines.
        /// </summary>
        [XmlElement("CreditNoteLine", Namespace = Ubl.Cac)]
        public CreditNoteLineType[] CreditNoteLine { get; set; }
    }

    /// <summary>
    /// Adds the cac:Party level under AccountingSupplierParty. The supplier gets the full party,
    /// with name and contact.
    /// </summary>
    public sealed class SupplierPartyType
    {
        [XmlElement("Party", Namespace = Ubl.Cac)]
        public PartySupplierType Party { get; set; }
    }

    public sealed class PartySupplierType
    {
        [XmlElement("PartyName", Namespace = Ubl.Cac)]
        public PartyNameType PartyName { get; set; }
        [XmlElement("PostalAddress", Namespace = Ubl.Cac)]
        public AddressType PostalAddress { get; set; }
        [XmlElement("PartyTaxScheme", Namespace = Ubl.Cac)]
        public PartyTaxSchemeType PartyTaxScheme { get; set; }
        [XmlElement("PartyLegalEntity", Namespace = Ubl.Cac)]
        public PartyLegalEntityType PartyLegalEntity { get; set; }
        [XmlElement("Contact", Namespace = Ubl.Cac)]
        public ContactType Contact { get; set; }
    }

    /// <summary>
    /// Same shape as SupplierPartyType, but for the customer, with the reduced ASPartySupplierType
    /// below it.
    /// </summary>
    public sealed class ASSupplierType
    {
        [XmlElement("Party", Namespace = Ubl.Cac)]
        public ASPartySupplierType Party { get; set; }
    }

    public sealed class ASPartySupplierType
    {
        [XmlElement("PostalAddress", Namespace = Ubl.Cac)]
        public AddressType PostalAddress { get; set; }
        [XmlElement("PartyTaxScheme", Namespace = Ubl.Cac)]
        public PartyTaxSchemeType PartyTaxScheme { get; set; }
        [XmlElement("PartyLegalEntity", Namespace = Ubl.Cac)]
        public PartyLegalEntityType PartyLegalEntity { get; set; }
    }

    public sealed class PartyNameType
    {
        [XmlElement("Name", Namespace = Ubl.Cbc)]
        public string Name { get; set; }
    }

    /// <summary>
    /// Shared by both parties' PostalAddress and by the delivery location; any line left null is
    /// omitted.
    /// </summary>
    public sealed class AddressType
    {
        [XmlElement("StreetName", Namespace = Ubl.Cbc)]
        public string StreetName { get; set; }
        [XmlElement("AdditionalStreetName", Namespace = Ubl.Cbc)]
        public string AdditionalStreetName { get; set; }
        [XmlElement("CityName", Namespace = Ubl.Cbc)]
        public string CityName { get; set; }
        [XmlElement("PostalZone", Namespace = Ubl.Cbc)]
        public string PostalZone { get; set; }
        [XmlElement("CountrySubentity", Namespace = Ubl.Cbc)]
        public string CountrySubentity { get; set; }
        /// <summary>
        /// Country is an aggregate; its IdentificationCode carries the code text and an optional
        /// listID.
        /// </summary>
        [XmlElement("Country", Namespace = Ubl.Cac)]
        public CountryType Country { get; set; }
    }

    public sealed class CountryType
    {
        [XmlElement("IdentificationCode", Namespace = Ubl.Cbc)]
        public CodeTextType IdentificationCode { get; set; }
    }

    /// <summary>
    /// CompanyID is the party's tax id as text. TaxScheme wraps an ID naming the scheme.
    /// </summary>
    public sealed class PartyTaxSchemeType
    {
        [XmlElement("CompanyID", Namespace = Ubl.Cbc)]
        public string CompanyID { get; set; }
        [XmlElement("TaxScheme", Namespace = Ubl.Cac)]
        public CodeType TaxScheme { get; set; }
    }

    public sealed class PartyLegalEntityType
    {
        [XmlElement("RegistrationName", Namespace = Ubl.Cbc)]
        public string RegistrationName { get; set; }
    }

    public sealed class ContactType
    {
        [XmlElement("Telephone", Namespace = Ubl.Cbc)]
        public string Telephone { get; set; }
        [XmlElement("ElectronicMail", Namespace = Ubl.Cbc)]
        public string ElectronicMail { get; set; }
    }

    /// <summary>
    /// Exists only to put a cbc:ID inside an aggregate. It is reused for TaxScheme,
    /// ProjectReference and SellersItemIdentification, and the referring member supplies the
    /// element name.
    /// </summary>
    public sealed class CodeType
    {
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
    }

    /// <summary>
    /// Shared by order, contract, additional and billing references. IssueDate and Attachment are
    /// optional and drop out when null.
    /// </summary>
    public sealed class DocumentReferenceType
    {
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
        [XmlElement("IssueDate", Namespace = Ubl.Cbc)]
        public string IssueDate { get; set; }
        [XmlElement("Attachment", Namespace = Ubl.Cac)]
        public AttachmentType Attachment { get; set; }
    }

    public sealed class BillingReferenceType
    {
        [XmlElement("InvoiceDocumentReference", Namespace = Ubl.Cac)]
        public DocumentReferenceType InvoiceDocumentReference { get; set; }
    }

    /// <summary>
    /// Embeds a file. The content goes into BinaryObjectType.Value as text through XmlText, so the
    /// caller supplies it already encoded.
    /// </summary>
    public sealed class AttachmentType
    {
        [XmlElement("EmbeddedDocumentBinaryObject", Namespace = Ubl.Cbc)]
        public BinaryObjectType EmbeddedDocumentBinaryObject { get; set; }
    }

    /// <summary>
    /// Delivery, then DeliveryLocation, then Address: three levels to reach the same AddressType
    /// used for postal addresses.
    /// </summary>
    public sealed class DeliveryType
    {
        [XmlElement("DeliveryLocation", Namespace = Ubl.Cac)]
        public LocationType DeliveryLocation { get; set; }
    }

    public sealed class LocationType
    {
        [XmlElement("Address", Namespace = Ubl.Cac)]
        public AddressType Address { get; set; }
    }

    /// <summary>
    /// Start, end and description are all optional strings.
    /// </summary>
    public sealed class PeriodType
    {
        [XmlElement("StartDate", Namespace = Ubl.Cbc)]
        public string StartDate { get; set; }
        [XmlElement("EndDate", Namespace = Ubl.Cbc)]
        public string EndDate { get; set; }
        [XmlElement("Description", Namespace = Ubl.Cbc)]
        public string Description { get; set; }
    }

    /// <summary>
    /// Every total is an AmountType, and nothing here computes them, so the caller keeps them
    /// consistent. For example, with TaxExclusiveAmount 100.00 and tax 23.00, TaxInclusiveAmount is
    /// 123.00, and PayableAmount is 123.00 less any PrepaidAmount plus any PayableRoundingAmount.
    /// </summary>
    public sealed class MonetaryTotalType
    {
        [XmlElement("LineExtensionAmount", Namespace = Ubl.Cbc)]
        public AmountType LineExtensionAmount { get; set; }
        [XmlElement("TaxExclusiveAmount", Namespace = Ubl.Cbc)]
        public AmountType TaxExclusiveAmount { get; set; }
        [XmlElement("TaxInclusiveAmount", Namespace = Ubl.Cbc)]
        public AmountType TaxInclusiveAmount { get; set; }
        [XmlElement("AllowanceTotalAmount", Namespace = Ubl.Cbc)]
        public AmountType AllowanceTotalAmount { get; set; }
        [XmlElement("ChargeTotalAmount", Namespace = Ubl.Cbc)]
        public AmountType ChargeTotalAmount { get; set; }
        [XmlElement("PrepaidAmount", Namespace = Ubl.Cbc)]
        public AmountType PrepaidAmount { get; set; }
        [XmlElement("PayableRoundingAmount", Namespace = Ubl.Cbc)]
        public AmountType PayableRoundingAmount { get; set; }
        [XmlElement("PayableAmount", Namespace = Ubl.Cbc)]
        public AmountType PayableAmount { get; set; }
    }

    /// <summary>
    /// TaxAmount is the document's total tax. TaxSubtotal has one entry per tax category and rate;
    /// for example, a TaxableAmount of 100.00 at Percent 23 gives a TaxAmount of 23.00, and the
    /// subtotals add up to the total.
    /// </summary>
    public sealed class TaxTotalType
    {
        [XmlElement("TaxAmount", Namespace = Ubl.Cbc)]
        public AmountType TaxAmount { get; set; }
        [XmlElement("TaxSubtotal", Namespace = Ubl.Cac)]
        public TaxSubtotalType[] TaxSubtotal { get; set; }
    }

    public sealed class TaxSubtotalType
    {
        [XmlElement("TaxableAmount", Namespace = Ubl.Cbc)]
        public AmountType TaxableAmount { get; set; }
        [XmlElement("TaxAmount", Namespace = Ubl.Cbc)]
        public AmountType TaxAmount { get; set; }
        [XmlElement("TaxCategory", Namespace = Ubl.Cac)]
        public TaxCategoryType TaxCategory { get; set; }
    }

    /// <summary>
    /// Used both in a tax subtotal and as an item's ClassifiedTaxCategory. Percent is text, and the
    /// exemption code and reason are omitted when null.
    /// </summary>
    public sealed class TaxCategoryType
    {
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
        [XmlElement("Percent", Namespace = Ubl.Cbc)]
        public string Percent { get; set; }
        [XmlElement("TaxExemptionReasonCode", Namespace = Ubl.Cbc)]
        public string TaxExemptionReasonCode { get; set; }
        [XmlElement("TaxExemptionReason", Namespace = Ubl.Cbc)]
        public string TaxExemptionReason { get; set; }
        [XmlElement("TaxScheme", Namespace = Ubl.Cac)]
        public CodeType TaxScheme { get; set; }
    }

    public sealed class InvoiceLineType
    {
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
        [XmlElement("Note", Namespace = Ubl.Cbc)]
        public string Note { get; set; }
        /// <summary>
        /// Quantities reuse AmountType: setting unitCode and leaving currencyID null writes only
        /// the unitCode attribute.
        /// </summary>
        [XmlElement("InvoicedQuantity", Namespace = Ubl.Cbc)]
        public AmountType InvoicedQuantity { get; set; }
        [XmlElement("LineExtensionAmount", Namespace = Ubl.Cbc)]
        public AmountType LineExtensionAmount { get; set; }
        /// <summary>
        /// A single object, not an array, so an invoice line can carry at most one allowance or
        /// charge.
        /// </summary>
        [XmlElement("AllowanceCharge", Namespace = Ubl.Cac)]
        public AllowanceCharge AllowanceCharge { get; set; }
        [XmlElement("Item", Namespace = Ubl.Cac)]
        public ItemType Item { get; set; }
        [XmlElement("Price", Namespace = Ubl.Cac)]
        public PriceType Price { get; set; }
    }

    public sealed class CreditNoteLineType
    {
        [XmlElement("ID", Namespace = Ubl.Cbc)]
        public ID ID { get; set; }
        [XmlElement("Note", Namespace = Ubl.Cbc)]
        public string Note { get; set; }
        [XmlElement("CreditedQuantity", Namespace = Ubl.Cbc)]
        public AmountType CreditedQuantity { get; set; }
        [XmlElement("LineExtensionAmount", Namespace = Ubl.Cbc)]
        public AmountType LineExtensionAmount { get; set; }
        [XmlElement("Item", Namespace = Ubl.Cac)]
        public ItemType Item { get; set; }
        [XmlElement("Price", Namespace = Ubl.Cac)]
        public PriceType Price { get; set; }
    }

    /// <summary>
    /// Written as true or false: false makes the entry an allowance (a reduction), true a charge.
    /// </summary>
    public sealed class AllowanceCharge
    {
        [XmlElement("ChargeIndicator", Namespace = Ubl.Cbc)]
        public bool ChargeIndicator { get; set; }
        [XmlElement("AllowanceChargeReason", Namespace = Ubl.Cbc)]
        public string AllowanceChargeReason { get; set; }
        [XmlElement("Amount", Namespace = Ubl.Cbc)]
        public AmountType Amount { get; set; }
    }

    /// <summary>
    /// SellersItemIdentification reuses CodeType, so the seller's item code goes into its cbc:ID.
    /// </summary>
    public sealed class ItemType
    {
        [XmlElement("Description", Namespace = Ubl.Cbc)]
        public string Description { get; set; }
        [XmlElement("Name", Namespace = Ubl.Cbc)]
        public string Name { get; set; }
        [XmlElement("SellersItemIdentification", Namespace = Ubl.Cac)]
        public CodeType SellersItemIdentification { get; set; }
        [XmlElement("ClassifiedTaxCategory", Namespace = Ubl.Cac)]
        public TaxCategoryType ClassifiedTaxCategory { get; set; }
    }

    /// <summary>
    /// BaseQuantity is the quantity that PriceAmount applies to. With a base of 1, a line of 3 at
    /// 2.50 has a LineExtensionAmount of 7.50.
    /// </summary>
    public sealed class PriceType
    {
        [XmlElement("PriceAmount", Namespace = Ubl.Cbc)]
        public AmountType PriceAmount { get; set; }
        [XmlElement("BaseQuantity", Namespace = Ubl.Cbc)]
        public AmountType BaseQuantity { get; set; }
    }

    /// <summary>
    /// A UBL basic value: the text Value with its attributes.
    /// </summary>
    public sealed class ID
    {
        /// <summary>
        /// schemeID is dropped when null, so a plain ID comes out as just its text.
        /// </summary>
        [XmlAttribute("schemeID")]
        public string SchemeID { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// A UBL basic value: the text Value with its attributes.
    /// </summary>
    public sealed class CodeTextType
    {
        [XmlAttribute("listID")]
        public string ListID { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// A UBL basic value: the text Value with its attributes.
    /// </summary>
    public sealed class AmountType
    {
        /// <summary>
        /// Both attributes are optional and are omitted independently, so one class serves money
        /// (currencyID) and quantities (unitCode).
        /// </summary>
        [XmlAttribute("currencyID")]
        public string CurrencyID { get; set; }
        [XmlAttribute("unitCode")]
        public string UnitCode { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// A UBL basic value: the text Value with its attributes.
    /// </summary>
    public sealed class BinaryObjectType
    {
        /// <summary>
        /// mimeCode and filename describe the embedded file; Value holds its content as
        /// already-encoded text.
        /// </summary>
        [XmlAttribute("mimeCode")]
        public string MimeCode { get; set; }
        [XmlAttribute("filename")]
        public string Filename { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

}
