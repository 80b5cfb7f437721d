using System;
using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Abstractions.Metrics
{
    public interface IMetric : IDisposable
    {
        MetricId Id { get; }

        IMetadataCollection Metadata { get; set; }

        ITelemetryContext ParentContext { get; }
    }

    public interface ICounter : IMetric
    {
        void Increment(long amount = 1L);
    }

    public interface IGauge : IMetric
    {
        void SetValue(double value);
    }

    /// <summary>
    /// Measures the time from its creation until it is disposed.
    /// </summary>
    public interface ITimer : IMetric
    {
    }
}
