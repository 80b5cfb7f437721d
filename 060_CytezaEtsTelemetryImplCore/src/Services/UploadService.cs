/*
 * Starts the external uploader through the process starter and exposes each run as a Task<bool>
 * that completes true when the process exits with code 0 and false otherwise. Only one process
 * runs at a time: Run calls made while it is alive return the same pending task. Cancelling the
 * caller's token kills the process and cancels the task. The exit handler disposes the process and
 * clears it, so the next Run starts a fresh one. With uploading disabled, Run returns true at once
 * and starts nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using log4net;

namespace Cyteza.Ets.Telemetry.Impl.Core.Services
{
    public class UploadService : IUploadService
    {
        public UploadService(
            IUploaderProcessStarter processStarter,
            IUploadConfiguration configuration,
            ILog log)
        {
            _processStarter = processStarter
                ?? throw new ArgumentNullException(nameof(processStarter));
            _configuration = configuration
                ?? throw new ArgumentNullException(nameof(configuration));
            _log = log
                ?? throw new ArgumentNullException(nameof(log));
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _process?.Dispose();
            _process = null;
        }

        /// <inheritdoc />
        public Task<bool> Run(CancellationToken cancellationToken)
        {
            if (_configuration.Enabled is false)
            {
                return Task.FromResult(result: true);
            }

            try
            {
                EnsureProcessRunning();
                var taskCompletionSource = _taskCompletionSource;

                // If the token is already cancelled, Register runs OnCancel at once on this
                // thread.
                var registration = cancellationToken.Register(
                    () => OnCancel(cancellationToken));
                _ = taskCompletionSource.Task.ContinueWith(
                    _ => registration.Dispose(), TaskScheduler.Default);

                return taskCompletionSource.Task;
            }
            catch (Exception exception)
            {
                // On failure the fields are reset so the next Run tries a fresh start, and the
                // exception comes back as a faulted task rather than being thrown.
                _taskCompletionSource = null;
                _exitCode = null;
                _process = null;

                return Task.FromException<bool>(exception);
            }
        }

        private void EnsureProcessRunning()
        {
            // The lock makes check and start one step, so concurrent Run calls start at most one
            // process.
            lock (_startLock)
            {
                if (_process != null)
                {
                    return;
                }

                _exitCode = null;

                // dryRun is false and startProcess true here, so the uploader really uploads (and
                // deletes what it sent) and its process is started at once.
                _process = _processStarter.Start(
                    _configuration.MetricsDirectoryPath,
                    _configuration.ServiceUrl,
                    dryRun: false,
                    startProcess: true);

                if (_process is not null)
                {
                    // RunContinuationsAsynchronously keeps awaiting code from running inline on
                    // the thread that sets the result, which here is the process-exit event
                    // thread.
                    _taskCompletionSource = new(
                        TaskCreationOptions.RunContinuationsAsynchronously);

                    _process.ProcessExited += OnProcessExited;
                }
                else
                {
                    throw new ApplicationException("could not start uploader process.");
                }
            }
        }

        private void OnCancel(CancellationToken cancellationToken)
        {
            lock (_startLock)
            {
                if (_process is null)
                {
                    return;
                }

                _log.Info("Canceling upload process");
                // The exit handler is detached before the kill, so a late exit event of this
                // process does not reach OnProcessExited; the process is disposed here.
                _process.ProcessExited -= OnProcessExited;
                _process.Kill();
                _process.Dispose();
                _process = null;
                _exitCode = null;

                // TrySetCanceled returns false if the task has already completed; the source is
                // dropped only when the cancel succeeded.
                if (_taskCompletionSource.TrySetCanceled(cancellationToken))
                {
                    _taskCompletionSource = null;
                }
            }
        }

        private void OnProcessExited(object sender, UploaderProcessExitedEventArgs args)
        {
            lock (_startLock)
            {
                // Null args leave _exitCode null, which counts as failure: null == 0 is false, so
                // the task gets false.
                _exitCode = args?.ExitCode;

                if (_exitCode == 0)
                {
                    _log.Debug("Upload process finished successful");
                }
                else
                {
                    _log.WarnFormat("Upload process finished with non zero exit code {0}", _exitCode);
                }

                try
                {
                    if (_process is null)
                    {
                        _log.Info("OnProcessExited called without a running process");

                        return;
                    }

                    _process.Dispose();
                    _process = null;
                }
                finally
                {
                    // The result is set in finally so waiting Run callers complete even when the
                    // process was already cleared; exit code 0 gives true, any other or missing
                    // code gives false.
                    _taskCompletionSource?.TrySetResult(_exitCode == 0);
                }
            }
        }

        private readonly IUploadConfiguration _configuration;

        private readonly object _startLock = new();

        private readonly ILog _log;

        private readonly IUploaderProcessStarter _processStarter;

        /// <summary>
        /// Last exit code seen; null while a process runs or after a reset.
        /// </summary>
        private int? _exitCode;

        private IUploaderProcess _process;

        private TaskCompletionSource<bool> _taskCompletionSource;
    }
}
