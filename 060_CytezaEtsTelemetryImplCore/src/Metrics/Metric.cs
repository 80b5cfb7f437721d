/*
 * Base for metric objects that gives each instance a Guid-based Id and keeps its metadata in the
 * parent telemetry context, indexed by the metric itself, rather than in a field.
 */
using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;

namespace Cyteza.Ets.Telemetry.Impl.Core.Metrics
{
    public abstract class Metric : IMetric
    {
        /// <summary>
        /// Tags are converted with ToMetadataCollection; null stays null and becomes an empty
        /// collection in the other constructor.
        /// </summary>
        protected Metric(ITelemetryContext parentContext, IEnumerable<IMetadata> tags = null)
            : this(parentContext, tags?.ToMetadataCollection())
        {
        }

        protected Metric(ITelemetryContext parentContext, IMetadataCollection tags = null)
        {
            _guid = Guid.NewGuid();
            // ParentContext must be set before Metadata, whose setter writes through it.
            ParentContext = parentContext ?? throw new ArgumentNullException(nameof(parentContext));
            // The tags are handed to the context through the Metadata setter while construction is
            // still running.
            Metadata = tags ?? new MetadataCollection();
        }

        /// <inheritdoc />
        public MetricId Id => new(GetType(), _guid);

        /// <inheritdoc />
        public ITelemetryContext ParentContext { get; }

        /// <inheritdoc />
        public IMetadataCollection Metadata
        {
            // Reads and writes both go to the context's indexer keyed by this metric, so the value
            // seen is whatever the context currently holds for it.
            get => ParentContext[this];
            set => ParentContext[this] = value;
        }

        /// <inheritdoc />
        public abstract void Dispose();

        private readonly Guid _guid;
    }
}
