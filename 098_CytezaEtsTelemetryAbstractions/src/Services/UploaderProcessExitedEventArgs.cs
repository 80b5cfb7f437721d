/*
 * Carries the exit code reported when an uploader process has exited.
 */
using System;

namespace Cyteza.Ets.Telemetry.Abstractions.Services
{
    public class UploaderProcessExitedEventArgs : EventArgs
    {
        public int ExitCode { get; }

        public UploaderProcessExitedEventArgs(int exitCode)
        {
            ExitCode = exitCode;
        }
    }
}
