/*
 * Tracks one value for the priority queue and turns how often it changes into a live priority. A
 * stopwatch started at construction measures the time since the last sample or restart. Sample
 * folds that time into a running total and records the total in a bounded history whenever a
 * change is reported. Priority combines the importance, the history's average and the current
 * elapsed time on every read.
 */
namespace lanleLor.CommunicationModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using lanleLor.CommunicationModel.Interfaces;

    public class DynamicPriorityItem<T>
        : IDynamicPriorityItem<T>, IComparable<DynamicPriorityItem<T>>, IDisposable
    {
        #region Constants

        private const int HistorySize = 10;

        #endregion

        #region Fields

        /// <summary>
        /// Holds at most HistorySize entries, dropping the oldest first, and also serves as the
        /// lock for Sample and AverageChangePeriod.
        /// </summary>
        private readonly Queue<long> _periodHistory = new Queue<long>(HistorySize);

        private readonly Stopwatch _timer = new Stopwatch();

        private long _lastChangeTime;
        private readonly int _importance;

        private bool _disposed = default;

        #endregion

        public DynamicPriorityItem(T value, int importance)
        {
            this.Value = value;
            this._importance = importance;

            this._timer.Start();
        }

        #region Public properties

        /// <summary>
        ///     Gets or sets the tracked value.
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        ///     Gets the calculated priority.
        /// </summary>
        public int Priority => PriorityFunction.Calculate(
            this._importance,
            this.AverageChangePeriod(),
            this._timer.ElapsedMilliseconds);

        #endregion

        #region Public methods and operators

        public void Sample(bool isChange)
        {
            lock (this._periodHistory)
            {
                // Reading and then restarting means each sample measures only the interval since
                // the previous one. For example, samples after 200 ms and then 300 ms advance the
                // total to 200 and then to 500.
                var elapsedMs = this._timer.ElapsedMilliseconds;
                this._timer.Restart();
                this._lastChangeTime += elapsedMs;

                // Without a change the total still advances but nothing is recorded, so unchanged
                // samples only enlarge the next recorded value.
                if (isChange)
                {
                    if (this._periodHistory.Count >= HistorySize)
                    {
                        this._periodHistory.Dequeue();
                    }

                    this._periodHistory.Enqueue(this._lastChangeTime);
                    this._lastChangeTime = 0;
                }
            }
        }

        #endregion

        #region Methods

        internal void Restart()
        {
            this._timer.Restart();
        }

        private long AverageChangePeriod()
        {
            lock (this._periodHistory)
            {
                // Returns 0 for an empty history. Otherwise the mean is rounded to the nearest
                // integer with halves going to even, so 200 and 301 give 250.
                return this._periodHistory.Any() ? Convert.ToInt64(this._periodHistory.Average()) : 0;
            }
        }

        #endregion

        #region Implementation of IComparable<in DynamicPriorityItem<T>>

        public int CompareTo(DynamicPriorityItem<T> other)
        {
            // Both priorities are recalculated at the moment of comparison, so repeated
            // comparisons of the same pair can disagree as time passes.
            return this.Priority.CompareTo(other.Priority);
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
                if (disposing)
                {
                    this._timer.Stop();
                }

                this._disposed = true;
            }
        }

        ~DynamicPriorityItem()
        {
            this.Dispose(false);
        }
        #endregion
    }
}
