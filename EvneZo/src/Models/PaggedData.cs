namespace EvneZo.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Classe genérica para suportar as views com várias linhas
    /// Assim evita-se carregar todos os dados 
    /// </summary>
    public sealed class PaggedData<T>
    {
        /// <summary>
        /// The total row count, which can be larger than Data since Data holds only the current
        /// page.
        /// </summary>
        public int NumberOfRows { get; set; }

        public IList<T> Data { get; set; }
    }
}
