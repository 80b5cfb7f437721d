using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers
{
    public interface IMetricData
    {
        IMetadataCollection Metadata { get; }

        string Type { get; }
    }

    public interface ICounterData : IMetricData
    {
        long Count { get; }
    }

    public interface IGaugeData : IMetricData
    {
        double Value { get; }
    }

    public interface ITimerData : IMetricData
    {
        double Duration { get; }
    }
}
