using System.Collections.Generic;
using System.Linq;

namespace EvneZo.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>True for null or for a sequence without items.</summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source is null || !source.Any();
        }
    }
}
