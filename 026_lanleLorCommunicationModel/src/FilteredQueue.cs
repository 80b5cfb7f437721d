/*
 * Holds key/item pairs in arrival order, and each member locks the same list, so threads can
 * enqueue, inspect and dequeue at the same time. Keys are never returned by Dequeue; they let a
 * FilterWriteQueueEvent, published through the event aggregator, remove every pending pair whose
 * key matches its predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base.Events;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.CommunicationModel
{
    public class FilteredQueue<TK,T> where T:class where TK:IComparable
    {
        private readonly List<Tuple<TK,T>> _items;

        public FilteredQueue(IEventAggregator eventAggregator)
        {
            _items = new List<Tuple<TK, T>>();
            eventAggregator.GetEvent<FilterWriteQueueEvent<TK>>().Subscribe(OnFilterEvent);
        }
        
        public IEnumerable<T> Values
        {
            get
            {
                lock (_items)
                {
                    // Copies into a list while holding the lock, so callers enumerate a snapshot
                    // that later queue changes cannot invalidate.
                    return _items.Select(t => t.Item2).ToList();
                }
            }
        }

        public int Count
        {
            get
            {
                lock (_items)
                {
                    return _items.Count;
                }
            }
        }

        private void OnFilterEvent(Func<TK,bool> predicate)
        {
            lock (_items)
            {
                _items.RemoveAll(i => predicate(i.Item1));
            }
        }



        public bool Any()
        {
            lock (_items)
            {
                return _items.Any();
            }
            
        }

        public T Dequeue()
        {
            lock (_items)
            {
                var tuple = _items.FirstOrDefault();
                // An empty queue returns null rather than throwing, which the class constraint on
                // T makes possible.
                if (tuple == null)
                    return null;
                _items.RemoveAt(0);
                return tuple.Item2;
            }
        }

        public void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }

        public void Enqueue(TK key, T item)
        {
            lock (_items)
            {
                _items.Add(new Tuple<TK, T>(key, item));
            }
        }
    }
}
