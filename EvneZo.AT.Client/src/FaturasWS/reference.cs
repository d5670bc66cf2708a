#pragma warning disable 1591

namespace EvneZo.AT.Client {
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    // e-Fatura (factemi) data types. Only the members that EvneZo's FiscalComunicationService fills or
    // reads are declared; child elements are unqualified.
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class RegisterInvoiceRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string AuditFileVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxEntity { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string SoftwareCertificateNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public InvoiceDataType InvoiceData { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class RegisterPaymentRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string AuditFileVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxEntity { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string SoftwareCertificateNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public PaymentDataType PaymentData { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class RegisterWorkRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string AuditFileVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxEntity { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string SoftwareCertificateNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public WorkDataType WorkData { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DeleteInvoiceRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute("documentsList", typeof(ListInvoiceDocumentsType), Form=XmlSchemaForm.Unqualified)] public object Item { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string reason { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DeletePaymentRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute("documentsList", typeof(ListPaymentDocumentsType), Form=XmlSchemaForm.Unqualified)] public object Item { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string reason { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DeleteWorkRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute("documentsList", typeof(ListWorkDocumentsType), Form=XmlSchemaForm.Unqualified)] public object Item { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string reason { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ChangeInvoiceStatusRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public InvoiceHeaderType InvoiceHeader { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public NewInvoiceStatusType InvoiceStatus { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ChangePaymentStatusRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public PaymentHeaderType PaymentHeader { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public NewPaymentStatusType PaymentStatus { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ChangeWorkStatusRequest {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string eFaturaMDVersion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public WorkHeaderType WorkHeader { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public NewWorkStatusType WorkStatus { get; set; }
    }
    
    // Every operation answers with the same Response element.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ResponseType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public int CodigoResposta { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string Mensagem { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime DataOperacao { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class RegisterInvoiceResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class RegisterPaymentResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class RegisterWorkResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DeleteInvoiceResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DeletePaymentResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DeleteWorkResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ChangeInvoiceStatusResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ChangePaymentStatusResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ChangeWorkStatusResponse {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public ResponseType Response { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class InvoiceHeaderType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string InvoiceNo { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATCUD { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime InvoiceDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public InvoiceTypeType InvoiceType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public SelfBillingIndicator SelfBillingIndicator { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxIDCountry { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class InvoiceDataType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string InvoiceNo { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATCUD { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime InvoiceDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public InvoiceTypeType InvoiceType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public SelfBillingIndicator SelfBillingIndicator { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxIDCountry { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public InvoiceStatus DocumentStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string HashCharacters { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CashVATSchemeIndicator { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string PaperLessIndicator { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string EACCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime SystemEntryDate { get; set; }
        [XmlElementAttribute("LineSummary", Form=XmlSchemaForm.Unqualified)] public InvoiceDataTypeLineSummary[] LineSummary { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public DocumentTotals DocumentTotals { get; set; }
        [XmlElementAttribute("WithholdingTax", Form=XmlSchemaForm.Unqualified)] public WithholdingTax[] WithholdingTax { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class InvoiceDataTypeLineSummary {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime TaxPointDate { get; set; }
        [XmlElementAttribute("Reference", Form=XmlSchemaForm.Unqualified)] public string[] Reference { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public DebitCreditIndicator DebitCreditIndicator { get; set; }
        [XmlElementAttribute("NetTotal", typeof(decimal), Form=XmlSchemaForm.Unqualified)]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnoreAttribute()] public ItemChoiceType ItemElementName { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public Tax Tax { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxExemptionCode { get; set; }
        // The document a line refers to; EvneZo groups the summary by it. It is not sent.
        [XmlIgnoreAttribute()] public string AssociatedDocName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class InvoiceStatus {
        [XmlElementAttribute("InvoiceStatus", Form=XmlSchemaForm.Unqualified)] public InvoiceStatusInvoiceStatus InvoiceStatus1 { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime InvoiceStatusDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ListInvoiceDocumentsType {
        [XmlElementAttribute("invoice", Form=XmlSchemaForm.Unqualified)] public InvoiceHeaderType[] invoice { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class NewInvoiceStatusType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public NewInvoiceStatusTypeInvoiceStatus InvoiceStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime InvoiceStatusDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class PaymentHeaderType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string PaymentRefNo { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATCUD { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime TransactionDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public PaymentTypeType PaymentType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxIDCountry { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class PaymentDataType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string PaymentRefNo { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATCUD { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime TransactionDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public PaymentTypeType PaymentType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxIDCountry { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public PaymentStatus DocumentStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime SystemEntryDate { get; set; }
        [XmlElementAttribute("LineSummary", Form=XmlSchemaForm.Unqualified)] public PaymentDataTypeLineSummary[] LineSummary { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public DocumentTotals DocumentTotals { get; set; }
        [XmlElementAttribute("WithholdingTax", Form=XmlSchemaForm.Unqualified)] public WithholdingTax[] WithholdingTax { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class PaymentDataTypeLineSummary {
        [XmlElementAttribute("SourceDocumentID", Form=XmlSchemaForm.Unqualified)] public SourceDocumentID[] SourceDocumentID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal SettlementAmount { get; set; }
        [XmlIgnoreAttribute()] public bool SettlementAmountSpecified { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public DebitCreditIndicator DebitCreditIndicator { get; set; }
        [XmlElementAttribute("Amount", Form=XmlSchemaForm.Unqualified)] public decimal Item { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public Tax Tax { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxExemptionCode { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class SourceDocumentID {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string OriginatingON { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime InvoiceDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class PaymentStatus {
        [XmlElementAttribute("PaymentStatus", Form=XmlSchemaForm.Unqualified)] public PaymentStatusPaymentStatus PaymentStatus1 { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime PaymentStatusDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ListPaymentDocumentsType {
        [XmlElementAttribute("payment", Form=XmlSchemaForm.Unqualified)] public PaymentHeaderType[] payment { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class NewPaymentStatusType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public NewPaymentStatusTypePaymentStatus PaymentStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime PaymentStatusDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class WorkHeaderType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string DocumentNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATCUD { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime WorkDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public WorkTypeType WorkType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxIDCountry { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class WorkDataType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string DocumentNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATCUD { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime WorkDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public WorkTypeType WorkType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerTaxIDCountry { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public WorkStatus DocumentStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string HashCharacters { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string EACCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime SystemEntryDate { get; set; }
        [XmlElementAttribute("LineSummary", Form=XmlSchemaForm.Unqualified)] public WorkDataTypeLineSummary[] LineSummary { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public DocumentTotals DocumentTotals { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class WorkDataTypeLineSummary {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime TaxPointDate { get; set; }
        [XmlElementAttribute("Reference", Form=XmlSchemaForm.Unqualified)] public string[] Reference { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public DebitCreditIndicator DebitCreditIndicator { get; set; }
        [XmlElementAttribute("NetTotal", typeof(decimal), Form=XmlSchemaForm.Unqualified)]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnoreAttribute()] public ItemChoiceType2 ItemElementName { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public Tax Tax { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxExemptionCode { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class WorkStatus {
        [XmlElementAttribute("WorkStatus", Form=XmlSchemaForm.Unqualified)] public WorkStatusWorkStatus WorkStatus1 { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime WorkStatusDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class ListWorkDocumentsType {
        [XmlElementAttribute("work", Form=XmlSchemaForm.Unqualified)] public WorkHeaderType[] work { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class NewWorkStatusType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public NewWorkStatusTypeWorkStatus WorkStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime WorkStatusDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class Tax {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public TaxType TaxType { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxCountryRegion { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxCode { get; set; }
        [XmlElementAttribute("TaxPercentage", typeof(decimal), Form=XmlSchemaForm.Unqualified)]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnoreAttribute()] public ItemChoiceType1 ItemElementName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class DocumentTotals {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal TaxPayable { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal NetTotal { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal GrossTotal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public partial class WithholdingTax {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public WithholdingTaxWithholdingTaxType WithholdingTaxType { get; set; }
        [XmlIgnoreAttribute()] public bool WithholdingTaxTypeSpecified { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal WithholdingTaxAmount { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum DebitCreditIndicator {
        [XmlEnumAttribute("D")]
        Debit,
        [XmlEnumAttribute("C")]
        Credit,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum TaxType {
        IVA,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum PaymentTypeType {
        RC,
        RG,
    }
    
    // The status enums are parsed from EvneZo's names with Enum.TryParse; an unmatched name gives N.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum InvoiceStatusInvoiceStatus {
        N,
        A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum PaymentStatusPaymentStatus {
        N,
        A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum WorkStatusWorkStatus {
        N,
        A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum NewInvoiceStatusTypeInvoiceStatus {
        A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum NewPaymentStatusTypePaymentStatus {
        A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum NewWorkStatusTypeWorkStatus {
        A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum WithholdingTaxWithholdingTaxType {
        IRS,
        IRC,
        IS,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents", IncludeInSchema=false)]
    public enum ItemChoiceType {
        [XmlEnumAttribute(":NetTotal")]
        NetTotal,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents", IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        [XmlEnumAttribute(":TaxPercentage")]
        TaxPercentage,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        [XmlEnumAttribute(":NetTotal")]
        NetTotal,
    }
}
#pragma warning restore 1591
