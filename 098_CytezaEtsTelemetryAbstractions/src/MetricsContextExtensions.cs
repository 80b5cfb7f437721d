using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;
using System.Collections.Generic;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class MetricsContextExtensions
    {
        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        public static ICounter Counter(this ITelemetryContext context, IEnumerable<IMetadata> tags, bool isMandatory)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Counter(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="tagTuples">The tag tuples.</param>
        public static ICounter Counter(this ITelemetryContext context, bool isMandatory, params (string name, object value)[] tagTuples)
        {
            return context.Counter(tagTuples.ToMetadataEnumerable(), isMandatory);
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="tags">The tags.</param>
        public static ICounter Counter(this ITelemetryContext context, bool isMandatory, params IMetadata[] tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Counter(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        public static ICounter Counter(this ITelemetryContext context, IEnumerable<KeyValuePair<string, object>> tags, bool isMandatory)
        {
            var tagsCollection = tags.ToMetadataEnumerable().ToMetadataCollection();
            return context.Counter(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        public static IGauge Gauge(this ITelemetryContext context, IEnumerable<IMetadata> tags, bool isMandatory)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Gauge(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="tagTuples">The tag tuples.</param>
        public static IGauge Gauge(this ITelemetryContext context, bool isMandatory, params (string name, object value)[] tagTuples)
        {
            return context.Gauge(tagTuples.ToMetadataEnumerable(), isMandatory);
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        public static IGauge Gauge(this ITelemetryContext context, IEnumerable<KeyValuePair<string, object>> tags, bool isMandatory)
        {
            return context.Gauge(tags.ToMetadataEnumerable(), isMandatory);
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="tags">The tags.</param>
        public static IGauge Gauge(this ITelemetryContext context, bool isMandatory, params IMetadata[] tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Gauge(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        public static ITimer Timer(this ITelemetryContext context, IEnumerable<IMetadata> tags, bool isMandatory)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Timer(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        public static ITimer Timer(this ITelemetryContext context, IEnumerable<KeyValuePair<string, object>> tags, bool isMandatory)
        {
            return context.Timer(tags.ToMetadataEnumerable(), isMandatory);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="tags">The tags.</param>
        public static ITimer Timer(this ITelemetryContext context, bool isMandatory, params IMetadata[] tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Timer(tagsCollection, isMandatory);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="tagTuples">The tag tuples.</param>
        public static ITimer Timer(this ITelemetryContext context, bool isMandatory, params (string name, object value)[] tagTuples)
        {
            return context.Timer(tagTuples.ToMetadataEnumerable(), isMandatory);
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static ICounter Counter(this ITelemetryContext context, IEnumerable<IMetadata> tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Counter(tagsCollection, false);
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tagTuples">The tag tuples.</param>
        public static ICounter Counter(this ITelemetryContext context, params (string name, object value)[] tagTuples)
        {
            return context.Counter(tagTuples.ToMetadataEnumerable());
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static ICounter Counter(this ITelemetryContext context, params IMetadata[] tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Counter(tagsCollection, false);
        }

        /// <summary>
        /// Counters the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static ICounter Counter(this ITelemetryContext context, IEnumerable<KeyValuePair<string, object>> tags)
        {
            var tagsCollection = tags.ToMetadataEnumerable().ToMetadataCollection();
            return context.Counter(tagsCollection, false);
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static IGauge Gauge(this ITelemetryContext context, IEnumerable<IMetadata> tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Gauge(tagsCollection, false);
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tagTuples">The tag tuples.</param>
        public static IGauge Gauge(this ITelemetryContext context, params (string name, object value)[] tagTuples)
        {
            return context.Gauge(tagTuples.ToMetadataEnumerable());
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static IGauge Gauge(this ITelemetryContext context, IEnumerable<KeyValuePair<string, object>> tags)
        {
            return context.Gauge(tags.ToMetadataEnumerable());
        }

        /// <summary>
        /// Gauges the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static IGauge Gauge(this ITelemetryContext context, params IMetadata[] tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Gauge(tagsCollection, false);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static ITimer Timer(this ITelemetryContext context, IEnumerable<IMetadata> tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Timer(tagsCollection, false);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static ITimer Timer(this ITelemetryContext context, IEnumerable<KeyValuePair<string, object>> tags)
        {
            return context.Timer(tags.ToMetadataEnumerable());
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tags">The tags.</param>
        public static ITimer Timer(this ITelemetryContext context, params IMetadata[] tags)
        {
            var tagsCollection = tags.ToMetadataCollection();
            return context.Timer(tagsCollection, false);
        }

        /// <summary>
        /// Timers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="tagTuples">The tag tuples.</param>
        public static ITimer Timer(this ITelemetryContext context, params (string name, object value)[] tagTuples)
        {
            return context.Timer(tagTuples.ToMetadataEnumerable());
        }
    }
}
