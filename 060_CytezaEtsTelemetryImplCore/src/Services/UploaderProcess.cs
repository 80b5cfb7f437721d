/*
 * Wraps a System.Diagnostics.Process so callers can start or kill it and get its exit code through
 * a typed ProcessExited event.
 */
using System;
using System.Diagnostics;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Core.Services
{
    public class UploaderProcess : IUploaderProcess
    {
        /// <inheritdoc />
        public event EventHandler<UploaderProcessExitedEventArgs>
            ProcessExited;

        public UploaderProcess(Process process)
        {
            _process = process ?? throw new ArgumentNullException(nameof(process));
            // Process.Exited fires only when EnableRaisingEvents is set; the handler below
            // forwards the exit code.
            _process.EnableRaisingEvents = true;
            _process.Exited += HandleExited;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Dispose blocks until the process has exited, then detaches the handler and clears
            // subscribers so no event fires after disposal.
            if (_process.HasExited is false)
            {
                _process.WaitForExit();
            }

            _process.Exited -= HandleExited;
            ProcessExited = null;
            _process.Dispose();
        }

        /// <inheritdoc />
        public void Kill()
        {
            _process.Kill();
        }

        /// <inheritdoc />
        public void Start()
        {
            _process.Start();
        }

        private void HandleExited(object sender, EventArgs args)
        {
            // With no subscriber the exit is ignored and ExitCode is not read.
            var handler = ProcessExited;
            if (handler is null)
            {
                return;
            }

            handler.Invoke(
                this,
                new UploaderProcessExitedEventArgs(_process.ExitCode));
        }

        private readonly Process _process;
    }
}
