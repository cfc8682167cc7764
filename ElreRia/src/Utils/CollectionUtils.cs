using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ElreRia.Utils
{
    /// <summary>
    /// Helpers for observable collections bound to views.
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// Sorts the collection in place by the key, keeping the order of equal keys; items are
        /// moved rather than re-added, so bound lists keep their items.
        /// </summary>
        public static void Sort<T, TKey>(ObservableCollection<T> collection, Func<T, TKey> keySelector)
            where T : class
        {
            var sorted = collection.OrderBy(keySelector).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                // Found by reference: items may count as equal without being the same item.
                int index = i;
                while (!ReferenceEquals(collection[index], sorted[i]))
                {
                    index++;
                }

                if (index != i)
                {
                    collection.Move(index, i);
                }
            }
        }
    }
}
