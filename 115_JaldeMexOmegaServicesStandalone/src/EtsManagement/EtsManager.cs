/*
 * Runs ETS6 as a hidden background process for jalneTix through one shared EtsManager.
 * LaunchEtsBackgroundApplication turns the chosen connection, or a default USB interface when none
 * is given, into an EtsBusInterface and records it in the static Current* properties. It then
 * calls LaunchEtsProcess, which creates a fresh EtsLauncher on the singleton, kills running ETS
 * processes, makes sure the add-in at the expected file version is installed, deletes the stored
 * template project and starts ETS hidden. The show, hide and stop methods act on that launcher and
 * do nothing until a launch has created it. Every launch failure reaches the caller as
 * EtsLaunchFailedException.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using NLog;
using Omega.Core.Configuration.Ets.Launcher;
using Omega.Core.Configuration.Ets.Launcher.UserSettings;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    /// <summary>
    /// Responsible for managing ETS operations.
    /// </summary>
    public sealed class EtsManager
    {
        static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set by LaunchEtsProcess or through the EtsLauncher property; while it is null, ShowETS,
        /// HideETS, KillETS and KillAllETSProcesses do nothing and IsEtsRunning returns false.
        /// </summary>
        private EtsLauncher etsLauncher;
        /// <summary>
        /// Resolved once, relative to the running assembly's folder, e.g. &lt;assembly
        /// folder&gt;\Resources\jalneTixTemplateProject.knxproj, and handed to ETS through
        /// --importProject.
        /// </summary>
        static readonly string ETS_TEMPLATE_PROJECT_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Resources\\jalneTixTemplateProject.knxproj";
        /// <summary>
        /// ETS unique plugin identifier for jalneTix application.
        /// </summary>
        private const string ETS_PLUGIN_ID = "M0064-A0191";
        /// <summary>
        /// Used both to delete the stored copy from the project store and with --openProject, so
        /// both steps refer to the same project.
        /// </summary>
        private const string ETS_TEMPLATE_PROJECT_NAME = "jalneTixTemplateProject";

        // Singleton pattern
        #region Singleton
        /// <summary>
        /// Private class constructor.
        /// </summary>
        private EtsManager() { }

        /// <summary>
        /// Created on the first read of Instance and never replaced afterwards.
        /// </summary>
        static EtsManager instance;

        /// <summary>
        /// Gets the single instance of the manager.
        /// </summary>
        public static EtsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EtsManager();
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Replacing the launcher here changes which process the show, hide and stop methods and
        /// IsEtsRunning act on.
        /// </summary>
        public EtsLauncher EtsLauncher { get => etsLauncher; set => etsLauncher = value; }

        /// <summary>
        /// Display ETS application.
        /// </summary>
        public void ShowETS()
        {
            if (this.etsLauncher != null)
            {
                this.etsLauncher.Show();
            }
        }

        /// <summary>
        /// Hide ETS application.
        /// </summary>
        public void HideETS()
        {
            if (this.etsLauncher != null)
            {
                this.etsLauncher.Hide();
            }
        }

        /// <summary>
        /// Stop ETS application.
        /// </summary>
        public void KillETS()
        {
            if (this.etsLauncher != null)
            {
                this.etsLauncher.Stop();
            }
        }

        /// <summary>
        /// Kill all ETS running processes.
        /// </summary>
        public void KillAllETSProcesses()
        {
            if (this.etsLauncher != null)
            {
                this.etsLauncher.KillAll();
            }
        }

        /// <summary>
        /// Check if ETS Application is currently running.
        /// </summary>
        /// <returns>true if ETS application is running; otherwise returns false.</returns>
        public bool IsEtsRunning()
        {
            // False both before any launch and when the launcher has no process yet.
            if (etsLauncher?.Process == null)
            {
                return false;
            }

            // A process that was started and has since exited also counts as not running.
            return !etsLauncher.Process.HasExited;
        }

        /// <summary>
        /// These static values describe the interface of the latest launch attempt and are written
        /// before the ETS process starts, so they change even when the launch then fails;
        /// CurrentInterface is the exception.
        /// </summary>
        public static InterfaceType CurrentInterfaceType { get; set; }
        public static DisplayConnectionInterface CurrentInterface { get; set; }
        /// <summary>
        /// Only the USB branches write this; a USB launch with a given interface keeps the old
        /// value unless individualAddressChanged is true.
        /// </summary>
        public static string CurrentPreferredAddressToOpen { get; set; }
        public static ushort CurrentCytezaManufacturerId { get; set; }
        public static string CurrentDevicePath { get; set; }
        /// <summary>
        /// Written only by the Ethernet branch.
        /// </summary>
        public static string CurrentIndividualAddress { get; set; }

        /// <summary>
        /// Picks the bus interface, records it, launches ETS and only then stores CurrentInterface;
        /// callers get EtsLaunchFailedException for every failure, with TimedOut or
        /// OperationCanceled as the reason where those apply.
        /// </summary>
        public static async Task LaunchEtsBackgroundApplication(DisplayConnectionInterface connectionInterface, bool individualAddressChanged, CancellationToken token = default)
        {
            try
            {
                // interface without address
                // eg. to get a physical address or get the ip address from name, ...
                EtsBusInterface etsInterface;
                // A null interface means a default USB connection built from a new
                // UsbConnectorParameters; a missing manufacturer id becomes 0.
                if (connectionInterface == null)
                {
                    var usbConnectorParameters = new UsbConnectorParameters();
                    etsInterface = new EtsUsbBusInterface(usbConnectorParameters.ToString(), (string)usbConnectorParameters.PreferredAddressToOpen, usbConnectorParameters.CytezaManufacturerId ?? default, usbConnectorParameters.DevicePath);
                    CurrentInterfaceType = InterfaceType.USB;
                    CurrentPreferredAddressToOpen = (string)usbConnectorParameters.PreferredAddressToOpen;
                    CurrentCytezaManufacturerId = usbConnectorParameters.CytezaManufacturerId ?? default;
                    CurrentDevicePath = usbConnectorParameters.DevicePath;
                }
                else if (connectionInterface.Type != DisplayConnectionInterfaceType.USB)
                {
                    // The Ethernet branch leaves the USB-only Current* properties as earlier
                    // launches set them.
                    etsInterface = new EtsIpTunnelingBusInterface((string)connectionInterface.IndividualAddress, connectionInterface.ConnectionString, connectionInterface.MacAddress, connectionInterface.IpAddress, connectionInterface.Port, connectionInterface.UseNat);
                    CurrentInterfaceType = InterfaceType.Ethernet;
                    CurrentIndividualAddress = (string)connectionInterface.IndividualAddress;
                }
                else
                {
                    // CytezaManufacturerId.Value throws when the id is null; the catch below then
                    // reports that as a generic launch failure.
                    etsInterface = new EtsUsbBusInterface(connectionInterface.UsbConnectorParameters.ToString(), (string)connectionInterface.PreferredAddressToOpen, connectionInterface.CytezaManufacturerId.Value, connectionInterface.DevicePath);
                    CurrentInterfaceType = InterfaceType.USB;
                    if (individualAddressChanged)
                    {
                        CurrentPreferredAddressToOpen = (string)connectionInterface.PreferredAddressToOpen;
                    }
                    CurrentCytezaManufacturerId = connectionInterface.CytezaManufacturerId.Value;
                    CurrentDevicePath = connectionInterface.DevicePath;
                }

                // Launch jalneTix apps in ETS.
                await LaunchEtsProcess(etsInterface, token);

                // Reached only after LaunchEtsProcess completes, so a failed or canceled launch
                // keeps the previous CurrentInterface.
                CurrentInterface = connectionInterface;
            }
            catch (Exception exception)
            {
                // ETS error
                if (exception is EtsLaunchFailedException)
                {
                    // Failures that are already classified, such as those thrown by the add-in
                    // install step, pass through unchanged.
                    throw;
                }

                // TimedOutException
                if (exception is TimeoutException)
                {
                    logger.Error("Error while launching ETS application: Operation timed out");
                    throw new EtsLaunchFailedException("Impossible to launch ETS (Timed out)", EtsLaunchFailedReason.TimedOut);
                }

                // OperationCanceledException
                // TaskCanceledException
                if (exception is TaskCanceledException || exception is OperationCanceledException)
                {
                    // TaskCanceledException derives from OperationCanceledException, so the second
                    // test alone would match both; cancellation is logged at Info level rather
                    // than as an error.
                    logger.Info("Error while launching ETS application: Operation was canceled");
                    throw new EtsLaunchFailedException("Impossible to launch ETS (Canceled)", EtsLaunchFailedReason.OperationCanceled);
                }

                // Other Exceptions
                logger.Error(exception, "Error while launching ETS application: {0}", exception);
                // Any other exception is kept as the inner exception.
                throw new EtsLaunchFailedException("Impossible to launch ETS", exception);
            }

        }
        /// <summary>
        /// Installs the jalneTix Remote Configuration application (.etsapp) files for ETS6.
        /// </summary>
        private void InstallRemoteConfigurationApplication()
        {
            // Compares the expected string exactly with the file's FileVersion; a file with no
            // version info, or any other version, counts as outdated.
            bool CheckFileVersion(string version, string filePath)
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(filePath);
                return version == versionInfo.FileVersion;
            }

            // Find jalneTix remote application (etsapp) file path
            var programfilesPath = Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles);

            // ETS6
            string etsProgramDirPath = Path.Combine(programfilesPath, "ETS6");
            // The bundled package is looked up under the application's base directory, in
            // etsapp\ETS6.
            string etsAppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "etsapp", "ETS6", "Omega.Core.Configuration.Ets.App-1.0.22.etsapp");
            // The add-in dll in ETS6's machine-wide AddIns folder, inside a subfolder named by
            // ETS_PLUGIN_ID; its presence alone decides whether installation runs.
            string installedFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEZA", "ETS6", "Apps", "AddIns", ETS_PLUGIN_ID, "Omega.Core.Configuration.Ets.App.dll");

            try
            {
                if (File.Exists(installedFilePath))
                {
                    // An outdated install is removed, both the add-in folder and the sibling file
                    // named after that folder with .signature appended, so the check below finds
                    // it missing and reinstalls it.
                    if (!CheckFileVersion("1.0.22", installedFilePath))
                    {
                        var installedDirPath = Path.GetDirectoryName(installedFilePath);
                        var installedSignaturePath = Path.GetDirectoryName(installedFilePath) + ".signature";
                        Directory.Delete(installedDirPath, recursive: true);
                        File.Delete(installedSignaturePath);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading the version or deleting the files becomes
                // ApplicationUninstallationFailed.
                throw new EtsLaunchFailedException("Unable to uninstall jalneTix remote configuration application.", EtsLaunchFailedReason.ApplicationUninstallationFailed);
            }

            // ETS executable path
            string etsExePath = Path.Combine(etsProgramDirPath, "ETS6.exe");

            // Install command
            string etsInstallCmd = "--installApp \"" + etsAppPath + "\"" + " --quit";

            // Check if all components are in place
            if (!File.Exists(etsAppPath))
            {
                // Checked after the removal step, so an outdated add-in may already be gone when
                // this throws.
                throw new EtsLaunchFailedException("jalneTix remote configuration application file \"" + etsAppPath + "\" does not exists! ", EtsLaunchFailedReason.ApplicationFileIsMissing);
            }

            // Install the application when it is not present.
            if (!File.Exists(installedFilePath))
            {
                // Install new application
                logger.Info("Running command: \"" + etsExePath + "\" " + etsInstallCmd);
                // Runs ETS6 once with --installApp and --quit and blocks the calling thread until
                // that process exits.
                using (var etsProc = Process.Start(etsExePath, etsInstallCmd))
                {
                    etsProc.WaitForExit();
                    // The exit code is only logged; success is judged solely by the dll appearing at
                    // installedFilePath.
                    logger.Info($"Command completed with exit code: {etsProc.ExitCode}");
                }

                if (!File.Exists(installedFilePath))
                {
                    throw new EtsLaunchFailedException("Unable to install jalneTix remote configuration application.", EtsLaunchFailedReason.ApplicationInstallationFailed);
                }
            }
        }

        /// <summary>
        /// Start ETS application in background and load jalneTix template project.
        /// </summary>
        private static async Task LaunchEtsProcess(EtsBusInterface etsInterface, CancellationToken token)
        {
            // The parent of the roaming ApplicationData folder, e.g. C:\Users\<user>\AppData, is
            // later combined with Local\CYTEZA\ETS6 to locate the ETS user settings.
            var localAppDataDirInfo = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            if (localAppDataDirInfo == null)
            {
                throw new InvalidOperationException("Unable to get ApplicationData path");
            }

            var localAppDataDirPath = localAppDataDirInfo.FullName;

            // Uses the 32-bit Program Files folder on a 64-bit OS, the same rule the installer
            // uses, so both point at the same ETS6.exe.
            var programfilesPath = Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles);
            string etsPath = Path.Combine(programfilesPath, "ETS6", "ETS6.exe");

            localAppDataDirPath = Path.Combine(localAppDataDirPath, "Local", "CYTEZA", "ETS6");

            // Machine-wide ETS6 project store, from which the old template project is deleted by
            // name.
            var etsProjectStorePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEZA", "ETS6", "ProjectStore");

            // The steps that follow keep a fixed order: the launcher is created first because
            // KillAllETSProcesses does nothing while etsLauncher is null, then running ETS
            // processes are ended before the add-in install starts ETS6 and before the template is
            // deleted.
            logger.Info("ETS user settings path is \"" + localAppDataDirPath + "\"");


            // Create the ETS launcher.
            Instance.etsLauncher = new EtsLauncher(etsPath, new[] { "ETS6", "ETS6C", "ETS6N" }, localAppDataDirPath);
            
            // Kill ETS running processes
            Instance.KillAllETSProcesses();

            // Installs jalneTix Remote Configuration application (.etsapp).
            Instance.InstallRemoteConfigurationApplication();

            // Always delete existing template project in ETS
            EtsLauncher.DeleteProject(etsProjectStorePath, ETS_TEMPLATE_PROJECT_NAME);

            // Start Local jalneTix ETS Process 
            logger.Info("Using interface: " + etsInterface.ConnectionString);
            // Tells ETS to import the template file, open it by ETS_TEMPLATE_PROJECT_NAME and open
            // the add-in by ETS_PLUGIN_ID; paths are quoted so spaces survive.
            var etsCommandLineArgs = "--importProject \"" + ETS_TEMPLATE_PROJECT_PATH + "\" --openProject \"" + ETS_TEMPLATE_PROJECT_NAME + "\" --openApp \"" + ETS_PLUGIN_ID + "\"";
            logger.Info("Launch ETS6 application \"" + etsPath + "\" " + etsCommandLineArgs);

            // The value 60 and the token go to StartHiddenEts6 unchanged; a timeout or
            // cancellation raised there is converted by the caller's catch.
            await Instance.etsLauncher.StartHiddenEts6(60, etsCommandLineArgs, etsInterface, token);
        }
    }
}
