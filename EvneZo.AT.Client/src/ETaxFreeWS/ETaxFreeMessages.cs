namespace EvneZo.AT.Client.ETaxFreeWS {
    
    // Message contracts of TaxFreeService that ETaxFreeWS.cs does not hold. Only the members that
    // TaxFreeServiceClient and EvneZo use are declared.
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeSubmissionRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeSubmissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.RequestHeaderType RequestHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.TaxFreeCommType TaxFreeComm;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeSubmissionResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeSubmissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.TaxFreeCommRegistrationType TaxFreeCommRegistration;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeAnnulmentRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeAnnulmentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string RequesterTaxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxFreeCommCode;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeAnnulmentResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeAnnulmentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime AnnulmentDateTime;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ContingencySubmissionRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class ContingencySubmissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.RequestHeaderType RequestHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ContingencySubmissionType ContingencySubmission;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ContingencySubmissionResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class ContingencySubmissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime RegistrationDateTime;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ForeignCertificationSubmissionRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class ForeignCertificationSubmissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string RequesterTaxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxFreeCommCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CertifiedInvoice", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public EvneZo.AT.Client.CertifiedInvoiceType[] CertifiedInvoices;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ForeignExportCertificateType Certification;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ForeignCertificationSubmissionResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class ForeignCertificationSubmissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime CertificationRegistrationDateTime;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DomesticCertificationSubmissionResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class DomesticCertificationSubmissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime CertificationRegistrationDateTime;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeCommQueryResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeCommQueryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime RegistrationDateTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QRCodeContent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.TaxFreeCommDetailType TaxFreeComm;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeSearchResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeSearchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaxFreeSearchResult", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public EvneZo.AT.Client.TaxFreeSearchResultType[] TaxFreeSearchResults;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RefundQueryByRefundCompanyResponse", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class RefundQueryByRefundCompanyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.ReturnInfoType ReturnInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.RefundQueryResultsType RefundQueryResults;
    }
}
