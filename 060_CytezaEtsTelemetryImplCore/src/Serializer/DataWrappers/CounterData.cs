/*
 * Serializes a counter metric as its tags, a long Count and the fixed type name "counter". The
 * record is sealed and immutable once built.
 */
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.DataWrappers
{
    public sealed class CounterData : MetricData, ICounterData
    {
        /// <inheritdoc />
        public CounterData(IMetadataCollection tags, long count)
            : base(tags)
        {
            Count = count;
        }

        /// <inheritdoc />
        public long Count { get; }

        /// <inheritdoc />
        public override string Type => "counter";
    }
}
