/*
 * Abstract base that ties the core metric type to App.Metrics: both constructors hand the parent
 * context and tags to the base, while each subclass supplies its App.Metrics options, from which
 * the name is read.
 */
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Impl.Core.Metrics;
using App.Metrics;

namespace Cyteza.Ets.Telemetry.Impl.AppMetrics.Metrics
{
  /// <summary>
  /// <see cref="Metric"/> specific for the telemetry system based on the app-metrics library.
  /// </summary>
  public abstract class AppMetricsMetric : Metric
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    protected AppMetricsMetric(
      ITelemetryContext parentContext,
      IEnumerable<IMetadata> tags = null)
      : base(parentContext, tags) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    protected AppMetricsMetric(
      ITelemetryContext parentContext,
      MetadataCollection tags = null)
      : base(parentContext, (IMetadataCollection)tags) { }

    /// <summary>
    /// Being private protected abstract, only derived classes in this assembly can implement it.
    /// </summary>
    private protected abstract MetricValueOptionsBase Options { get; }

    /// <summary>
    /// Read through Options on every access and never cached.
    /// </summary>
    internal string Name =>
     Options.Name;
  }
}
