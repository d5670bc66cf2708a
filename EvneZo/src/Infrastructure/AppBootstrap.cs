using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Services;
using EvneZo.Services.CoinerMachine;
using EvneZo.Services.Database;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using System;
using System.Net.Http;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// The app core's start: creates the real services once and hands them out through
    /// Resolve&lt;T&gt;() (MVVM/BaseViewModel, ValidationsService). The shell (WPF, not part of this
    /// project) calls Start once at start-up and registers its own interfaces in the callback:
    /// IMainWindow, INavigationService, INotificationService, IMainNotificationService,
    /// IClipboardService, IThemeService, IScreenService, IReportEditor and IFileDialogService.
    /// </summary>
    public static class AppBootstrap
    {
        private static IServiceProvider provider;

        /// <summary>
        /// Builds the core. Registrations made in registerShell come last, so the shell may also
        /// replace a core service.
        /// </summary>
        public static void Start(Action<IServiceCollection> registerShell)
        {
            if (provider != null)
            {
                throw new InvalidOperationException("AppBootstrap has already been started.");
            }

            // The SAF-T file is written in code page 1252, which .NET has only through this provider.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            var services = new ServiceCollection();
            RegisterCore(services);
            registerShell?.Invoke(services);
            provider = services.BuildServiceProvider();
        }

        /// <summary>
        /// The registered instance of T. Throws InvalidOperationException when the core has not
        /// been started or when nothing registered T (or one of its constructor arguments).
        /// </summary>
        public static T Resolve<T>()
        {
            if (provider == null)
            {
                throw new InvalidOperationException($"AppBootstrap.Start has not run; cannot resolve {typeof(T).FullName}.");
            }

            return provider.GetRequiredService<T>();
        }

        /// <summary>
        /// Logs through the registered ILoggerService, when there is one (TaskExtensions.SafeFireAndForget).
        /// </summary>
        internal static void LogException(Exception ex)
        {
            provider?.GetService<ILoggerService>()?.LogException(ex);
        }

        private static void RegisterCore(IServiceCollection services)
        {
            // Settings and logging.
            services.AddSingleton<ILocalSettingsManager, LocalSettingsManager>();
            services.AddSingleton(_ => AppSettings.GetAppSettings());
            services.AddSingleton<ILoggerService>(_ => new LoggerService(LogManager.GetLogger("EvneZo")));

            // Local state and crypto.
            services.AddSingleton<ICacheService, CacheService>();
            services.AddSingleton<IHashService, HashService>();
            services.AddSingleton<IHashGenerator>(_ => new HashGenerator(HashGenerator.DefaultKeyPath));
            services.AddSingleton<ICertificateService, CertificateService>();

            // Databases. DatabaseService also needs the shell's IMainNotificationService.
            services.AddSingleton(sp => new DatabaseService(
                sp.GetRequiredService<IHashGenerator>(),
                sp.GetRequiredService<ILocalSettingsManager>(),
                sp.GetRequiredService<ILoggerService>(),
                sp.GetRequiredService<ICacheService>(),
                sp.GetRequiredService<IMainNotificationService>(),
                DatabaseNames.EvneZo));
            services.AddSingleton<IDatabaseRepository>(sp => sp.GetRequiredService<DatabaseService>());
            services.AddSingleton<ISaftRepository>(sp => sp.GetRequiredService<DatabaseService>());
            services.AddSingleton<SAFE.Services.IDatabaseService>(sp => new SAFEDatabaseService(
                sp.GetRequiredService<ILocalSettingsManager>(),
                DatabaseNames.EvneZo));

            // HTTP: ApiService asks the factory for "evnezo" (the central server) and "local"
            // (the main device of the shop). Their addresses are the ones ApiService holds, read
            // each time a client is made, with a trailing "/" so relative paths append.
            services.AddHttpClient("evnezo", (sp, client) =>
                client.BaseAddress = ToBaseAddress(sp.GetRequiredService<IApiService>().ServerUrl));
            services.AddHttpClient("local", (sp, client) =>
                client.BaseAddress = ToBaseAddress(sp.GetRequiredService<IApiService>().LocalServerUrl));
            services.AddSingleton<IApiService, ApiService>();

            // Services.
            services.AddSingleton<IFiscalComunicationService, FiscalComunicationService>();
            services.AddSingleton<IDataSyncService, DataSyncService>();
            services.AddSingleton<IElectronicBillingService, ElectronicBillingService>();
            services.AddSingleton<IEcommerceService, EcommerceService>();
            services.AddSingleton<SAFE.Services.IDocumentSignSAFE, DocumentSignSAFE>();
            services.AddSingleton<IEmailService, EmailService>();
            services.AddSingleton<IImageService, ImageService>();
            services.AddSingleton<IMenuCache, MenuCache>();
            services.AddSingleton<IUpdater, Updater>();
            services.AddSingleton<IValidationsService, ValidationsService>();
            services.AddSingleton<IPrinterService, PrinterService>();
            services.AddSingleton<IPrintingService, PrintingService>();
            services.AddSingleton<IFileService>(sp => new FileService(sp.GetService<IFileDialogService>()));

            // Devices. The scale driver follows the scale configured at the time of asking
            // (Dibal through its TCP connector at the scale's IP/Port, every other protocol on the
            // serial port); so does the cash machine (LocalDevice.CoinerMachineType: Cashlogy at
            // CoinerMachineIP/Port, otherwise Alice, which takes nothing; the payment popup asks
            // it only when a type is set). The customer display writes to the serial port of
            // CacheService.CustomerDisplay, which each call passes.
            services.AddTransient<IWeightScaleService>(sp =>
            {
                IWeightScaleService scale = sp.GetRequiredService<ICacheService>().Scale?.ComunitationProtocol == ScaleProtocol.DIBAL
                    ? new ScaleDibalService()
                    : new ScaleSerialService();
                scale.LogService = sp.GetRequiredService<ILoggerService>();
                return scale;
            });
            services.AddTransient<ICoinerMachine>(sp =>
            {
                LocalDevice device = sp.GetRequiredService<ICacheService>().LocalDevice;
                return device?.CoinerMachineType == CoinerMachineType.Cashlogy
                    ? new Cashlogy { IP = device.CoinerMachineIP, Port = device.CoinerMachinePort }
                    : new Alice();
            });
            services.AddSingleton<ICustomerDisplayService, CustomerDisplayService>();
        }

        private static Uri ToBaseAddress(string url)
        {
            if (string.IsNullOrWhiteSpace(url) || !Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return null;
            }

            return new Uri(url.EndsWith('/') ? url : url + "/");
        }
    }
}
