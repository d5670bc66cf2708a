using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ATClient.Tests;

/// <summary>
/// Answers one SOAP 1.1 request on 127.0.0.1 with a fixed body and keeps what it received.
/// </summary>
internal sealed class SoapServer : IDisposable
{
    private readonly HttpListener listener = new();
    private readonly Task serving;

    public SoapServer(string responseBody, int status = 200)
    {
        TcpListener probe = new(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        Url = $"http://127.0.0.1:{port}/at/";
        listener.Prefixes.Add(Url);
        listener.Start();
        serving = Task.Run(async () =>
        {
            HttpListenerContext context = await listener.GetContextAsync();
            using (StreamReader reader = new(context.Request.InputStream))
            {
                Request = await reader.ReadToEndAsync();
            }

            SoapAction = context.Request.Headers["SOAPAction"];
            byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + responseBody + "</s:Body></s:Envelope>");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            await context.Response.OutputStream.WriteAsync(reply);
            context.Response.Close();
        });
    }

    public string Url { get; }

    public string Request { get; private set; }

    public string SoapAction { get; private set; }

    public void Dispose()
    {
        listener.Close();
    }
}
