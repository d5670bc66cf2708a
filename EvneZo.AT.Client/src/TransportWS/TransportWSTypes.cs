#pragma warning disable 1591

namespace EvneZo.AT.Client.TransportWS {
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    // Data types of documentosTransporte: only the members that EvneZo fills or reads. Child
    // elements are unqualified (FiscalComunicationService.ReadXml reads a saved reply that way).
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public partial class StockMovement {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string TaxRegistrationNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CompanyName { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public AddressStructurePT CompanyAddress { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string DocumentNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATDocCodeID { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public MovementStatus MovementStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, DataType="date")] public System.DateTime MovementDate { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public MovementType MovementType { get; set; }
        [XmlElementAttribute("CustomerTaxID", typeof(string), Form=XmlSchemaForm.Unqualified)]
        [XmlElementAttribute("SupplierTaxID", typeof(string), Form=XmlSchemaForm.Unqualified)]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnoreAttribute()] public ItemChoiceType ItemElementName { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public AddressStructurePT CustomerAddress { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string CustomerName { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public AddressStructurePT AddressTo { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public AddressStructurePT AddressFrom { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime MovementEndTime { get; set; }
        [XmlIgnoreAttribute()] public bool MovementEndTimeSpecified { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public System.DateTime MovementStartTime { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string VehicleID { get; set; }
        [XmlElementAttribute("Line", Form=XmlSchemaForm.Unqualified)] public Line[] Line { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public partial class AddressStructurePT {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string Addressdetail { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string City { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string PostalCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string Country { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public partial class Line {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ProductDescription { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal Quantity { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string UnitOfMeasure { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public decimal UnitPrice { get; set; }
    }
    
    // Named by 001 (an alias in DatabaseService.ATCommunication.cs); no member of it is used.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public partial class StockMovementRequest {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public partial class StockMovementResponse {
        [XmlElementAttribute("ResponseStatus", Form=XmlSchemaForm.Unqualified)] public ResponseStatus[] ResponseStatus { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string DocumentNumber { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ATDocCodeID { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/")]
    public partial class ResponseStatus {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ReturnCode { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string ReturnMessage { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class envioDocumentoTransporteRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/", Order=0)]
        public EvneZo.AT.Client.TransportWS.StockMovement envioDocumentoTransporteRequestElem;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class envioDocumentoTransporteResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/", Order=0)]
        public EvneZo.AT.Client.TransportWS.StockMovementResponse envioDocumentoTransporteResponseElem;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    public partial class documentosTransporteClient : System.ServiceModel.ClientBase<EvneZo.AT.Client.TransportWS.documentosTransporte>, EvneZo.AT.Client.TransportWS.documentosTransporte {
        
        public documentosTransporteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.TransportWS.envioDocumentoTransporteResponse EvneZo.AT.Client.TransportWS.documentosTransporte.envioDocumentoTransporte(EvneZo.AT.Client.TransportWS.envioDocumentoTransporteRequest request) {
            return base.Channel.envioDocumentoTransporte(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.TransportWS.envioDocumentoTransporteResponse> EvneZo.AT.Client.TransportWS.documentosTransporte.envioDocumentoTransporteAsync(EvneZo.AT.Client.TransportWS.envioDocumentoTransporteRequest request) {
            return base.Channel.envioDocumentoTransporteAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.TransportWS.envioDocumentoTransporteResponse> envioDocumentoTransporteAsync(EvneZo.AT.Client.TransportWS.StockMovement envioDocumentoTransporteRequestElem) {
            EvneZo.AT.Client.TransportWS.envioDocumentoTransporteRequest inValue = new EvneZo.AT.Client.TransportWS.envioDocumentoTransporteRequest();
            inValue.envioDocumentoTransporteRequestElem = envioDocumentoTransporteRequestElem;
            return ((EvneZo.AT.Client.TransportWS.documentosTransporte)(this)).envioDocumentoTransporteAsync(inValue);
        }
    }
}
#pragma warning restore 1591
