using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Metrics;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public interface ITelemetryContext : IDisposable
    {
        IEnumerable<MetricId> Metrics { get; }

        IMetadataCollection this[IMetric metric] { get; set; }

        IMetadataCollection this[MetricId metricId] { get; set; }

        ICounter Counter(IMetadataCollection tags, bool isMandatory);

        IGauge Gauge(IMetadataCollection tags, bool isMandatory);

        ITimer Timer(IMetadataCollection tags, bool isMandatory);
    }
}
