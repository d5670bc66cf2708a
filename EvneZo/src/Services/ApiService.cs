using Newtonsoft.Json;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EvneZo.Services;

public sealed class ApiService : IApiService
{
    private readonly IHttpClientFactory httpClientFactory;
    private readonly IDatabaseRepository databaseRepository;
    private readonly ILocalSettingsManager localSettings;
    private readonly ILoggerService log;
    private readonly ICacheService cacheService;
    /// <summary>
    /// Status-line sink: long refreshes push progress text through SetStatusMessage, and several of
    /// them clear it with an empty string when they finish.
    /// </summary>
    private readonly IMainNotificationService message;

    /// <summary>
    /// Shared request envelope. DeserializeDataFromPostResponseAsync overwrites its Json with the
    /// current payload and posts the whole object, so whatever the IntegrationData filter holds at
    /// that moment (LastUpdateDate, Skip, Take, BillingDocumentsFilter, DeviceVersion) goes out
    /// with the POST. Values set by one step stay in place until a later step overwrites them,
    /// which is why each paged loop sets Skip and Take right before its request.
    /// </summary>
    private ApiIntegrationWrapper apiIntegration;
    /// <summary>
    /// Bearer token for the main API, held in memory. Authenticate fills it from the repository on
    /// first use and replaces it after a login; GetHttpClient reads it each time a client is built,
    /// so a client made before a renewal keeps the older header.
    /// </summary>
    private AuthToken authToken;

    /// <summary>
    /// api server url
    /// </summary>
    public string ServerUrl { get; set; }

    /// <summary>
    /// local server url
    /// </summary>
    public string LocalServerUrl { get; set; }

    /// <summary>
    /// is main device
    /// </summary>
    public bool MainDevice { get; set; }

    /// <summary>
    /// Connection status message
    /// </summary>
    public string ConnectionMessage { get; set; }

