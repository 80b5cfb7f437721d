/*
 * Runs a hosted loop that waits a configured interval, then writes one snapshot and runs the
 * upload service, repeating until the host stops. The Enabled setting is read at each point it
 * matters. At start, a disabled configuration deletes stored files, and each cycle does nothing
 * while disabled. On stop, a final snapshot is written only when enabled. All writes go through
 * WriteSnapshotAsync, which skips null snapshots.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Microsoft.Extensions.Hosting;

namespace Cyteza.Ets.Telemetry.Impl.Logging
{
  /// <summary>
  /// Provides a worker that periodically writes log snapshots and runs the
  /// upload service.
  /// </summary>
  /// <remarks>
  /// This class is used to write log snapshots to disk in a background
  /// service. It is used to ensure that the log snapshots are written to
  /// disk periodically, without blocking the main thread. It also allows
  /// for the service to be stopped gracefully when the application is
  /// shut down.
  /// </remarks>
  public class LogWriterBackgroundService : BackgroundService
  {
    private readonly IBackgroundWriterConfiguration _configuration;
    private readonly ISnapshotWriterService<ILogSnapshot> _logWriterService;
    private readonly ILogSnapshotProvider _snapshotProvider;
    private readonly IUploadService _uploadService;

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="LogWriterBackgroundService"/> class.
    /// </summary>
    /// <param name="configuration">
    /// The configuration for the background writer, cannot be
    /// <see langword="null"/>.
    /// </param>
    /// <param name="uploadService">
    /// The upload service used to send log snapshots to a remote server,
    /// cannot be <see langword="null"/>.
    /// </param>
    /// <param name="snapshotProvider">
    /// The service that provides log snapshots to be written to disk, cannot be
    /// <see langword="null"/>.
    /// </param>
    /// <param name="logWriterService">
    /// The service responsible for writing log snapshots to disk, cannot be
    /// <see langword="null"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="configuration"/> or
    /// <paramref name="uploadService"/> or
    /// <paramref name="snapshotProvider"/> or
    /// <paramref name="logWriterService"/> is
    /// <see langword="null"/>.
    /// </exception>
    public LogWriterBackgroundService(
      IBackgroundWriterConfiguration configuration,
      IUploadService uploadService,
      ILogSnapshotProvider snapshotProvider,
      ISnapshotWriterService<ILogSnapshot> logWriterService)
    {
      _configuration =
        configuration ?? throw new ArgumentNullException(nameof(configuration));

      _uploadService =
        uploadService ?? throw new ArgumentNullException(nameof(uploadService));

      _snapshotProvider = snapshotProvider ??
        throw new ArgumentNullException(nameof(snapshotProvider));

      _logWriterService = logWriterService ??
        throw new ArgumentNullException(nameof(logWriterService));
    }

    /// <inheritdoc/>
    public override Task StartAsync(CancellationToken cancellationToken)
    {
      if (!_configuration.Enabled)
      {
        // The deletion runs synchronously before the base class starts ExecuteAsync, so it
        // finishes before any loop cycle could begin.
        _logWriterService.ForceDeleteFiles();
      }

      return base.StartAsync(cancellationToken);
    }

    /// <inheritdoc/>
    public override async Task StopAsync(CancellationToken cancellationToken)
    {
      // The base StopAsync cancels the stopping token and waits for ExecuteAsync to end or for
      // this token to fire. The final write below therefore normally runs after the loop has ended
      // and captures entries added since the last periodic write.
      await base.StopAsync(cancellationToken).ConfigureAwait(false);

      if (_configuration.Enabled)
      {
        await WriteSnapshotAsync(cancellationToken).ConfigureAwait(false);
      }
    }

    /// <inheritdoc/>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
      while (!stoppingToken.IsCancellationRequested)
      {
        // The delay comes first, so the first write happens one full interval after start;
        // cancellation during the wait makes Task.Delay throw, which ends the loop rather than the
        // while check.
        await Task
          .Delay(_configuration.DelayBetweenWrites, stoppingToken)
          .ConfigureAwait(false);

        if (_configuration.Enabled)
        {
          // Both steps share the stopping token, so a stop during either one cancels it.
          await WriteSnapshotAsync(stoppingToken).ConfigureAwait(false);
          await _uploadService.Run(stoppingToken).ConfigureAwait(false);
        }
      }
    }

    /// <summary>
    /// Shared by the periodic loop and by StopAsync, each passing its own token; StopAsync passes
    /// its shutdown token because the stopping token is already cancelled by then.
    /// </summary>
    private async Task WriteSnapshotAsync(CancellationToken stoppingToken)
    {
      var snapshot = _snapshotProvider.GetSnapshotAndClear();

      if (snapshot is null)
      {
        return;
      }

      await _logWriterService
        .WriteSnapshotAsync(snapshot, stoppingToken)
        .ConfigureAwait(false);
    }
  }
}
