/*
 * Serializes a gauge metric as its tags, a double Value and the fixed type name "gauge"; unlike
 * the counter and timer records it is not sealed.
 */
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.DataWrappers
{
    public class GaugeData : MetricData, IGaugeData
    {
        /// <inheritdoc />
        public GaugeData(IMetadataCollection tags, double value)
            : base(tags)
        {
            Value = value;
        }

        /// <inheritdoc />
        public override string Type => "gauge";

        /// <inheritdoc />
        public double Value { get; }
    }
}
