using EvneZo.AT.Client.TransportWS;
using EvneZo.Models;
using System.Net.NetworkInformation;

namespace EvneZo.Interfaces
{
    /// <summary>
    /// Contract for talking to the central server: registration, first-time integration, table
    /// updates, uploads and downloads, VIES lookups and document reporting to the tax authority.
    /// </summary>
    public interface IApiService
    {
        string ServerUrl { get; set; }
        string LocalServerUrl { get; set; }
        bool MainDevice { get; set; }
        string ConnectionMessage { get; set; }
        void CloseApi();

        /// <summary>
        /// Obtém informação de base de dados relativos a algum código postal.
        /// </summary>
        /// <param name="code">Código postal na expressão _____-___. Onde os caratere "_" são numéricos do 0 a 9.</param>
        Task<IEnumerable<ZipCode>> GetZipCode(string code, CancellationToken cancellationToken);

        /// <summary>
        /// Obtém parâmetros de conta de email da organização para registar novas empresas.
        /// </summary>
        Task<RegisterAccountData?> GetRegisterAccountData();

        /// <param name="username">Email do utilizador</param>
        Task<bool> AuthenticateLocalAsync(string username, string password);

        /// <summary>
        /// Registar empresa/organização no servidor da empresa EvneZo.
        /// </summary>
        /// <param name="registration">Dados da empresa</param>
        Task<string?> Register(Registration registration);

        /// <summary>
        /// Verificar de tempos a tempos se nova versão o serviço API e/ou dlls das bibliotecas.
        /// </summary>
        Task CheckServerRequest();

        /// <summary>
        /// Testa ping ao servidor, para verificar conexão à internet e EvneZo
        /// </summary>
        Task<PingReply> Ping(string who);

        /// <summary>
        /// Integrar dados de facturação, utilizado pelo POS quando se liga na primeira vez.
        /// </summary>
        Task<string?> IntegrateBillingDataAsync();

        /// <summary>
        /// Integrar dados de clientes, utilizado pelo POS quando se liga na primeira vez.
        /// </summary>
        Task<string?> IntegrateCustomersDataAsync();

        /// <summary>
        /// Integrar dados de artigos e serviços, utilizado pelo POS quando se liga na primeira vez.
        /// </summary>
        Task<string?> IntegrateProductsDataAsync();

        /// <summary>
        /// Obtêm tabela de módulos de base dados, da empresa EvneZo.
        /// </summary>
        Task<string?> UpdateDatabaseModulesAsync();

        /// <summary>
        /// Obtêm tabela de intermediários da agência para a fatura eletrónica, da empresa EvneZo.
        /// </summary>
        Task<string?> UpdateEletronicBillingBrokersAsync();
        /// <summary>
        /// The refresh flags pick which data groups to pull; all default to true, so omitting them
        /// refreshes everything.
        /// </summary>
        Task<string?> UpdateDatabaseAsync(bool forceUpdate, CancellationToken cancellationToken, bool refreshOrg = true, bool refreshCus = true, bool refreshRep = true, bool refreshPro = true, bool refreshBil = true);
        Task<string?> UpdateDatabaseOrgAsync(bool forceUpdate);
        Task<string?> UpdateDatabaseBillingAsync(bool forceUpdate);
        Task<string?> UpdateDatabaseProductsAsync(bool forceUpdate);
        Task<string?> UpdateDatabaseLocalFilesAsync();
        Version GetCurrentVersion();
        Task<DevicesVersion?> CheckForUpdatesAsync();
        Task<string?> RegisterDeviceAsync(string deviceName, string username, string password);
        Task<string?> GetPaymentMechanisms(IEnumerable<PaymentMechanism> paymentMechanisms);
        Task<string?> GetVats(IEnumerable<Vat> vats);
        Task<string?> GetTaxExemptions();
        Task<string?> GetRetentionTaxes(IEnumerable<RetentionTax> retentions);
        Task<string?> UpdateUsers(User user);
        Task<string?> GetUsers();
        Task<string?> GetBillingNumbers();
        Task<string?> GetCurrencies();
        Task<string?> GetInternalBillingNumbers();
        Task<string?> CreateInternalBillingNumber(InternalBillingNumber billingNumber);

