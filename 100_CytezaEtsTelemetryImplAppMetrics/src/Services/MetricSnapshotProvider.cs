/*
 * Builds a MetricSnapshot from the current state of the root context's App.Metrics root. It walks
 * every library context, converts its timers, counters and gauges into MetricData, and attaches to
 * each entry the tags registered in the root context, found by parsing the library metric name
 * back into a MetricId. Before building the result it blocks until the global provider's
 * info-loading tasks finish, so the machine, user, version and session values are read only after
 * loading completes.
 */
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Impl.Core.Serializer.DataWrappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppMetricsMetricSnapshot = App.Metrics.MetricsDataValueSource;

namespace Cyteza.Ets.Telemetry.Impl.AppMetrics.Services
{
    /// <inheritdoc />
    public sealed class MetricSnapshotProvider : ISnapshotProvider<MetricSnapshot>
    {
        #region Fields

        private readonly IGlobalTelemetryProvider     _globalTelemetryProvider;
        private readonly AppMetricsTelemetryContext _rootTelemetryContext;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="MetricSnapshotProvider" /> class.
        /// </summary>
        /// <param name="rootTelemetryContext">The root telemetry context.</param>
        /// <param name="globalTelemetryProvider"></param>
        public MetricSnapshotProvider(AppMetricsTelemetryContext rootTelemetryContext, IGlobalTelemetryProvider globalTelemetryProvider)
        {
            _rootTelemetryContext    = rootTelemetryContext ?? throw new ArgumentNullException(nameof(rootTelemetryContext));
            _globalTelemetryProvider = globalTelemetryProvider ?? throw new ArgumentNullException(nameof(globalTelemetryProvider));
        }

        #endregion Constructors

        #region Methods

        /// <inheritdoc />
        public MetricSnapshot GetSnapshot()
        {
            // This is a single point-in-time read, and values recorded after it show up only in
            // the next call.
            var  snapshot = _rootTelemetryContext.GetSnapshot();

            var metricData = new List<MetricData>();

            foreach(var context in snapshot.Contexts)
            {
                // The helpers are lazy iterators, and AddRange runs them here while the snapshot
                // is in hand. Within each context the list holds timers first, then counters, then
                // gauges.
                metricData.AddRange(GetTimerData(context.Timers));
                metricData.AddRange(GetCounterData(context.Counters));
                metricData.AddRange(GetGaugeData(context.Gauges));
            }
            
            // Blocks the calling thread. If any task faulted, WaitAll throws an AggregateException
            // and no snapshot is returned.
            Task.WaitAll(_globalTelemetryProvider.LoadInfoTasks.ToArray());

            return new MetricSnapshot(DateTimeOffset.UtcNow, metricData, _globalTelemetryProvider.Machine, _globalTelemetryProvider.User, _globalTelemetryProvider.Versions, _globalTelemetryProvider.SessionId);
        }

        #endregion Methods

        #region

        private IEnumerable<CounterData> GetCounterData(IEnumerable<App.Metrics.Counter.CounterValueSource> counterValueSources)
        {
            foreach(var counterValueSource in counterValueSources)
                yield return new CounterData(GetMetadata(counterValueSource), counterValueSource.Value.Count);
        }

        private IEnumerable<GaugeData> GetGaugeData(IEnumerable<App.Metrics.Gauge.GaugeValueSource> gaugeValueSources)
        {
            foreach(var gaugeValueSource in gaugeValueSources)
                yield return new GaugeData(GetMetadata(gaugeValueSource), gaugeValueSource.Value);
        }

        private IMetadataCollection GetMetadata<T>(in App.Metrics.MetricValueSourceBase<T> metricValueSourceBase)
        {
            // Works because each metric sets its library name to Id.ToString(). A name with no
            // registered entry yields null metadata from GetMetadataFor.
            var metricId = MetricId.Parse(metricValueSourceBase.Name);
            return _rootTelemetryContext.GetMetadataFor(in metricId);
        }

        private IEnumerable<TimerData> GetTimerData(IEnumerable<App.Metrics.Timer.TimerValueSource> timerValueSources)
        {
            // After rescaling, only the histogram's last recorded value is reported, not a mean or
            // a percentile, so each snapshot carries one timing per timer.
            foreach(var timerValueSource in timerValueSources)
                yield return new TimerData(GetMetadata(timerValueSource),
                                           timerValueSource.Value.Scale(App.Metrics.TimeUnit.Milliseconds, App.Metrics.TimeUnit.Seconds).Histogram.LastValue);
        }

        #endregion
    }
}
