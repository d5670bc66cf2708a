#pragma warning disable 1591

namespace EvneZo.AT.Client {
    // e-Fatura service contract: each operation takes one request element and answers one response
    // element. Only the Task-based operations are used.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://factemi.at.min_financas.pt/documents", ConfigurationName="EvneZo.AT.Client.Faturas")]
    public interface Faturas {
        
        // CODEGEN: Generating message contract since the operation RegisterInvoice is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/RegisterInvoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterInvoiceResponse1> RegisterInvoiceAsync(EvneZo.AT.Client.RegisterInvoiceRequest1 request);
        
        // CODEGEN: Generating message contract since the operation RegisterPayment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/RegisterPayment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterPaymentResponse1> RegisterPaymentAsync(EvneZo.AT.Client.RegisterPaymentRequest1 request);
        
        // CODEGEN: Generating message contract since the operation RegisterWork is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/RegisterWork", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterWorkResponse1> RegisterWorkAsync(EvneZo.AT.Client.RegisterWorkRequest1 request);
        
        // CODEGEN: Generating message contract since the operation DeleteInvoice is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/DeleteInvoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.DeleteInvoiceResponse1> DeleteInvoiceAsync(EvneZo.AT.Client.DeleteInvoiceRequest1 request);
        
        // CODEGEN: Generating message contract since the operation DeletePayment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/DeletePayment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.DeletePaymentResponse1> DeletePaymentAsync(EvneZo.AT.Client.DeletePaymentRequest1 request);
        
        // CODEGEN: Generating message contract since the operation DeleteWork is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/DeleteWork", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.DeleteWorkResponse1> DeleteWorkAsync(EvneZo.AT.Client.DeleteWorkRequest1 request);
        
        // CODEGEN: Generating message contract since the operation ChangeInvoiceStatus is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/ChangeInvoiceStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ChangeInvoiceStatusResponse1> ChangeInvoiceStatusAsync(EvneZo.AT.Client.ChangeInvoiceStatusRequest1 request);
        
        // CODEGEN: Generating message contract since the operation ChangePaymentStatus is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/ChangePaymentStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ChangePaymentStatusResponse1> ChangePaymentStatusAsync(EvneZo.AT.Client.ChangePaymentStatusRequest1 request);
        
