using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Resultado da sincronzação de produtos
    /// </summary>
    public sealed class ApiProductsUpdateResult
    {
        /// <summary>
        /// Each entry pairs the rejected product with its error text.
        /// </summary>
        public IEnumerable<ApiProductErrors> Errors { get; set; }
    }
}