        /// <returns>
        /// Item1 é a mensagem do resultado do processo. Porque pode ser sucesso ou não menscionando o erro.
        /// <para />
        /// Item2 é a factura nulla ou com o id devolvido pelo servidor.
        /// </returns>
        Task<(string result, BillingNumber? billingNumber)> CreateBillingNumber(BillingNumber billingNumber);
        /// <summary>
        /// Returns the same pair as CreateBillingNumber: a result message and the billing number or
        /// null.
        /// </summary>
        Task<(string result, BillingNumber? billingNumber)> UpdateBillingNumberAsync(BillingNumber billingNumber);
        Task<bool> GetEmailTemplates();
        Task<EmailConfig?> GetSystemEmailConfig();
        Task<EmailConfiguration?> CheckEmailConfig(string username, CancellationToken cancellationToken);
        Task<bool> GetFiscalComunication();
        Task<bool> UpdateFiscalComunication(FiscalComunication fiscalComunication);
        Task<string?> DeleteLocalProductCategoriesToServer(ProductCategories productCategory);
        Task<string?> DeleteLocalProductSubCategoriesToServer(SubCategories productCategory);
        Task<bool> UpdateOrganizationAddress(Address address);
        Task<bool> UpdateOrganizationContact(Contact contact);
        /// <summary>
        /// forceUpdate here and in the UpdateDatabase calls forces a refresh instead of an
        /// incremental one.
        /// </summary>
        Task<bool> RefreshBookings(bool forceUpdate);
        Task<bool> SaveLocalBookingAdmissionToServer(BookingAdmission bookingAdmission);
        /// <summary>
        /// Accepts several rooms in one call.
        /// </summary>
        Task<bool> SaveLocalBookingRoomToServer(params BookingRoom[] bookingRoom);
        Task<string?> DeleteBookingAdmissionToServer(BookingAdmission bookingAdmission);
        Task<string?> DeleteBookingRoomToServer(BookingRoom bookingRoom);
        Task CreateDeviceAsync(Device device);

        /// <returns>True if there is connection to the internet</returns>
        bool IsNetworkAvailable();

        /// <summary>
        /// Verificar se contribuinte se encontra válido, consultando o webservice Vies
        /// </summary>
        /// <returns>ViesData with isValid</returns>
        Task<ViesData> GetViesData(string vatNumber, string countryCode);
        /// <summary>
        /// Reports a stock movement (transport document) to the tax authority's web service.
        /// </summary>
        Task<StockMovementResponse> TransportDocumentComunicateAT(StockMovement stockMovement);
        Task<bool> SyncLocalCustomersUpload();
        Task<bool> SyncLocalProductsUpload();
        Task<bool> SyncLocalProductCategoriesUpload();
        Task<bool> SyncLocalSuppliers(IEnumerable<Supplier> suppliers);
        Task<bool> SyncLocalDocumentsUpload();
        Task<bool> SyncLocalWorkingDocumentsUpload();
        /// <summary>
        /// A null lastUpdate leaves the download range to the implementation; a date limits it to
        /// changes after that point.
        /// </summary>
        Task SyncLocalProductsDownload(DateTime? lastUpdate = null);
        Task SyncLocalProductCategoriesDowload();
        Task SyncLocalTablesDowload();
        Task SyncLocalCustomersDownload(DateTime? lastUpdate = null);
        Task SyncLocalDocumentsDownload(DateTime? lastUpdate = null);
        /// <summary>
        /// docs may be null; result carries the outcome message.
        /// </summary>
        Task<(IEnumerable<DocumentHeader>? docs, string result)> SyncLocalWorkingDocuments();
    }
}
