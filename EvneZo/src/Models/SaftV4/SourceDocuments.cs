/*
 * Maps the SourceDocuments part of the audit file: sales invoices, movements of goods, working
 * documents and payments. Each is a section with counts and totals over an array of documents, and
 * each document has a status, lines and totals. Flat [XmlIgnore] properties let a query fill
 * nested elements from columns: getters read through with null checks and fall back to the type
 * default, while setters create the missing element first. Each line's amount is one decimal Item,
 * written as CreditAmount or DebitAmount according to ItemElementName. Null sections, elements and
 * arrays are left out of the XML.
 */
using System;
using System.Xml.Serialization;

// SAF-T PT 1.04_01 object model, part 2: SourceDocuments (see AuditFile.cs for the conventions).
// Id/DeviceId and DocumentId/DocumentDeviceId are the query keys the generator joins headers, lines and
// totals on; TaxId is the VatHistory id it looks the line's Tax up with. The DocumentStatus*,
// SpecialRegimes*, References* and SourceDocumentID* setters fill the nested element from flat columns.
namespace EvneZo.Models.SaftV4
{
    /// <summary>
    /// The child sections are written in the order declared, and any left null are omitted, so a
    /// file can carry just one kind of document.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocuments
    {
        public SourceDocumentsSalesInvoices SalesInvoices { get; set; }

        public SourceDocumentsMovementOfGoods MovementOfGoods { get; set; }

        public SourceDocumentsWorkingDocuments WorkingDocuments { get; set; }

        public SourceDocumentsPayments Payments { get; set; }
    }

