using Cyteza.Ets.Telemetry.Abstractions.Data;
using System;
using System.Collections.Generic;

namespace Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

/// <summary>
/// Interface for telemetry metric snapshots containing application metrics
/// </summary>
public interface IMetricSnapshot
{
    /// <summary>
    /// Information about application versions involved in the telemetry session
    /// </summary>
    VersionData Versions { get; }

    /// <summary>
    /// Information about the machine running the application
    /// </summary>
    MachineData Machine { get; }

    /// <summary>
    /// Information about the user running the application
    /// </summary>
    UserData User { get; }

    /// <summary>
    /// Unique identifier for this telemetry session.
    /// </summary>
    Guid SessionId { get; }

    /// <summary>
    /// Timestamp when the telemetry data was collected
    /// </summary>
    DateTimeOffset Timestamp { get; }

    /// <summary>
    /// Collection of metrics gathered for this telemetry snapshot.
    /// </summary>
    IEnumerable<IMetricData> Metrics { get; }
}
