#pragma warning disable 1591

namespace EvneZo.AT.Client.ETaxFreeWS {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum IdentityDocTypeType {
        
        /// <remarks/>
        PASSAPORTE,
        
        /// <remarks/>
        OUTRO,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum RefundTypeRefundCompanyAutorization {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Declaro que autorizo a Autoridade Tributária e Aduaneira a disponibilizar ao Inte" +
            "rmediário Financeiro identificado na presente comunicação, o montante exato a r" +
            "estituir ao Viajante")]
        DeclaroqueautorizoaAutoridadeTributriaeAduaneiraadisponibilizaraoIntermedirioFinanceiroidentificadonapresentecomunicaoomontanteexatoarestituiraoViajante,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum RefundQueryResultsTypeRefundableAmountNotDefined {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Montante Exato a Restituir Não Definido")]
        MontanteExatoaRestituirNoDefinido,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum InvoiceStatusType {
        
        /// <remarks/>
        COMUNICACAO_REGISTADA,
        
        /// <remarks/>
        COMUNICACAO_ANULADA,
        
        /// <remarks/>
        COMUNICACAO_SELECIONADA_PARA_CONTROLO,
        
        /// <remarks/>
        FATURA_CERTIFICADA,
        
        /// <remarks/>
        FATURA_DECIDIDA,
        
        /// <remarks/>
        FATURA_INVALIDADA,
        
        /// <remarks/>
        EXPIRADO_PRAZO_PARA_CERTIFICACAO_DA_FATURA,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum CurrentStatusCriteriaTypeCurrentStatus {
        
        /// <remarks/>
        COMUNICACAO_REGISTADA,
        
        /// <remarks/>
        COMUNICACAO_ANULADA,
        
        /// <remarks/>
        COMUNICACAO_SELECIONADA_PARA_CONTROLO,
        
        /// <remarks/>
        FATURA_CERTIFICADA,
        
        /// <remarks/>
        FATURA_DECIDIDA,
        
        /// <remarks/>
        FATURA_INVALIDADA,
        
        /// <remarks/>
        EXPIRADO_PRAZO_PARA_CERTIFICACAO_DA_FATURA,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":ATCUD")]
        ATCUD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":InvoiceNo")]
        InvoiceNo,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":ATCUD")]
        ATCUD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":InvoiceNo")]
        InvoiceNo,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", ConfigurationName="ETaxFreeWS.TaxFreeService")]
    public interface TaxFreeService {
        
        // CODEGEN: Generating message contract since the operation TaxFreeSubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeSubmission" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionResponse TaxFreeSubmission(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeSubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeSubmission" +
            "", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionResponse> TaxFreeSubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeAnnulment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeAnnulment" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentResponse TaxFreeAnnulment(EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeAnnulment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeAnnulment" +
            "", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentResponse> TaxFreeAnnulmentAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeAnnulmentRequest request);
        
        // CODEGEN: Generating message contract since the operation ContingencySubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/ContingencySubmissi" +
            "on", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionResponse ContingencySubmission(EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation ContingencySubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/ContingencySubmissi" +
            "on", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionResponse> ContingencySubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.ContingencySubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation ForeignCertificationSubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/ForeignCertificat" +
            "ionSubmission", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionResponse ForeignCertificationSubmission(EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation ForeignCertificationSubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/ForeignCertificat" +
            "ionSubmission", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionResponse> ForeignCertificationSubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.ForeignCertificationSubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation DomesticCertificationSubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/DomesticCertifica" +
            "tionSubmission", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionResponse DomesticCertificationSubmission(EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation DomesticCertificationSubmission is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/DomesticCertifica" +
            "tionSubmission", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionResponse> DomesticCertificationSubmissionAsync(EvneZo.AT.Client.ETaxFreeWS.DomesticCertificationSubmissionRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeCommQuery is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeCommQuery" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryResponse TaxFreeCommQuery(EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeCommQuery is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeCommQuery" +
            "", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryResponse> TaxFreeCommQueryAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeCommQueryRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeSearch is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeSearch", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchResponse TaxFreeSearch(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchRequest request);
        
        // CODEGEN: Generating message contract since the operation TaxFreeSearch is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/TaxFreeSearch", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchResponse> TaxFreeSearchAsync(EvneZo.AT.Client.ETaxFreeWS.TaxFreeSearchRequest request);
        
        // CODEGEN: Generating message contract since the operation RefundQueryByRefundCompany is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/RefundQueryByRefun" +
            "dCompany", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyResponse RefundQueryByRefundCompany(EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyRequest request);
        
        // CODEGEN: Generating message contract since the operation RefundQueryByRefundCompany is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService/RefundQueryByRefun" +
            "dCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyResponse> RefundQueryByRefundCompanyAsync(EvneZo.AT.Client.ETaxFreeWS.RefundQueryByRefundCompanyRequest request);
    }
}
#pragma warning restore 1591
