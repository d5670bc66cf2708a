namespace EvneZo.AT.Client.TransportWS
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// Communication of transport documents (documentosTransporte), as one AT user.
    /// </summary>
    public sealed class TransporteAT : IDisposable
    {
        private readonly documentosTransporteClient client;

        private TransporteAT(documentosTransporteClient client)
        {
            this.client = client;
        }

        /// <param name="test">true for the AT test environment (ATSettings.TransportTest), false for production.</param>
        /// <param name="log">true to save each request and reply in ATSettings.LogFolder.</param>
        public static TransporteAT Create(string userId, string password, bool test, bool log)
        {
            Uri address = new Uri(test ? ATSettings.TransportTest : ATSettings.TransportProduction);
            documentosTransporteClient client = new documentosTransporteClient(ATConnection.CreateBinding(address), new EndpointAddress(address));
            ATConnection.AddCredentials(client.Endpoint, userId, password, log ? "Transporte" : null);
            return new TransporteAT(client);
        }

        public Task<envioDocumentoTransporteResponse> envioDocumentoTransporteAsync(StockMovement stockMovement) => this.client.envioDocumentoTransporteAsync(stockMovement);

        public void Dispose() => ATConnection.Close(this.client);
    }
}
