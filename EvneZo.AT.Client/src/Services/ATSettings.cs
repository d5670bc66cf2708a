namespace EvneZo.AT.Client
{
    using System;
    using System.IO;

    /// <summary>
    /// Addresses of the AT web services in the test and the production environment, and the folder
    /// where the exchanges are logged. Each value starts from the environment variable named beside
    /// it when that is set, and can be changed at run time, so the clients can be pointed at another
    /// host (for example http://127.0.0.1:port/ on this machine). An http address is called without
    /// TLS; an https one with it.
    /// </summary>
    public static class ATSettings
    {
        public static string FaturasTest { get; set; } = Read("EVNEZO_AT_FATURAS_TEST", "https://servicos.portaldasfinancas.gov.pt:700/fews/faturas");

        public static string FaturasProduction { get; set; } = Read("EVNEZO_AT_FATURAS_PRODUCTION", "https://servicos.portaldasfinancas.gov.pt:400/fews/faturas");

        public static string SeriesTest { get; set; } = Read("EVNEZO_AT_SERIES_TEST", "https://servicos.portaldasfinancas.gov.pt:722/SeriesWSService");

        public static string SeriesProduction { get; set; } = Read("EVNEZO_AT_SERIES_PRODUCTION", "https://servicos.portaldasfinancas.gov.pt:422/SeriesWSService");

        public static string TransportTest { get; set; } = Read("EVNEZO_AT_TRANSPORT_TEST", "https://servicos.portaldasfinancas.gov.pt:701/sgdtws/documentosTransporte");

        public static string TransportProduction { get; set; } = Read("EVNEZO_AT_TRANSPORT_PRODUCTION", "https://servicos.portaldasfinancas.gov.pt:401/sgdtws/documentosTransporte");

        public static string ETaxFreeTest { get; set; } = Read("EVNEZO_AT_ETAXFREE_TEST", "https://servicos.portaldasfinancas.gov.pt:725/eTaxFree/TaxFreeService");

        public static string ETaxFreeProduction { get; set; } = Read("EVNEZO_AT_ETAXFREE_PRODUCTION", "https://servicos.portaldasfinancas.gov.pt:425/eTaxFree/TaxFreeService");

        /// <summary>
        /// Where a client created with log = true writes each request and reply as XML.
        /// </summary>
        public static string LogFolder { get; set; } = Read("EVNEZO_AT_LOG_FOLDER", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "ATLogs"));

        private static string Read(string variable, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }
    }
}
