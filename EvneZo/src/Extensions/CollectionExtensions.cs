using System;
using System.Collections.Generic;
using System.Linq;

namespace EvneZo.Extensions
{
    public static class CollectionExtensions
    {
        public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // A null or empty source leaves the collection unchanged and returns it, so calls can
            // still be chained.
            if (items == null || !items.Any())
                return collection;

            foreach (var item in items)
                collection.Add(item);

            return collection;
        }

        /// <summary>
        /// Returns index of first item that matches supplied predicate, -1 if not
        /// found.
        /// </summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            for (var i = 0; i < list.Count; i++)
                if (match(list[i]))
                    return i;

            return -1;
        }

        /// <summary>
        /// Find the place to insert a new item into an ordered list
        ///
        /// Adds to the end if not match found
        /// </summary>
        public static void AddOrder<T>(this IList<T> collection, T item, Predicate<T> match)
        {
            // The new item goes before the first existing item the predicate accepts, so the
            // predicate should match items that belong after it.
            var index = collection.FindIndex(n => match(n));

            // Ordering holds only if the list is already sorted by the same rule the predicate
            // tests.
            if (index >= 0)
                collection.Insert(index, item);
            else
                collection.Add(item);
        }
    }
}
