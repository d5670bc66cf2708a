/*
 * Sends sign-in, sign-out and UBL invoice uploads to a REST API whose address, tax ID and key come
 * from the first stored broker that has settings. PostAuthenticationsAsync keeps the returned
 * token in a field, and GetHttpRequestMessage adds it as a Bearer header to every later request.
 * Until a sign-in succeeds, that header carries an empty bearer value. Each call builds its own
 * HttpClient and deserializes the JSON reply into Root, whatever the status code.
 */
using Newtonsoft.Json;
using EvneZo.Interfaces;
using EvneZo.Models.CIUS_PT;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace EvneZo.Services;

/// <summary>
/// Service to enable the online submission of electronic invoices to the Tax Authority
/// </summary>
public sealed class ElectronicBillingService : IElectronicBillingService
{
    private readonly IDatabaseRepository databaseRepository;
    /// <summary>
    /// Set only by PostAuthenticationsAsync. It is null before that call, and is overwritten with
    /// null if a reply has no token.
    /// </summary>
    private string token;

    public ElectronicBillingService(IDatabaseRepository databaseRepository)
    {
        this.databaseRepository = databaseRepository;
    }

    // The token of the last sign-in (PostAuthenticationsAsync); none before it.
    private async Task<string> GetApiToken()
    {
        return await Task.FromResult(token);
    }

    // The first stored broker with settings (EletronicBillingBrokers.Config).
    private ILINK GetData() => databaseRepository.GetEletronicBillingBrokers()?.Select(b => b.GetLINK()).FirstOrDefault(l => l != null) ?? new();

    private async Task<HttpRequestMessage> GetHttpRequestMessage(HttpMethod method, string requestAddress)
    {
        // This is a process-wide setting, so it changes more than the request being built here.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        var authBearer = await GetApiToken();

        return new HttpRequestMessage(method, new Uri(requestAddress))
        {
            Headers =
            {
                { "accept"       , "application/json" },
                { "Authorization", $"Bearer {authBearer}" }
            }
        };
    }

    public async Task<Root> PostAuthenticationsAsync()
    {
        ILINK data = GetData();

        // The tax ID and key are inserted as they stand, with no URL escaping.
        string resquestAddress = $"{data.ApiAddress}/authentications?nif={data.TaxID}&key={data.ApiKey}";

        using HttpClient httpClient = new();
        using HttpRequestMessage request = await GetHttpRequestMessage(HttpMethod.Post, resquestAddress);
        HttpResponseMessage response = await httpClient.SendAsync(request);
        string responseContent = await response.Content.ReadAsStringAsync();
        var root = JsonConvert.DeserializeObject<Root>(responseContent);
        // The token is stored for the later calls, so a sign-in reply without a token clears any
        // earlier one.
        token = root?.Token;
        return root;
    }

    public async Task<Root> DeleteAuthenticationsHttpAsync()
    {
        ILINK data = GetData();

        using HttpClient httpClient = new();
        using HttpRequestMessage request = await GetHttpRequestMessage(HttpMethod.Delete, $"{data.ApiAddress}/authentications");

        // Sign-out and upload send the API key again in an "entity" header, alongside the bearer
        // token.
        request.Headers.Add("entity", data.ApiKey);

        HttpResponseMessage response = await httpClient.SendAsync(request);
        string responseContent = await response.Content.ReadAsStringAsync();
        return JsonConvert.DeserializeObject<Root>(responseContent);
    }

    public async Task<Root> PostDocumentUbl(string file)
    {
        ILINK data = GetData();

        using HttpClient httpClient = new();
        using HttpRequestMessage request = await GetHttpRequestMessage(HttpMethod.Post, $"{data.ApiAddress}/documentsUBL");

        request.Headers.Add("entity", data.ApiKey);

        MultipartFormDataContent multipartContent = new();
        // The whole file is read into memory. A missing path throws here, before anything is sent.
        ByteArrayContent fileContent = new(File.ReadAllBytes(file));
        fileContent.Headers.Add("Content-Type", "text/xml");

        var nomeArquivo = Path.GetFileName(file);

        multipartContent.Add(fileContent, "document", nomeArquivo);
        multipartContent.Add(new StringContent("0"), "send_by_email");

        request.Content = multipartContent;

        HttpResponseMessage response = await httpClient.SendAsync(request);
        string responseContent = await response.Content.ReadAsStringAsync();
        return JsonConvert.DeserializeObject<Root>(responseContent);
    }
}