    #region SalesInvoices

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsSalesInvoices
    {
        /// <summary>
        /// Kept as a string. Nothing here derives it, TotalDebit or TotalCredit from the Invoice
        /// array, so the caller must set all three to match.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfEntries { get; set; }

        public decimal TotalDebit { get; set; }

        public decimal TotalCredit { get; set; }

        [XmlElement("Invoice")]
        public SourceDocumentsSalesInvoicesInvoice[] Invoice { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsSalesInvoicesInvoice
    {
        public string InvoiceNo { get; set; }

        public string ATCUD { get; set; }

        public SourceDocumentsSalesInvoicesInvoiceDocumentStatus DocumentStatus { get; set; }

        public string Hash { get; set; }

        public string HashControl { get; set; }

        /// <summary>
        /// InvoiceDate is written date-only. SystemEntryDate below has no data type, so it is
        /// written as a full dateTime with its time, and whether a zone offset follows depends on
        /// the DateTime's Kind.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Written as the member name, for example FT or NC.
        /// </summary>
        public InvoiceType InvoiceType { get; set; }

        public SourceDocumentsSalesInvoicesInvoiceSpecialRegimes SpecialRegimes { get; set; }

        public string SourceID { get; set; }

        public DateTime SystemEntryDate { get; set; }

        public string CustomerID { get; set; }

        [XmlElement("Line")]
        public SourceDocumentsSalesInvoicesInvoiceLine[] Line { get; set; }

        /// <summary>
        /// One totals element per invoice, written after the lines and before any WithholdingTax
        /// elements.
        /// </summary>
        public SourceDocumentsSalesInvoicesInvoiceDocumentTotals DocumentTotals { get; set; }

        /// <summary>
        /// Written as zero or more WithholdingTax elements directly under the invoice; a null array
        /// writes none.
        /// </summary>
        [XmlElement("WithholdingTax")]
        public WithholdingTax[] WithholdingTax { get; set; }

        [XmlIgnore]
        public int Id { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }

        /// <summary>Rappel period (JSON) of VD/VC documents.</summary>
        [XmlIgnore]
        public string RappelInfo { get; set; }

        /// <summary>
        /// With DocumentStatus null, this getter returns default, which is InvoiceStatus N, and
        /// each of these setters creates DocumentStatus first. Setting only DocumentStatusReason
        /// therefore produces a status of N dated DateTime.MinValue with SourceBilling P.
        /// </summary>
        [XmlIgnore]
        public InvoiceStatus DocumentStatusInvoiceStatus { get => DocumentStatus?.InvoiceStatus ?? default; set => (DocumentStatus ??= new()).InvoiceStatus = value; }

        [XmlIgnore]
        public DateTime DocumentStatusInvoiceStatusDate { get => DocumentStatus?.InvoiceStatusDate ?? default; set => (DocumentStatus ??= new()).InvoiceStatusDate = value; }

        [XmlIgnore]
        public string DocumentStatusReason { get => DocumentStatus?.Reason; set => (DocumentStatus ??= new()).Reason = value; }

        [XmlIgnore]
        public string DocumentStatusSourceID { get => DocumentStatus?.SourceID; set => (DocumentStatus ??= new()).SourceID = value; }

        [XmlIgnore]
        public SAFTPTSourceBilling DocumentStatusSourceBilling { get => DocumentStatus?.SourceBilling ?? default; set => (DocumentStatus ??= new()).SourceBilling = value; }

        /// <summary>
        /// SpecialRegimes follows the same create-on-write pattern; its three indicators are
        /// strings declared as integers.
        /// </summary>
        [XmlIgnore]
        public string SpecialRegimesSelfBillingIndicator { get => SpecialRegimes?.SelfBillingIndicator; set => (SpecialRegimes ??= new()).SelfBillingIndicator = value; }

        [XmlIgnore]
        public string SpecialRegimesCashVATSchemeIndicator { get => SpecialRegimes?.CashVATSchemeIndicator; set => (SpecialRegimes ??= new()).CashVATSchemeIndicator = value; }

        [XmlIgnore]
        public string SpecialRegimesThirdPartiesBillingIndicator { get => SpecialRegimes?.ThirdPartiesBillingIndicator; set => (SpecialRegimes ??= new()).ThirdPartiesBillingIndicator = value; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentStatus
    {
        public InvoiceStatus InvoiceStatus { get; set; }

        public DateTime InvoiceStatusDate { get; set; }

        public string Reason { get; set; }

        public string SourceID { get; set; }

        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsSalesInvoicesInvoiceSpecialRegimes
    {
        [XmlElement(DataType = "integer")]
        public string SelfBillingIndicator { get; set; }

        [XmlElement(DataType = "integer")]
        public string CashVATSchemeIndicator { get; set; }

        [XmlElement(DataType = "integer")]
        public string ThirdPartiesBillingIndicator { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsSalesInvoicesInvoiceLine
    {
        public string LineNumber { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        public decimal Quantity { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Date-only, like InvoiceDate.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime TaxPointDate { get; set; }

        [XmlElement("References")]
        public References[] References { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// ItemElementName picks the element: Item 12.5 with DebitAmount writes
        /// &lt;DebitAmount&gt;12.5&lt;/DebitAmount&gt;. Left unset, it is CreditAmount, the first
        /// member of ItemChoiceType4.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType4 ItemElementName { get; set; }

        /// <summary>
        /// Has the same shape that TaxTableEntry.GetTax returns.
        /// </summary>
        public Tax Tax { get; set; }

        /// <summary>
        /// Both exemption fields are left out of the XML when null.
        /// </summary>
        public string TaxExemptionReason { get; set; }

        public string TaxExemptionCode { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }

        /// <summary>
        /// Matches TaxTableEntry.TaxId, which ties a line to the table entry whose GetTax supplies
        /// its Tax element.
        /// </summary>
        [XmlIgnore]
        public int TaxId { get; set; }

        /// <summary>
        /// Both flat properties read and write only the first References entry; the getter returns
        /// null when References is null.
        /// </summary>
        [XmlIgnore]
        public string ReferencesReference { get => References?[0].Reference; set => RefAt0().Reference = value; }

        [XmlIgnore]
        public string ReferencesReason { get => References?[0].Reason; set => RefAt0().Reason = value; }

        /// <summary>
        /// Creates a one-element array only when References is null; otherwise it returns the
        /// existing first entry. A line with several references therefore needs the array assigned
        /// directly.
        /// </summary>
        private References RefAt0() => (References ??= new[] { new References() })[0];
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentTotals
    {
        public decimal TaxPayable { get; set; }

        public decimal NetTotal { get; set; }

        public decimal GrossTotal { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }
    }

    #endregion

    #region MovementOfGoods

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsMovementOfGoods
    {
        /// <summary>
        /// Like the other sections' counts, the line count and TotalQuantityIssued are plain values
        /// set by the caller; nothing here sums the StockMovement array. Unlike those sections,
        /// this one has no TotalDebit or TotalCredit.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfMovementLines { get; set; }

        public decimal TotalQuantityIssued { get; set; }

        [XmlElement("StockMovement")]
        public SourceDocumentsMovementOfGoodsStockMovement[] StockMovement { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsMovementOfGoodsStockMovement
    {
        public string DocumentNumber { get; set; }

        public string ATCUD { get; set; }

        public SourceDocumentsMovementOfGoodsStockMovementDocumentStatus DocumentStatus { get; set; }

        public string Hash { get; set; }

        public string HashControl { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime MovementDate { get; set; }

        public MovementType MovementType { get; set; }

        public DateTime SystemEntryDate { get; set; }

        /// <summary>
        /// Both CustomerID and SupplierID exist as strings; whichever is null is left out of the
        /// XML.
        /// </summary>
        public string CustomerID { get; set; }

        public string SupplierID { get; set; }

        public string SourceID { get; set; }

        /// <summary>
        /// ShipTo is declared before ShipFrom, so it is written first.
        /// </summary>
        public ShippingPointStructure ShipTo { get; set; }

        public ShippingPointStructure ShipFrom { get; set; }

        /// <summary>
        /// By the serializer's XxxSpecified convention, MovementEndTime is written only when
        /// MovementEndTimeSpecified is true. That flag starts false, so the end time is omitted
        /// until the flag is set. MovementStartTime has no such flag and is always written.
        /// </summary>
        public DateTime MovementEndTime { get; set; }

        [XmlIgnore]
        public bool MovementEndTimeSpecified { get; set; }

        public DateTime MovementStartTime { get; set; }

        /// <summary>
        /// FileProcResultDocumentInfo pairs a DocumentNumber with an ATDocCodeID, under the same
        /// names used here.
        /// </summary>
        public string ATDocCodeID { get; set; }

        [XmlElement("Line")]
        public SourceDocumentsMovementOfGoodsStockMovementLine[] Line { get; set; }

        public SourceDocumentsMovementOfGoodsStockMovementDocumentTotals DocumentTotals { get; set; }

        [XmlIgnore]
        public int Id { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }

        /// <summary>Same value as DocumentNumber (the name HashService reads).</summary>
        [XmlIgnore]
        public string DocumentNo { get => DocumentNumber; set => DocumentNumber = value; }

        /// <summary>Same value as MovementDate (the name HashService reads).</summary>
        [XmlIgnore]
        public DateTime DocumentDate { get => MovementDate; set => MovementDate = value; }

        /// <summary>
        /// Follows the invoice status pattern: a null DocumentStatus reads as MovementStatus N,
        /// date DateTime.MinValue and SourceBilling P, and any setter creates it.
        /// </summary>
        [XmlIgnore]
        public MovementStatus DocumentStatusMovementStatus { get => DocumentStatus?.MovementStatus ?? default; set => (DocumentStatus ??= new()).MovementStatus = value; }

        [XmlIgnore]
        public DateTime DocumentStatusMovementStatusDate { get => DocumentStatus?.MovementStatusDate ?? default; set => (DocumentStatus ??= new()).MovementStatusDate = value; }

        [XmlIgnore]
        public string DocumentStatusReason { get => DocumentStatus?.Reason; set => (DocumentStatus ??= new()).Reason = value; }

        [XmlIgnore]
        public string DocumentStatusSourceID { get => DocumentStatus?.SourceID; set => (DocumentStatus ??= new()).SourceID = value; }

        [XmlIgnore]
        public SAFTPTSourceBilling DocumentStatusSourceBilling { get => DocumentStatus?.SourceBilling ?? default; set => (DocumentStatus ??= new()).SourceBilling = value; }

        /// <summary>
        /// These setters create ShipTo and then its Address if either is missing. Setting
        /// ShipToCity alone therefore leaves ShipTo/Address/City filled and the other three address
        /// fields null. The getters return null at the first missing level.
        /// </summary>
        [XmlIgnore]
        public string ShipToAddressDetail { get => ShipTo?.Address?.AddressDetail; set => ((ShipTo ??= new()).Address ??= new()).AddressDetail = value; }

        [XmlIgnore]
        public string ShipToCity { get => ShipTo?.Address?.City; set => ((ShipTo ??= new()).Address ??= new()).City = value; }

        [XmlIgnore]
        public string ShipToPostalCode { get => ShipTo?.Address?.PostalCode; set => ((ShipTo ??= new()).Address ??= new()).PostalCode = value; }

        [XmlIgnore]
        public string ShipToCountry { get => ShipTo?.Address?.Country; set => ((ShipTo ??= new()).Address ??= new()).Country = value; }

        /// <summary>
        /// Builds ShipFrom with the same two-level creation, independently of ShipTo.
        /// </summary>
        [XmlIgnore]
        public string ShipFromAddressDetail { get => ShipFrom?.Address?.AddressDetail; set => ((ShipFrom ??= new()).Address ??= new()).AddressDetail = value; }

        [XmlIgnore]
        public string ShipFromCity { get => ShipFrom?.Address?.City; set => ((ShipFrom ??= new()).Address ??= new()).City = value; }

        [XmlIgnore]
        public string ShipFromPostalCode { get => ShipFrom?.Address?.PostalCode; set => ((ShipFrom ??= new()).Address ??= new()).PostalCode = value; }

        [XmlIgnore]
        public string ShipFromCountry { get => ShipFrom?.Address?.Country; set => ((ShipFrom ??= new()).Address ??= new()).Country = value; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentStatus
    {
        public MovementStatus MovementStatus { get; set; }

        public DateTime MovementStatusDate { get; set; }

        public string Reason { get; set; }

        public string SourceID { get; set; }

        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsMovementOfGoodsStockMovementLine
    {
        public string LineNumber { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        /// <summary>
        /// Quantity and UnitPrice are plain decimals; the line's amount is the Item below.
        /// </summary>
        public decimal Quantity { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal UnitPrice { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Uses ItemChoiceType6, whose first member, CreditAmount, is the default.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType6 ItemElementName { get; set; }

        /// <summary>
        /// MovementTax carries a percentage only, without the amount choice that Tax has.
        /// </summary>
        public MovementTax Tax { get; set; }

        public string TaxExemptionReason { get; set; }

        public string TaxExemptionCode { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }

        [XmlIgnore]
        public int TaxId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentTotals
    {
        public decimal TaxPayable { get; set; }

        public decimal NetTotal { get; set; }

        public decimal GrossTotal { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }
    }

    #endregion

    #region WorkingDocuments

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsWorkingDocuments
    {
        /// <summary>
        /// Set by the caller together with TotalDebit and TotalCredit; nothing here derives them
        /// from WorkDocument.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfEntries { get; set; }

        public decimal TotalDebit { get; set; }

        public decimal TotalCredit { get; set; }

        [XmlElement("WorkDocument")]
        public SourceDocumentsWorkingDocumentsWorkDocument[] WorkDocument { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsWorkingDocumentsWorkDocument
    {
        public string DocumentNumber { get; set; }

        public string ATCUD { get; set; }

        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus DocumentStatus { get; set; }

        public string Hash { get; set; }

        public string HashControl { get; set; }

        /// <summary>
        /// WorkDate is date-only, while SystemEntryDate is a full dateTime.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime WorkDate { get; set; }

        public WorkType WorkType { get; set; }

        public string SourceID { get; set; }

        public DateTime SystemEntryDate { get; set; }

        public string CustomerID { get; set; }

        [XmlElement("Line")]
        public SourceDocumentsWorkingDocumentsWorkDocumentLine[] Line { get; set; }

        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals DocumentTotals { get; set; }

        [XmlIgnore]
        public int Id { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }

        /// <summary>
        /// A null DocumentStatus reads as WorkStatus N and SourceBilling P; any setter creates the
        /// element.
        /// </summary>
        [XmlIgnore]
        public WorkStatus DocumentStatusWorkStatus { get => DocumentStatus?.WorkStatus ?? default; set => (DocumentStatus ??= new()).WorkStatus = value; }

        [XmlIgnore]
        public DateTime DocumentStatusWorkStatusDate { get => DocumentStatus?.WorkStatusDate ?? default; set => (DocumentStatus ??= new()).WorkStatusDate = value; }

        [XmlIgnore]
        public string DocumentStatusReason { get => DocumentStatus?.Reason; set => (DocumentStatus ??= new()).Reason = value; }

        [XmlIgnore]
        public string DocumentStatusSourceID { get => DocumentStatus?.SourceID; set => (DocumentStatus ??= new()).SourceID = value; }

        [XmlIgnore]
        public SAFTPTSourceBilling DocumentStatusSourceBilling { get => DocumentStatus?.SourceBilling ?? default; set => (DocumentStatus ??= new()).SourceBilling = value; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus
    {
        public WorkStatus WorkStatus { get; set; }

        public DateTime WorkStatusDate { get; set; }

        public string Reason { get; set; }

        public string SourceID { get; set; }

        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentLine
    {
        public string LineNumber { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        public decimal Quantity { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal UnitPrice { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime TaxPointDate { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// ItemChoiceType7 defaults to CreditAmount when ItemElementName is never set.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType7 ItemElementName { get; set; }

        /// <summary>
        /// Working-document lines use the same Tax type as invoice lines.
        /// </summary>
        public Tax Tax { get; set; }

        public string TaxExemptionReason { get; set; }

        public string TaxExemptionCode { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }

        [XmlIgnore]
        public int TaxId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals
    {
        public decimal TaxPayable { get; set; }

        public decimal NetTotal { get; set; }

        public decimal GrossTotal { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }
    }

    #endregion

    #region Payments

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsPayments
    {
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfEntries { get; set; }

        public decimal TotalDebit { get; set; }

        public decimal TotalCredit { get; set; }

        [XmlElement("Payment")]
        public SourceDocumentsPaymentsPayment[] Payment { get; set; }
    }

    /// <summary>
    /// Unlike the other three document kinds, a payment has no Hash or HashControl here, and its
    /// date element is TransactionDate.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsPaymentsPayment
    {
        public string PaymentRefNo { get; set; }

        public string ATCUD { get; set; }

        /// <summary>
        /// Date-only.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime TransactionDate { get; set; }

        public PaymentType PaymentType { get; set; }

        public SourceDocumentsPaymentsPaymentDocumentStatus DocumentStatus { get; set; }

        public string SourceID { get; set; }

        public DateTime SystemEntryDate { get; set; }

        public string CustomerID { get; set; }

        [XmlElement("Line")]
        public SourceDocumentsPaymentsPaymentLine[] Line { get; set; }

        public SourceDocumentsPaymentsPaymentDocumentTotals DocumentTotals { get; set; }

        /// <summary>
        /// Withholding entries follow DocumentTotals, as they do on invoices.
        /// </summary>
        [XmlElement("WithholdingTax")]
        public WithholdingTax[] WithholdingTax { get; set; }

        [XmlIgnore]
        public int Id { get; set; }

        [XmlIgnore]
        public int DeviceId { get; set; }

        /// <summary>
        /// A null DocumentStatus reads as PaymentStatus N and SourcePayment P; setters create the
        /// element.
        /// </summary>
        [XmlIgnore]
        public PaymentStatus DocumentStatusPaymentStatus { get => DocumentStatus?.PaymentStatus ?? default; set => (DocumentStatus ??= new()).PaymentStatus = value; }

        [XmlIgnore]
        public DateTime DocumentStatusPaymentStatusDate { get => DocumentStatus?.PaymentStatusDate ?? default; set => (DocumentStatus ??= new()).PaymentStatusDate = value; }

        [XmlIgnore]
        public string DocumentStatusReason { get => DocumentStatus?.Reason; set => (DocumentStatus ??= new()).Reason = value; }

        [XmlIgnore]
        public string DocumentStatusSourceID { get => DocumentStatus?.SourceID; set => (DocumentStatus ??= new()).SourceID = value; }

        [XmlIgnore]
        public SAFTPTSourcePayment DocumentStatusSourcePayment { get => DocumentStatus?.SourcePayment ?? default; set => (DocumentStatus ??= new()).SourcePayment = value; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsPaymentsPaymentDocumentStatus
    {
        public PaymentStatus PaymentStatus { get; set; }

        public DateTime PaymentStatusDate { get; set; }

        public string Reason { get; set; }

        public string SourceID { get; set; }

        public SAFTPTSourcePayment SourcePayment { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsPaymentsPaymentLine
    {
        public string LineNumber { get; set; }

        /// <summary>
        /// Written as one SourceDocumentID element per item directly under the line; the flat
        /// properties below reach only the first.
        /// </summary>
        [XmlElement("SourceDocumentID")]
        public SourceDocumentsPaymentsPaymentLineSourceDocumentID[] SourceDocumentID { get; set; }

        /// <summary>
        /// ItemChoiceType8 defaults to CreditAmount.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType8 ItemElementName { get; set; }

        public PaymentTax Tax { get; set; }

        public string TaxExemptionReason { get; set; }

        public string TaxExemptionCode { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }

        [XmlIgnore]
        public int TaxId { get; set; }

        [XmlIgnore]
        public string SourceDocumentIDOriginatingON { get => SourceDocumentID?[0].OriginatingON; set => SourceAt0().OriginatingON = value; }

        /// <summary>
        /// Reads DateTime's default when SourceDocumentID is null; the value is written date-only.
        /// </summary>
        [XmlIgnore]
        public DateTime SourceDocumentIDInvoiceDate { get => SourceDocumentID?[0].InvoiceDate ?? default; set => SourceAt0().InvoiceDate = value; }

        /// <summary>
        /// Follows the same rule as RefAt0: it builds a one-element array only when none exists and
        /// otherwise returns the current first entry.
        /// </summary>
        private SourceDocumentsPaymentsPaymentLineSourceDocumentID SourceAt0() => (SourceDocumentID ??= new[] { new SourceDocumentsPaymentsPaymentLineSourceDocumentID() })[0];
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsPaymentsPaymentLineSourceDocumentID
    {
        public string OriginatingON { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime InvoiceDate { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AuditFile.Ns)]
    public class SourceDocumentsPaymentsPaymentDocumentTotals
    {
        public decimal TaxPayable { get; set; }

        public decimal NetTotal { get; set; }

        public decimal GrossTotal { get; set; }

        [XmlIgnore]
        public int DocumentId { get; set; }

        [XmlIgnore]
        public int DocumentDeviceId { get; set; }
    }

    #endregion

    #region Enums

    /// <summary>
    /// Members are written by name; FT, as member 0, is the value of an InvoiceType that is never
    /// set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum InvoiceType
    {
        FT,
        FS,
        FR,
        ND,
        NC,
        VD,
        VC,
    }

    /// <summary>
    /// N is member 0, the value the flat getters return when DocumentStatus is null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum InvoiceStatus
    {
        N,
        S,
        A,
        R,
        F,
    }

    /// <summary>
    /// GR is the value of a MovementType that is never set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum MovementType
    {
        GR,
        GT,
        GA,
        GC,
        GD,
    }

    /// <summary>
    /// N is member 0, so the flat getter falls back to it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum MovementStatus
    {
        N,
        T,
        A,
        F,
        R,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum WorkType
    {
        CM,
        CC,
        FC,
        OR,
    }

    /// <summary>
    /// Has no S, R or T members, unlike the invoice and movement statuses.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum WorkStatus
    {
        N,
        A,
        F,
    }

    /// <summary>
    /// RC is the value of a PaymentType that is never set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum PaymentType
    {
        RC,
        RG,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns)]
    public enum PaymentStatus
    {
        N,
        A,
    }

    /// <summary>
    /// Each line kind has its own choice enum, but all four list CreditAmount before DebitAmount,
    /// so CreditAmount is the default in every one.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AuditFile.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType4
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType6
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType7
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [XmlType(Namespace = AuditFile.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType8
    {
        CreditAmount,
        DebitAmount,
    }

    #endregion
}
