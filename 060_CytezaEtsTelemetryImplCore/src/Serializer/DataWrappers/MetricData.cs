/*
 * Base for the serialized metric records: stores the tag collection as Metadata and leaves Type to
 * each subclass, which returns a fixed name such as "counter", "gauge" or "timer".
 */
using System;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.DataWrappers
{
    public abstract class MetricData : IMetricData
    {
        /// <inheritdoc />
        public IMetadataCollection Metadata { get; }

        /// <inheritdoc />
        public abstract string Type { get; }

        protected MetricData(IMetadataCollection tags)
        {
            // tags is stored as given, without a null check.
            Metadata = tags;
        }
    }
}
