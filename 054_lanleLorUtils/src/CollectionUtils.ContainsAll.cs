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
    }
}
