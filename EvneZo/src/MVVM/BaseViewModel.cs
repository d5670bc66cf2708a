using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.SAFE.Services;

namespace EvneZo.MVVM
{
    /// <summary>
    /// This is the base for all view models. Every service is resolved lazily from AppBootstrap the
    /// first time it is used, and then kept for the life of the instance. Services that a view
    /// model never touches are never resolved.
    /// </summary>
    public abstract class BaseViewModel : BindableBase
    {
        /// <summary>
        /// The api service
        /// </summary>
        private IApiService apiService;

        /// <summary>
        /// The cache service
        /// </summary>
        private ICacheService cacheService;

        /// <summary>
        /// The Data Sync Service
        /// </summary>
        private IDataSyncService dataSyncService;

        /// <summary>
        /// The Database Service
        /// </summary>
        private IDatabaseRepository databaseRepository;

        /// <summary>
        /// The ecommerce service
        /// </summary>
        private IEcommerceService ecommerceService;

        /// <summary>
        /// The electronic billing service
        /// </summary>
        private IElectronicBillingService electronicBillingService;

        /// <summary>
        /// The email service
        /// </summary>
        private IEmailService emailService;

        /// <summary>
        /// The file service
        /// </summary>
        private IFileService fileService;

        /// <summary>
        /// The image service
        /// </summary>
        private IImageService imageService;

        /// <summary>
        /// The fiscal comunication service
        /// </summary>
        private IFiscalComunicationService fiscalComunicationService;

        /// <summary>
        /// The hash service
        /// </summary>
        private IHashService hashService;        

        /// <summary>
        /// The Local Settings Manager
        /// </summary>
        private ILocalSettingsManager localSettingsManager;

        /// <summary>
        /// The logger service
        /// </summary>
        private ILoggerService loggerService;

        /// <summary>
        /// The notification service
        /// </summary>
        private INotificationService notificationService;

        /// <summary>
        /// The Main Window
        /// </summary>
        private IMainWindow mainWindow;

        /// <summary>
        /// The Main Notification Service
        /// </summary>
        private IMainNotificationService mainNotificationService;

        /// <summary>
        /// The Menu Cache
        /// </summary>
        private IMenuCache menuCache;

        /// <summary>
        /// The printing service
        /// </summary>
        private IPrintingService printingService;

        /// <summary>
        /// The Database Service
        /// </summary>
        private ISaftRepository saftRepository;

        /// <summary>
        /// The updater
        /// </summary>
        private IUpdater updater;

        /// <summary>
        /// The weight scale service
        /// </summary>
        private IWeightScaleService weightScaleService;

        /// <summary>
        /// The screen Display service
        /// </summary>
        private ICustomerDisplayService customerDisplayService;

        /// <summary>
        /// The printer service
        /// </summary>
        private IPrinterService printerService;

        /// <summary>
        /// The report editor service
        /// </summary>
        private IReportEditor reportEditor;

        /// <summary>
        /// The Theme Service
        /// </summary>
        private IThemeService themeService;

        /// <summary>
        /// The clipboard service
        /// </summary>
        private IClipboardService clipboardService;

        /// <summary>
        /// The validations Service
        /// </summary>
        private IValidationsService validationsService;

        /// <summary>
        /// The screen service
        /// </summary>
        private IScreenService screenService;

        /// <summary>
        /// The Certificate Service
        /// </summary>
        private ICertificateService certificateService;

        /// <summary>
        /// The Coiner Machine
        /// </summary>
        private ICoinerMachine coinerMachine;

        /// <summary>
        /// The Document Sign SAFE
        /// </summary>
        private IDocumentSignSAFE documentSignSAFE;

        /// <summary>
        /// The Database Service
        /// </summary>
        private SAFE.Services.IDatabaseService safeDatabaseService;

        #region Services 
        /// <summary>
        /// The pattern is the same for every property below: return the cached field, or resolve it
        /// once and store it. Resolving is not locked, so two threads reading the property together
        /// may each resolve it. What they get back depends on how the type is registered.
        /// </summary>
        protected IApiService ApiService => apiService ?? (apiService = AppBootstrap.Resolve<IApiService>());        

        protected ICacheService CacheService => cacheService ?? (cacheService = AppBootstrap.Resolve<ICacheService>());

        protected IDataSyncService DataSyncService => dataSyncService ?? (dataSyncService = AppBootstrap.Resolve<IDataSyncService>());

        protected IDatabaseRepository DatabaseRepository => databaseRepository ?? (databaseRepository = AppBootstrap.Resolve<IDatabaseRepository>());

