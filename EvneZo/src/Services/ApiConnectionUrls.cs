namespace EvneZo.Services
{
    /// <summary>
    /// Classe que define todos os Urls de uma API.
    /// </summary>
    public sealed class ApiConnectionUrls
    {
        /// <summary>
        /// OBT: Morada do Servidor.
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// Each call returns a new instance with the fixed ServerUrl. Changing one instance never
        /// affects another.
        /// </summary>
        public static ApiConnectionUrls GetUrls()
        {
            return new ApiConnectionUrls
            {
                ServerUrl = "https://api.pos-server.example"
            };
        }
    }
}
