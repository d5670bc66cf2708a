namespace EvneZo.AT.Client.ETaxFreeWS
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// e-TaxFree communications (TaxFreeService), as one AT user.
    /// </summary>
    public sealed class ETaxFreeAT : IDisposable
    {
        private readonly TaxFreeServiceClient client;

        private ETaxFreeAT(TaxFreeServiceClient client)
        {
            this.client = client;
        }

        /// <param name="test">true for the AT test environment (ATSettings.ETaxFreeTest), false for production.</param>
        /// <param name="log">true to save each request and reply in ATSettings.LogFolder.</param>
        public static ETaxFreeAT Create(string userId, string password, bool test, bool log)
        {
            Uri address = new Uri(test ? ATSettings.ETaxFreeTest : ATSettings.ETaxFreeProduction);
            TaxFreeServiceClient client = new TaxFreeServiceClient(ATConnection.CreateBinding(address), new EndpointAddress(address));
            ATConnection.AddCredentials(client.Endpoint, userId, password, log ? "ETaxFree" : null);
            return new ETaxFreeAT(client);
        }

        public Task<TaxFreeSubmissionResponse> TaxFreeSubmissionAsync(TaxFreeSubmissionRequest request) => this.client.TaxFreeSubmissionAsync(request);

        public Task<TaxFreeAnnulmentResponse> TaxFreeAnnulmentAsync(TaxFreeAnnulmentRequest request) => this.client.TaxFreeAnnulmentAsync(request);

        public void Dispose() => ATConnection.Close(this.client);
    }
}
