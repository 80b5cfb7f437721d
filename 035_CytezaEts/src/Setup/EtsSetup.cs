using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

// ReSharper disable InconsistentNaming
#pragma warning disable SA1307 // Accessible fields should begin with upper-case letter
namespace Cyteza.Ets.Setup
{
    /// <summary>
    /// ETS Setup application.
    /// </summary>
    public class EtsSetup : BootstrapperApplication
    {
        /// <summary>
        /// SE_PRIVILEGE_ENABLED.
        /// </summary>
        private const int SE_PRIVILEGE_ENABLED = 0x00000002;

        private const int TOKEN_QUERY = 0x00000008;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        private const uint SHTDN_REASON_FLAG_PLANNED = 0x80000000;
        private const uint SHTDN_REASON_MAJOR_APPLICATION = 0x00040000;
        private const uint SHTDN_REASON_MINOR_INSTALLATION = 0x00000002;

        // Struct for TokPriv1Luid used in AdjustTokenPrivileges
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        [DllImport("kernel32.dll", ExactSpelling = true)] // Do not set CharSet here for this function, it will not find the entrypoint otherwise
        private static extern IntPtr GetCurrentProcess();

        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);

        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);

        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern bool ExitWindowsEx(int flg, uint rea);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool InitiateSystemShutdownEx(
            string lpMachineName,
            string lpMessage,
            uint dwTimeout,
            [MarshalAs(UnmanagedType.Bool)] bool bForceAppsClosed,
            [MarshalAs(UnmanagedType.Bool)] bool bRebootAfterShutdown,
            uint dwReason);

        /// <summary>
        /// Gets a logical model for the setup.
        /// </summary>
        public static Model Model { get; protected set; }

        /// <summary>
        /// Gets the installation's view.
        /// </summary>
        public static RootView View { get; protected set; }

        /// <summary>
        /// Gets the dispatcher.
        /// </summary>
        public static Dispatcher Dispatcher { get; protected set; }

        /// <summary>
        /// Opens a website and brings it to forefront.
        /// </summary>
        /// <param name="uri">URL to open.</param>
        public static void LaunchUrl(string uri)
        {
            Cursor oldCursor = null;

            if (View != null)
            {
                // Show a wait cursor while the web browser comes to focus.
                oldCursor = View.Cursor;
                View.Cursor = Cursors.Wait;
            }

            try
            {
                new Process
                {
                    StartInfo =
                    {
                        FileName = uri,
                        UseShellExecute = true,
                        Verb = "open",
                    },
                }.Start();
            }
            finally
            {
                if (View != null)
                {
                    View.Cursor = oldCursor;
                }
            }
        }

        /// <summary>
        /// Runs the boostrapper application.
        /// </summary>
        protected override void Run()
        {
            try
            {
                this.HandleCommandLineArgs();

                // Initialize the primary pages of the application.
                Model = new Model(this);
                Dispatcher = Dispatcher.CurrentDispatcher;
                RootViewModel rootViewModel = new RootViewModel(Model);
                rootViewModel.Refresh();
                if (Model.Display == Display.Full || Model.Display == Display.Passive)
                {
                    View = new RootView(rootViewModel);
                    View.Loaded += (object sender, RoutedEventArgs e) => this.Engine.CloseSplashScreen();
                    View.Closed += (object sender, EventArgs e) => Dispatcher.InvokeShutdown();
                    View.Show();
                }

                Dispatcher.Run();

                // Setup the engine to exit with the proper error code.
                int exitCode = -1;
                if (rootViewModel.InstallationViewModel.State == InstallationState.Applied)
                {
                    exitCode = 0;
                    if (rootViewModel.InstallationViewModel.ApplyRestartStatus == ApplyRestart.RestartRequired)
                    {
                        exitCode = 3010;
                    }
                    else if (rootViewModel.InstallationViewModel.ApplyRestartStatus == ApplyRestart.RestartInitiated)
                    {
                        exitCode = 1641;
                    }
                }
                else if (rootViewModel.InstallationViewModel.State == InstallationState.Failed)
                {
                    exitCode = rootViewModel.InstallationViewModel.ApplyCompleteStatus;
                }
                else if (rootViewModel.InstallationViewModel.State == InstallationState.NoLicense)
                {
                    exitCode = 4064;
                }

                this.Engine.Quit(exitCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.Engine.Quit(Marshal.GetHRForException(ex));
            }
        }

        /// <summary>
        /// Iterates through the command line looking for useful switches.
        /// </summary>
        private void HandleCommandLineArgs()
        {
            string[] args = this.Command.GetCommandLineArgs();

            for (int i = 0; i < args.Length; ++i)
            {
                // Handle each switch appropriately.
                if (args[i].StartsWith("-") || args[i].StartsWith("/"))
                {
                    if (args[i].Substring(1) == "lang")
                    {
                        if (i + 1 < args.Length)
                        {
                            string name = args[++i];

                            // Check for an integer culture constant first.
                            CultureInfo culture = int.TryParse(name, out int lcid)
                                ? CultureInfo.GetCultureInfo(lcid)
                                : CultureInfo.GetCultureInfo(name);

                            // Set the default current culture.
                            Thread.CurrentThread.CurrentUICulture = culture;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the reboot required code to the bootstrapper host and triggers a
        /// re-boot.
        /// </summary>
        public void Reboot()
        {
            // First: Enable the SeShutdownPrivilege for process's token
            IntPtr hToken = IntPtr.Zero;

            // Open process token
            if (OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref hToken))
            {
                TokPriv1Luid tokp;
                tokp.Count = 1;
                tokp.Luid = 0;
                tokp.Attr = SE_PRIVILEGE_ENABLED;

                // Look up the shutdown privilege value
                if (LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tokp.Luid))
                {
                    // Enable the shutdown privilege in the access token of this process.
                    AdjustTokenPrivileges(hToken, false, ref tokp, 0, IntPtr.Zero, IntPtr.Zero);
                }

                CloseHandle(hToken);
            }

            // Second: Trigger the restart
            if (!InitiateSystemShutdownEx(
                null,
                null,
                0,
                false,
                true,
                SHTDN_REASON_FLAG_PLANNED | SHTDN_REASON_MAJOR_APPLICATION | SHTDN_REASON_MINOR_INSTALLATION))
            {
                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
            }

            // Close this application's view
            if (View != null)
            {
                View.Close();
            }

            // Let the host know that a restart was initiated for this package.
            this.Engine.Quit(1641);
        }
    }
}
