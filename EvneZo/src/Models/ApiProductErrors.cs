using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Erros de sincronização dos produtos
    /// </summary>
    public sealed class ApiProductErrors
    {
        /// <summary>
        /// Holds the product object itself, not just its id, beside the error text.
        /// </summary>
        public Product Product { get; set; }
        public String Error { get; set; }
    }
}
