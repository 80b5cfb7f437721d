/*
 * Runs after an update is activated. With a process id and a patch id as arguments, it waits for
 * that process to exit and for the launcher pool to allow post-processing, then resumes the
 * pending updates of that patch while a background thread keeps renewing a post-processing flag. A
 * marker file in the common application data folder decides whether ETS6 is started again
 * afterwards. The main flow and the session-ending handler share the static thread and stop event
 * through EndThread, so the flag thread is stopped on either path.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Xml;
using log4net;
using System.Globalization;
using System.Xml.Serialization;
using Cyteza.Updater;
using Core;

namespace Cyteza.Updater.PostActivation
{
    public class PostActivation
    {
        /// <summary>
        /// Background thread running DoActivationLifestamp; it is null when not running, which lets
        /// EndThread be called more than once.
        /// </summary>
        static Thread thread = null;

        private const int MILLISECOND_WAIT_POLL_LOOP = 1000;

        /// <summary>
        /// Set by EndThread to make DoActivationLifestamp return within one poll interval.
        /// </summary>
        private static ManualResetEvent mustStop;

        [STAThread]
        static void Main(string[] args)
        {
            // Any argument count other than two only logs and exits.
            if (args == null)
                return;

            // LOCALAPPDATA may not be defined when running as NT SERVICE\TrustedInstaller. So we define it manually here.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LOCALAPPDATA")))
                Environment.SetEnvironmentVariable("LOCALAPPDATA", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

            // The appender rolls at 1MB and keeps up to 10 backups, so at most about 11MB of logs
            // are kept; the file path relies on the LOCALAPPDATA value ensured above.
            XmlDocument doc = new XmlDocument();
            //loads the log4net configuration from XML
            doc.LoadXml(@"<?xml version='1.0' encoding='utf-8'?>
					<log4net>
              <appender name='FileAppender' type='log4net.Appender.RollingFileAppender'>
                <file value='${LOCALAPPDATA}\CYTEZA\ETS6\Log\PostActivator.log' />
                <appendToFile value='true' />
                <rollingStyle value='size' />
                <maximumFileSize value='1MB' />
                <maxSizeRollBackups value='10' />
                <layout type='log4net.Layout.PatternLayout'>
                  <conversionPattern value='%date %-5level %logger %ndc - %message%newline' />
                </layout>
              </appender>
 						  <root>
							  <level value='INFO' />
								<appender-ref ref='FileAppender' />
							</root>
					 </log4net>");
            //configures log4net
            log4net.Config.XmlConfigurator.Configure(doc.DocumentElement);

            string RESTART_ETS6_FILE_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEZA", "ETS6", "Updater", "RestartETS6.tmp");

            // Deleting a leftover marker at startup means that a marker seen after
            // ResumePendingUpdates must have been created during this run.
            if (File.Exists(RESTART_ETS6_FILE_PATH))
                File.Delete(RESTART_ETS6_FILE_PATH);

            // Ending the Windows session stops the flag thread, so the finally block in
            // DoActivationLifestamp clears the flag.
            SystemEvents.SessionEnding += SystemEvents_SessionEnding;

            if (args.Length == 2)
            {
                Logger.LogInformation("PostActivation.exe: case 2.");
                Process process = null;
                // args[0] must be a decimal process id; a non-numeric value throws here before any
                // waiting starts.
                int processID = int.Parse(args[0]);
                string patchId = args[1];
                // Named per patch id, so two runs for the same patch wait on one another at the
                // WaitOne below, while runs for different patches do not.
                Mutex mutex = new Mutex(true, string.Format(CultureInfo.InvariantCulture, "WaitApplication_{0}", patchId));
                Logger.LogInformation("PostActivation.exe: waiting for mutex signal.");
                mutex.WaitOne();
                Logger.LogInformation("PostActivation.exe: mutex signaled.");

                try
                {
                    // GetProcessById throws when no process has this id, for example because it
                    // has already exited; the empty catch leaves process null.
                    process = Process.GetProcessById(processID);
                }
                catch {}

                if (process != null)
                {
                    Logger.LogInformation("PostActivation.exe: going to wait for ets exit.");
                    process.WaitForExit();
                    Logger.LogInformation("PostActivation.exe: ets was terminated.");
                }
                else
                {
                    Logger.LogInformation("PostActivation.exe: ets process not found.");
                }

                // Polls every 180000 ms, i.e. 3 minutes, for as long as the pool refuses
                // post-processing.
                while (!MgmtLauncherPool.CanStartPostProcessing)
                {
                    Logger.LogInformation("PostActivation.exe: CanStartPostProcessing has returned false.");
                    Thread.Sleep(180000);
                }
                Thread.Sleep(200);

                try
                {
                    mustStop = new ManualResetEvent(false);
                    // Start the flag thread before resuming, so the flag is renewed for the whole
                    // time ResumePendingUpdates runs.
                    thread = new Thread(DoActivationLifestamp);
                    thread.Start();
                    Logger.LogInformation("PostActivation.exe: going to resume pending updates.");
                    ApplicationUpdaterManager.GetUpdater(patchId).ResumePendingUpdates();
                    Logger.LogInformation("PostActivation.exe: ResumePendingUpdates finished.");

                    if(File.Exists(RESTART_ETS6_FILE_PATH))
                    {
                        Logger.LogInformation($"The file \"{RESTART_ETS6_FILE_PATH}\" has been found, ETS6 will be restarted again.");
                        File.Delete(RESTART_ETS6_FILE_PATH);
                        string ets6ExePath = null;
                        // On a 64-bit OS this reads the Wow6432Node view, which holds the
                        // uninstall entries of 32-bit programs.
                        string uninstallRegistryKeyName = "SOFTWARE\\" + (Environment.Is64BitOperatingSystem ? @"Wow6432Node\" : "") + @"Microsoft\Windows\CurrentVersion\Uninstall";

                        using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(uninstallRegistryKeyName, false))
                        {
                            if (rk != null)
                            {
                                foreach (string subkeyName in rk.GetSubKeyNames())
                                {
                                    using (RegistryKey subkey = rk.OpenSubKey(subkeyName))
                                    {
                                        if (subkey != null && subkey.GetValue("InstallLocation") != null)
                                        {
                                            string ets6InstallLocation = (string)subkey.GetValue("InstallLocation");

                                            // Requires "\ETS6\" after the first character; for
                                            // example "C:\Program Files\ETS6\" gives index 16,
                                            // which passes.
                                            if (ets6InstallLocation.IndexOf("\\ETS6\\", StringComparison.InvariantCultureIgnoreCase) > 0)
                                            {
                                                string exePath = Path.Combine(ets6InstallLocation, "ETS6.exe");
                                                if (File.Exists(exePath))
                                                {
                                                    ets6ExePath = exePath;
                                                    Logger.LogInformation("restarts ETS6 '{0}' again.", ets6ExePath);
                                                }
                                                else
                                                {
                                                    Logger.LogInformation("ETS6.exe couldn't found from the windows uninstall-registry.");
                                                }
                                                // The search stops at the first matching entry even
                                                // when ETS6.exe is missing there, so later entries
                                                // are never checked.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (!String.IsNullOrEmpty(ets6ExePath))
                        {
                            Process.Start(new ProcessStartInfo(ets6ExePath));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    // Runs on success and on failure, so the flag thread is always stopped before
                    // the mutex is released.
                    EndThread();
                }
                mutex.ReleaseMutex();
            }
            else
            {
                Logger.LogInformation("PostActivation.exe: unexpected case of argument. args.Lenth={0}.", args.Length);
                if (args.Length == 1)
                {
                    Logger.LogInformation("args[0]: {0}", args[0]);
                }
            }
        }

        private static void EndThread()
        {
            // The null check means a second call, e.g. from the session-ending handler after the
            // finally block, does nothing.
            if (thread != null)
            {
                mustStop.Set();
                // Join waits for the finally block of DoActivationLifestamp, so the flag is false
                // once EndThread returns.
                thread.Join();
                thread = null;
            }
        }

        static void SystemEvents_SessionEnding(Object sender, SessionEndingEventArgs e)
        {
            EndThread();
        }

        private static void DoActivationLifestamp()
        {
            // The first renewal comes only after three minutes have passed; after that the flag is
            // set again every three minutes, checked once per second.
            DateTime now = DateTime.Now;
            TimeSpan delta = new TimeSpan(0, 3, 0); // 3 minutes
            try
            {
                while (true)
                {
                    // Waiting on the stop event instead of sleeping lets EndThread end the loop in
                    // at most 1000 ms.
                    if (mustStop.WaitOne(MILLISECOND_WAIT_POLL_LOOP, false))
                        return;
                    if (DateTime.Now > now + delta)
                    {
                        MgmtLauncherPool.SetPostProcessingActivated(true);
                        now = DateTime.Now;
                    }
                }
            }
            finally
            {
                // Clears the flag on every exit path, including an exception from the loop.
                MgmtLauncherPool.SetPostProcessingActivated(false);
            }
        }
    }
}
