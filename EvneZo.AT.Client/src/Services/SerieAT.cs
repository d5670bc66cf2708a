/*
 * Wraps the generated SeriesWSClient for one user and one environment, built the same way as the
 * other AT wrappers. Create takes the address from ATSettings and gives the endpoint its binding,
 * credentials and optional logging through ATConnection. The four operations pass their arguments,
 * in the same order, straight to the client, which builds the SOAP request. Dispose closes or
 * aborts the channel.
 */
namespace EvneZo.AT.Client.SeriesWS
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// Registration, ending, voiding and query of document series (SeriesWS), as one AT user.
    /// </summary>
    public sealed class SerieAT : IDisposable
    {
        private readonly SeriesWSClient client;

        private SerieAT(SeriesWSClient client)
        {
            this.client = client;
        }

        /// <param name="test">true for the AT test environment (ATSettings.SeriesTest), false for production.</param>
        /// <param name="log">true to save each request and reply in ATSettings.LogFolder.</param>
        public static SerieAT Create(string userId, string password, bool test, bool log)
        {
            // The address is read at each Create, so a setting changed later affects only wrappers
            // made after it.
            Uri address = new Uri(test ? ATSettings.SeriesTest : ATSettings.SeriesProduction);
            SeriesWSClient client = new SeriesWSClient(ATConnection.CreateBinding(address), new EndpointAddress(address));
            // Log files of this wrapper carry the name Series after the time prefix.
            ATConnection.AddCredentials(client.Endpoint, userId, password, log ? "Series" : null);
            return new SerieAT(client);
        }

        public Task<registarSerieResponse> registarSerieAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string numInicialSeq, DateTime dataInicioPrevUtiliz, string numCertSWFatur, string meioProcessamento)
            => this.client.registarSerieAsync(serie, tipoSerie, classeDoc, tipoDoc, numInicialSeq, dataInicioPrevUtiliz, numCertSWFatur, meioProcessamento);

        public Task<finalizarSerieResponse> finalizarSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string seqUltimoDocEmitido, string justificacao)
            => this.client.finalizarSerieAsync(serie, classeDoc, tipoDoc, codValidacaoSerie, seqUltimoDocEmitido, justificacao);

        public Task<anularSerieResponse> anularSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string motivo, bool declaracaoNaoEmissao)
            => this.client.anularSerieAsync(serie, classeDoc, tipoDoc, codValidacaoSerie, motivo, declaracaoNaoEmissao);

        /// <summary>
        /// The nullable registration dates are handed on exactly as given.
        /// </summary>
        public Task<consultarSeriesResponse> consultarSeriesAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string codValidacaoSerie, DateTime? dataRegistoDe, DateTime? dataRegistoAte, string estado, string meioProcessamento)
            => this.client.consultarSeriesAsync(serie, tipoSerie, classeDoc, tipoDoc, codValidacaoSerie, dataRegistoDe, dataRegistoAte, estado, meioProcessamento);

        /// <summary>
        /// Goes through ATConnection.Close, so a faulted channel is aborted rather than throwing.
        /// </summary>
        public void Dispose() => ATConnection.Close(this.client);
    }
}
