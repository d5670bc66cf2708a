#pragma warning disable 1591

namespace EvneZo.AT.Client.SeriesWS {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://at.gov.pt/", ConfigurationName="SeriesWS.SeriesWS")]
    public interface SeriesWS {
        
        // CODEGEN: Generating message contract since the operation registarSerie is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/registarSerieRequest", ReplyAction="http://at.gov.pt/SeriesWS/registarSerieResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="registarSerieResp")]
        EvneZo.AT.Client.SeriesWS.registarSerieResponse registarSerie(EvneZo.AT.Client.SeriesWS.registarSerieRequest request);
        
        // CODEGEN: Generating message contract since the operation registarSerie is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/registarSerieRequest", ReplyAction="http://at.gov.pt/SeriesWS/registarSerieResponse")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.registarSerieResponse> registarSerieAsync(EvneZo.AT.Client.SeriesWS.registarSerieRequest request);
        
        // CODEGEN: Generating message contract since the operation finalizarSerie is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/finalizarSerieRequest", ReplyAction="http://at.gov.pt/SeriesWS/finalizarSerieResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="finalizarSerieResp")]
        EvneZo.AT.Client.SeriesWS.finalizarSerieResponse finalizarSerie(EvneZo.AT.Client.SeriesWS.finalizarSerieRequest request);
        
        // CODEGEN: Generating message contract since the operation finalizarSerie is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/finalizarSerieRequest", ReplyAction="http://at.gov.pt/SeriesWS/finalizarSerieResponse")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.finalizarSerieResponse> finalizarSerieAsync(EvneZo.AT.Client.SeriesWS.finalizarSerieRequest request);
        
        // CODEGEN: Generating message contract since the operation consultarSeries is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/consultarSeriesRequest", ReplyAction="http://at.gov.pt/SeriesWS/consultarSeriesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="consultarSeriesResp")]
        EvneZo.AT.Client.SeriesWS.consultarSeriesResponse consultarSeries(EvneZo.AT.Client.SeriesWS.consultarSeriesRequest request);
        
        // CODEGEN: Generating message contract since the operation consultarSeries is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/consultarSeriesRequest", ReplyAction="http://at.gov.pt/SeriesWS/consultarSeriesResponse")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.consultarSeriesResponse> consultarSeriesAsync(EvneZo.AT.Client.SeriesWS.consultarSeriesRequest request);
        
        // CODEGEN: Generating message contract since the operation anularSerie is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/anularSerieRequest", ReplyAction="http://at.gov.pt/SeriesWS/anularSerieResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="anularSerieResp")]
        EvneZo.AT.Client.SeriesWS.anularSerieResponse anularSerie(EvneZo.AT.Client.SeriesWS.anularSerieRequest request);
        
        // CODEGEN: Generating message contract since the operation anularSerie is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://at.gov.pt/SeriesWS/anularSerieRequest", ReplyAction="http://at.gov.pt/SeriesWS/anularSerieResponse")]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.anularSerieResponse> anularSerieAsync(EvneZo.AT.Client.SeriesWS.anularSerieRequest request);
    }
}
#pragma warning restore 1591
