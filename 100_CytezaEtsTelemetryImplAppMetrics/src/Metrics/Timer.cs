/*
 * Measures one duration per instance. Timing starts in the constructor, and the elapsed time is
 * recorded into the App.Metrics timer, named by this metric's Id string, when the instance is
 * disposed. The timed work therefore has to fall between construction and Dispose.
 */
using App.Metrics;
using App.Metrics.Timer;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;
using ITimer = Cyteza.Ets.Telemetry.Abstractions.Metrics.ITimer;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyteza.Ets.Telemetry.Impl.AppMetrics.Metrics
{
    /// <summary>
    ///     Describes a timer.
    /// </summary>
    /// <seealso cref="ITimer" />
    [DebuggerDisplay("Id: {Id}")]
    public sealed class Timer : AppMetricsMetric, ITimer
    {
        #region Fields

        private readonly TimerOptions _timerOptions;
        private          bool         _disposed;
        private          TimerContext _internalTimer;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Timer"/> class.
        /// </summary>
        /// <param name="parentContext">The parent context.</param>
        /// <param name="metricsRoot">The metrics root.</param>
        /// <param name="tags">The tags.</param>
        public Timer(AppMetricsTelemetryContext parentContext, IMetrics metricsRoot, IEnumerable<IMetadata> tags = null)
            : base(parentContext, tags)
        {
            _timerOptions = new TimerOptions {Name = Id.ToString()};

            // The library's TimerContext starts its clock at this point, so time spent before
            // construction is not counted.
            _internalTimer = metricsRoot.Measure.Timer.Time(_timerOptions);
        }

        #endregion Constructors

        #region Properties

        private protected override MetricValueOptionsBase Options => _timerOptions;

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public override void Dispose()
        {
            // The guard disposes the TimerContext only once, so a second Dispose cannot record a
            // second duration.
            if(_disposed) return;

            _disposed = true;
            _internalTimer.Dispose();
        }

        #endregion Methods
    }
}
