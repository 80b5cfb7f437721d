using System.Collections.Generic;

namespace dalnetix.Core.Extension
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True when the sequence is there and holds at least one element.
        /// </summary>
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return Selsatia.Common.Core.Extension.CollectionExtensions.IsNotNullOrEmpty(source);
        }
    }
}
