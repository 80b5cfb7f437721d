/*
 * Starts the engineering program hidden with a chosen bus interface, shows, hides and stops it,
 * and ends every process of it. StartHiddenEts6 writes the interface into the program's user
 * settings, starts the program and waits until it reports ready (its first line of output), its
 * exit, the timeout (TimeoutException) or cancellation.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Omega.Core.Configuration.Ets.Launcher.UserSettings;

namespace Omega.Core.Configuration.Ets.Launcher
{
    public class EtsLauncher
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly string etsPath;
        private readonly string[] processNames;
        private readonly string userSettingsPath;

        public EtsLauncher(string etsPath, string[] processNames, string userSettingsPath)
        {
            this.etsPath = etsPath;
            this.processNames = processNames;
            this.userSettingsPath = userSettingsPath;
        }

        /// <summary>
        /// The started program, null before StartHiddenEts6.
        /// </summary>
        public Process Process { get; private set; }

        /// <summary>
        /// Deletes a project folder of the project store, if there is one.
        /// </summary>
        public static void DeleteProject(string projectStorePath, string projectName)
        {
            string projectPath = Path.Combine(projectStorePath, projectName);
            if (Directory.Exists(projectPath))
            {
                Directory.Delete(projectPath, true);
            }
        }

        public async Task StartHiddenEts6(int timeoutSeconds, string commandLineArgs, EtsBusInterface busInterface, CancellationToken token)
        {
            busInterface.Save(userSettingsPath);

            ProcessStartInfo startInfo = new ProcessStartInfo(etsPath, commandLineArgs)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardOutput = true,
            };
            logger.Info("Starting \"" + etsPath + "\" " + commandLineArgs);
            Process = Process.Start(startInfo);

            Task<string> ready = Process.StandardOutput.ReadLineAsync();
            Task timeout = Task.Delay(TimeSpan.FromSeconds(timeoutSeconds), token);
            Task finished = await Task.WhenAny(ready, timeout).ConfigureAwait(false);
            token.ThrowIfCancellationRequested();
            if (finished == timeout)
            {
                throw new TimeoutException($"The engineering program did not report ready within {timeoutSeconds} s.");
            }
            if (ready.Result == null)
            {
                Process.WaitForExit();
                throw new InvalidOperationException($"The engineering program ended at start (exit code {Process.ExitCode}).");
            }
            logger.Info("Engineering program ready: " + ready.Result);
        }

        public void Show()
        {
            SetWindow(SW_SHOW);
        }

        public void Hide()
        {
            SetWindow(SW_HIDE);
        }

        /// <summary>
        /// Ends the started program.
        /// </summary>
        public void Stop()
        {
            if (Process != null && !Process.HasExited)
            {
                Process.Kill();
                Process.WaitForExit();
            }
        }

        /// <summary>
        /// Ends every running process of the program, whoever started it.
        /// </summary>
        public void KillAll()
        {
            foreach (Process process in processNames.SelectMany(Process.GetProcessesByName))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "Could not end process " + process.ProcessName);
                }
            }
            Stop();
        }

        private void SetWindow(int command)
        {
            if (Process == null || Process.HasExited) return;
            IntPtr window = Process.MainWindowHandle;
            if (window != IntPtr.Zero && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ShowWindow(window, command);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
