namespace EvneZo.Models
{
    /// <summary>
    /// Wrapper para a troca de via API SOAP
    /// </summary>
    public sealed class ApiIntegrationWrapper
    {
        /// <summary>
        /// Filtro de dados
        /// </summary>
        public FilterModel IntegrationData { get; set; }

        /// <summary>
        /// Dados Json a enviar
        /// </summary>
        public string Json { get; set; }
    }
}
