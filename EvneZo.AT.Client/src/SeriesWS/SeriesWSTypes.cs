#pragma warning disable 1591

namespace EvneZo.AT.Client.SeriesWS {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registarSerie", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class registarSerieRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoSerie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string classeDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string numInicialSeq;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime dataInicioPrevUtiliz;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string numCertSWFatur;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string meioProcessamento;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registarSerieResponse", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class registarSerieResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.SeriesWS.seriesResp registarSerieResp;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="finalizarSerie", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class finalizarSerieRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string classeDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codValidacaoSerie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string seqUltimoDocEmitido;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string justificacao;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="finalizarSerieResponse", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class finalizarSerieResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.SeriesWS.seriesResp finalizarSerieResp;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="consultarSeries", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class consultarSeriesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoSerie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string classeDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codValidacaoSerie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> dataRegistoDe;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> dataRegistoAte;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estado;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string meioProcessamento;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="consultarSeriesResponse", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class consultarSeriesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.SeriesWS.consultSeriesResp consultarSeriesResp;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="anularSerie", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class anularSerieRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string classeDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoDoc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codValidacaoSerie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string motivo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool declaracaoNaoEmissao;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="anularSerieResponse", WrapperNamespace="http://at.gov.pt/", IsWrapped=true)]
    public partial class anularSerieResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://at.gov.pt/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EvneZo.AT.Client.SeriesWS.seriesResp anularSerieResp;
    }
    
    // Answer of registarSerie, finalizarSerie and anularSerie. The result message and the series'
    // validation code are read.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class seriesResp {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public operationResultInfo infoResultOper { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public seriesInfo infoSerie { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class seriesInfo {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codValidacaoSerie { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class operationResultInfo {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msgResultOper { get; set; }
    }
    
    // Answer of consultarSeries; EvneZo reads none of its members.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class consultSeriesResp {
    }
}
#pragma warning restore 1591
