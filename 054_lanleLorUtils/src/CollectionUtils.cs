/*
 * Extension helpers for collections: removing items from an observable collection by condition,
 * expanding bytes into one integer per bit, and an eager for-each.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace lanleLor.Utils
{
   public static partial class CollectionUtils
    {
        public static int Remove<T>(this ObservableCollection<T> collection, Predicate<T> predicate)
        {
            int count = 0;
            // Walks from the end so that removing an item never shifts the indices still to be
            // visited; each RemoveAt raises its own change notification.
            for (int i = collection.Count - 1; i >= 0; i--)
            {
                if (predicate(collection[i]) == true)
                {
                    collection.RemoveAt(i);
                    count++;
                }
            }
            return count;
        }

        public static IEnumerable<int> ConvertToBitMap(this IEnumerable<byte> collection) => collection.SelectMany(b => ConvertToBitMap(b));

        public static IEnumerable<int> ConvertToBitMap(this byte value)
        {
            // Yields the least significant bit first, so 5 gives 1,0,1,0,0,0,0,0.
            for (int shift = 0; shift < 8; shift++)
            {
                yield return (value >> shift) & 1;
            }
        }

        public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
        {
            foreach (var item in collection)
            {
                action(item);
            }
        }
    }
}
