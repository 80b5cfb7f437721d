/*
 * Wraps one App.Metrics gauge named by this metric's Id string and forwards SetValue to it until
 * Dispose is called. Unlike the counter and the timer, it accepts any ITelemetryContext as parent,
 * and it requires a non-null metrics root at construction.
 */
using App.Metrics;
using App.Metrics.Gauge;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;
using IGauge = Cyteza.Ets.Telemetry.Abstractions.Metrics.IGauge;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyteza.Ets.Telemetry.Impl.AppMetrics.Metrics
{
    /// <summary>
    ///     Describes a gauge.
    /// </summary>
    /// <seealso cref="IGauge" />
    [DebuggerDisplay("Id: {Id}")]
    public class Gauge : AppMetricsMetric, IGauge
    {
        #region Fields

        private readonly GaugeOptions  _gaugeOptions;
        private readonly IMetricsRoot  _metricsRoot;
        private          bool          _disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Gauge"/> class.
        /// </summary>
        /// <param name="parentContext">The parent context.</param>
        /// <param name="metricsRoot">The metrics root.</param>
        /// <param name="tags">The tags.</param>
        /// <exception cref="ArgumentNullException">metricsRoot</exception>
        public Gauge(ITelemetryContext parentContext, IMetricsRoot metricsRoot, IEnumerable<IMetadata> tags = null)
            : base(parentContext, tags)
        {
            // A null root fails here, at construction, rather than on the first SetValue.
            _metricsRoot = metricsRoot?? throw new ArgumentNullException(nameof(metricsRoot));
            // Naming by Id.ToString() lets the snapshot provider parse the name back into the id
            // that keys the context's metadata.
            _gaugeOptions = new GaugeOptions {Name = Id.ToString()};
        }

        #endregion Constructors

        #region Properties

        private protected override MetricValueOptionsBase Options => _gaugeOptions;

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public override void Dispose()
        {
            // No guard is needed because setting the flag again changes nothing; values set before
            // disposal remain in the root.
            _disposed = true;
        }

        /// <inheritdoc />
        public void SetValue(double value)
        {
            // Calls made after disposal are ignored silently. Each call replaces the gauge's
            // current value rather than adding to it.
            if(!_disposed)
                _metricsRoot.Measure.Gauge.SetValue(_gaugeOptions, value);
        }

        #endregion Methods
    }
}
