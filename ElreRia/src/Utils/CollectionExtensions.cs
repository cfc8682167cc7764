using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreRia.Utils
{
    /// <summary>
    /// Removal by condition for collections that only remove one given item.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Removes every item that matches; the matches are collected first, so the collection
        /// is not changed while it is read.
        /// </summary>
        public static void Remove<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            foreach (var item in collection.Where(predicate).ToList())
            {
                collection.Remove(item);
            }
        }
    }
}
