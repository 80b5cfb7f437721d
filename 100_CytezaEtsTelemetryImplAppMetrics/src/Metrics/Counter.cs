/*
 * Wraps one App.Metrics counter whose name is the string form of this metric's Id, so the snapshot
 * provider can map its value back to the tags stored by the context. Increment sends positive
 * amounts to the library's increment and all other amounts to decrement, and stops forwarding once
 * the instance is disposed.
 */
using App.Metrics;
using App.Metrics.Counter;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;
using ICounter = Cyteza.Ets.Telemetry.Abstractions.Metrics.ICounter;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyteza.Ets.Telemetry.Impl.AppMetrics.Metrics
{
    /// <summary>
    ///     Describes a counter
    /// </summary>
    /// <seealso cref="ICounter" />
    [DebuggerDisplay("Id: {Id}")]
    public sealed class Counter : AppMetricsMetric, ICounter
    {
        #region Fields

        private readonly CounterOptions _counterOptions;
        private readonly IMetrics       _metricsRoot;
        private          bool           _disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="Counter" /> class.
        /// </summary>
        /// <param name="parentContext">The parent context.</param>
        /// <param name="metricsRoot">The metrics root.</param>
        /// <param name="tags">The tags.</param>
        public Counter(AppMetricsTelemetryContext parentContext, IMetrics metricsRoot, IEnumerable<IMetadata> tags = null)
            : base(parentContext, tags)
        {
            // The name must be Id.ToString(), because snapshot data finds its metadata by calling
            // MetricId.Parse on this name.
            _counterOptions = new CounterOptions {Name = Id.ToString()};
            _metricsRoot    = metricsRoot;
        }

        #endregion Constructors

        #region Properties

        private protected override MetricValueOptionsBase Options => _counterOptions;

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public override void Dispose()
        {
            // Disposing only stops further updates; the count already recorded stays in the root.
            if (_disposed) return;

            _disposed = true;
        }

        /// <inheritdoc />
        public void Increment(long amount = 1L)
        {
            if(_disposed) return;

            // Amounts below one become decrements by their magnitude: -3 decrements by 3 and 0
            // decrements by 0. For long.MinValue, Math.Abs throws OverflowException.
            if(amount < 1L)
                _metricsRoot.Measure.Counter.Decrement(_counterOptions, Math.Abs(amount));
            else
                _metricsRoot.Measure.Counter.Increment(_counterOptions, amount);
        }

        #endregion Methods
    }
}
