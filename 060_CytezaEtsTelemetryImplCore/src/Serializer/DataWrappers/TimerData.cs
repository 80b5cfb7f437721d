/*
 * Serializes a timed metric as its tags, a double Duration and the fixed type name "timer". The
 * record is sealed and immutable once built.
 */
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.DataWrappers
{
    public sealed class TimerData : MetricData, ITimerData
    {
        /// <inheritdoc />
        public TimerData(IMetadataCollection tags, double duration)
            : base(tags)
        {
            Duration = duration;
        }

        /// <inheritdoc />
        public double Duration { get; }

        /// <inheritdoc />
        public override string Type => "timer";
    }
}