        protected IEcommerceService EcommerceService => ecommerceService ?? (ecommerceService = AppBootstrap.Resolve<IEcommerceService>());

        protected IElectronicBillingService ElectronicBillingService => electronicBillingService ?? (electronicBillingService = AppBootstrap.Resolve<IElectronicBillingService>());

        protected IEmailService EmailService => emailService ?? (emailService = AppBootstrap.Resolve<IEmailService>());

        protected IImageService ImageService => imageService ?? (imageService = AppBootstrap.Resolve<IImageService>());

        protected IFileService FileService => fileService ?? (fileService = AppBootstrap.Resolve<IFileService>());

        protected IFiscalComunicationService FiscalComunicationService => fiscalComunicationService ?? (fiscalComunicationService = AppBootstrap.Resolve<IFiscalComunicationService>());

        protected IHashService HashService => hashService ?? (hashService = AppBootstrap.Resolve<IHashService>());        

        protected ILocalSettingsManager LocalSettingsManager => localSettingsManager ?? (localSettingsManager = AppBootstrap.Resolve<ILocalSettingsManager>());

        protected ILoggerService LoggerService => loggerService ?? (loggerService = AppBootstrap.Resolve<ILoggerService>());

        protected INotificationService NotificationService => notificationService ?? (notificationService = AppBootstrap.Resolve<INotificationService>());

        /// <summary>
        /// Dialog and status calls on this class and its subclasses all go through this instance.
        /// </summary>
        protected IMainWindow MainWindow => mainWindow ?? (mainWindow = AppBootstrap.Resolve<IMainWindow>());

        protected IMainNotificationService MainNotificationService => mainNotificationService ?? (mainNotificationService = AppBootstrap.Resolve<IMainNotificationService>());

        protected IMenuCache MenuCache => menuCache ?? (menuCache = AppBootstrap.Resolve<IMenuCache>());

        protected IPrintingService PrintingService => printingService ?? (printingService = AppBootstrap.Resolve<IPrintingService>());

        protected ISaftRepository SaftRepository => saftRepository ?? (saftRepository = AppBootstrap.Resolve<ISaftRepository>());

        protected IUpdater Updater => updater ?? (updater = AppBootstrap.Resolve<IUpdater>());

        protected IWeightScaleService WeightScaleService => weightScaleService ?? (weightScaleService = AppBootstrap.Resolve<IWeightScaleService>());

        protected ICustomerDisplayService CustomerDisplayService => customerDisplayService ?? (customerDisplayService = AppBootstrap.Resolve<ICustomerDisplayService>());

        protected IPrinterService PrinterService => printerService ?? (printerService = AppBootstrap.Resolve<IPrinterService>());

        protected IReportEditor ReportEditor => reportEditor ?? (reportEditor = AppBootstrap.Resolve<IReportEditor>());

        protected IThemeService ThemeService => themeService ?? (themeService = AppBootstrap.Resolve<IThemeService>());

        protected IClipboardService ClipboardService => clipboardService ?? (clipboardService = AppBootstrap.Resolve<IClipboardService>());

        protected IValidationsService ValidationsService => validationsService ?? (validationsService = AppBootstrap.Resolve<IValidationsService>());        

        /// <summary>
        /// This property is public, unlike the other service properties, so views and other objects
        /// can reach it as well.
        /// </summary>
        public IScreenService ScreenService => screenService ?? (screenService = AppBootstrap.Resolve<IScreenService>());

        protected ICertificateService CertificateService => certificateService ?? (certificateService = AppBootstrap.Resolve<ICertificateService>());

        /// <summary>
        /// This returns whichever ICoinerMachine implementation is registered, such as Cashlogy or
        /// Alice.
        /// </summary>
        protected ICoinerMachine CoinerMachine => coinerMachine ?? (coinerMachine = AppBootstrap.Resolve<ICoinerMachine>());

        protected IDocumentSignSAFE DocumentSignSAFE => documentSignSAFE ?? (documentSignSAFE = AppBootstrap.Resolve<IDocumentSignSAFE>());

        protected SAFE.Services.IDatabaseService SafeDatabaseService => safeDatabaseService ?? (safeDatabaseService = AppBootstrap.Resolve<SAFE.Services.IDatabaseService>());
        #endregion

        /// <summary>
        /// Logs the main window.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void LogMainWindow(string message)
        {
            // This shows the message in the main window's status area rather than writing it to a
            // log.
            this.MainWindow.SetStatusMessage(message);
        }
    }
}
