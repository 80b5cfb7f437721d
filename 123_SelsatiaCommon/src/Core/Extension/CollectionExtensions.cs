using System.Collections.Generic;
using System.Linq;

namespace Selsatia.Common.Core.Extension
{
    /// <summary>
    /// Simple collection extensions.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Returns true when the sequence holds at least one element.
        /// </summary>
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }
    
        /// <summary>
        /// Returns true when the (non-null) sequence holds at least one element.
        /// </summary>
        public static bool IsNotEmpty<T>(this IEnumerable<T> source)
        {
            return source.Any();
        }
    }
}