        // CODEGEN: Generating message contract since the operation ChangeWorkStatus is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://factemi.at.min_financas.pt/documents/ChangeWorkStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ChangeWorkStatusResponse1> ChangeWorkStatusAsync(EvneZo.AT.Client.ChangeWorkStatusRequest1 request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterInvoiceRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.RegisterInvoiceRequest RegisterInvoiceRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterInvoiceResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.RegisterInvoiceResponse RegisterInvoiceResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterPaymentRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.RegisterPaymentRequest RegisterPaymentRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterPaymentResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.RegisterPaymentResponse RegisterPaymentResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterWorkRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.RegisterWorkRequest RegisterWorkRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterWorkResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.RegisterWorkResponse RegisterWorkResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteInvoiceRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.DeleteInvoiceRequest DeleteInvoiceRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteInvoiceResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.DeleteInvoiceResponse DeleteInvoiceResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeletePaymentRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.DeletePaymentRequest DeletePaymentRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeletePaymentResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.DeletePaymentResponse DeletePaymentResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteWorkRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.DeleteWorkRequest DeleteWorkRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteWorkResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.DeleteWorkResponse DeleteWorkResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ChangeInvoiceStatusRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.ChangeInvoiceStatusRequest ChangeInvoiceStatusRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ChangeInvoiceStatusResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.ChangeInvoiceStatusResponse ChangeInvoiceStatusResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ChangePaymentStatusRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.ChangePaymentStatusRequest ChangePaymentStatusRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ChangePaymentStatusResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.ChangePaymentStatusResponse ChangePaymentStatusResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ChangeWorkStatusRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.ChangeWorkStatusRequest ChangeWorkStatusRequest;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ChangeWorkStatusResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://factemi.at.min_financas.pt/documents", Order=0)]
        public EvneZo.AT.Client.ChangeWorkStatusResponse ChangeWorkStatusResponse;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class FaturasClient : System.ServiceModel.ClientBase<EvneZo.AT.Client.Faturas>, EvneZo.AT.Client.Faturas {
        
        public FaturasClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterInvoiceResponse1> EvneZo.AT.Client.Faturas.RegisterInvoiceAsync(EvneZo.AT.Client.RegisterInvoiceRequest1 request) {
            return base.Channel.RegisterInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterInvoiceResponse1> RegisterInvoiceAsync(EvneZo.AT.Client.RegisterInvoiceRequest RegisterInvoiceRequest) {
            EvneZo.AT.Client.RegisterInvoiceRequest1 inValue = new EvneZo.AT.Client.RegisterInvoiceRequest1();
            inValue.RegisterInvoiceRequest = RegisterInvoiceRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).RegisterInvoiceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterPaymentResponse1> EvneZo.AT.Client.Faturas.RegisterPaymentAsync(EvneZo.AT.Client.RegisterPaymentRequest1 request) {
            return base.Channel.RegisterPaymentAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterPaymentResponse1> RegisterPaymentAsync(EvneZo.AT.Client.RegisterPaymentRequest RegisterPaymentRequest) {
            EvneZo.AT.Client.RegisterPaymentRequest1 inValue = new EvneZo.AT.Client.RegisterPaymentRequest1();
            inValue.RegisterPaymentRequest = RegisterPaymentRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).RegisterPaymentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterWorkResponse1> EvneZo.AT.Client.Faturas.RegisterWorkAsync(EvneZo.AT.Client.RegisterWorkRequest1 request) {
            return base.Channel.RegisterWorkAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.RegisterWorkResponse1> RegisterWorkAsync(EvneZo.AT.Client.RegisterWorkRequest RegisterWorkRequest) {
            EvneZo.AT.Client.RegisterWorkRequest1 inValue = new EvneZo.AT.Client.RegisterWorkRequest1();
            inValue.RegisterWorkRequest = RegisterWorkRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).RegisterWorkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.DeleteInvoiceResponse1> EvneZo.AT.Client.Faturas.DeleteInvoiceAsync(EvneZo.AT.Client.DeleteInvoiceRequest1 request) {
            return base.Channel.DeleteInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.DeleteInvoiceResponse1> DeleteInvoiceAsync(EvneZo.AT.Client.DeleteInvoiceRequest DeleteInvoiceRequest) {
            EvneZo.AT.Client.DeleteInvoiceRequest1 inValue = new EvneZo.AT.Client.DeleteInvoiceRequest1();
            inValue.DeleteInvoiceRequest = DeleteInvoiceRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).DeleteInvoiceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.DeletePaymentResponse1> EvneZo.AT.Client.Faturas.DeletePaymentAsync(EvneZo.AT.Client.DeletePaymentRequest1 request) {
            return base.Channel.DeletePaymentAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.DeletePaymentResponse1> DeletePaymentAsync(EvneZo.AT.Client.DeletePaymentRequest DeletePaymentRequest) {
            EvneZo.AT.Client.DeletePaymentRequest1 inValue = new EvneZo.AT.Client.DeletePaymentRequest1();
            inValue.DeletePaymentRequest = DeletePaymentRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).DeletePaymentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.DeleteWorkResponse1> EvneZo.AT.Client.Faturas.DeleteWorkAsync(EvneZo.AT.Client.DeleteWorkRequest1 request) {
            return base.Channel.DeleteWorkAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.DeleteWorkResponse1> DeleteWorkAsync(EvneZo.AT.Client.DeleteWorkRequest DeleteWorkRequest) {
            EvneZo.AT.Client.DeleteWorkRequest1 inValue = new EvneZo.AT.Client.DeleteWorkRequest1();
            inValue.DeleteWorkRequest = DeleteWorkRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).DeleteWorkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ChangeInvoiceStatusResponse1> EvneZo.AT.Client.Faturas.ChangeInvoiceStatusAsync(EvneZo.AT.Client.ChangeInvoiceStatusRequest1 request) {
            return base.Channel.ChangeInvoiceStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ChangeInvoiceStatusResponse1> ChangeInvoiceStatusAsync(EvneZo.AT.Client.ChangeInvoiceStatusRequest ChangeInvoiceStatusRequest) {
            EvneZo.AT.Client.ChangeInvoiceStatusRequest1 inValue = new EvneZo.AT.Client.ChangeInvoiceStatusRequest1();
            inValue.ChangeInvoiceStatusRequest = ChangeInvoiceStatusRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).ChangeInvoiceStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ChangePaymentStatusResponse1> EvneZo.AT.Client.Faturas.ChangePaymentStatusAsync(EvneZo.AT.Client.ChangePaymentStatusRequest1 request) {
            return base.Channel.ChangePaymentStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ChangePaymentStatusResponse1> ChangePaymentStatusAsync(EvneZo.AT.Client.ChangePaymentStatusRequest ChangePaymentStatusRequest) {
            EvneZo.AT.Client.ChangePaymentStatusRequest1 inValue = new EvneZo.AT.Client.ChangePaymentStatusRequest1();
            inValue.ChangePaymentStatusRequest = ChangePaymentStatusRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).ChangePaymentStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.ChangeWorkStatusResponse1> EvneZo.AT.Client.Faturas.ChangeWorkStatusAsync(EvneZo.AT.Client.ChangeWorkStatusRequest1 request) {
            return base.Channel.ChangeWorkStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.ChangeWorkStatusResponse1> ChangeWorkStatusAsync(EvneZo.AT.Client.ChangeWorkStatusRequest ChangeWorkStatusRequest) {
            EvneZo.AT.Client.ChangeWorkStatusRequest1 inValue = new EvneZo.AT.Client.ChangeWorkStatusRequest1();
            inValue.ChangeWorkStatusRequest = ChangeWorkStatusRequest;
            return ((EvneZo.AT.Client.Faturas)(this)).ChangeWorkStatusAsync(inValue);
        }
    }
}
#pragma warning restore 1591
