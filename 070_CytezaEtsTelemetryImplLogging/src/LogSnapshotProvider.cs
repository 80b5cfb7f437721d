/*
 * Builds log snapshots from a LoggingContext's entries and the global telemetry data, either
 * leaving the entries in the context or taking them out. Both public methods funnel into one
 * private method that differs only in the clear flag.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Logging
{
  /// <inheritdoc cref="ILogSnapshotProvider"/>
  public class LogSnapshotProvider : ILogSnapshotProvider
  {
    private readonly LoggingContext _context;
    private readonly IGlobalTelemetryProvider _globalTelemetry;

    /// <summary>
    /// Initializes a new instance of the <see cref="LogSnapshotProvider"/>
    /// class.
    /// </summary>
    /// <param name="context">
    /// The context to source data from, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="globalTelemetry">
    /// The service that provides access to global telemetry data, cannot be
    /// <see langword="null"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="context"/> or <paramref name="globalTelemetry"/> is
    /// <see langword="null"/>.
    /// </exception>
    public LogSnapshotProvider(
      LoggingContext context,
      IGlobalTelemetryProvider globalTelemetry)
    {
      _context = context ?? throw new ArgumentNullException(nameof(context));
      _globalTelemetry = globalTelemetry ??
        throw new ArgumentNullException(nameof(globalTelemetry));
    }

    /// <inheritdoc/>
    public ILogSnapshot GetSnapshot()
    {
      return GetSnapshot(false);
    }

    /// <inheritdoc/>
    public ILogSnapshot GetSnapshotAndClear()
    {
      return GetSnapshot(true);
    }

    private ILogSnapshot GetSnapshot(bool clear)
    {
      // The flag is inverted because GetEntries asks whether to retain: clear true gives retain
      // false, so GetSnapshotAndClear empties the context, while GetSnapshot leaves the entries to
      // appear again in the next snapshot.
      var entries = _context.GetEntries(!clear);
      // Blocks the calling thread until every pending load of global data has finished, so the
      // machine, user and version values read below are the loaded ones.
      Task.WaitAll(_globalTelemetry.LoadInfoTasks.ToArray());

      return new LogSnapshot(
        DateTimeOffset.UtcNow,
        entries,
        _globalTelemetry.Machine,
        _globalTelemetry.User,
        _globalTelemetry.Versions,
        _globalTelemetry.SessionId);
    }
  }
}
