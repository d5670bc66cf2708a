namespace EvneZo.AT.Client.SeriesWS {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SeriesWSClient : System.ServiceModel.ClientBase<SeriesWS>, SeriesWS {
        
        public SeriesWSClient() {
        }
        
#if NETFRAMEWORK // endpoints named in app.config: the .NET WCF client has no such constructors
        public SeriesWSClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SeriesWSClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SeriesWSClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
#endif
        public SeriesWSClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.SeriesWS.registarSerieResponse EvneZo.AT.Client.SeriesWS.SeriesWS.registarSerie(EvneZo.AT.Client.SeriesWS.registarSerieRequest request) {
            return base.Channel.registarSerie(request);
        }
        
        public EvneZo.AT.Client.SeriesWS.seriesResp registarSerie(string serie, string tipoSerie, string classeDoc, string tipoDoc, string numInicialSeq, System.DateTime dataInicioPrevUtiliz, string numCertSWFatur, string meioProcessamento) {
            EvneZo.AT.Client.SeriesWS.registarSerieRequest inValue = new EvneZo.AT.Client.SeriesWS.registarSerieRequest();
            inValue.serie = serie;
            inValue.tipoSerie = tipoSerie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.numInicialSeq = numInicialSeq;
            inValue.dataInicioPrevUtiliz = dataInicioPrevUtiliz;
            inValue.numCertSWFatur = numCertSWFatur;
            inValue.meioProcessamento = meioProcessamento;
            EvneZo.AT.Client.SeriesWS.registarSerieResponse retVal = ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).registarSerie(inValue);
            return retVal.registarSerieResp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.registarSerieResponse> EvneZo.AT.Client.SeriesWS.SeriesWS.registarSerieAsync(EvneZo.AT.Client.SeriesWS.registarSerieRequest request) {
            return base.Channel.registarSerieAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.registarSerieResponse> registarSerieAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string numInicialSeq, System.DateTime dataInicioPrevUtiliz, string numCertSWFatur, string meioProcessamento) {
            EvneZo.AT.Client.SeriesWS.registarSerieRequest inValue = new EvneZo.AT.Client.SeriesWS.registarSerieRequest();
            inValue.serie = serie;
            inValue.tipoSerie = tipoSerie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.numInicialSeq = numInicialSeq;
            inValue.dataInicioPrevUtiliz = dataInicioPrevUtiliz;
            inValue.numCertSWFatur = numCertSWFatur;
            inValue.meioProcessamento = meioProcessamento;
            return ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).registarSerieAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.SeriesWS.finalizarSerieResponse EvneZo.AT.Client.SeriesWS.SeriesWS.finalizarSerie(EvneZo.AT.Client.SeriesWS.finalizarSerieRequest request) {
            return base.Channel.finalizarSerie(request);
        }
        
        public EvneZo.AT.Client.SeriesWS.seriesResp finalizarSerie(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string seqUltimoDocEmitido, string justificacao) {
            EvneZo.AT.Client.SeriesWS.finalizarSerieRequest inValue = new EvneZo.AT.Client.SeriesWS.finalizarSerieRequest();
            inValue.serie = serie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.codValidacaoSerie = codValidacaoSerie;
            inValue.seqUltimoDocEmitido = seqUltimoDocEmitido;
            inValue.justificacao = justificacao;
            EvneZo.AT.Client.SeriesWS.finalizarSerieResponse retVal = ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).finalizarSerie(inValue);
            return retVal.finalizarSerieResp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.finalizarSerieResponse> EvneZo.AT.Client.SeriesWS.SeriesWS.finalizarSerieAsync(EvneZo.AT.Client.SeriesWS.finalizarSerieRequest request) {
            return base.Channel.finalizarSerieAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.finalizarSerieResponse> finalizarSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string seqUltimoDocEmitido, string justificacao) {
            EvneZo.AT.Client.SeriesWS.finalizarSerieRequest inValue = new EvneZo.AT.Client.SeriesWS.finalizarSerieRequest();
            inValue.serie = serie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.codValidacaoSerie = codValidacaoSerie;
            inValue.seqUltimoDocEmitido = seqUltimoDocEmitido;
            inValue.justificacao = justificacao;
            return ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).finalizarSerieAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.SeriesWS.consultarSeriesResponse EvneZo.AT.Client.SeriesWS.SeriesWS.consultarSeries(EvneZo.AT.Client.SeriesWS.consultarSeriesRequest request) {
            return base.Channel.consultarSeries(request);
        }
        
        public EvneZo.AT.Client.SeriesWS.consultSeriesResp consultarSeries(string serie, string tipoSerie, string classeDoc, string tipoDoc, string codValidacaoSerie, System.DateTime dataRegistoDe, System.DateTime dataRegistoAte, string estado, string meioProcessamento) {
            EvneZo.AT.Client.SeriesWS.consultarSeriesRequest inValue = new EvneZo.AT.Client.SeriesWS.consultarSeriesRequest();
            inValue.serie = serie;
            inValue.tipoSerie = tipoSerie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.codValidacaoSerie = codValidacaoSerie;
            inValue.dataRegistoDe = dataRegistoDe;
            inValue.dataRegistoAte = dataRegistoAte;
            inValue.estado = estado;
            inValue.meioProcessamento = meioProcessamento;
            EvneZo.AT.Client.SeriesWS.consultarSeriesResponse retVal = ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).consultarSeries(inValue);
            return retVal.consultarSeriesResp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.consultarSeriesResponse> EvneZo.AT.Client.SeriesWS.SeriesWS.consultarSeriesAsync(EvneZo.AT.Client.SeriesWS.consultarSeriesRequest request) {
            return base.Channel.consultarSeriesAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.consultarSeriesResponse> consultarSeriesAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string codValidacaoSerie, System.Nullable<System.DateTime> dataRegistoDe, System.Nullable<System.DateTime> dataRegistoAte, string estado, string meioProcessamento) {
            EvneZo.AT.Client.SeriesWS.consultarSeriesRequest inValue = new EvneZo.AT.Client.SeriesWS.consultarSeriesRequest();
            inValue.serie = serie;
            inValue.tipoSerie = tipoSerie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.codValidacaoSerie = codValidacaoSerie;
            inValue.dataRegistoDe = dataRegistoDe;
            inValue.dataRegistoAte = dataRegistoAte;
            inValue.estado = estado;
            inValue.meioProcessamento = meioProcessamento;
            return ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).consultarSeriesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvneZo.AT.Client.SeriesWS.anularSerieResponse EvneZo.AT.Client.SeriesWS.SeriesWS.anularSerie(EvneZo.AT.Client.SeriesWS.anularSerieRequest request) {
            return base.Channel.anularSerie(request);
        }
        
        public EvneZo.AT.Client.SeriesWS.seriesResp anularSerie(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string motivo, bool declaracaoNaoEmissao) {
            EvneZo.AT.Client.SeriesWS.anularSerieRequest inValue = new EvneZo.AT.Client.SeriesWS.anularSerieRequest();
            inValue.serie = serie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.codValidacaoSerie = codValidacaoSerie;
            inValue.motivo = motivo;
            inValue.declaracaoNaoEmissao = declaracaoNaoEmissao;
            EvneZo.AT.Client.SeriesWS.anularSerieResponse retVal = ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).anularSerie(inValue);
            return retVal.anularSerieResp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.anularSerieResponse> EvneZo.AT.Client.SeriesWS.SeriesWS.anularSerieAsync(EvneZo.AT.Client.SeriesWS.anularSerieRequest request) {
            return base.Channel.anularSerieAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvneZo.AT.Client.SeriesWS.anularSerieResponse> anularSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string motivo, bool declaracaoNaoEmissao) {
            EvneZo.AT.Client.SeriesWS.anularSerieRequest inValue = new EvneZo.AT.Client.SeriesWS.anularSerieRequest();
            inValue.serie = serie;
            inValue.classeDoc = classeDoc;
            inValue.tipoDoc = tipoDoc;
            inValue.codValidacaoSerie = codValidacaoSerie;
            inValue.motivo = motivo;
            inValue.declaracaoNaoEmissao = declaracaoNaoEmissao;
            return ((EvneZo.AT.Client.SeriesWS.SeriesWS)(this)).anularSerieAsync(inValue);
        }
    }
}
