using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Cyteza.Ets.Common;

namespace Cyteza.Ets.Setup
{
    public class Model
    {
        /// <summary>
        /// New instance of the wixToolset Bootstrapper model
        /// </summary>
        /// <param name="bootstrapper">Main instance of the Bootstrapper</param>
        public Model(BootstrapperApplication bootstrapper)
        {
            Bootstrapper = bootstrapper;
            ScheduleETSRestart(false);
        }

        /// <summary>
        /// Wixtoolset Bootstrapper main instance
        /// </summary>
        public BootstrapperApplication Bootstrapper { get; private set; }

        /// <summary>
        /// Wixtoolset Bootstrapper commands
        /// </summary>
        private Command Command => Bootstrapper.Command;

        /// <summary>
        /// Wixtoolset Bootstrapper engine
        /// </summary>
        private Engine Engine => Bootstrapper.Engine;

        /// <summary>
        /// Indicator for update when variable "IsUpdate" is set
        /// </summary>
        public bool IsUpdate => GetNumericVariable("IsUpdate", 0) != 0;

        /// <summary>
        /// MSI installer version.
        /// </summary>
        public Version Version => EtsVersion.Current;

        /// <summary>
        /// Display version of the MSI installer.
        /// </summary>
        public string FriendlyVersion => EtsVersion.DisplayVersion;

        /// <summary>
        /// Method to show definded trace messages
        /// </summary>
        /// <param name="level">Type of the message (i.e. info, warn, etc...)</param>
        /// <param name="message">Message to trace</param>
        public void Log(LogLevel level, string message)
        {
            Trace.WriteLine(message);
            if (Engine != null)
                Engine.Log(level, message);
        }

        /// <summary>
        /// Method to show formatted trace messages
        /// </summary>
        /// <param name="level">Type of the message (i.e. info, warn, etc...)</param>
        /// <param name="format">String format of the message</param>
        /// <param name="args">Message parameters</param>
        public void LogFormat(LogLevel level, string format, params object[] args)
        {
            Log(level, string.Format(format, args));
        }

        /// <summary>
        /// Method to detect current state of the application.
        /// </summary>
        public virtual void Detect()
        {
            Engine.Detect();
        }

        /// <summary>
        /// Method to start the plan of installation.
        /// </summary>
        /// <param name="action">Type of bootstrapper plan action (i.e. install, repair, change, etc...)</param>
        public virtual void Plan(LaunchAction action)
        {
            Engine.Plan(action);
        }

        /// <summary>
        /// Method to execute all installation steps.
        /// </summary>
        public virtual void Apply()
        {
            var hwnd = IntPtr.Zero;
            EtsSetup.Dispatcher.Invoke(new Action(() =>
            {
                if (EtsSetup.View != null)
                {
                    hwnd = new System.Windows.Interop.WindowInteropHelper(EtsSetup.View).Handle;
                }
            }));

            Engine.Apply(hwnd);
        }

        /// <summary>
        /// Method to get a named string variable from the application.
        /// </summary>
        /// <param name="name">Name of the variable to get</param>
        public virtual string GetStringVariable(string name)
        {
            return Engine.StringVariables.Contains(name) ? Engine.StringVariables[name] : null;
        }

        /// <summary>
        /// Method to get a named numeric variable from the application.
        /// </summary>
        /// <param name="name">Name of the variable to get</param>
        /// <param name="default">Value returned when the variable doesn't exist</param>
        public virtual long GetNumericVariable(string name, long @default)
        {
            return Engine.StringVariables.Contains(name) ? Engine.NumericVariables[name] : @default;
        }

        public virtual LaunchAction Action => Command.Action;

        public virtual Display Display => Command.Display;

        #region DownLoadCache related helper methods

        internal static void ScheduleETSRestart(bool restartEts)
        {
            string updaterFolder = EtsCommonFolders.UpdaterAbsolutePath;

            if (restartEts)
            {
                if (!Directory.Exists(updaterFolder))
                {
                    Directory.CreateDirectory(updaterFolder);
                }
                if (!File.Exists(Path.Combine(updaterFolder, "RestartETS6.tmp")))
                {
                    File.Create(Path.Combine(updaterFolder, "RestartETS6.tmp")).Dispose();
                }
            }
            else
            {
                if (File.Exists(Path.Combine(updaterFolder, "RestartETS6.tmp")))
                {
                    File.Delete(Path.Combine(updaterFolder, "RestartETS6.tmp"));
                }
            }
        }

        internal static void ClearDownloadCache()
        {
            string updaterFolder = EtsCommonFolders.UpdaterAbsolutePath;
            string[] filesToDelete = {
                Path.Combine(updaterFolder, "AppConfiguration.xml"),
                Path.Combine(updaterFolder, "AppInfoConfiguration.xml"),
                Path.Combine(updaterFolder, "DownloadCache\\StateInfo.bin")
            };

            foreach (var file in filesToDelete)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }

            DeleteDirectoryContents(Path.Combine(updaterFolder, "DownloadCache\\applications"));
            DeleteDirectoryContents(Path.Combine(updaterFolder, "DownloadCache\\downloader"));
            DeleteDirectoryContents(Path.Combine(updaterFolder, "DownloadCache\\registry"), false);
        }

        private static void DeleteDirectoryContents(string path, bool alsoThisDirectory = true)
        {
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path, "*.*", SearchOption.AllDirectories))
                {
                    File.Delete(file);
                }
                if (alsoThisDirectory)
                {
                    Directory.Delete(path, true);
                }
            }
        }

        #endregion
    }
}
