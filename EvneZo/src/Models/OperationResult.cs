namespace EvneZo.Models
{
    /// <summary>
    /// Resultado de uma operação
    /// </summary>
    public class OperationResult
    {
        /// <summary>
        /// Se ocorreu um erro
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// Mensagem a enviar
        /// </summary>
        public string Message { get; set; }
    }
}
