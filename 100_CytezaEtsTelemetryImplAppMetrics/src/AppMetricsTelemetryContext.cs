/*
 * Keeps one App.Metrics root and a thread-safe map from each metric id to the tags it was created
 * with. Counter, Gauge and Timer each build a metric around the shared root, store its tags under
 * the metric's Id, and return it. Each metric names its library entry by Id.ToString().
 * MetricSnapshotProvider later calls GetSnapshot and parses each library name back into a MetricId
 * to fetch those tags through GetMetadataFor, so a metric's tags must be registered before the
 * snapshot that reports it.
 */
using App.Metrics;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;
using Cyteza.Ets.Telemetry.Impl.AppMetrics.Metrics;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Cyteza.Ets.Telemetry.Impl.AppMetrics
{
    /// <inheritdoc />
    public sealed class AppMetricsTelemetryContext : ITelemetryContext
    {
        #region Fields

        /// <summary>
        /// Written by every factory method and by the indexer setters; a later entry for the same
        /// id replaces the earlier tags.
        /// </summary>
        private readonly ConcurrentDictionary<MetricId, IMetadataCollection> _metricIdToMetadataMap;
        private readonly IMetricsRoot _metricsRoot;

        private bool _disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AppMetricsTelemetryContext" /> class.
        /// </summary>
        public AppMetricsTelemetryContext()
            : this(App.Metrics.AppMetrics
                  .CreateDefaultBuilder()
                  .Configuration
                  .Configure(options => { options.GlobalTags.Clear(); })
                  .Build())
        {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="AppMetricsTelemetryContext" /> class.
        /// </summary>
        /// <param name="metricsRoot">The metrics root.</param>
        public AppMetricsTelemetryContext(IMetricsRoot metricsRoot)
        {
            _metricIdToMetadataMap = new ConcurrentDictionary<MetricId, IMetadataCollection>();
            _metricsRoot = metricsRoot;
        }

        #endregion Constructors

        #region Properties

        /// <inheritdoc />
        public IEnumerable<MetricId> Metrics => _metricIdToMetadataMap.Keys;

        /// <inheritdoc />
        public IMetadataCollection this[IMetric metric]
        {
            // Delegates to the id indexer, so both indexers read and write the same map.
            get => this[metric.Id];
            set => this[metric.Id] = value;
        }

        /// <inheritdoc />
        public IMetadataCollection this[MetricId metricId]
        {
            // Reading an id that was never registered throws KeyNotFoundException from the
            // dictionary; GetMetadataFor is the lookup that does not throw.
            get => _metricIdToMetadataMap[metricId];
            set => _metricIdToMetadataMap[metricId] = value;
        }

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public void AddTimerValue(TimeSpan timeSpan, IMetadataCollection tags)
        {
            var metricId = MetricId.CreateFor<AppMetricsTelemetryContext>();

            _metricIdToMetadataMap[metricId] = tags;
            // A TimeSpan tick is 100 ns, so Ticks * 100 gives nanoseconds: 1 ms is 10,000 ticks
            // and is recorded as 1,000,000 ns. The timer's name is the same id string the snapshot
            // provider later parses.
            _metricsRoot.Provider.Timer.Instance(new App.Metrics.Timer.TimerOptions {Name = metricId.ToString(), DurationUnit = TimeUnit.Nanoseconds}).Record(timeSpan.Ticks * 100, TimeUnit.Nanoseconds);
        }

        /// <inheritdoc />
        public ICounter Counter(IMetadataCollection tags, bool isMandatory = false)
        {
            var metric = new Counter(this, _metricsRoot, tags);
            // Tags are stored under the id the new metric assigned itself, which is the key the
            // snapshot provider derives from the library name.
            _metricIdToMetadataMap[metric.Id] = tags;
            return metric;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (_disposed) return;

            _disposed = true;
        }

        /// <inheritdoc />
        public IGauge Gauge(IMetadataCollection tags, bool isMandatory = false)
        {
            var metric = new Gauge(this, _metricsRoot, tags);
            _metricIdToMetadataMap[metric.Id] = tags;
            return metric;
        }

        /// <inheritdoc />
        public IMetadataCollection GetMetadataFor(in MetricId id)
        {
            // Returns null instead of throwing when the id has no entry, so snapshot data for an
            // unregistered name carries null metadata.
            return _metricIdToMetadataMap.TryGetValue(id, out var metadataCollection)
                ? metadataCollection
                : null;
        }

        /// <inheritdoc />
        public ITimer Timer(IMetadataCollection tags, bool isMandatory = false)
        {
            var metric = new Timer(this, _metricsRoot, tags);
            _metricIdToMetadataMap[metric.Id] = tags;
            return metric;
        }

        /// <summary>
        /// Reads the current values of every metric held by the shared root.
        /// </summary>
        internal MetricsDataValueSource GetSnapshot() => _metricsRoot.Snapshot.Get();

        #endregion Methods
    }
}
