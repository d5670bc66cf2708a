#pragma warning disable 1591

namespace EvneZo.AT.Client {
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    // e-TaxFree (TaxFreeService) data types. 001's Models/ETaxfree holds a second xsd generation of
    // the same schema in EvneZo.Models.ETaxfree, which this project cannot reference; only the
    // members that EvneZo fills or reads are declared here. Types named by the service contract
    // whose members nothing uses are declared empty.
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class RequestHeaderType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public SoftwareProviderType SoftwareProvider { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string RequesterTaxID { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class SoftwareProviderType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ProductCompanyTaxID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string SoftwareCertificateNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class ReturnInfoType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ReturnCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ReturnMessage { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class TaxFreeCommRegistrationType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxFreeCommCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string QRCodeContent { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class TaxFreeCommType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public CompanyType Seller { get; set; }
        [XmlElementAttribute("Buyer", typeof(BuyerType), Form=XmlSchemaForm.Unqualified)]
        [XmlElementAttribute("PreviousTaxFreeComm", typeof(PreviousTaxFreeCommType), Form=XmlSchemaForm.Unqualified)]
        public object Item { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public InvoicesType Invoices { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public RefundType Refund { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class CompanyType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string BusinessName { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string Email { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class BuyerType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string Name { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public IdentityDocType IdentityDoc { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ResidenceCountryCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime BirthDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class IdentityDocType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public EvneZo.AT.Client.ETaxFreeWS.IdentityDocTypeType Type { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string Number { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CountryCode { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class PreviousTaxFreeCommType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxFreeCommCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string IdentityDocNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class InvoicesType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="integer")] public string NumberOfEntries { get; set; }
        [XmlArrayAttribute(Form=XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("Invoice", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
        public InvoiceType[] InvoicesList { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class InvoiceType {
        [XmlElementAttribute("InvoiceIdentifiers", typeof(InvoiceIdentifiersType), Form=XmlSchemaForm.Unqualified)] public object Item { get; set; }
        [XmlElementAttribute("InvoiceType", Form=XmlSchemaForm.Unqualified)] public string InvoiceType1 { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime InvoiceDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal GrossTotal { get; set; }
        [XmlArrayAttribute(Form=XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("CalculatedTax", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
        public CalculatedTaxType[] CalculatedTaxes { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal RefundableAmount { get; set; }
        [XmlArrayAttribute(Form=XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("InvoiceLine", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
        public InvoiceLineType[] InvoiceLinesList { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class InvoiceIdentifiersType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string InvoiceNo { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string HashTermination { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class CalculatedTaxType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal TaxPercentage { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal TaxAmount { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class InvoiceLineType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ProductClass { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ProductDescription { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal Quantity { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal TaxBaseTotal { get; set; }
        [XmlArrayAttribute(Form=XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("SerialNumber", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] SerialNumbersList { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class RefundType {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal CalculatedTaxTotal { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal GuaranteeTotal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class ContingencySubmissionType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class CertifiedInvoiceType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class DomesticExportCertificateType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class ForeignExportCertificateType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class TaxFreeCommDetailType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class TaxFreeSearchCriteriaType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class TaxFreeSearchResultType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public partial class RefundQueryResultsType {
    }
}
#pragma warning restore 1591
