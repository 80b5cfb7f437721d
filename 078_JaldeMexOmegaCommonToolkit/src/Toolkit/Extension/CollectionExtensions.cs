/*
 * Collection helpers for view models. The *OnUi methods change a bound collection on the UI
 * thread (the application's dispatcher) when called from another thread, and in place when there
 * is no application (tests, tools). AddSorted inserts before the first greater item, so a sorted
 * list stays sorted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

namespace JaldeMex.Omega.Common.Toolkit.Extension
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// The items in their order, each key taken once (its first item).
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
                if (seen.Add(keySelector(item)))
                    yield return item;
        }

        public static void AddOnUi<T>(this Collection<T> collection, T item)
        {
            OnUi(() => collection.Add(item));
        }

        public static bool RemoveOnUi<T>(this Collection<T> collection, T item)
        {
            bool removed = false;
            OnUi(() => removed = collection.Remove(item));
            return removed;
        }

        public static void ClearOnUi<T>(this Collection<T> collection)
        {
            OnUi(collection.Clear);
        }

        public static int CountOnUi<T>(this Collection<T> collection)
        {
            int count = 0;
            OnUi(() => count = collection.Count);
            return count;
        }

        /// <summary>
        /// Inserts the item in order (the comparer, or the items' own ordering when null).
        /// </summary>
        public static void AddSorted<T>(this IList<T> list, T item, IComparer<T> comparer = null)
        {
            comparer = comparer ?? Comparer<T>.Default;
            int index = 0;
            while (index < list.Count && comparer.Compare(list[index], item) <= 0)
            {
                index++;
            }
            list.Insert(index, item);
        }

        private static void OnUi(Action action)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
