namespace EvneZo.AT.Client.ETaxFreeWS {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DomesticCertificationSubmissionRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class DomesticCertificationSubmissionRequest {
        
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
        public EvneZo.AT.Client.DomesticExportCertificateType Certification;

        public DomesticCertificationSubmissionRequest() {}

        public DomesticCertificationSubmissionRequest(string RequesterTaxID, string TaxFreeCommCode, EvneZo.AT.Client.CertifiedInvoiceType[] CertifiedInvoices, EvneZo.AT.Client.DomesticExportCertificateType Certification) {
            this.RequesterTaxID = RequesterTaxID;
            this.TaxFreeCommCode = TaxFreeCommCode;
            this.CertifiedInvoices = CertifiedInvoices;
            this.Certification = Certification;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeCommQueryRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeCommQueryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string RequesterTaxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxFreeCommCode;

        public TaxFreeCommQueryRequest() {}

        public TaxFreeCommQueryRequest(string RequesterTaxID, string TaxFreeCommCode) {
            this.RequesterTaxID = RequesterTaxID;
            this.TaxFreeCommCode = TaxFreeCommCode;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TaxFreeSearchRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class TaxFreeSearchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string RequesterTaxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.TaxFreeSearchCriteriaType TaxFreeSearchCriteria;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string ResultListStartIndex;

        public TaxFreeSearchRequest() {}

        public TaxFreeSearchRequest(string RequesterTaxID, EvneZo.AT.Client.TaxFreeSearchCriteriaType TaxFreeSearchCriteria, string ResultListStartIndex) {
            this.RequesterTaxID = RequesterTaxID;
            this.TaxFreeSearchCriteria = TaxFreeSearchCriteria;
            this.ResultListStartIndex = ResultListStartIndex;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RefundQueryByRefundCompanyRequest", WrapperNamespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsWrapped=true)]
    public class RefundQueryByRefundCompanyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string RequesterTaxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxFreeCommCode;

        public RefundQueryByRefundCompanyRequest() {}

        public RefundQueryByRefundCompanyRequest(string RequesterTaxID, string TaxFreeCommCode) {
            this.RequesterTaxID = RequesterTaxID;
            this.TaxFreeCommCode = TaxFreeCommCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaxFreeServiceClient : System.ServiceModel.ClientBase<EvneZo.AT.Client.ETaxFreeWS.TaxFreeService>, EvneZo.AT.Client.ETaxFreeWS.TaxFreeService {
        
        public TaxFreeServiceClient() {
        }
        
#if NETFRAMEWORK // endpoints named in app.config: the .NET WCF client has no such constructors
        public TaxFreeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TaxFreeServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TaxFreeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
#endif
        public TaxFreeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.TaxFreeSubmission(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionRequest request) {
            return base.Channel.TaxFreeSubmission(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType TaxFreeSubmission(EvneZo.AT.Client.RequestHeaderType RequestHeader, EvneZo.AT.Client.TaxFreeCommType TaxFreeComm, out EvneZo.AT.Client.TaxFreeCommRegistrationType TaxFreeCommRegistration) {
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionRequest();
            inValue.RequestHeader = RequestHeader;
            inValue.TaxFreeComm = TaxFreeComm;
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).TaxFreeSubmission(inValue);
            TaxFreeCommRegistration = retVal.TaxFreeCommRegistration;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionResponse> TaxFreeSubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionRequest request) {
            return base.Channel.TaxFreeSubmissionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.TaxFreeAnnulment(EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentRequest request) {
            return base.Channel.TaxFreeAnnulment(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType TaxFreeAnnulment(string RequesterTaxID, string TaxFreeCommCode, out System.DateTime AnnulmentDateTime) {
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentRequest();
            inValue.RequesterTaxID = RequesterTaxID;
            inValue.TaxFreeCommCode = TaxFreeCommCode;
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).TaxFreeAnnulment(inValue);
            AnnulmentDateTime = retVal.AnnulmentDateTime;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentResponse> TaxFreeAnnulmentAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentRequest request) {
            return base.Channel.TaxFreeAnnulmentAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.ContingencySubmission(EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionRequest request) {
            return base.Channel.ContingencySubmission(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType ContingencySubmission(EvneZo.AT.Client.RequestHeaderType RequestHeader, EvneZo.AT.Client.ContingencySubmissionType ContingencySubmission1, out System.DateTime RegistrationDateTime) {
            EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionRequest();
            inValue.RequestHeader = RequestHeader;
            inValue.ContingencySubmission = ContingencySubmission1;
            EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).ContingencySubmission(inValue);
            RegistrationDateTime = retVal.RegistrationDateTime;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionResponse> ContingencySubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionRequest request) {
            return base.Channel.ContingencySubmissionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.ForeignCertificationSubmission(EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionRequest request) {
            return base.Channel.ForeignCertificationSubmission(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType ForeignCertificationSubmission(string RequesterTaxID, string TaxFreeCommCode, EvneZo.AT.Client.CertifiedInvoiceType[] CertifiedInvoices, EvneZo.AT.Client.ForeignExportCertificateType Certification, out System.DateTime CertificationRegistrationDateTime) {
            EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionRequest();
            inValue.RequesterTaxID = RequesterTaxID;
            inValue.TaxFreeCommCode = TaxFreeCommCode;
            inValue.CertifiedInvoices = CertifiedInvoices;
            inValue.Certification = Certification;
            EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).ForeignCertificationSubmission(inValue);
            CertificationRegistrationDateTime = retVal.CertificationRegistrationDateTime;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionResponse> ForeignCertificationSubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionRequest request) {
            return base.Channel.ForeignCertificationSubmissionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.DomesticCertificationSubmission(EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionRequest request) {
            return base.Channel.DomesticCertificationSubmission(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType DomesticCertificationSubmission(string RequesterTaxID, string TaxFreeCommCode, EvneZo.AT.Client.CertifiedInvoiceType[] CertifiedInvoices, EvneZo.AT.Client.DomesticExportCertificateType Certification, out System.DateTime CertificationRegistrationDateTime) {
            EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionRequest();
            inValue.RequesterTaxID = RequesterTaxID;
            inValue.TaxFreeCommCode = TaxFreeCommCode;
            inValue.CertifiedInvoices = CertifiedInvoices;
            inValue.Certification = Certification;
            EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).DomesticCertificationSubmission(inValue);
            CertificationRegistrationDateTime = retVal.CertificationRegistrationDateTime;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionResponse> DomesticCertificationSubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionRequest request) {
            return base.Channel.DomesticCertificationSubmissionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.TaxFreeCommQuery(EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryRequest request) {
            return base.Channel.TaxFreeCommQuery(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType TaxFreeCommQuery(string RequesterTaxID, string TaxFreeCommCode, out System.DateTime RegistrationDateTime, out string QRCodeContent, out EvneZo.AT.Client.TaxFreeCommDetailType TaxFreeComm) {
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryRequest();
            inValue.RequesterTaxID = RequesterTaxID;
            inValue.TaxFreeCommCode = TaxFreeCommCode;
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).TaxFreeCommQuery(inValue);
            RegistrationDateTime = retVal.RegistrationDateTime;
            QRCodeContent = retVal.QRCodeContent;
            TaxFreeComm = retVal.TaxFreeComm;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryResponse> TaxFreeCommQueryAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryRequest request) {
            return base.Channel.TaxFreeCommQueryAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.TaxFreeSearch(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchRequest request) {
            return base.Channel.TaxFreeSearch(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType TaxFreeSearch(string RequesterTaxID, EvneZo.AT.Client.TaxFreeSearchCriteriaType TaxFreeSearchCriteria, string ResultListStartIndex, out EvneZo.AT.Client.TaxFreeSearchResultType[] TaxFreeSearchResults) {
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchRequest();
            inValue.RequesterTaxID = RequesterTaxID;
            inValue.TaxFreeSearchCriteria = TaxFreeSearchCriteria;
            inValue.ResultListStartIndex = ResultListStartIndex;
            EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).TaxFreeSearch(inValue);
            TaxFreeSearchResults = retVal.TaxFreeSearchResults;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchResponse> TaxFreeSearchAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchRequest request) {
            return base.Channel.TaxFreeSearchAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyResponse EvneZo.AT.Client.ETaxFreeWS.TaxFreeService.RefundQueryByRefundCompany(EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyRequest request) {
            return base.Channel.RefundQueryByRefundCompany(request);
        }
        
        public EvneZo.AT.Client.ReturnInfoType RefundQueryByRefundCompany(string RequesterTaxID, string TaxFreeCommCode, out EvneZo.AT.Client.RefundQueryResultsType RefundQueryResults) {
            EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyRequest inValue = new EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyRequest();
            inValue.RequesterTaxID = RequesterTaxID;
            inValue.TaxFreeCommCode = TaxFreeCommCode;
            EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyResponse retVal = ((EvneZo.AT.Client.ETaxFreeWS.TaxFreeService)(this)).RefundQueryByRefundCompany(inValue);
            RefundQueryResults = retVal.RefundQueryResults;
            return retVal.ReturnInfo;
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyResponse> RefundQueryByRefundCompanyAsync(EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyRequest request) {
            return base.Channel.RefundQueryByRefundCompanyAsync(request);
        }
    }
}
