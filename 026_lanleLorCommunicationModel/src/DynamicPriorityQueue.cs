/*
 * Keeps values under unique keys, each wrapped in a DynamicPriorityItem whose priority is
 * recalculated on every read from its importance, its change history and the time since its last
 * sample. Callers enqueue values with an importance and report samples by key so each item learns
 * how often it changes. They then read either the single highest-priority value through Peek or a
 * snapshot of all values through Operations. The dictionary is also the lock object for
 * enumeration and mutation, and disposing the queue disposes every item, which stops their timers.
 */
namespace lanleLor.CommunicationModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using lanleLor.CommunicationModel.Interfaces;

    /// <summary>
    ///     A priority queue with dynamic priorities inside.
    /// </summary>
    public class DynamicPriorityQueue<TK, T> : IDynamicPriorityQueue<TK, T>
        where TK : IComparable
    {
        #region Fields

        /// <summary>
        /// Keyed by TK, so one key maps to at most one item; the same instance is the monitor for
        /// the locks below.
        /// </summary>
        private readonly Dictionary<TK, DynamicPriorityItem<T>> _elements = new Dictionary<TK, DynamicPriorityItem<T>>();

        private bool _disposed;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the total number of elements.
        /// </summary>
        public int Count => this._elements.Count;

        /// <summary>
        ///     Gets the operations.
        /// </summary>
        public IEnumerable<T> Operations
        {
            get
            {
                lock (this._elements)
                {
                    // Priorities are computed live while sorting, so the order reflects the moment
                    // of the call. The result is ascending, lowest priority first, which is the
                    // opposite end from Peek. It is copied into an array so callers can enumerate
                    // it after the lock is released.
                    return this._elements.Values.Where(e => e != null)
                        .OrderBy(e => e.Priority)
                        .ToArray()
                        .Select(e => e.Value)
                        .ToArray();
                }
            }
        }

        #endregion

        #region Public methods and operators

        /// <summary>
        ///     Sample.
        /// </summary>
        /// <param name="key">Value key.</param>
        /// <param name="isChanged">
        ///     True, if the value has been changed. Otherwise, false.
        /// </param>
        public void Sample(TK key, bool isChanged)
        {
            // An unknown key is ignored, so samples for values never enqueued or already removed
            // have no effect.
            lock (this._elements)
            {
                if (this._elements.TryGetValue(key, out var element))
                {
                    element.Sample(isChanged);
                }
            }
        }

        /// <summary>
        ///     Adds an element with the specified key, unless the key is already present.
        /// </summary>
        /// <param name="key">Element key.</param>
        /// <param name="element">Element value.</param>
        /// <param name="importance">Element importance.</param>
        public void Enqueue(TK key, T element, int importance)
        {
            lock (this._elements)
            {
                // A duplicate key keeps the first value and importance, and the new element is
                // discarded without error.
                if (!this._elements.ContainsKey(key))
                {
                    this._elements.Add(key, new DynamicPriorityItem<T>(element, importance));
                }
            }
        }

        /// <summary>
        ///     Gets the object at the beginning of the <see cref="DynamicPriorityQueue{TK, T}" />.
        /// </summary>
        /// <returns>Element peeked from queue.</returns>
        /// <exception cref="InvalidOperationException">When queue empty.</exception>
        public T Peek()
        {
            lock (this._elements)
            {
                if (this._elements.Count == 0)
                {
                    throw new InvalidOperationException("Queue is empty");
                }

                // Max uses DynamicPriorityItem's CompareTo, so this returns the value whose
                // computed priority is largest right now; an item at 40 wins over one at 25.
                return this._elements.Values.Max().Value;
            }
        }

        /// <summary>
        ///     Removes the item with the specified key from the queue.
        /// </summary>
        /// <param name="key">Element key.</param>
        public void Remove(TK key)
        {
            lock (this._elements)
            {
                this._elements.Remove(key);
            }
        }

        /// <summary>
        ///     Removes all operation.
        /// </summary>
        public void Clear()
        {
            lock (this._elements)
            {
                this._elements.Clear();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restarting each item's stopwatch resets the elapsed-time input of every priority to zero
        /// while keeping their change histories.
        /// </summary>
        internal void RestartAllTimers()
        {
            lock (this._elements)
            {
                foreach (var e in this._elements.Values)
                {
                    e.Restart();
                }
            }
        }

        #endregion

        #region Destructors

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing && this._elements != null)
                {
                    // Disposing stops each item's timer; the items remain in the dictionary.
                    foreach (var element in this._elements)
                    {
                        element.Value.Dispose();
                    }
                }

                this._disposed = true;
            }
        }

        ~DynamicPriorityQueue()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
