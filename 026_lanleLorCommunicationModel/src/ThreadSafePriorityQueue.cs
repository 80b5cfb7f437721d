/*
 * A priority queue safe for use from several threads. Elements with a higher priority come out
 * first; elements of equal priority come out in the order they were enqueued.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanleLor.CommunicationModel
{
    public class ThreadSafePriorityQueue<T>
    {
        /// <summary>
        /// An element in the queue together with the priority it was enqueued with.
        /// </summary>
        public class Entry
        {
            internal Entry(T element, int priority, long sequence)
            {
                Element = element;
                Priority = priority;
                Sequence = sequence;
            }

            public T Element { get; }
            public int Priority { get; }
            internal long Sequence { get; set; }
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private long _sequence;

        public int Count
        {
            get { lock (_entries) return _entries.Count; }
        }

        public void Enqueue(T element, int priority)
        {
            lock (_entries)
                _entries.Add(new Entry(element, priority, _sequence++));
        }

        /// <summary>
        /// Takes the first element (highest priority, oldest first). When the predicate holds for it,
        /// the element stays queued but goes behind the others of its priority. Null when empty.
        /// </summary>
        public T PeekAndPushBackConditionally(Func<T, bool> pushBackCondition)
        {
            lock (_entries)
            {
                var first = First();
                if (first == null)
                    return default(T);
                if (pushBackCondition(first.Element))
                    first.Sequence = _sequence++;
                else
                    _entries.Remove(first);
                return first.Element;
            }
        }

        public bool TryGet(Func<T, bool> predicate, out Entry entry)
        {
            lock (_entries)
                entry = _entries.FirstOrDefault(e => predicate(e.Element));
            return entry != null;
        }

        public bool Contains(Func<T, bool> predicate)
        {
            lock (_entries)
                return _entries.Any(e => predicate(e.Element));
        }

        public void Remove(T element)
        {
            lock (_entries)
                _entries.RemoveAll(e => Equals(e.Element, element));
        }

        /// <summary>
        /// Counts the elements queued with the given priority or a higher one.
        /// </summary>
        public int CountElements(int priority)
        {
            lock (_entries)
                return _entries.Count(e => e.Priority >= priority);
        }

        public void RemoveAllWithSpecifiedOrSmallerPriority(int priority)
        {
            lock (_entries)
                _entries.RemoveAll(e => e.Priority <= priority);
        }

        public void Clear()
        {
            lock (_entries)
                _entries.Clear();
        }

        public override string ToString()
        {
            lock (_entries)
                return string.Join(", ", _entries.OrderByDescending(e => e.Priority).ThenBy(e => e.Sequence).Select(e => e.Element));
        }

        private Entry First()
        {
            Entry first = null;
            foreach (var entry in _entries)
                if (first == null || entry.Priority > first.Priority ||
                    (entry.Priority == first.Priority && entry.Sequence < first.Sequence))
                    first = entry;
            return first;
        }
    }
}
