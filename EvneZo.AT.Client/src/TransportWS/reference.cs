#pragma warning disable 1591

namespace EvneZo.AT.Client.TransportWS {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public enum MovementType {
        
        /// <remarks/>
        GR,
        
        /// <remarks/>
        GT,
        
        /// <remarks/>
        GA,
        
        /// <remarks/>
        GC,
        
        /// <remarks/>
        GD,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public enum MovementStatus {
        
        /// <remarks/>
        N,
        
        /// <remarks/>
        T,
        
        /// <remarks/>
        A,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/", ConfigurationName="documentosTransporte")]
    public interface documentosTransporte {
        
        // CODEGEN: Generating message contract since the operation envioDocumentoTransporte is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EvneZo.AT.Client.TransportWS.envioDocumentoTransporteResponse envioDocumentoTransporte(EvneZo.AT.Client.TransportWS.envioDocumentoTransporteRequest request);
        
        // CODEGEN: Generating message contract since the operation envioDocumentoTransporte is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.TransportWS.envioDocumentoTransporteResponse> envioDocumentoTransporteAsync(EvneZo.AT.Client.TransportWS.envioDocumentoTransporteRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":CustomerTaxID")]
        CustomerTaxID,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":SupplierTaxID")]
        SupplierTaxID,
    }
}
#pragma warning restore 1591
