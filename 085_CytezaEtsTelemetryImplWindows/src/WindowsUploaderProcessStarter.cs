/*
 * Prepares the telemetry uploader executable as a hidden child process and, unless told not to,
 * starts it. The metrics directory and service URL are passed as quoted, escaped command-line
 * arguments, and the result is wrapped in an UploaderProcess. The executable path is built from
 * the application's search or base directory plus an OS-specific subfolder and file name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Impl.Core.Services;
using log4net;

namespace Cyteza.Ets.Telemetry.Impl.Windows
{
    public class WindowsUploaderProcessStarter : IUploaderProcessStarter
    {
        /// <summary>
        /// Each argument is wrapped in double quotes, so values must go through
        /// EscapeQuotedArgument first.
        /// </summary>
        public const string DefaultArgsFormatString = "\"{0}\" \"{1}\"";

        private readonly ILog _log;

        public WindowsUploaderProcessStarter(ILog log)
        {
            _log = log ?? throw new ArgumentNullException(nameof(log));
        }

        /// <summary>
        /// The relative search path is preferred when the app domain has one.
        /// </summary>
        public static string UploaderDirectory => Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory, UploaderDirectoryName);
        public static string UploaderDirectoryName => Path.Combine("Uploader", RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Windows" : "any");
        public static string UploaderExecutableName => "Cyteza.Ets.Telemetry.Uploader.UploaderProcess" + (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? ".exe" : string.Empty);
        public static string UploaderExecutablePath => Path.Combine(UploaderDirectory, UploaderExecutableName);

        /// <summary>
        /// When startProcess is false, the wrapper holds an unstarted Process. Null arguments throw
        /// ArgumentNullException.
        /// </summary>
        public IUploaderProcess Start(string metricsDirectory, string serviceUrl, bool dryRun = false, bool startProcess = true)
        {
            if (metricsDirectory == null) { throw new ArgumentNullException(nameof(metricsDirectory)); }
            if (serviceUrl == null) { throw new ArgumentNullException(nameof(serviceUrl)); }

            // For example, "C:\m\" becomes "C:\m", so no backslash sits right before the closing
            // quote.
            metricsDirectory = metricsDirectory.TrimEnd('\\');
            var dryRunArg = dryRun ? " --dry-run" : string.Empty;
            var processArgs = string.Format(DefaultArgsFormatString, EscapeQuotedArgument(metricsDirectory), EscapeQuotedArgument(serviceUrl)) + dryRunArg;
            // NOTE For debugging
            _log.DebugFormat("Starting uploader process with arguments: \"{0}\"", processArgs);
            _log.DebugFormat("Using uploader from directory: \"{0}\"", UploaderDirectory);

            // Based on https://docs.microsoft.com/en-us/dotnet/api/system.diagnostics.process?view=net-5.0#examples, but not *redirecting* standard input, output and error.
            var startInfo = new ProcessStartInfo(UploaderExecutablePath, processArgs)
            {
                WorkingDirectory = UploaderDirectory,
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,   // If we don't turn it true, it will open the CommandPrompt again
                UseShellExecute = false,
            };
            var uploaderProcess = new Process { StartInfo = startInfo };

            if (startProcess)
            {
                uploaderProcess.Start();
            }

            return new UploaderProcess(uploaderProcess);
        }

        /// <summary>
        /// Follows the Windows quoted-argument rules. Backslashes before a quote are doubled and
        /// one more is added, while other backslashes stay as they are. For example, a\"b (one
        /// backslash) becomes a\\\"b, and trailing backslashes are doubled because the closing
        /// quote follows them.
        /// </summary>
        private static string EscapeQuotedArgument(string value)
        {
            var builder = new StringBuilder();
            var backslashes = 0;
            foreach (var c in value)
            {
                if (c == '\\') { backslashes++; continue; }

                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                builder.Append(c);
            }

            builder.Append('\\', backslashes * 2);
            return builder.ToString();
        }
    }
}
