/*
 * Runs a hosted loop that regularly turns the current metric snapshot into a file and then hands
 * off to the upload service. Each pass waits the configured delay, skips all work while collection
 * is off, writes a snapshot if the provider returns one, and awaits the upload run before waiting
 * again. At start with collection off, pending metric files are deleted instead. At stop with
 * collection on, one last snapshot is written after the loop has ended. The Enabled flag is read
 * again on every pass rather than cached.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Microsoft.Extensions.Hosting;

namespace Cyteza.Ets.Telemetry.Impl.Core.Services
{
    public sealed class MetricsWriterBackgroundService : BackgroundService
    {
        /// <summary>
        /// All four dependencies are required; a null one throws ArgumentNullException before the
        /// host can start the service.
        /// </summary>
        public MetricsWriterBackgroundService(
            ISnapshotWriterService<IMetricSnapshot> writerService,
            ISnapshotProvider<IMetricSnapshot> snapshotProvider,
            IUploadService uploadService,
            IBackgroundWriterConfiguration configuration)
        {
            _writerService =
                writerService ?? throw new ArgumentNullException(nameof(writerService));
            _snapshotProvider = snapshotProvider
                ?? throw new ArgumentNullException(nameof(snapshotProvider));
            _uploadService =
                uploadService ?? throw new ArgumentNullException(nameof(uploadService));
            _configuration = configuration
                ?? throw new ArgumentNullException(nameof(configuration));
        }

        public override Task StartAsync(CancellationToken cancellationToken)
        {
            // Deletion runs before base.StartAsync, so files left from a run with collection on
            // are gone before the loop begins; the loop still starts and only idles while Enabled
            // is false.
            if (!_configuration.Enabled)
            {
                _writerService.ForceDeleteFiles();
            }

            return base.StartAsync(cancellationToken);
        }

        public override async Task StopAsync(CancellationToken cancellationToken)
        {
            // Base StopAsync cancels the loop's token and waits for ExecuteAsync (or for this
            // token), so the final write below normally does not overlap a loop write.
            await base.StopAsync(cancellationToken)
                      .ConfigureAwait(continueOnCapturedContext: false);

            if (_configuration.Enabled is false)
            {
                return;
            }

            // The final write uses the stop token, so a host that stops waiting can cut this write
            // short.
            await WriteSnapshotAsync(cancellationToken)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        protected override async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Task.Delay throws OperationCanceledException when the token is cancelled, which
                // ends the loop at shutdown before the while check runs again.
                await Task.Delay(
                      _configuration.DelayBetweenWrites,
                      cancellationToken)
                          .ConfigureAwait(continueOnCapturedContext: false);

                if (_configuration.Enabled is false)
                {
                    continue;
                }

                // The upload is awaited only after the write has finished, so each upload run
                // follows a completed write.
                await WriteSnapshotAsync(cancellationToken)
                    .ConfigureAwait(continueOnCapturedContext: false);

                await _uploadService.Run(cancellationToken)
                                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        private async Task WriteSnapshotAsync(CancellationToken cancellationToken)
        {
            // A null snapshot means nothing to write, and then no file is created.
            var snapshot = _snapshotProvider.GetSnapshot();

            if (snapshot is null)
            {
                return;
            }

            await _writerService.WriteSnapshotAsync(snapshot, cancellationToken)
                                .ConfigureAwait(continueOnCapturedContext: false);
        }

        private readonly IBackgroundWriterConfiguration _configuration;

        private readonly ISnapshotProvider<IMetricSnapshot> _snapshotProvider;

        private readonly IUploadService _uploadService;

        private readonly ISnapshotWriterService<IMetricSnapshot> _writerService;
    }
}
