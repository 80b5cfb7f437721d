using System.Collections.Generic;
using System.Linq;

namespace lanleLor.Utils
{
    public static partial class CollectionUtils
    {
        /// <summary>
        /// True when every one of the required items is in the collection.
        /// </summary>
        public static bool ContainsAll<T>(IEnumerable<T> collection, IEnumerable<T> requiredItems)
        {
            var items = new HashSet<T>(collection);
            return requiredItems.All(items.Contains);
        }
    
        /// <summary>The items in consecutive parts of the given size (the last part may be shorter).</summary>
        public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> items, int size)
        {
            var list = items.ToList();
            for (var start = 0; start < list.Count; start += size)
                yield return list.Skip(start).Take(size).ToList();
        }
    }

}
