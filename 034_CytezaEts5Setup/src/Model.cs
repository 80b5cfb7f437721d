/*
 * Wraps the Burn bootstrapper for the UI. Logging, detect, plan and apply calls, and variable
 * reads go through to the engine and the command line of the bootstrapper given at construction.
 * Apply gets the main window handle on the UI dispatcher before starting the engine. Static
 * helpers handle the updater's folder under CommonApplicationData: they create or remove the
 * restart marker file, and they clear cached update files and directories. The constructor removes
 * any leftover restart marker.
 */
using System;
using System.Security.Permissions;
using System.IO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Diagnostics;
using System.Windows.Interop;
using System.Reflection;

namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// Model gives decoupled access to the bootstrapping engine.
    /// </summary>
    public class Model
    {
        /// <summary>
        /// Stays null until Version is first read and is then reused.
        /// </summary>
        private Version _version;

        /// <summary>
        /// Creates the core of the user interface
        /// </summary>
        /// <param name="bootstrapper">Provides access to data.</param>
        public Model(BootstrapperApplication bootstrapper)
        {
            this.Bootstrapper = bootstrapper;
            // A marker left by an earlier run is deleted, so a restart happens only if it is
            // scheduled again in this session.
            ScheduleETSRestart(false);                       // remove remains, if any
        }

        /// <summary>
        /// Internal access to engine.
        /// </summary>
        public BootstrapperApplication Bootstrapper { get; private set; }


        /// <summary>
        /// This and Engine read through the bootstrapper on every access and do not cache anything.
        /// </summary>
        private Command Command
        {
            get { return this.Bootstrapper.Command; }
        }

        private Engine Engine
        {
            get { return this.Bootstrapper.Engine; }

        }

        /// <summary>
        /// Is this an update.
        /// </summary>
        public bool IsUpdate
        {
            // A missing variable counts as 0, which means false. Any non-zero value means true.
            get { return (0 != GetNumericVariable("IsUpdate", 0)); }
        }


        /// <summary>
        /// Current version. This is what is installed for the things installed in this package.
        /// Retrieve the version info for my package.
        /// </summary>
        public Version Version
        {
            get 
            {
                if (null == _version)
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                    // The file version string is parsed once. For example, "5.6.6.1234" becomes
                    // Version 5.6.6.1234. A string that Version cannot parse throws here on every
                    // read until parsing succeeds.
                    _version = new Version(versionInfo.FileVersion);
                }

                return _version;
            }
        }

        /// <summary>
        /// Current version in a friendly string form.
        /// </summary>
        public string FriendlyVersion { get { return "5.6.6"; } }

        /// <summary>
        /// Deals with logging
        /// </summary>
        public void Log(LogLevel level, string message)
        {
            // Trace always receives the message. The engine log receives it only when an engine
            // exists.
            Trace.WriteLine(message);

            if (null != this.Engine)
            {
                this.Engine.Log(level, message);
            }
        }

        /// <summary>
        /// Easily write a formatted string to the log.
        /// </summary>
        public void LogFormat(LogLevel level, string format, params object[] args)
        {
            // string.Format throws FormatException if the format refers to more arguments than
            // were passed.
            this.Log(level, string.Format(format, args));
        }

        /// <summary>
        /// Checks if the applications is already installed.
        /// </summary>
        public virtual void Detect()
        {
            this.Engine.Detect();
        }

        /// <summary>
        /// Plans whats next binging the bootstrapper from detection to uninstall, install or update.
        /// </summary>
        public virtual void Plan(LaunchAction action)
        {
            this.Engine.Plan(action);
        }

        /// <summary>
        /// Applies the defaults installation settings.
        /// </summary>
        public virtual void Apply()
        {
            IntPtr hwnd = IntPtr.Zero;
            // The window belongs to the UI thread, so its handle is read there. Invoke blocks
            // until the handle is known. If there is no view, the handle stays IntPtr.Zero.
            Ets5Setup.Dispatcher.Invoke((Action)(() =>
                {
                    if (null != Ets5Setup.View)
                    {
                        hwnd = new WindowInteropHelper(Ets5Setup.View).Handle;
                    }
                }));

            // The engine gets the window handle as its parent window, or IntPtr.Zero when no view
            // exists.
            this.Engine.Apply(hwnd);
        }

        /// <summary>
        /// Retrieves a string variable from the engine.
        /// </summary>
        /// <param name="name">Name of the string variable.</param>
        public virtual string GetStringVariable(string name)
        {
            if (this.Engine.StringVariables.Contains(name))
            {
                return this.Engine.StringVariables[name];
            }

            // Null means the engine has no string variable with this name.
            return null;
        }

        /// <summary>
        /// Retrieve a number variable from the engine.
        /// </summary>
        /// <param name="name">Name of the number variable.</param>
        /// <param name="default">Value to return if number not set.</param>
        public virtual long GetNumericVariable(string name, long @default)
        {
            if (this.Engine.StringVariables.Contains(name))
            {
                return this.Engine.NumericVariables[name];
            }

            return @default;
        }

        /// <summary>
        /// Simple wrapper around Command action.
        /// </summary>
        public virtual LaunchAction Action
        {
            get { return this.Command.Action; }
        }

        /// <summary>
        /// Simple wrapper around Command display.
        /// </summary>
        public virtual Display Display
        {
            get { return this.Command.Display; }
        }


        /// <summary>
        /// Save marker file whether ETS should be restarted after update
        /// </summary>
        /// <param name="restartEts">Should ETS be restarted.</param>
        internal static void ScheduleETSRestart(bool restartEts)
        {
            // Builds the path CommonApplicationData\CYTEZA\ETS5\Updater, shared with
            // ClearDownloadCache.
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEZA", "ETS5", "Updater");
            if (restartEts)
            {
                if (!Directory.Exists(filepath))
                {
                    Directory.CreateDirectory(filepath);
                }

                if (!File.Exists(Path.Combine(filepath, "RestartETS5.tmp")))
                {
                    // Dispose closes the handle at once, so the marker is an empty file and is not
                    // held open. An existing marker is left as it is.
                    File.Create(Path.Combine(filepath, "RestartETS5.tmp")).Dispose();
                }
            }
            else
            {
                // Removes the marker if it exists. When it is absent, nothing happens.
                if (File.Exists(Path.Combine(filepath, "RestartETS5.tmp")))
                {
                    File.Delete(Path.Combine(filepath, "RestartETS5.tmp"));
                }
            }
        }

        /// <summary>
        /// Clears download cache related to updates.
        /// </summary>
        internal static void ClearDownloadCache()
        {
            // remove state related files in C:\ProgramData\CYTEZA\ETS5\Updater
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEZA", "ETS5", "Updater");

            // delete files "...\ETS5\Updater\*.xml", ...\ETS5\Updater\DownloadCache\StateInfo.bin
            string[] filelist = { @"AppConfiguration.xml", @"AppInfoConfiguration.xml", @"DownloadCache\StateInfo.bin" };

            // The entries are relative to the Updater folder, and one of them lies in the
            // DownloadCache subfolder. Missing files are skipped.
            foreach (string filename in filelist)
            {
                string fullfilename = Path.Combine(filepath, filename);
                if (File.Exists(fullfilename))
                {
                    File.Delete(fullfilename);
                }
            }

            // delete directory in this paths: ...\downloader, ...\DownloadCache\applications, ...\DownloadCache\registry
            DeleteDirectoryContents(Path.Combine(filepath, @"DownloadCache\applications"));
            DeleteDirectoryContents(Path.Combine(filepath, @"DownloadCache\downloader"));
            DeleteDirectoryContents(Path.Combine(filepath, @"DownloadCache\registry"), false);
        }

        /// <summary>
        /// Deletes directory helper method.
        /// </summary>
        /// <param name="path">Path to the folder to be deleted.</param>
        /// <param name="alsoThisDirectory">Should the folder from the path be deleted to.</param>
        private static void DeleteDirectoryContents(string path, bool alsoThisDirectory = true)
        {
            if (Directory.Exists(path))
            {
                // AllDirectories also reaches files in nested folders. Subfolders are removed only
                // by the recursive delete below.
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

    }
}
