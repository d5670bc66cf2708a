/*
 * Wraps the generated FaturasClient for one user and one environment. Create reads the address
 * from ATSettings, then builds the binding and attaches credentials and optional logging through
 * ATConnection, all before any call. Each Async method passes its request unchanged to the client
 * and returns the client's task. Dispose closes or aborts the channel.
 */
namespace EvneZo.AT.Client
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// e-Fatura communication of invoices, receipts and work documents, as one AT user.
    /// </summary>
    public sealed class FaturacaoAT : IDisposable
    {
        private readonly FaturasClient client;

        private FaturacaoAT(FaturasClient client)
        {
            this.client = client;
        }

        /// <param name="test">true for the AT test environment (ATSettings.FaturasTest), false for production.</param>
        /// <param name="log">true to save each request and reply in ATSettings.LogFolder.</param>
        public static FaturacaoAT Create(string userId, string password, bool test, bool log)
        {
            // ATSettings is read at each Create, so a changed address applies only to wrappers
            // created afterwards. A malformed address throws UriFormatException here.
            Uri address = new Uri(test ? ATSettings.FaturasTest : ATSettings.FaturasProduction);
            FaturasClient client = new FaturasClient(ATConnection.CreateBinding(address), new EndpointAddress(address));
            // The behavior must be on the endpoint before the first call opens the channel, so it
            // is added here once rather than per call.
            ATConnection.AddCredentials(client.Endpoint, userId, password, log ? "Faturas" : null);
            return new FaturacaoAT(client);
        }

        public Task<RegisterInvoiceResponse1> RegisterInvoiceAsync(RegisterInvoiceRequest request) => this.client.RegisterInvoiceAsync(request);

        public Task<RegisterPaymentResponse1> RegisterPaymentAsync(RegisterPaymentRequest request) => this.client.RegisterPaymentAsync(request);

        public Task<RegisterWorkResponse1> RegisterWorkAsync(RegisterWorkRequest request) => this.client.RegisterWorkAsync(request);

        public Task<DeleteInvoiceResponse1> DeleteInvoiceAsync(DeleteInvoiceRequest request) => this.client.DeleteInvoiceAsync(request);

        public Task<DeletePaymentResponse1> DeletePaymentAsync(DeletePaymentRequest request) => this.client.DeletePaymentAsync(request);

        public Task<DeleteWorkResponse1> DeleteWorkAsync(DeleteWorkRequest request) => this.client.DeleteWorkAsync(request);

        public Task<ChangeInvoiceStatusResponse1> ChangeInvoiceStatusAsync(ChangeInvoiceStatusRequest request) => this.client.ChangeInvoiceStatusAsync(request);

        public Task<ChangePaymentStatusResponse1> ChangePaymentStatusAsync(ChangePaymentStatusRequest request) => this.client.ChangePaymentStatusAsync(request);

        public Task<ChangeWorkStatusResponse1> ChangeWorkStatusAsync(ChangeWorkStatusRequest request) => this.client.ChangeWorkStatusAsync(request);

        /// <summary>
        /// Goes through ATConnection.Close, so it ends in Close or Abort and does not throw for a
        /// faulted channel or a failed close.
        /// </summary>
        public void Dispose() => ATConnection.Close(this.client);
    }
}