    /// <summary>
    /// Passed to most serializer calls in the two response helpers and in GetStringContent: null
    /// properties are left out of outgoing JSON, and reference loops in an object graph are skipped
    /// instead of raising an error. DeserializeDataFromPostResponseAsync can change its MaxDepth,
    /// which then stays for later calls.
    /// </summary>
    private readonly JsonSerializerSettings jsonSerializer = new()
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        NullValueHandling = NullValueHandling.Ignore
    };

    /// <summary>
    /// Takes the main server URL from ApiConnectionUrls and the local server URL and main-device
    /// flag from appSettings once; the string and bool are copied, so later changes to appSettings
    /// are not seen unless the properties are set again. InitIntegrationData runs here because the
    /// POST helper writes into apiIntegration on its first call.
    /// </summary>
    public ApiService(IHttpClientFactory httpClientFactory, IDatabaseRepository databaseRepository, ILocalSettingsManager localSettings,
        ILoggerService log, ICacheService cacheService, IMainNotificationService message, AppSettings appSettings)
    {
        this.httpClientFactory = httpClientFactory;
        this.databaseRepository = databaseRepository;
        this.localSettings = localSettings;
        this.log = log;
        this.cacheService = cacheService;
        this.message = message;

        ServerUrl = ApiConnectionUrls.GetUrls().ServerUrl;
        LocalServerUrl = appSettings.LocalServerConnection;
        MainDevice = appSettings.MainDevice;
        InitIntegrationData();
    }

    /// <summary>
    /// Builds a fresh main-API client from the factory on each call. Clearing drops any default
    /// headers the factory set up for this name, leaving at most the authorization header added
    /// below; before the first login, or with a token lacking an access string, requests go out
    /// with no authorization at all.
    /// </summary>
    private HttpClient GetHttpClient()
    {
        var httpClient = httpClientFactory.CreateClient("evnezo");
        httpClient.DefaultRequestHeaders.Clear();

        if (authToken is not null && !string.IsNullOrEmpty(authToken.AccessToken))
        {
            httpClient.DefaultRequestHeaders.Add("authorization", $"Bearer {authToken.AccessToken}");
        }

        return httpClient;
    }

    /// <summary>
    /// Returns null when LocalServerUrl is blank or not an absolute URI; every SyncLocal caller
    /// treats null as no local server and returns false, an error message, or does nothing.
    /// </summary>
    private HttpClient GetLocalHttpClient()
    {
        if (string.IsNullOrWhiteSpace(LocalServerUrl) || !Uri.IsWellFormedUriString(LocalServerUrl, UriKind.Absolute))
        {
            return null;
        }
        HttpClient httpClient = httpClientFactory.CreateClient("local");
        // The device row from the repository supplies both the user name and the password sent to
        // the local server.
        var device = databaseRepository.GetDevice();
        // Basic credentials are the UTF-8 text "id:password", base64-encoded; for example id 7
        // with password x gives "7:x", bytes 37 3A 78 in hex, and the header "Basic Nzp4".
        var authenticationBytes = Encoding.UTF8.GetBytes($"{device.Id}:{device.LocalServerPwd}");
        httpClient.DefaultRequestHeaders.Clear();
        httpClient.DefaultRequestHeaders.Add("authorization", string.Format(CultureInfo.CurrentCulture, "Basic {0}", Convert.ToBase64String(authenticationBytes)));
        // Every local request advertises deflate in Accept-Encoding and JSON in Accept.
        httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        return httpClient;
    }

    /// <inheritdoc />
    public void CloseApi()
    {

    }

    /// <inheritdoc />
    public async Task<IEnumerable<ZipCode>> GetZipCode(string code, CancellationToken cancellationToken)
    {
        try
        {
            // Returns null both when the token is already cancelled and, through the catch below,
            // when the request or deserialization fails; failures are logged, not thrown to the
            // caller.
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var client = GetHttpClient();
            // The code goes into the query string as given, without escaping.
            return await DeserializeDataFromGetResponseAsync<IEnumerable<ZipCode>>(client, $"account/ZipCode?code={code}", cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return null;
    }

    /// <inheritdoc />
    public async Task<RegisterAccountData> GetRegisterAccountData()
    {
        try
        {
            var client = GetHttpClient();
            // InstalledUICulture is the culture of the operating system installation, not the
            // current thread's UI culture, so a user who switched display language still sends the
            // installed culture's name, such as "pt-PT".
            string culture = CultureInfo.InstalledUICulture.Name;
            return await DeserializeDataFromGetResponseAsync<RegisterAccountData>(client, $"account/RegisterAccountData?culture={culture}", CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return null;
    }

    /// <inheritdoc />
    public async Task<bool> AuthenticateLocalAsync(string username, string password)
    {
        // The status message shows a local login attempt. On success the user becomes the cached
        // current user and the session the pages need is loaded afresh: the organisation, this
        // device with the roll printer, scale and customer display chosen in its settings, the
        // document types and, as after a refresh, the customer/supplier/card cache. On failure the
        // message is switched to the failure text.
        ConnectionMessage = AppResources.LoginLocal;
        // Credentials are checked against the local database only; no server is contacted, so
        // local login works without a network.
        var user = await databaseRepository.VerifyHashedPasswordAsync(username, password).ConfigureAwait(false);

        if (user is not null)
        {
            cacheService.CurrentUser = user;
            cacheService.Organization = null;
            cacheService.LocalDevice = null;
            cacheService.DocumentTypes = null;
            // Called after the cached organization, device and document types were set to null;
            // its return value is not used here.
            databaseRepository.GetCurrentOrganization();
            var device = databaseRepository.LocalDeviceGet();
            // A device with no roll printer, scale or customer display assigned passes id 0 to the
            // matching lookup.
            cacheService.RollPrinter = databaseRepository.LocalRollPrinterGet(device.RollPrinterId ?? 0);
            cacheService.Scale = databaseRepository.GetLocalScale(device.ScalesId ?? 0);
            cacheService.CustomerDisplay = databaseRepository.GetLocalCustomerDisplay(device.CustomerDisplayId ?? 0);
            databaseRepository.GetBillingDocumentTypes();
            await databaseRepository.ResetCacheAsync().ConfigureAwait(false);
            return true;
        }

        ConnectionMessage = AppResources.LoginLocalFailed;
        return false;
    }

    /// <inheritdoc />
    public async Task CheckServerRequest()
    {
        var settings = localSettings.GetLocalSettings();
        // The machine id sent is the repository's Guid form of AppLocalCode.
        var deviceId = databaseRepository.ConvertAppCodeToGuid(settings.AppLocalCode);
        var client = GetHttpClient();
        DocumentHeader doc = await DeserializeDataFromGetResponseAsync<DocumentHeader>(client, $"billing/GetServerRequest?machineId={deviceId}", CancellationToken.None).ConfigureAwait(false);

        // A null answer means the server holds no request for this machine, or the call failed,
        // and nothing else happens.
        if (doc is not null)
        {
            // The local header is looked up by both the document id and the device id the server
            // returned, and the whole header is posted back; the server's bool answer is discarded
            // and the method returns nothing.
            var header = await databaseRepository.GetBillingDocumentAsync(doc.Id, doc.DeviceId).ConfigureAwait(false);
            await DeserializeDataFromPostResponseAsync<bool>(GetHttpClient(), "billing/UploadServerRequest",
                CancellationToken.None, header).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Send ping to server
    /// </summary>
    /// <returns>Ping reply</returns>
    public Task<PingReply> Ping(string who)
    {
        // Runs the blocking Ping.Send on the thread pool so the caller can await it; the Ping
        // object is disposed inside the task once the reply is in.
        return Task.Run(() =>
        {
            using Ping sender = new();

            // DontFragment makes the packet fail instead of being split when a link cannot carry
            // it whole.
            PingOptions options = new()
            {
                DontFragment = true
            };

            // Create a buffer of 32 bytes of data to be transmitted.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";

            // ASCII turns the 32 characters into 32 bytes of payload.
            var buffer = Encoding.ASCII.GetBytes(data);

            // The timeout is in milliseconds: a host silent for 120 ms gives a reply with a
            // timed-out status rather than an exception, while an unresolvable host name surfaces
            // as an exception from the awaited task.
            const int timeout = 120;
            return sender.Send(who, timeout, buffer, options);
        });
    }

    /// <inheritdoc />
    public async Task<string> IntegrateBillingDataAsync()
    {
        // Pushes pending local changes to the server in a fixed order: customers, products, then
        // billing documents, pending documents and customer payments. Returns an empty string when
        // skipped, an untranslated key such as "ErrorIntegrateBillingInserts" when a step gets
        // nothing back, or the server's reply to EndBillingDocumentsIntegration.
        var localAppCode = localSettings.GetLocalSettings();
        if (localAppCode.IntrainingMode)
        {
            return string.Empty;
        }

        var currentOrganization = databaseRepository.GetCurrentOrganization();
        // A missing organization is treated like offline storage: nothing is uploaded and the
        // result is an empty string.
        if (currentOrganization is null || currentOrganization.UseOfflineStorage)
        {
            return string.Empty;
        }

        // Login happens once up front; the customer and product steps below check again and then
        // find the token still valid.
        if (!CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return "LoginLocalFailed";
            }
        }

        // The results of the customer and product uploads are discarded, so a failure there does
        // not stop the document steps below.
        _ = await IntegrateCustomersDataAsync().ConfigureAwait(false);
        _ = await IntegrateProductsDataAsync().ConfigureAwait(false);
        // All five pending sets are read from the repository before the first document upload
        // starts.
        IEnumerable<DocumentHeader> insertDocuments = await databaseRepository.IntegrateBillingDocumentsInserts().ConfigureAwait(false);
        IEnumerable<DocumentHeader> updateDocuments = await databaseRepository.IntegrateBillingDocumentsUpdates().ConfigureAwait(false);
        IEnumerable<DocumentHeader> insertPendingDocuments = await databaseRepository.IntegrateBillingPendingDocumentsInserts().ConfigureAwait(false);
        IEnumerable<DocumentHeader> updatePendingDocuments = await databaseRepository.IntegrateBillingPendingDocumentsUpdates().ConfigureAwait(false);
        IEnumerable<CustomerPayment> updateCustomerPayments = await databaseRepository.IntegrateCustomerPaymentsUpdates().ConfigureAwait(false);

        var client = GetHttpClient();
        // Upload helpers return an empty list only when no batch came back; a partly failed upload
        // still returns the batches that succeeded, and only those are written back locally.
        if (insertDocuments is not null && insertDocuments.Any())
        {
            var updatedDocuments = await UploadDocumentInsert(client, insertDocuments).ConfigureAwait(false);
            if (updatedDocuments is null || !updatedDocuments.Any())
            {
                return "ErrorIntegrateBillingInserts";
            }

            // The first argument carries inserted documents and the second updated ones; null in
            // the other slot keeps the two cases apart in the same repository call.
            await databaseRepository.IntegrateBillingDocumentsUpdateLocalDocuments(updatedDocuments, null).ConfigureAwait(false);
        }

        if (updateDocuments is not null && updateDocuments.Any())
        {
            var updatedDocuments = await UploadDocumentUpdate(client, updateDocuments).ConfigureAwait(false);
            if (updatedDocuments is null || !updatedDocuments.Any())
            {
                return "ErrorIntegrateBillingUpdates";
            }
            await databaseRepository.IntegrateBillingDocumentsUpdateLocalDocuments(null, updatedDocuments).ConfigureAwait(false);
        }

        if (insertPendingDocuments is not null && insertPendingDocuments.Any())
        {
            var updatedDocuments = await UploadWorkingDocumentInsert(client, insertPendingDocuments).ConfigureAwait(false);
            if (updatedDocuments is null || !updatedDocuments.Any())
            {
                // Pending-document failures reuse the keys of the billing document steps, so the
                // key alone does not show which set failed.
                return "ErrorIntegrateBillingInserts";
            }

            await databaseRepository.IntegrateBillingPendingDocumentsUpdateLocalDocuments(updatedDocuments, null).ConfigureAwait(false);
        }

        if (updatePendingDocuments is not null && updatePendingDocuments.Any())
        {
            var updatedDocuments = await UploadWorkingDocumentUpdate(client, updatePendingDocuments).ConfigureAwait(false);
            if (updatedDocuments is null || !updatedDocuments.Any())
            {
                return "ErrorIntegrateBillingUpdates";
            }
            await databaseRepository.IntegrateBillingPendingDocumentsUpdateLocalDocuments(null, updatedDocuments).ConfigureAwait(false);
        }

        if (updateCustomerPayments is not null && updateCustomerPayments.Any())
        {
            var updatedDocuments = await UploadCustomerPayments(client, updateCustomerPayments).ConfigureAwait(false);
            if (updatedDocuments is null || !updatedDocuments.Any())
            {
                // Payment failures have their own key; earlier steps have already been written
                // back locally by this point.
                return "ErrorIntegrateCustomerPayments";
            }
            await databaseRepository.IntegrateCustomerPaymentsLocal(updatedDocuments).ConfigureAwait(false);
        }

        // The device is identified here by the raw AppLocalCode, not its Guid form; the server's
        // string becomes the result, and null when the call fails.
        return await DeserializeDataFromPostResponseAsync<string>(client, $"Billing/EndBillingDocumentsIntegration?deviceId={localAppCode.AppLocalCode}", CancellationToken.None).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<string> IntegrateCustomersDataAsync()
    {
        if (localSettings.GetLocalSettings().IntrainingMode)
        {
            return string.Empty;
        }

        if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
        {
            return string.Empty;
        }

        if (!CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return "LoginLocalFailed";
            }
        }

        // Pending customers come from the repository; when there are none, nothing is posted and
        // the result is an empty string.
        var customers = await databaseRepository.IntegrateCustomers().ConfigureAwait(false);
        var settings = localSettings.GetLocalSettings();
        var client = GetHttpClient();
        if (customers is not null && customers.Any())
        {
            // The payload splits the customers into three lists, the customers, their addresses
            // and their contacts, leaving out missing addresses and contacts; the server answers
            // with full customer records, which are then written back locally.
            IEnumerable<Customer> customerCompleteData = await DeserializeDataFromPostResponseAsync<IEnumerable<Customer>>(client, "Billing/UpdateCustomers", CancellationToken.None,
                new ApiCustomersModel()
                {
                    Customers = customers.Where(c => c is not null),
                    CustomersAddress = customers.Where(c => c.Address is not null).Select(c => c.Address),
                    CustomersContacts = customers.Where(c => c.Contact is not null).Select(c => c.Contact)
                }).ConfigureAwait(false);

            // An empty or missing answer yields "ErrorIntegrateCustomers" and nothing is written
            // back locally.
            if (customerCompleteData is null || !customerCompleteData.Any())
            {
                return "ErrorIntegrateCustomers";
            }

            await databaseRepository.IntegrateCustomerUpdateLocal(customerCompleteData).ConfigureAwait(false);
        }
        return string.Empty;
    }

    /// <inheritdoc />
    public async Task<string> IntegrateProductsDataAsync()
    {
        if (localSettings.GetLocalSettings().IntrainingMode)
        {
            return string.Empty;
        }

        if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
        {
            return string.Empty;
        }

        if (!CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return "LoginLocalFailed";
            }
        }

        // upload classification tables

        var apiStocks = await Task.Run(databaseRepository.IntegrateStocksTables).ConfigureAwait(false);

        var client = GetHttpClient();
        // When the repository returns classification tables, they are sent in one request and the
        // server's answer is handed back to the repository through the ApiStocks overload of
        // IntegrateProducts.
        if (apiStocks is not null)
        {
            var updatedData = await DeserializeDataFromPostResponseAsync<ApiStocks>(client, "Stocks/UpdateProducts", CancellationToken.None, apiStocks).ConfigureAwait(false);

            if (updatedData is null)
            {
                // This failure returns a localized resource text, unlike the untranslated keys of
                // the early exits above.
                return AppResources.ErrorIntegrateCategories;
            }

            await Task.Run(() =>
            {
                databaseRepository.IntegrateProducts(updatedData);
            }).ConfigureAwait(false);
        }

        // The pending product count fixes how many rounds the loop runs, before any batch is read.
        var productsToUpdateCount = await Task.Run(databaseRepository.IntegrateProductsCount).ConfigureAwait(false);

        client = GetHttpClient();
        // Batch size comes from preference "api_products_upload", default 10: with 25 pending
        // products i takes 0, 10 and 20, so three rounds run.
        var maxProductsUpload = databaseRepository.GetPreferences("api_products_upload", 10);
        for (var i = 0; i < productsToUpdateCount; i += maxProductsUpload)
        {
            apiStocks = await Task.Run(() =>
            {
                // The count overload of IntegrateProducts supplies the next batch of at most
                // maxProductsUpload products as the payload; a null batch skips the request for
                // that round.
                return databaseRepository.IntegrateProducts(maxProductsUpload);

            }).ConfigureAwait(false);

            if (apiStocks is not null)
            {
                var updatedData = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "Stocks/UpdateProducts", CancellationToken.None, apiStocks).ConfigureAwait(false);

                // A batch with no answer ends the whole upload with ErrorIntegrateProducts;
                // earlier batches keep the results already stored.
                if (updatedData is null)
                {
                    return AppResources.ErrorIntegrateProducts;
                }

                await Task.Run(() =>
                {
                    databaseRepository.IntegrateProducts(updatedData);
                }).ConfigureAwait(false);
            }
        }

        return string.Empty;
    }

    /// <inheritdoc />
    public Version GetCurrentVersion()
    {
        // Version of the entry assembly, that is of the running application; it is sent as
        // DeviceVersion and in update checks.
        return Assembly.GetEntryAssembly().GetName().Version;
    }

    /// <inheritdoc />
    public async Task<DevicesVersion> CheckForUpdatesAsync()
    {
        var localAppCode = localSettings.GetLocalSettings();

        // In training mode no login is tried, yet the request below is still sent with whatever
        // token is held.
        if (!localAppCode.IntrainingMode && !CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return null;
            }
        }

        var deviceId = databaseRepository.ConvertAppCodeToGuid(localAppCode.AppLocalCode);
        var client = GetHttpClient();
        // Posts the OS name "Windows", the device's Guid and the current version; the server's
        // answer is returned as is, or null when the call fails.
        return await DeserializeDataFromPostResponseAsync<DevicesVersion>(client, "admin/GetLatestMobileAppVersion",
            CancellationToken.None, new
            {
                OS = "Windows",
                DeviceLocalId = deviceId,
                CurrentVersion = GetCurrentVersion().ToString()
            }).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public Task<string> UpdateDatabaseOrgAsync(bool forceUpdate)
    {
        // The positional flags of UpdateDatabaseAsync are, in order, organization, customers,
        // reports, products and billing; this call refreshes the organization alone.
        return UpdateDatabaseAsync(forceUpdate, CancellationToken.None, true, false, false, false, false);
    }

    /// <inheritdoc />
    public Task<string> UpdateDatabaseBillingAsync(bool forceUpdate)
    {
        // Only the last flag is set, so this refreshes billing data alone.
        return UpdateDatabaseAsync(forceUpdate, CancellationToken.None, false, false, false, false, true);
    }

    /// <inheritdoc />
    public Task<string> UpdateDatabaseProductsAsync(bool forceUpdate)
    {
        // Only the fourth flag is set, so this refreshes products alone.
        return UpdateDatabaseAsync(forceUpdate, CancellationToken.None, false, false, false, true, false);
    }

    /// <inheritdoc />
    public async Task<string> UpdateDatabaseLocalFilesAsync()
    {
        // Local files are refreshed first and the database is vacuumed afterwards even when the
        // refresh failed; the refresh's message, empty on success, is returned.
        var message = await RefreshLocalFiles().ConfigureAwait(false);
        await databaseRepository.Vacuum().ConfigureAwait(false);
        return message;
    }

    /// <inheritdoc />
    public async Task<string> UpdateDatabaseAsync(bool forceUpdate, CancellationToken cancellationToken,
        bool refreshOrg = true, bool refreshCus = true, bool refreshRep = true, bool refreshPro = true, bool refreshBil = true)
    {
        // Runs the selected refreshes in the order organization, customers, reports, products,
        // billing, each given its own last-update date, and joins their messages one per line;
        // successful steps return an empty string, so a clean run yields only line breaks.
        var localAppCode = localSettings.GetLocalSettings();

        // Login is skipped in training mode; outside it, a failed login stops everything with
        // CannotConnectServer before any step runs.
        if (!localAppCode.IntrainingMode && !CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return AppResources.CannotConnectServer;
            }
        }

        // forceUpdate replaces the stored dates with a fresh LastUpdateDates, so each step asks
        // from its default date instead of the last sync.
        var lastUpdate = GetLastUpdateDate(forceUpdate);

        // Training mode turns every step off, so the method then only vacuums and clears the
        // status; no cache reset follows.
        if (localAppCode.IntrainingMode)
        {
            refreshOrg = false;
            refreshCus = false;
            refreshRep = false;
            refreshPro = false;
            refreshBil = false;
        }

        // Each cancellation check returns what has been collected so far, skipping later steps,
        // the vacuum and the cache reset.
        if (cancellationToken.IsCancellationRequested)
        {
            return string.Empty;
        }

        StringBuilder messages = new();

        if (refreshOrg)
        {
            messages.AppendLine(await RefreshOrganizationData(lastUpdate.LastUpdateDate, cancellationToken).ConfigureAwait(false));
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return messages.ToString();
        }

        if (refreshCus)
        {
            messages.AppendLine(await RefreshCustomersData(lastUpdate.LastUpdateCustomerDate, cancellationToken).ConfigureAwait(false));
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return messages.ToString();
        }

        if (refreshRep)
        {
            messages.AppendLine(await RefreshReportsData(lastUpdate.LastUpdateReportsDate, cancellationToken).ConfigureAwait(false));
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return messages.ToString();
        }

        if (refreshPro)
        {
            messages.AppendLine(await RefreshProductsData(lastUpdate.LastUpdateProductsDate, cancellationToken).ConfigureAwait(false));
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return messages.ToString();
        }

        if (refreshBil)
        {
            messages.AppendLine(await RefreshBillingData(lastUpdate.LastUpdateBillingDate, cancellationToken).ConfigureAwait(false));
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return messages.ToString();
        }

        // Vacuum runs once, after all steps and before the cache reset.
        await databaseRepository.Vacuum().ConfigureAwait(false);

        // The repository cache is rebuilt only when customers or products were refreshed; the
        // single | evaluates both flags, which gives the same result as || for two bools.
        if (refreshCus | refreshPro)
        {
            await databaseRepository.ResetCacheAsync().ConfigureAwait(false);
        }

        message.SetStatusMessage(string.Empty);
        return messages.ToString();
    }

    /// <inheritdoc />
    public async Task<string> UpdateDatabaseModulesAsync()
    {
        if (!localSettings.GetLocalSettings().IntrainingMode && !CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return AppResources.CannotConnectServer;
            }
        }

        var client = GetHttpClient();
        message.SetStatusMessage(AppResources.GettingBillingData);

        // Posts with no payload; an empty or failed answer gives NoModulesFound and the stored
        // modules are left as they were.
        var devices = await DeserializeDataFromPostResponseAsync<IEnumerable<LicenseModule>>(client, 
            "admin/GetDeviceLicenseModules", CancellationToken.None).ConfigureAwait(false);

        message.SetStatusMessage(string.Empty);

        if (devices is not null && devices.Any())
        {
            await databaseRepository.InitDbModulesLicensesAsync(devices).ConfigureAwait(false);
            return string.Empty;
        }
        return AppResources.NoModulesFound;
    }

    /// <inheritdoc />
    public async Task<string> UpdateEletronicBillingBrokersAsync()
    {
        if (!localSettings.GetLocalSettings().IntrainingMode && !CheckAuthToken())
        {
            if (!await Authenticate().ConfigureAwait(false))
            {
                return AppResources.CannotConnectServer;
            }
        }

        var client = GetHttpClient();
        message.SetStatusMessage(AppResources.GettingBillingData);

        // Posts with no payload; an empty or failed answer gives NoBrokersFound and the stored
        // brokers are left as they were.
        var devices = await DeserializeDataFromPostResponseAsync<IEnumerable<EletronicBillingBrokers>>(client,
            "billing/GetEletronicBillingBrokers", CancellationToken.None).ConfigureAwait(false);

        message.SetStatusMessage(string.Empty);

        if (devices is not null && devices.Any())
        {
            databaseRepository.InitDbEletronicBillingBrokers(devices);
            return string.Empty;
        }
        return AppResources.NoBrokersFound;
    }

    /// <summary>
    /// Rebuilds local files through the repository with its flag set to true; any exception is
    /// logged and turned into ErrorUpdateLocalFiles.
    /// </summary>
    private async Task<string> RefreshLocalFiles()
    {
        try
        {
            await databaseRepository.InitDbLocalFilesAsync(true).ConfigureAwait(false);
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateLocalFiles;
    }

    /// <summary>
    /// Billing refresh used by UpdateDatabaseAsync: uploads local VAT rates and payment mechanisms,
    /// downloads the billing configuration and devices, pushes pending local changes through
    /// IntegrateBillingDataAsync, then pages down documents, working documents and customer
    /// payments. Returns an empty string on success, the first failing step's message otherwise, or
    /// ErrorUpdateBillingData after an exception.
    /// </summary>
    private async Task<string> RefreshBillingData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        try
        {
            // Set before any request, so every POST below carries this date in the shared filter.
            apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
            var client = GetHttpClient();
            var vats = databaseRepository.GetVatsAll();
            var paymentsMechanisms = databaseRepository.PaymentMechanismsGet();

            // VAT rates are sent first; a non-blank answer from GetVats, which includes the
            // demo-mode text, is logged and ends the refresh early.
            if (vats is not null && vats.Any())
            {
                var message = await GetVats(vats).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(message))
                {
                    log.LogInfo(message);
                    return message;
                }
            }

            // Payment mechanisms follow with the same early exit on a non-blank answer.
            if (paymentsMechanisms is not null && paymentsMechanisms.Any())
            {
                var message = await GetPaymentMechanisms(paymentsMechanisms).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(message))
                {
                    log.LogInfo(message);
                    return message;
                }
            }

            message.SetStatusMessage(AppResources.GettingBillingData);

            var billingData = await DeserializeDataFromPostResponseAsync<BillingData>(client, "billing/GetBillingConfiguration",
                CancellationToken.None).ConfigureAwait(false);

            await GetDevices(client, cancellationToken).ConfigureAwait(false);

            // When a configuration arrives it replaces local billing data, and its NumMaxDocuments
            // and IsDeviceAuth are copied into the local settings and saved; without it these
            // settings stay unchanged.
            if (billingData is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                await databaseRepository.InitDbBillingDataAsync(billingData, true).ConfigureAwait(false);
                var settings = localSettings.GetLocalSettings();
                settings.NumMaxDocuments = billingData.NumMaxDocuments;
                settings.IsDeviceAuth = billingData.IsDeviceAuth;
                localSettings.SaveLocalSettings(settings);
            }

            message.SetStatusMessage(AppResources.IntegratingBillingData);
            // Pending local changes go up before any documents come down; any non-blank answer,
            // including whatever EndBillingDocumentsIntegration returns, is logged, stops the
            // refresh and becomes the result.
            var serverMessage = await IntegrateBillingDataAsync().ConfigureAwait(false);
            if (!string.IsNullOrWhiteSpace(serverMessage))
            {
                log.LogInfo("Cannot get billing documents from server");
                log.LogInfo(serverMessage);
                return serverMessage;
            }

            // The filter holds the newest modification date of local documents and travels with
            // the count request and each range request below.
            apiIntegration.IntegrationData.BillingDocumentsFilter = await databaseRepository.GetBillingDocumentLastModifiedDate().ConfigureAwait(false);
            var numberOfDocuments = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "billing/GetBillingDocumentsCount",
                CancellationToken.None).ConfigureAwait(false);
            var skip = 0;
            // Pages of 50: with 120 documents the requests use Skip 0, 50 and 100; a page that
            // comes back null is skipped and Skip still advances.
            var take = 50;

            for (var i = 0; i < numberOfDocuments; i += take)
            {
                message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.GettingBillingDocuments, skip, numberOfDocuments));
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var items = await DeserializeDataFromPostResponseAsync<IEnumerable<DocumentHeader>>(GetHttpClient(), "billing/GetBillingDocumentsRange",
                    CancellationToken.None).ConfigureAwait(false);
                if (items is not null)
                {
                    message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.UpdatingBillingDocuments, skip, numberOfDocuments));
                    await databaseRepository.InitDbDocumentsAsync(items).ConfigureAwait(false);
                }
                skip += take;
            }

            // Same paging for working documents, with the filter switched to the newest
            // working-document date.
            apiIntegration.IntegrationData.BillingDocumentsFilter = await databaseRepository.GetBillingWorkingDocumentLastModifiedDate().ConfigureAwait(false);
            numberOfDocuments = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "billing/GetBillingWorkingDocumentsCount",
                CancellationToken.None).ConfigureAwait(false);
            skip = 0;
            take = 50;

            for (var i = 0; i < numberOfDocuments; i += take)
            {
                message.SetStatusMessage(AppResources.GettingWorkingDocuments);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var items = await DeserializeDataFromPostResponseAsync<IEnumerable<DocumentHeader>>(GetHttpClient(), "billing/GetBillingWorkingDocumentsRange",
                    CancellationToken.None).ConfigureAwait(false);
                if (items is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingWorkingDocuments);
                    await databaseRepository.InitDbDocumentsAsync(items).ConfigureAwait(false);
                }
                skip += take;
            }

            // Customer payments are counted and paged while the working-document filter date is
            // still set, since it is cleared only after this loop.
            numberOfDocuments = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "billing/GetCustomerPaymentsCount",
                CancellationToken.None).ConfigureAwait(false);
            skip = 0;
            take = 50;

            for (var i = 0; i < numberOfDocuments; i += take)
            {
                message.SetStatusMessage(AppResources.GettingCustomerPayments);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var items = await DeserializeDataFromPostResponseAsync<IEnumerable<CustomerPayment>>(GetHttpClient(), 
                    "billing/GetCustomerPaymentsRange", CancellationToken.None).ConfigureAwait(false);
                if (items is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingCustomerPayments);
                    await databaseRepository.InitDbCustomerPaymentsAsync(items).ConfigureAwait(false);
                }
                skip += take;
            }

            // Clearing the filter keeps later POSTs from carrying the document date.
            apiIntegration.IntegrationData.BillingDocumentsFilter = null;
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }

    /// <summary>
    /// Shared by the billing and organization refreshes: downloads the device list and replaces the
    /// local one only when the answer is not null; request failures arrive here as null from the
    /// POST helper.
    /// </summary>
    private async Task GetDevices(HttpClient client, CancellationToken cancellationToken)
    { 
        message.SetStatusMessage(AppResources.GettingDevices);
        var devices = await DeserializeDataFromPostResponseAsync<IEnumerable<ApiDevice>>(client, "admin/GetDevices",
            cancellationToken).ConfigureAwait(false);

        if (devices is not null)
        {
            message.SetStatusMessage(AppResources.UpdatingDevices);
            databaseRepository.InitDbDevices(devices);
        }
    }
    /// <summary>
    /// Downloads stock data in the order measure units, categories, subcategories, products, colors
    /// and sizes, product colors, product sizes, product subcategories and composed products,
    /// storing each piece through InitDbProductsAsync. Cancellation returns an empty string, and an
    /// exception returns ErrorUpdateProducts.
    /// </summary>
    private async Task<string> RefreshProductsData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        try
        {
            apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
            await RefreshProductsMeasureUnitsData(lastUpdate, cancellationToken).ConfigureAwait(false);
            // Measure units are fetched even for offline-storage organizations; for them
            // everything after this point is skipped. The flag is read from the cached
            // organization.
            if (cacheService.Organization.UseOfflineStorage)
            {
                return string.Empty;
            }
            await RefreshProductsCategoriesData(lastUpdate, cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            await RefreshProductsSubCategoriesData(lastUpdate, cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            await RefreshProductsProductsData(lastUpdate, cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            message.SetStatusMessage(AppResources.GettingColorsSizes);
            var apiobject = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), 
                "stocks/GetColorsSizes", cancellationToken).ConfigureAwait(false);
            if (apiobject is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingColorsSizes);
                await databaseRepository.InitDbProductsAsync(apiobject).ConfigureAwait(false);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            // The count request comes first; a failed count arrives as 0 and the loop below then
            // sends no page requests.
            var numberOfProducts = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "stocks/GetProductsColorsCount", cancellationToken).ConfigureAwait(false);
            var skip = 0;
            // Pages of 150: for 400 product colors Skip is 0, 150 and 300; a page is stored only
            // when its ProductsColors list is present.
            var take = 150;

            for (var i = 0; i < numberOfProducts; i += take)
            {
                message.SetStatusMessage(AppResources.GettingProductsColors);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var apiProduct = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetProductsColorsRange",
                    cancellationToken).ConfigureAwait(false);
                if (apiProduct is not null && apiProduct.ProductsColors is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingProductsColors);
                    await databaseRepository.InitDbProductsAsync(apiProduct).ConfigureAwait(false);
                }
                skip += take;

                // Cancellation inside a loop breaks out, and the check right after the loop then
                // returns.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            var skuCount = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "stocks/GetProductsSizesCount", cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            skip = 0;
            take = 150;
            for (var i = 0; i < skuCount; i += take)
            {
                message.SetStatusMessage(AppResources.GettingProductsSizes);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var apiProduct = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetProductsSizesRange",
                    cancellationToken).ConfigureAwait(false);
                // Size pages are stored only when their ProductsSizes list is present.
                if (apiProduct is not null && apiProduct.ProductsSizes is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingProductsSizes);
                    await databaseRepository.InitDbProductsAsync(apiProduct).ConfigureAwait(false);
                }
                skip += take;

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            var numberOfSubCategories = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "stocks/GetProductsSubCategoriesCount",
                cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            skip = 0;
            // Subcategory and composed-product pages hold 100 items instead of 150.
            take = 100;

            for (var i = 0; i < numberOfSubCategories; i += take)
            {
                message.SetStatusMessage(AppResources.GettingProductsSubCategories);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var apiProduct = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetProductsSubCategoriesRange",
                    cancellationToken).ConfigureAwait(false);
                if (apiProduct is not null && apiProduct.ProductsSubCategories is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingProductsSubCategories);
                    await databaseRepository.InitDbProductsAsync(apiProduct).ConfigureAwait(false);
                }
                skip += take;

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            var numberOfProductsComposed = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "stocks/GetProductsComposedCount",
                cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            skip = 0;
            take = 100;

            for (var i = 0; i < numberOfProductsComposed; i += take)
            {
                message.SetStatusMessage(AppResources.GettingProductsComposed);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var apiProduct = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetProductsComposedRange",
                    cancellationToken).ConfigureAwait(false);
                // Composed-product pages are stored only when their ProductsComposed list is
                // present.
                if (apiProduct is not null && apiProduct.ProductsComposed is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingProductsComposed);
                    await databaseRepository.InitDbProductsAsync(apiProduct).ConfigureAwait(false);
                }
                skip += take;

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateProducts;
    }

    /// <summary>
    /// Counts products for lastUpdate, then pages through them 150 at a time, showing progress as
    /// skip out of the total; a page without a Products list is not stored.
    /// </summary>
    private async Task RefreshProductsProductsData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
        int skip = 0;
        int take = 150;
        var client = GetHttpClient();
        var numberOfProducts = await DeserializeDataFromPostResponseAsync<int>(client, "stocks/GetProductsCount", cancellationToken).ConfigureAwait(false);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        for (var i = 0; i < numberOfProducts; i += take)
        {
            message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.GettingProducts, skip, numberOfProducts));
            apiIntegration.IntegrationData.Skip = skip;
            apiIntegration.IntegrationData.Take = take;
            var apiProduct = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetProductsRange",
                cancellationToken).ConfigureAwait(false);
            if (apiProduct is not null && apiProduct.Products is not null)
            {
                message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.UpdatingProducts, skip, numberOfProducts));
                await databaseRepository.InitDbProductsAsync(apiProduct).ConfigureAwait(false);
            }
            skip += take;

            if (cancellationToken.IsCancellationRequested)
            {
                break;
            }
        }
    }

    private async Task RefreshProductsSubCategoriesData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
        message.SetStatusMessage(AppResources.GettingSubCategories);
        // Unlike the sibling loaders, this request sends the wrapper itself as the payload.
        var apiobject = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetSubCategories",
            cancellationToken, apiIntegration).ConfigureAwait(false);
        if (apiobject is not null && apiobject.SubCategories is not null)
        {
            message.SetStatusMessage(AppResources.UpdatingSubCategories);
            await databaseRepository.InitDbProductsAsync(apiobject).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Each single-request loader sets the date, shows a status, posts once and stores the answer
    /// only when its own list (Categories here, SubCategories or MeasureUnits in the others) is
    /// present.
    /// </summary>
    private async Task RefreshProductsCategoriesData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
        message.SetStatusMessage(AppResources.GettingCategories);
        var apiobject = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetCategories",
            cancellationToken).ConfigureAwait(false);
        if (apiobject is not null && apiobject.Categories is not null)
        {
            message.SetStatusMessage(AppResources.UpdatingCategories);
            await databaseRepository.InitDbProductsAsync(apiobject).ConfigureAwait(false);
        }
    }

    private async Task RefreshProductsMeasureUnitsData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
        message.SetStatusMessage(AppResources.GettingMeasureUnits);
        var apiobject = await DeserializeDataFromPostResponseAsync<ApiStocks>(GetHttpClient(), "stocks/GetMeasureUnits",
            cancellationToken).ConfigureAwait(false);
        if (apiobject is not null && apiobject.MeasureUnits is not null)
        {
            message.SetStatusMessage(AppResources.UpdatingMeasureUnits);
            await databaseRepository.InitDbProductsAsync(apiobject).ConfigureAwait(false);
        }
    }

    private async Task<string> RefreshReportsData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        try
        {
            apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;

            // A failed count arrives as 0, so no report pages are requested.
            var numberOfReports = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "admin/GetReportsCount",
            cancellationToken).ConfigureAwait(false);

            var skip = 0;
            // Take is 1, so reports come one per request: three reports mean requests with Skip 0,
            // 1 and 2.
            var take = 1;
            for (var i = 0; i < numberOfReports; i += take)
            {
                message.SetStatusMessage(AppResources.GettingReports);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var reports = await DeserializeDataFromPostResponseAsync<IEnumerable<ReportLayout>>(GetHttpClient(), "admin/GetReportsRange",
                    cancellationToken).ConfigureAwait(false);
                if (reports is not null)
                {
                    message.SetStatusMessage(AppResources.UpdatingReports);
                    await databaseRepository.InitDbReportsAsync(reports).ConfigureAwait(false);
                }
                skip += take;

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateReports;
    }

    private async Task<string> RefreshCustomersData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        try
        {
            apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;

            // A failed count arrives as 0, so no customer pages are requested.
            var numberOfCustomers = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "admin/GetCustomersCount",
                cancellationToken).ConfigureAwait(false);

            var skip = 0;
            // Pages of 150 customers; each ApiCustomersModel answer is stored as a whole, and a
            // null page is skipped while Skip still advances.
            var take = 150;
            for (var i = 0; i < numberOfCustomers; i += take)
            {
                message.SetStatusMessage(AppResources.GettingCustomers);
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var apiCustomer = await DeserializeDataFromPostResponseAsync<ApiCustomersModel>(GetHttpClient(), "admin/GetCustomersRange",
                    cancellationToken).ConfigureAwait(false);
                if (apiCustomer is not null)
                {
                    message.SetStatusMessage(AppResources.GettingCustomers);
                    await databaseRepository.InitDbCustomersAsync(apiCustomer).ConfigureAwait(false);
                }
                skip += take;

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateCustomers;
    }

    /// <summary>
    /// Refreshes devices, organization info, the system e-mail configuration and users, in that
    /// order, checking for cancellation between steps. Any exception returns
    /// ErrorUpdateOrganization.
    /// </summary>
    private async Task<string> RefreshOrganizationData(DateTime lastUpdate, CancellationToken cancellationToken)
    {
        try
        {
            apiIntegration.IntegrationData.LastUpdateDate = lastUpdate;
            // DeviceVersion is written into the shared filter here and stays for every later POST.
            apiIntegration.IntegrationData.DeviceVersion = GetCurrentVersion().ToString();
            var client = GetHttpClient();
            await GetDevices(client, cancellationToken).ConfigureAwait(false);
            message.SetStatusMessage(AppResources.GettingOrganizationInfo);
            var org = await DeserializeDataFromPostResponseAsync<ApiOrganization>(GetHttpClient(), "admin/GetOrganizationInfo",
                cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            if (org is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingOrganization);
                await databaseRepository.InitDbOrganizationAsync(org).ConfigureAwait(false);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            message.SetStatusMessage(AppResources.GetEmailConfig);
            // The merged e-mail configuration is stored by the called method and its return value
            // is discarded here.
            _ = await GetSaveSystemEmailConfig(GetHttpClient(), cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            message.SetStatusMessage(AppResources.GettingOrganizationUsers);
            var users = await DeserializeDataFromPostResponseAsync<IEnumerable<User>>(GetHttpClient(), "admin/GetOrganizationUsers",
                cancellationToken).ConfigureAwait(false);

            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            if (users is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingOrganizationUsers);
                await databaseRepository.InitDbOrganizationUsersAsync(users).ConfigureAwait(false);
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateOrganization;
    }

    /// <inheritdoc />
    public async Task<string> Register(Registration registration)
    {
        var settings = localSettings.GetLocalSettings();
        // The device id is the 16 bytes decoded from the base64 AppLocalCode, formatted as 32 hex
        // digits without dashes; a missing or malformed code throws here, before the try block, so
        // the exception reaches the caller.
        registration.DeviceId = new Guid(Convert.FromBase64String(settings.AppLocalCode)).ToString("N");

        var httpClient = GetHttpClient();
        var registrationContent = JsonConvert.SerializeObject(registration);

        try
        {
            // Posted directly rather than through the wrapper helper; the body is the registration
            // object alone, and the client carries a bearer header only if a token is already
            // held.
            using var response = await httpClient.PostAsync("web/users/Register", new StringContent(registrationContent, Encoding.UTF8, "application/json"))
                .ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A success body that parses as a Guid is this device's server code and is saved
                // as AppServerCode; any other success body is returned as a message.
                if (Guid.TryParse(responseContent, out _))
                {
                    var config = localSettings.GetLocalSettings();
                    config.AppServerCode = responseContent;
                    localSettings.SaveLocalSettings(config);
                    return string.Empty;
                }

                return responseContent;
            }

            // An error body is read as a ServerMessage and its Message returned; a body that is
            // not such JSON throws and the method returns "Server Error".
            var message = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ServerMessage>(message).Message;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return "Server Error";
    }

    /// <inheritdoc />
    public async Task<string> RegisterDeviceAsync(string deviceName, string username, string password)
    {
        try
        {
            var settings = localSettings.GetLocalSettings();
            // The device's Guid comes from the base64 AppLocalCode as in Register, but here a bad
            // code is caught and gives "AppLocalCodeError".
            var deviceLocalId = new Guid(Convert.FromBase64String(settings.AppLocalCode));
            var httpClient = GetHttpClient();

            var registerContent = JsonConvert.SerializeObject(new AccessCredentials()
            {
                DeviceLocalId = deviceLocalId,
                DeviceName = deviceName,
                Password = password,
                Username = username
            });

            // Credentials and the device's Guid are posted directly; on success the body is stored
            // as AppServerCode as received, and the organization refresh then runs, its message
            // becoming the result.
            using var response = await httpClient.PostAsync("Billing/RegisterDevice",
                new StringContent(registerContent, Encoding.UTF8, "application/json")).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                var conf = localSettings.GetLocalSettings();
                conf.AppServerCode = responseContent;
                localSettings.SaveLocalSettings(conf);

                return await UpdateDatabaseOrgAsync(false).ConfigureAwait(false);
            }

            // On failure the raw response body is returned as the message.
            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return "AppLocalCodeError";
    }

    /// <inheritdoc />
    public async Task<string> SaveProductsCountingAsync(StockFileCountingProducts[] products)
    {
        // Returns an empty string in training mode or offline storage, null for no products, and
        // otherwise sends the counts in batches, stopping at the first batch whose answer is not
        // blank and returning that answer.
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return string.Empty;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return string.Empty;
            }

            if (products is null || products.Length is 0)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return "LoginLocalFailed";
                }
            }

            var client = GetHttpClient();
            // Batches of 300: for 650 products the slices hold 300, 300 and 50, each passed
            // through ParseProducts before sending.
            var maxDocumentUpload = 300;
            for (var i = 0; i < products.Length; i += maxDocumentUpload)
            {
                var content = await DeserializeDataFromPostResponseAsync<string>(client, "stocks/UpdateProductsCounting",
                    CancellationToken.None, StockFileCountingProductsService.ParseProducts(products.Skip(i).Take(maxDocumentUpload).ToArray())).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(content))
                {
                    return content;
                }
            }
            return string.Empty;
        }
        catch (Exception)
        {
            return "ErrorSavingTheProductsCounting";
        }
    }

    /// <inheritdoc />
    public async Task<string> SaveSupplierDocumentAsync(StockFileCountingProducts[] products)
    {
        // Follows SaveProductsCountingAsync step for step, including the endpoint
        // stocks/UpdateProductsCounting and the batch size of 300.
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return string.Empty;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return string.Empty;
            }

            if (products is null || products.Length is 0)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return "LoginLocalFailed";
                }
            }

            var client = GetHttpClient();
            var maxDocumentUpload = 300;
            for (var i = 0; i < products.Length; i += maxDocumentUpload)
            {
                var content = await DeserializeDataFromPostResponseAsync<string>(client, "stocks/UpdateProductsCounting",
                    CancellationToken.None, StockFileCountingProductsService.ParseProducts(products.Skip(i).Take(maxDocumentUpload).ToArray())).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(content))
                {
                    return content;
                }
            }
            return string.Empty;
        }
        catch (Exception)
        {
            return "ErrorSavingTheProductsCounting";
        }
    }

    /// <inheritdoc />
    public async Task<string> GetPaymentMechanisms(IEnumerable<PaymentMechanism> paymentMechanisms)
    {
        try
        {
            // Training mode returns the demo-mode text rather than an empty string, which
            // RefreshBillingData treats as a message and stops on.
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.PaymentMechanisms);
            // Posts the local payment mechanisms; a non-empty answer is stored as billing data
            // holding only those mechanisms.
            var paymentMechanismsToIntegrate = await DeserializeDataFromPostResponseAsync<IEnumerable<PaymentMechanism>>(client, "billing/UpdatePaymentMechanisms",
                CancellationToken.None, paymentMechanisms).ConfigureAwait(false);

            if (paymentMechanismsToIntegrate is not null && paymentMechanismsToIntegrate.Any())
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                await databaseRepository.InitDbBillingDataAsync(new BillingData { PaymentMechanisms = paymentMechanismsToIntegrate }, false).ConfigureAwait(false);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }
    /// <summary>
    /// Posts the local VAT rates and stores the returned billing data whenever an answer arrives;
    /// training mode and login failure return message texts that RefreshBillingData stops on.
    /// </summary>
    public async Task<string> GetVats(IEnumerable<Vat> vats)
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.Vats);
            var billingData = await DeserializeDataFromPostResponseAsync<BillingData>(client, "billing/UpdatetVats",
                CancellationToken.None, vats).ConfigureAwait(false);

            if (billingData is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                await databaseRepository.InitDbBillingDataAsync(billingData, false).ConfigureAwait(false);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }

    /// <inheritdoc />
    public async Task<string> GetTaxExemptions()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.TaxExemptions);
            // Downloads tax exemptions by POST with no payload; any non-null answer, an empty list
            // included, is handed to TaxExemptionsUpdate.
            var taxexemptions = await DeserializeDataFromPostResponseAsync<IEnumerable<TaxExemption>>(client, "billing/GetTaxExemptions",
                CancellationToken.None).ConfigureAwait(false);

            if (taxexemptions is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                databaseRepository.TaxExemptionsUpdate(taxexemptions);
                message.SetStatusMessage(string.Empty);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdatingTaxExemptions;
    }


    /// <inheritdoc />
    public async Task<string> GetRetentionTaxes(IEnumerable<RetentionTax> retentions)
    {
        // Same flow as GetVats, for retention taxes; the status text shown while sending is the
        // VAT one.
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.Vats);
            var billingData = await DeserializeDataFromPostResponseAsync<BillingData>(client, "billing/UpdatetRetentionTaxes",
                CancellationToken.None, retentions).ConfigureAwait(false);

            if (billingData is not null)
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                await databaseRepository.InitDbBillingDataAsync(billingData, false).ConfigureAwait(false);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }

    /// <inheritdoc />
    public async Task<string> UpdateUsers(User user)
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.Users);
            // Only the listed user fields, PasswordHash among them, are sent; other properties of
            // User are not.
            var obj = new
            {
                user.Name,
                user.UserName,
                user.UserId,
                user.Id,
                user.PasswordHash,
                user.PasswordReset,
                user.OrganizationId,
                user.Commission,
                user.BlindCashDesk,
                user.IsActive,
                user.AccessSelfCreatedBillingDocuments
            };
            var operationResult = await DeserializeDataFromPostResponseAsync<OperationResult>(client, "admin/UpdateOrganizationUser",
                CancellationToken.None, obj).ConfigureAwait(false);
            // A missing answer gives a fixed Portuguese message; otherwise the server's message is
            // returned as is.
            if (operationResult is null)
            {
                return "Não foi possível comunicar com o servidor";
            }
            return operationResult.Message;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateUsers;
    }

    /// <inheritdoc />
    public async Task<string> GetUsers()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.Users);
            var users = await DeserializeDataFromPostResponseAsync<IEnumerable<User>>(client, "admin/GetOrganizationUsers",
                CancellationToken.None).ConfigureAwait(false);

            // An empty or failed answer gives NoUsers and leaves the local users as they are.
            if (users is not null && users.Any())
            {
                await databaseRepository.InitDbOrganizationUsersAsync(users).ConfigureAwait(false);
            }
            else
            {
                return AppResources.NoUsers;
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateUsers;
    }

    /// <inheritdoc />
    public async Task<string> GetBillingNumbers()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.BillingNumbers);
            // A GET, so no filter wrapper is sent; a non-empty list is stored as billing data
            // holding only the numbering.
            var numbering = await DeserializeDataFromGetResponseAsync<IEnumerable<BillingNumber>>(client, "billing/GetBillingNumbers",
                CancellationToken.None).ConfigureAwait(false);

            if (numbering is not null && numbering.Any())
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                await databaseRepository.InitDbBillingDataAsync(new BillingData { BillingNumber = numbering }, false).ConfigureAwait(false);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }

    /// <inheritdoc />
    public async Task<string> GetCurrencies()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            // A GET with no filter; a non-empty list is stored, and an empty answer still returns
            // an empty string.
            var currencies = await DeserializeDataFromGetResponseAsync<IEnumerable<Currency>>(client, 
                "admin/GetGlobalCurrencies", CancellationToken.None).ConfigureAwait(false);

            if (currencies is not null && currencies.Any())
            {
                await databaseRepository.InitDbCurrenciesAsync(currencies).ConfigureAwait(false);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }

    /// <inheritdoc />
    public async Task<string> GetInternalBillingNumbers()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();
            message.SetStatusMessage(AppResources.BillingNumbers);
            // A GET; a non-empty list goes to UpdateInternalBillingNumber, and an empty answer
            // still returns an empty string.
            var numbering = await DeserializeDataFromGetResponseAsync<IEnumerable<InternalBillingNumber>>(client, "billing/InternalBillingNumbers",
                CancellationToken.None).ConfigureAwait(false);

            if (numbering is not null && numbering.Any())
            {
                message.SetStatusMessage(AppResources.UpdatingBillingData);
                await databaseRepository.UpdateInternalBillingNumber(numbering).ConfigureAwait(false);
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return AppResources.ErrorUpdateBillingData;
    }

    /// <inheritdoc />
    public async Task<string> CreateInternalBillingNumber(InternalBillingNumber billingNumber)
    {
        try
        {
            // A null argument is rejected before training mode is checked.
            if (billingNumber is null)
            {
                return AppResources.NoData;
            }

            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return AppResources.EvneZoDemoMode;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return AppResources.LoginFailed;
                }
            }

            var client = GetHttpClient();

            var updatedBillingNumber = await DeserializeDataFromPostResponseAsync<OperationDataResult<InternalBillingNumber>>(client, 
                "billing/UpdateInternalBillingNumber", CancellationToken.None, billingNumber).ConfigureAwait(false);

            // The answer counts as a failure when missing or when its Error flag is set;
            // exceptions are logged and give the untranslated key.
            if (updatedBillingNumber is null || updatedBillingNumber.Error)
            {
                return AppResources.UpdateWithErrors;
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
            return "ErrorSavingTheBillingNumbers";
        }
    }

    /// <inheritdoc />
    public async Task<(string, BillingNumber)> CreateBillingNumber(BillingNumber billingNumber)
    {
        try
        {
            // Returns the server's message and numbering from billing/UpdateBillingNumberV2; null
            // input gives NoData with no numbering.
            if (billingNumber is null)
            {
                return (AppResources.NoData, null);
            }

            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return (AppResources.EvneZoDemoMode, null);
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return (AppResources.LoginFailed, null);
                }
            }

            var client = GetHttpClient();

            var updatedBillingNumber = await DeserializeDataFromPostResponseAsync<OperationDataResult<BillingNumber>>(client, "billing/UpdateBillingNumberV2",
                CancellationToken.None, billingNumber).ConfigureAwait(false);

            // A missing answer gives UpdateWithErrors with no numbering; otherwise both parts come
            // from the answer as is.
            if (updatedBillingNumber is null)
            {
                return (AppResources.UpdateWithErrors, null);
            }
            return (updatedBillingNumber.Message, updatedBillingNumber.Data);
        }
        catch (Exception)
        {
            return ("ErrorSavingTheBillingNumbers", null);
        }
    }

    /// <inheritdoc />
    public async Task<(string, BillingNumber)> UpdateBillingNumberAsync(BillingNumber billingNumber)
    {
        try
        {
            // Same endpoint as CreateBillingNumber, but null input gives (null, null) and training
            // mode gives an empty message, instead of the resource texts used there.
            if (billingNumber is null)
            {
                return (null, null);
            }

            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return (string.Empty, null);
            }
            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return (AppResources.LoginFailed, null);
                }
            }
            var client = GetHttpClient();
            var updatedBillingNumber = await DeserializeDataFromPostResponseAsync<OperationDataResult<BillingNumber>>(client, "billing/UpdateBillingNumberV2",
                CancellationToken.None, billingNumber).ConfigureAwait(false);

            if (updatedBillingNumber is null)
            {
                return (AppResources.UpdateWithErrors, null);
            }
            return (updatedBillingNumber.Message, updatedBillingNumber.Data);
        }
        catch (Exception)
        {
            return ("ErrorSavingTheBillingNumbers", null);
        }
    }

    /// <inheritdoc />
    public async Task<bool> GetEmailTemplates()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return false;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            var templates = await DeserializeDataFromGetResponseAsync<IEnumerable<EmailTemplate>>(client, 
                "admin/EmailTemplates", CancellationToken.None).ConfigureAwait(false);

            // True only when a non-empty template list arrived and was handed to the repository.
            if (templates is null || !templates.Any())
            {
                return false;
            }

            databaseRepository.UpdateEmailTemplates(templates);
            return true;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return false;
    }

    /// <inheritdoc />
    public async Task<EmailConfig> GetSystemEmailConfig()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return null;
                }
            }

            var client = GetHttpClient();
            // Returns the merged local e-mail configuration, or null in training mode, on login
            // failure or after an exception.
            return await GetSaveSystemEmailConfig(client, CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return null;
    }

    /// <summary>
    /// Loads the local mail credentials, or a new EmailConfig when there are none, and stores the
    /// server's system configuration inside it as a System.Text.Json string in
    /// SystemDefaultCredentials.
    /// </summary>
    private async Task<EmailConfig> GetSaveSystemEmailConfig(HttpClient client, CancellationToken cancellationToken)
    {
        var systemConfig = await DeserializeDataFromGetResponseAsync<EmailConfig>(client, "admin/GetSystemEmailConfig",
            cancellationToken).ConfigureAwait(false);
        var emaiConfig = databaseRepository.GetMailCredentials() ?? new EmailConfig();

        if (systemConfig is not null)
        {
            emaiConfig.SystemDefaultCredentials = System.Text.Json.JsonSerializer.Serialize(systemConfig);
        }
        // Saved even when the server sent nothing, in which case the local record is written back
        // unchanged, or created empty if none existed.
        databaseRepository.UpdateMailCredentials(emaiConfig);
        return emaiConfig;
    }

    /// <inheritdoc />
    public async Task<EmailConfiguration> CheckEmailConfig(string username, CancellationToken cancellationToken)
    {
        // A blank username returns null before training mode or login are checked.
        if (string.IsNullOrWhiteSpace(username))
        {
            return null;
        }

        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return null;
                }
            }

            var client = GetHttpClient();
            // The username is appended to the query string without escaping.
            return await DeserializeDataFromGetResponseAsync<EmailConfiguration>(client, "admin/CheckEmailConfig?username=" + username,
                cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return null;
    }

    /// <inheritdoc />
    public async Task<bool> GetFiscalComunication()
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return false;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            var systemConfig = await DeserializeDataFromGetResponseAsync<FiscalComunication>(client, "AtWebservice/GetFiscalComunication",
                CancellationToken.None).ConfigureAwait(false);

            // True only when the server's configuration arrived and was stored locally.
            if (systemConfig is null)
            {
                return false;
            }

            databaseRepository.UpdateFiscalComunication(systemConfig);
            return true;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return false;
    }

    /// <inheritdoc />
    public async Task<bool> UpdateFiscalComunication(FiscalComunication fiscalComunication)
    {
        try
        {
            if (fiscalComunication is null)
            {
                return false;
            }

            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return false;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            // The configuration echoed by the server, not the argument, is what gets stored
            // locally.
            var systemConfig = await DeserializeDataFromPostResponseAsync<FiscalComunication>(client, "AtWebservice/UpdateFiscalComunication",
                CancellationToken.None, fiscalComunication).ConfigureAwait(false);

            if (systemConfig is null)
            {
                return false;
            }

            databaseRepository.UpdateFiscalComunication(systemConfig);
            return true;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return false;
    }

    /// <inheritdoc />
    public async Task<string> DeleteLocalProductCategoriesToServer(ProductCategories productCategory)
    {
        // Null covers training mode, offline storage, failed login and a blank answer; a non-blank
        // answer is passed on as is, and only an exception gives CannotSave after logging the
        // category as JSON.
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return null;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return null;
                }
            }

            var client = GetHttpClient();
            var deletedCount = await DeserializeDataFromPostResponseAsync<string>(client, "stocks/DeleteProductCategory",
                CancellationToken.None, productCategory).ConfigureAwait(false);

            if (!string.IsNullOrWhiteSpace(deletedCount))
            {
                return deletedCount;
            }

            return null;
        }
        catch (Exception ex)
        {
            log.LogInfo(JsonConvert.SerializeObject(productCategory));
            log.LogException(ex);
        }

        return AppResources.CannotSave;
    }

    /// <inheritdoc />
    public async Task<string> DeleteLocalProductSubCategoriesToServer(SubCategories productCategory)
    {
        // Same outcomes as the category delete, for a subcategory.
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return null;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return null;
                }
            }

            var client = GetHttpClient();
            var deletedCount = await DeserializeDataFromPostResponseAsync<string>(client, "stocks/DeleteProductSubCategory",
                CancellationToken.None, productCategory).ConfigureAwait(false);

            if (!string.IsNullOrWhiteSpace(deletedCount))
            {
                return deletedCount;
            }

            return null;
        }
        catch (Exception ex)
        {
            log.LogInfo(JsonConvert.SerializeObject(productCategory));
            log.LogException(ex);
        }

        return AppResources.CannotSave;
    }

    /// <inheritdoc />
    public async Task<bool> UpdateOrganizationAddress(Address address)
    {
        try
        {
            // Training mode counts as success and returns true; otherwise the server's bool is
            // returned, with false on login failure or error.
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return true;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            return await DeserializeDataFromPostResponseAsync<bool>(client, "admin/UpdateOrganizationAddress",
                CancellationToken.None, address).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> UpdateOrganizationContact(Contact contact)
    {
        try
        {
            // Same outcomes as the address update, for the organization contact.
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return true;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            return await DeserializeDataFromPostResponseAsync<bool>(client, "admin/UpdateOrganizationContact",
                CancellationToken.None, contact).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> RefreshBookings(bool forceUpdate)
    {
        // Uploads marked rooms and admissions, then downloads rooms and pages through admissions,
        // each with its own stored timestamp; training mode and offline storage report true
        // without sending anything.
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return true;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return true;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var roomsToUpdate = await databaseRepository.BookingRoomGetAllToUpdateAsync().ConfigureAwait(false);
            // All marked rooms go in one request, posted even when the set is empty; only a true
            // answer clears their marks and stores them again.
            var result = await DeserializeDataFromPostResponseAsync<bool>(GetHttpClient(), "admin/UpdateRoom",
                CancellationToken.None, roomsToUpdate).ConfigureAwait(false);

            if (result)
            {
                foreach (var item in roomsToUpdate)
                {
                    item.MarkToUpdate = false;
                }
                databaseRepository.BookingRoomUpdate(roomsToUpdate);
            }

            var admissionsToUpdate = await databaseRepository.BookingAdmissionGetAllToUpdateAsync().ConfigureAwait(false);
            // Admissions are sent one per request, so a refused one stays marked while the others
            // are cleared.
            foreach (var admission in admissionsToUpdate)
            {
                var response = await DeserializeDataFromPostResponseAsync<bool>(GetHttpClient(), "admin/UpdateBookingAdmission",
                CancellationToken.None, admission).ConfigureAwait(false);

                if (response)
                {
                    admission.MarkToUpdate = false;
                    await databaseRepository.BookingAdmissionUpdateAsync(admission).ConfigureAwait(false);
                }
            }

            // Rooms and admissions each keep their own timestamp.
            var lastUpdateRoom = await Task.Run(() => databaseRepository.GetPreferences("BookingRoom.LastUpdate", DateTime.MinValue)).ConfigureAwait(false);
            var lastUpdateAdmission = await Task.Run(() => databaseRepository.GetPreferences("BookingAdmission.LastUpdate", DateTime.MinValue)).ConfigureAwait(false);

            // forceUpdate asks from DateTime.MinValue, otherwise from the stored room timestamp.
            if (forceUpdate)
            {
                apiIntegration.IntegrationData.LastUpdateDate = DateTime.MinValue;
            }
            else
            {
                apiIntegration.IntegrationData.LastUpdateDate = lastUpdateRoom;
            }

            var roomsFromServer = await DeserializeDataFromPostResponseAsync<IEnumerable<BookingRoom>>(GetHttpClient(), "admin/GetRooms",
                CancellationToken.None).ConfigureAwait(false);

            // Storing the downloaded rooms has its own try, so a failure there is logged with the
            // received JSON and the admission sync still runs.
            try
            {
                databaseRepository.BookingRoomUpdate(roomsFromServer);
                if (roomsFromServer is not null) await Task.Run(() =>
                {
                    // The timestamp is local time, written right after rooms are stored. A failed
                    // request or a failure while storing skips it, so the next run asks from the
                    // older date again.
                    databaseRepository.UpdatePreferences("BookingRoom.LastUpdate", DateTime.Now);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                log.LogInfo(JsonConvert.SerializeObject(roomsFromServer));
                log.LogException(ex);
            }

            // The admission date is chosen the same way, from its own stored timestamp.
            if (forceUpdate)
            {
                apiIntegration.IntegrationData.LastUpdateDate = DateTime.MinValue;
            }
            else
            {
                apiIntegration.IntegrationData.LastUpdateDate = lastUpdateAdmission;
            }

            int numberOfAdmissions = await DeserializeDataFromPostResponseAsync<int>(GetHttpClient(), "admin/GetBookingAdmissionsCount", CancellationToken.None)
                .ConfigureAwait(false);

            var skip = 0;
            var take = 150;

            // Admission pages of 150 follow the count; a page that fails to store is logged and
            // the loop goes on to the next.
            for (var i = 0; i < numberOfAdmissions; i += take)
            {
                apiIntegration.IntegrationData.Skip = skip;
                apiIntegration.IntegrationData.Take = take;
                var admissionsFromServer = await DeserializeDataFromPostResponseAsync<IEnumerable<BookingAdmission>>(GetHttpClient(), "admin/GetBookingAdmissionsRange",
                    CancellationToken.None).ConfigureAwait(false);
                try
                {
                    if (admissionsFromServer is not null && admissionsFromServer.Any())
                    {
                        await databaseRepository.BookingAdmissionUpdateAsync(admissionsFromServer).ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    log.LogInfo(JsonConvert.SerializeObject(admissionsFromServer));
                    log.LogException(ex);
                }
                skip += take;
            }

            // The admissions' timestamp is saved after all pages, even when some pages failed to
            // store.
            await Task.Run(() =>
            {
                databaseRepository.UpdatePreferences("BookingAdmission.LastUpdate", DateTime.Now);
            }).ConfigureAwait(false);
            return true;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SaveLocalBookingAdmissionToServer(BookingAdmission bookingAdmission)
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return true;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return true;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            // On a true answer the mark is cleared and the admission stored again; the server's
            // answer is returned.
            var updated = await DeserializeDataFromPostResponseAsync<bool>(client, "admin/UpdateBookingAdmission",
                CancellationToken.None, bookingAdmission).ConfigureAwait(false);

            if (updated)
            {
                bookingAdmission.MarkToUpdate = false;
                await databaseRepository.BookingAdmissionUpdateAsync(bookingAdmission).ConfigureAwait(false);
            }
            return updated;
        }
        catch (Exception ex)
        {
            log.LogInfo(JsonConvert.SerializeObject(bookingAdmission));
            log.LogException(ex);
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SaveLocalBookingRoomToServer(params BookingRoom[] bookingRoom)
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return true;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return true;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return false;
                }
            }

            var client = GetHttpClient();
            // Posts all given rooms in a single request and clears their marks only on a true
            // answer.
            var result = await DeserializeDataFromPostResponseAsync<bool>(client, "admin/UpdateRoom",
                CancellationToken.None, bookingRoom).ConfigureAwait(false);

            if (result)
            {
                foreach (var item in bookingRoom)
                {
                    item.MarkToUpdate = false;
                }
                databaseRepository.BookingRoomUpdate(bookingRoom);
            }

            return result;
        }
        catch (Exception ex)
        {
            log.LogInfo(JsonConvert.SerializeObject(bookingRoom));
            log.LogException(ex);
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<string> DeleteBookingAdmissionToServer(BookingAdmission bookingAdmission)
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return null;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return null;
                }
            }

            var client = GetHttpClient();
            // Null when nothing was sent, an empty string when the server confirmed, CannotSave
            // when it refused or an error occurred.
            var updated = await DeserializeDataFromPostResponseAsync<bool>(client, "admin/DeleteBookingAdmission", CancellationToken.None, bookingAdmission).ConfigureAwait(false);
            return updated ? string.Empty : AppResources.CannotSave;

        }
        catch (Exception ex)
        {
            log.LogInfo(JsonConvert.SerializeObject(bookingAdmission));
            log.LogException(ex);
        }
        return AppResources.CannotSave;
    }

    /// <inheritdoc />
    public async Task<string> DeleteBookingRoomToServer(BookingRoom bookingRoom)
    {
        try
        {
            if (localSettings.GetLocalSettings().IntrainingMode)
            {
                return null;
            }

            if (databaseRepository.GetCurrentOrganization().UseOfflineStorage)
            {
                return null;
            }

            if (!CheckAuthToken())
            {
                if (!await Authenticate().ConfigureAwait(false))
                {
                    return null;
                }
            }

            var client = GetHttpClient();
            // Posts to admin/BookingRoom with the same outcomes as the admission delete.
            var updated = await DeserializeDataFromPostResponseAsync<bool>(client, "admin/BookingRoom",
                CancellationToken.None, bookingRoom).ConfigureAwait(false);
            return updated ? string.Empty : AppResources.CannotSave;

        }
        catch (Exception ex)
        {
            log.LogInfo(JsonConvert.SerializeObject(bookingRoom));
            log.LogException(ex);
        }
        return AppResources.CannotSave;
    }

    /// <inheritdoc />
    public async Task CreateDeviceAsync(Device device)
    {
        // No training or login check here; the POST helper renews the token when needed. The
        // returned list, null on failure, is passed straight to InitDbDevices.
        var client = GetHttpClient();
        var devices = await DeserializeDataFromPostResponseAsync<IEnumerable<ApiDevice>>(client, "admin/CreateAppDevice",
            CancellationToken.None, device).ConfigureAwait(false);
        databaseRepository.InitDbDevices(devices);
    }

    /// <inheritdoc />
    public async Task<bool> SyncLocalCustomersUpload()
    {
        // Sends all pending customers to the local server in one request and stores the customers
        // it returns; false when there is no local server or the request fails.
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            var customers = await databaseRepository.IntegrateCustomers().ConfigureAwait(false);
            var response = await client.PostAsync("billing/UpdateCustomer", GetStringContent(customers)).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var updatedCustomers = JsonConvert.DeserializeObject<IEnumerable<Customer>>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                await databaseRepository.IntegrateCustomerUpdateLocal(updatedCustomers).ConfigureAwait(false);
                return true;
            }
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SyncLocalProductsUpload()
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // True when every page reached the local server.
            var sent = true;
            // The pending count fixes the number of rounds before any batch is read.
            var productsToUpdateCount = await Task.Run(databaseRepository.IntegrateProductsCount).ConfigureAwait(false);

            // Batch size comes from preference "api_products_upload", default 10; a failed batch
            // clears sent but the loop keeps going with the next batch.
            var maxProductsUpload = databaseRepository.GetPreferences("api_products_upload", 10);
            for (var i = 0; i < productsToUpdateCount; i += maxProductsUpload)
            {
                var apiStocksu = await Task.Run(() =>
                {
                    return databaseRepository.IntegrateProducts(maxProductsUpload);

                }).ConfigureAwait(false);

                if (apiStocksu is not null)
                {
                    var response = await client.PostAsync("billing/UpdateProducts", GetStringContent(apiStocksu)).ConfigureAwait(false);
                    sent &= response.IsSuccessStatusCode;
                    if (response.IsSuccessStatusCode)
                    {
                        var productsString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // The local server answers with a product list, which is wrapped in
                        // ApiStocks so the same repository overload stores it.
                        var updatedData = (IEnumerable<Product>)JsonConvert.DeserializeObject(productsString, typeof(IEnumerable<Product>));

                        await Task.Run(() =>
                        {
                            databaseRepository.IntegrateProducts(new ApiStocks() { Products = updatedData });
                        }).ConfigureAwait(false);
                    }
                }
            }
            return sent;
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SyncLocalProductCategoriesUpload()
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            var apiStocks = await Task.Run(databaseRepository.IntegrateStocksTables).ConfigureAwait(false);
            
            // Sends the local classification tables; on success the same data that was sent, not a
            // server answer, is handed to IntegrateProducts.
            var response = await client.PostAsync("billing/UpdateProductCategories", GetStringContent(apiStocks)).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                await Task.Run(() =>
                {
                    databaseRepository.IntegrateProducts(apiStocks);
                }).ConfigureAwait(false);
                return true;
            }
        }
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SyncLocalSuppliers(IEnumerable<Supplier> suppliers)
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // True when the local server took the suppliers.
            return (await client.PostAsync("billing/UpdateSuppliers", GetStringContent(suppliers)).ConfigureAwait(false)).IsSuccessStatusCode;
        }
        return false;
    }
    /// <inheritdoc />
    public async Task<bool> SyncLocalDocumentsUpload()
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // True when every page reached the local server.
            var sent = true;
            var insertDocuments = await databaseRepository.IntegrateBillingDocumentsInserts().ConfigureAwait(false);
            var updateDocuments = await databaseRepository.IntegrateBillingDocumentsUpdates().ConfigureAwait(false);

            // Batch size comes from preference "api_documents_upload", default 10; for 23 inserts
            // the batches hold 10, 10 and 3, and the status shows 0, 10 and 20 of 23.
            var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);
            int documentosCount = insertDocuments.Count();
            for (var i = 0; i < documentosCount; i += maxDocumentUpload)
            {
                message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture,
                    AppResources.UpdatingBillingDocuments, i, documentosCount));

                var response = await client.PostAsync("billing/UpdateDocument", GetStringContent(insertDocuments.Skip(i).Take(maxDocumentUpload))).ConfigureAwait(false);
                sent &= response.IsSuccessStatusCode;
                if (response.IsSuccessStatusCode)
                {
                    var updatedDocuments = (IEnumerable<DocumentHeader>)JsonConvert.DeserializeObject(
                        await response.Content.ReadAsStringAsync().ConfigureAwait(false), typeof(IEnumerable<DocumentHeader>));
                    // Returned documents are written back as inserts in this loop and as updates
                    // in the next; both loops post to the same endpoint.
                    await databaseRepository.IntegrateBillingDocumentsUpdateLocalDocuments(updatedDocuments, null).ConfigureAwait(false);
                }
            }

            documentosCount = updateDocuments.Count();
            for (var i = 0; i < documentosCount; i += maxDocumentUpload)
            {
                message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture,
                    AppResources.UpdatingBillingDocuments, i, documentosCount));

                var response = await client.PostAsync("billing/UpdateDocument", GetStringContent(updateDocuments.Skip(i).Take(maxDocumentUpload))).ConfigureAwait(false);
                sent &= response.IsSuccessStatusCode;
                if (response.IsSuccessStatusCode)
                {
                    var updatedDocuments = (IEnumerable<DocumentHeader>)JsonConvert.DeserializeObject(
                        await response.Content.ReadAsStringAsync().ConfigureAwait(false), typeof(IEnumerable<DocumentHeader>));
                    await databaseRepository.IntegrateBillingDocumentsUpdateLocalDocuments(null, updatedDocuments).ConfigureAwait(false);
                }
            }
            return sent;
        }
        return false;
    }
    /// <inheritdoc />
    public async Task<bool> SyncLocalWorkingDocumentsUpload()
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // True when every page reached the local server.
            var sent = true;
            // Same batching as the billing document upload, without status messages, using the
            // pending-document repository calls.
            var insertDocuments = await databaseRepository.IntegrateBillingPendingDocumentsInserts().ConfigureAwait(false);
            var updateDocuments = await databaseRepository.IntegrateBillingPendingDocumentsUpdates().ConfigureAwait(false);

            var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);
            var numberDocuments = insertDocuments.Count();
            for (var i = 0; i < numberDocuments; i += maxDocumentUpload)
            {
                var response = await client.PostAsync("billing/UpdateWorkingDocument", GetStringContent(insertDocuments.Skip(i).Take(maxDocumentUpload))).ConfigureAwait(false);
                sent &= response.IsSuccessStatusCode;
                if (response.IsSuccessStatusCode)
                {
                    var updatedDocuments = (IEnumerable<DocumentHeader>)JsonConvert.DeserializeObject(
                        await response.Content.ReadAsStringAsync().ConfigureAwait(false), typeof(IEnumerable<DocumentHeader>));
                    await databaseRepository.IntegrateBillingPendingDocumentsUpdateLocalDocuments(updatedDocuments, null).ConfigureAwait(false);
                }
            }

            numberDocuments = updateDocuments.Count();
            for (var i = 0; i < numberDocuments; i += maxDocumentUpload)
            {
                var response = await client.PostAsync("billing/UpdateWorkingDocument", GetStringContent(updateDocuments.Skip(i).Take(maxDocumentUpload))).ConfigureAwait(false);
                sent &= response.IsSuccessStatusCode;
                if (response.IsSuccessStatusCode)
                {
                    var updatedDocuments = (IEnumerable<DocumentHeader>)JsonConvert.DeserializeObject(
                        await response.Content.ReadAsStringAsync().ConfigureAwait(false), typeof(IEnumerable<DocumentHeader>));
                    await databaseRepository.IntegrateBillingPendingDocumentsUpdateLocalDocuments(null, updatedDocuments).ConfigureAwait(false);
                }
            }
            return sent;
        }
        return false;
    }

    /// <inheritdoc />
    public async Task SyncLocalProductsDownload(DateTime? lastUpdate = null)
    {
        var client = GetLocalHttpClient();
        if (client is null)
        {
            return;
        }
        HttpResponseMessage response;

        // Without a date, the stored products date is used; a caller may pass another starting
        // date.
        if (lastUpdate is null)
        {
            var lastData = databaseRepository.GetLastUpdateDate();
            lastUpdate = lastData.LastUpdateProductsDate;
        }

        int numberOfRecords = 0;

        FilterModel pagger = new()
        {
            LastUpdateDate = lastUpdate.Value,
            Skip = 0,
            Take = 150
        };

        // The count and each page are posted as a bare FilterModel, not through the wrapper. A
        // failed count or a body that is not an integer leaves the count at 0, so no pages are
        // requested.
        response = await client.PostAsync("billing/GetProductsCount", GetStringContent(pagger)).ConfigureAwait(false);
        if (response.IsSuccessStatusCode)
        {
            _ = int.TryParse(await response.Content.ReadAsStringAsync().ConfigureAwait(false), out numberOfRecords);
        }

        // The loop counter and pagger.Skip advance together by Take: for 320 products the pages
        // start at 0, 150 and 300, and a failed page is skipped.
        for (var i = 0; i < numberOfRecords; i += pagger.Take)
        {
            log.LogInfo(string.Format("Sync products: page {0}", i));
            message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.GettingProducts, pagger.Skip, numberOfRecords));
            response = await client.PostAsync("billing/GetProductsRange", GetStringContent(pagger)).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var products = JsonConvert.DeserializeObject<IEnumerable<Product>>(json);
                await databaseRepository.InitDbProductsAsync(new ApiStocks() { Products = products }).ConfigureAwait(false);
                // Each page's raw JSON is logged after it is stored.
                log.LogInfo(json);
            }
            pagger.Skip += pagger.Take;
        }
        message.SetStatusMessage(string.Empty);
    }

    /// <inheritdoc />
    public async Task SyncLocalProductCategoriesDowload()
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // A GET with no filter; the answer is stored as a whole when the request succeeds.
            var response = await client.GetAsync("billing/GetProductsCategories").ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var stocks = JsonConvert.DeserializeObject<ApiStocks>(json);
                await databaseRepository.InitDbProductsAsync(stocks).ConfigureAwait(false);
            }
        }
    }

    /// <inheritdoc />
    public async Task SyncLocalTablesDowload()
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // Tables and rooms are fetched separately, so a failure of the first does not stop the
            // second.
            var response = await client.GetAsync("billing/GetTables").ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var tables = JsonConvert.DeserializeObject<IEnumerable<Table>>(json);
                await databaseRepository.InitDbTablesAsync(tables).ConfigureAwait(false);
            }

            response = await client.GetAsync("billing/GetRooms").ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var rooms = JsonConvert.DeserializeObject<IEnumerable<Room>>(json);
                await databaseRepository.InitDbRoomsAsync(rooms).ConfigureAwait(false);
            }
        }
    }

    /// <inheritdoc />
    public async Task SyncLocalCustomersDownload(DateTime? lastUpdate = null)
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            HttpResponseMessage response;

            // Mirrors the product download, starting from the stored customer date and paging 150
            // customers at a time.
            if (lastUpdate is null)
            {
                var lastData = databaseRepository.GetLastUpdateDate();
                lastUpdate = lastData.LastUpdateCustomerDate;
            }

            int numberOfRecords = 0;

            FilterModel pagger = new()
            {
                LastUpdateDate = lastUpdate.Value,
                Skip = 0,
                Take = 150
            };

            response = await client.PostAsync("billing/GetCustomersCount", GetStringContent(pagger)).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                _ = int.TryParse(await response.Content.ReadAsStringAsync().ConfigureAwait(false), out numberOfRecords);
            }

            for (var i = 0; i < numberOfRecords; i += pagger.Take)
            {
                message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.GettingCustomers, pagger.Skip, numberOfRecords));
                response = await client.PostAsync("billing/GetCustomersRange", GetStringContent(pagger)).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    var apiCustomer = JsonConvert.DeserializeObject<ApiCustomersModel>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                    await databaseRepository.InitDbCustomersAsync(apiCustomer).ConfigureAwait(false);
                }
                pagger.Skip += pagger.Take;
            }
            message.SetStatusMessage(string.Empty);
        }
    }

    /// <inheritdoc />
    public async Task SyncLocalDocumentsDownload(DateTime? lastUpdate = null)
    {
        var client = GetLocalHttpClient();
        if (client is not null)
        {
            // Mirrors the product download, starting from the stored billing date and paging 150
            // documents at a time.
            if (lastUpdate is null)
            {
                var lastData = databaseRepository.GetLastUpdateDate();
                lastUpdate = lastData.LastUpdateBillingDate;
            }

            int numberOfRecords = 0;

            FilterModel pagger = new()
            {
                Skip = 0,
                Take = 150,
                LastUpdateDate = lastUpdate.Value
            };

            var response = await client.PostAsync("billing/GetDocumentsCount", GetStringContent(pagger)).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                _ = int.TryParse(await response.Content.ReadAsStringAsync().ConfigureAwait(false), out numberOfRecords);
            }

            for (var i = 0; i < numberOfRecords; i += pagger.Take)
            {
                message.SetStatusMessage(string.Format(CultureInfo.CurrentCulture, AppResources.UpdatingBillingDocuments, pagger.Skip, numberOfRecords));
                response = await client.PostAsync("billing/GetDocumentsRange", GetStringContent(pagger)).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    var documents = (IEnumerable<DocumentHeader>)JsonConvert.DeserializeObject(
                        await response.Content.ReadAsStringAsync().ConfigureAwait(false), typeof(IEnumerable<DocumentHeader>));
                    await databaseRepository.InitDbDocumentsAsync(documents).ConfigureAwait(false);
                }
                pagger.Skip += pagger.Take;
            }
            message.SetStatusMessage(string.Empty);
        }
    }

    /// <inheritdoc />
    public async Task<(IEnumerable<DocumentHeader>, string)> SyncLocalWorkingDocuments()
    {
        var httpClient = GetLocalHttpClient();
        if (httpClient is not null)
        {
            // Sends the SystemModifiedDate and DeviceId pairs from GetLastPendingDocumentDates,
            // and stores whatever the local server returns as working documents, returning them
            // with an empty message.
            var pendingDocumentDates = databaseRepository.GetLastPendingDocumentDates().Select(d => new
            {
                d.SystemModifiedDate,
                d.DeviceId
            });
            string docs = JsonConvert.SerializeObject(pendingDocumentDates);

            var response = await httpClient.PostAsync("billing/GetPendingDocuments", new StringContent(docs, Encoding.UTF8, "application/json")).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var documents = JsonConvert.DeserializeObject<IEnumerable<DocumentHeader>>(responseData);
                await databaseRepository.InitDbWorkingDocumentsAsync(documents).ConfigureAwait(false);
                return (documents, string.Empty);
            }

            // A 401 gets a fixed Portuguese message, other failures return the HTTP reason phrase,
            // and a missing local server gives a third fixed message.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return (null, "Não foi possível autenticar no servidor local");
            }
            return (null, response.ReasonPhrase);
        }

        return (null, "Não foi possível ligar ao servidor local");
    }

    /// <inheritdoc />
    public async Task<EvneZo.AT.Client.TransportWS.StockMovementResponse> TransportDocumentComunicateAT(EvneZo.AT.Client.TransportWS.StockMovement stockMovement)
    {
        // Goes through the POST helper with no training or login check of its own; the answer is
        // null when the call fails.
        var client = GetHttpClient();
        return await DeserializeDataFromPostResponseAsync<EvneZo.AT.Client.TransportWS.StockMovementResponse>(client, "billing/TransportDocumentComunicateAT",
                CancellationToken.None, stockMovement).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<ViesData> GetViesData(string vatNumber, string countryCode)
    {
        // Starts as invalid with the caller's country and number, so a failed lookup still returns
        // an object; on success the name, address and validity come from the VIES checkVat answer.
        var viesData = new ViesData()
        {
            Valid = false,
            CountryCode = countryCode,
            VatNumber = vatNumber
        };
        try
        {
            // A new service client is created and disposed for each call.
            using var client = new ServiceVies.checkVatPortTypeClient();
            var response = await client.checkVatAsync(new ServiceVies.checkVatRequest()
            {
                countryCode = countryCode,
                vatNumber = vatNumber
            }).ConfigureAwait(false);
            viesData.Name = response.name;
            viesData.Address = response.address;
            viesData.Valid = response.valid;
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }
        return viesData;
    }

    /// <summary>
    /// Check internet access
    /// </summary>
    public bool IsNetworkAvailable()
    {
        // GetIsNetworkAvailable reports whether any network interface is up, which does not prove
        // that the server or the internet can be reached.
        if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Posts documents in batches of the "api_documents_upload" preference, default 10, and gathers
    /// every batch the server answers with a non-empty list; batches without an answer are left
    /// out, so the result can be shorter than the input. 25 documents give batches of 10, 10 and 5.
    /// </summary>
    private async Task<IList<DocumentHeader>> UploadDocumentInsert(HttpClient client, IEnumerable<DocumentHeader> documentToUpload)
    {
        var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);

        List<DocumentHeader> documentsReturned = new();
        var count = documentToUpload.Count();

        for (var i = 0; i < count; i += maxDocumentUpload)
        {
            var updatedDocuments = await DeserializeDataFromPostResponseAsync<IList<DocumentHeader>>(client, "billing/CreateBillingDocuments",
                CancellationToken.None, documentToUpload.Skip(i).Take(maxDocumentUpload)).ConfigureAwait(false);
            if (updatedDocuments is not null && updatedDocuments.Count > 0)
            {
                documentsReturned.AddRange(updatedDocuments);
            }
        }

        return documentsReturned;
    }

    /// <summary>
    /// Same batching as UploadDocumentInsert, posting to billing/UpdateBillingDocuments.
    /// </summary>
    private async Task<IList<DocumentHeader>> UploadDocumentUpdate(HttpClient client, IEnumerable<DocumentHeader> documentToUpload)
    {
        var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);

        List<DocumentHeader> documentsReturned = new();
        var count = documentToUpload.Count();

        for (var i = 0; i < count; i += maxDocumentUpload)
        {
            var updatedDocuments = await DeserializeDataFromPostResponseAsync<IList<DocumentHeader>>(client, "billing/UpdateBillingDocuments",
                CancellationToken.None, documentToUpload.Skip(i).Take(maxDocumentUpload)).ConfigureAwait(false);
            if (updatedDocuments is not null && updatedDocuments.Count > 0)
            {
                documentsReturned.AddRange(updatedDocuments);
            }
        }

        return documentsReturned;
    }

    /// <summary>
    /// Same batching, posting new pending documents to billing/CreateBillingWorkingDocuments.
    /// </summary>
    private async Task<IList<DocumentHeader>> UploadWorkingDocumentInsert(HttpClient client, IEnumerable<DocumentHeader> documentToUpload)
    {
        var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);

        List<DocumentHeader> documentsReturned = new();
        var count = documentToUpload.Count();

        for (var i = 0; i < count; i += maxDocumentUpload)
        {
            var updatedDocuments = await DeserializeDataFromPostResponseAsync<IList<DocumentHeader>>(client, "billing/CreateBillingWorkingDocuments",
                CancellationToken.None, documentToUpload.Skip(i).Take(maxDocumentUpload)).ConfigureAwait(false);
            if (updatedDocuments is not null && updatedDocuments.Count > 0)
            {
                documentsReturned.AddRange(updatedDocuments);
            }
        }

        return documentsReturned;
    }

    /// <summary>
    /// Same batching for customer payments, posting to billing/UpdateCustomerPayments.
    /// </summary>
    private async Task<IList<CustomerPayment>> UploadCustomerPayments(HttpClient client, IEnumerable<CustomerPayment> customerPayments)
    {
        var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);

        List<CustomerPayment> dataReturned = new();
        var count = customerPayments.Count();

        for (var i = 0; i < count; i += maxDocumentUpload)
        {
            var updatedCustomerPayments = await DeserializeDataFromPostResponseAsync<IList<CustomerPayment>>(client, "billing/UpdateCustomerPayments",
                CancellationToken.None, customerPayments.Skip(i).Take(maxDocumentUpload)).ConfigureAwait(false);
            if (updatedCustomerPayments is not null && updatedCustomerPayments.Count > 0)
            {
                dataReturned.AddRange(updatedCustomerPayments);
            }
        }

        return dataReturned;
    }

    /// <summary>
    /// Same batching, posting changed pending documents to billing/UpdateBillingWorkingDocuments.
    /// </summary>
    private async Task<IList<DocumentHeader>> UploadWorkingDocumentUpdate(HttpClient client, IEnumerable<DocumentHeader> documentToUpload)
    {
        var maxDocumentUpload = databaseRepository.GetPreferences("api_documents_upload", 10);

        List<DocumentHeader> documentsReturned = new();
        var numberDocuments = documentToUpload.Count();

        for (var i = 0; i < numberDocuments; i += maxDocumentUpload)
        {
            var updatedDocuments = await DeserializeDataFromPostResponseAsync<IList<DocumentHeader>>(client, "billing/UpdateBillingWorkingDocuments",
                CancellationToken.None, documentToUpload.Skip(i).Take(maxDocumentUpload)).ConfigureAwait(false);
            if (updatedDocuments is not null && updatedDocuments.Count > 0)
            {
                documentsReturned.AddRange(updatedDocuments);
            }
        }

        return documentsReturned;
    }

    /// <summary>
    /// Returns true at once when a token not expiring within a minute is held; resetAuthToken
    /// forces a new login, as after a 401. A successful login replaces the token, stores it and
    /// returns its Authenticated flag; a failed status or an exception returns false and keeps the
    /// old token.
    /// </summary>
    private async Task<bool> Authenticate(bool resetAuthToken = false)
    {
        // ??= loads the stored token only while none is held in memory.
        authToken ??= await databaseRepository.GetAuthTokenAsync().ConfigureAwait(false);
        if (!resetAuthToken && CheckAuthToken())
        {
            return true;
        }

        var settings = localSettings.GetLocalSettings();

        try
        {
            // AppLocalCode holds a base64-encoded 16-byte Guid, and AppServerCode a Guid string;
            // both are sent in the "N" form of 32 hex digits without dashes. A missing or
            // malformed setting (a device not registered yet) is a failed login.
            var localId = new Guid(Convert.FromBase64String(settings.AppLocalCode)).ToString("N");
            var serverId = Guid.Parse(settings.AppServerCode).ToString("N");

            // The login request is built with GetHttpClient, so it carries the previous bearer
            // header when one is held.
            var client = GetHttpClient();
            var endpoint = JsonConvert.SerializeObject(new { deviceLocalId = localId, deviceServerId = serverId });

            using var response = await client.PostAsync("Account/Login", new StringContent(endpoint, Encoding.UTF8, "application/json")).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                authToken = JsonConvert.DeserializeObject<AuthToken>(responseData);
                await databaseRepository.SaveAuthTokenAsync(authToken).ConfigureAwait(false);
                // The token is stored whether or not the server marked it Authenticated; that flag
                // alone decides the result.
                return authToken.Authenticated;
            }
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return false;
    }

    /// <summary>
    /// forceUpdate starts from a new LastUpdateDates instead of the stored dates; both paths pass
    /// through NormalizeDates before use.
    /// </summary>
    private LastUpdateDates GetLastUpdateDate(bool forceUpdate)
    {
        LastUpdateDates lastUpdate = new();

        if (!forceUpdate)
        {
            lastUpdate = databaseRepository.GetLastUpdateDate();
        }
        lastUpdate.NormalizeDates();
        return lastUpdate;
    }

    /// <summary>
    /// A token counts as valid only when its access string is present and it expires more than one
    /// minute after UtcNow; one expiring at 10:00:30 is already rejected at 09:59:45, since
    /// 09:59:45 plus a minute is 10:00:45.
    /// </summary>
    private bool CheckAuthToken()
    {
        if (authToken is null || string.IsNullOrWhiteSpace(authToken.AccessToken)
            || authToken.Expiration <= DateTime.UtcNow.AddMinutes(1))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sends a GET and deserializes the body into T with the shared settings; a non-success status
    /// is logged with its code and reason and gives default(T), as does an exception. There is no
    /// token renewal or retry here, and the wrapper is not sent.
    /// </summary>
    private async Task<T> DeserializeDataFromGetResponseAsync<T>(HttpClient client, string uri, CancellationToken cancellationToken)
    {
        try
        {
            using var responseMessage = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            if (!responseMessage.IsSuccessStatusCode || responseMessage.StatusCode == HttpStatusCode.BadRequest)
            {
                log.LogInfo("Call web server result: " + (int)responseMessage.StatusCode + " " + responseMessage.ReasonPhrase);
                return default;
            }
            return JsonConvert.DeserializeObject<T>(await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false), jsonSerializer);
        }
        catch (Exception ex)
        {
            log.LogInfo("Exception on DeserializeDataFromGetResponseAsync");
            log.LogException(ex);
        }
        return default;
    }

    /// <summary>
    /// Renews the token if needed, puts the serialized data, or null, into the wrapper's Json and
    /// posts the whole wrapper. Success deserializes the body into T; a 401 forces a new login and
    /// repeats the post once; other failures and exceptions give default(T), which is null, 0 or
    /// false depending on T, so a failed count reads as 0 and its paging loop runs no pages.
    /// </summary>
    private async Task<T> DeserializeDataFromPostResponseAsync<T>(HttpClient client, string uri, CancellationToken cancellationToken, object data = null, int maxDepth = 0)
    {
        if (maxDepth > 0)
        {
            // A positive maxDepth is written into the shared settings and stays there for later
            // calls.
            jsonSerializer.MaxDepth = maxDepth;
        }

        try
        {
            // The client passed in was built before this renewal, so the first attempt still uses
            // the header it was made with; a 401 then leads to the retry below.
            if (!CheckAuthToken())
            {
                _ = await Authenticate().ConfigureAwait(false);
            }

            if (data is not null)
            {
                // The payload travels as a JSON string inside the wrapper, so it is serialized
                // twice: once here and once with the wrapper below.
                apiIntegration.Json = JsonConvert.SerializeObject(data, jsonSerializer);
            }
            else
            { 
                apiIntegration.Json = null;
            }

            var rsp = client.PostAsync(uri, new StringContent(JsonConvert.SerializeObject(
                apiIntegration), Encoding.UTF8,"application/json"), cancellationToken).ConfigureAwait(false);

            using var response = await rsp;
        if (response is not null)
        {
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false), jsonSerializer);
                }

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Authenticate(true) skips the validity check and logs in again; GetHttpClient
                    // then picks up the new token for the single retry.
                    _ = await Authenticate(true).ConfigureAwait(false);
                    client = GetHttpClient();
                    using var newresponse = await client.PostAsync(uri, new StringContent(JsonConvert.SerializeObject(
                        apiIntegration), Encoding.UTF8, "application/json"), cancellationToken).ConfigureAwait(false);
                    if (newresponse is not null && newresponse.IsSuccessStatusCode)
                    {
                        return JsonConvert.DeserializeObject<T>(await newresponse.Content.ReadAsStringAsync().ConfigureAwait(false));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            log.LogException(ex);
        }

        return default;
    }

    /// <summary>
    /// Body for local-server requests: the object is serialized directly with the shared settings,
    /// without the wrapper.
    /// </summary>
    private StringContent GetStringContent(object data)
    {
        return new StringContent(JsonConvert.SerializeObject(data, jsonSerializer), Encoding.UTF8, "application/json");
    }

    private void InitIntegrationData()
    {
        // ??= creates the wrapper only when none exists, so repeated calls keep the current filter
        // values.
        apiIntegration ??= new ApiIntegrationWrapper
        {
            IntegrationData = new FilterModel() 
        };
    }
}
