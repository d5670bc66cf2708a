namespace EvneZo.Models
{
    /// <summary>
    /// Resultado de uma operação com retorno de dados
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class OperationDataResult<T> : OperationResult
    {
        /// <summary>
        /// Dados a retornar
        /// </summary>
        public T Data { get; set; }
    }
}
