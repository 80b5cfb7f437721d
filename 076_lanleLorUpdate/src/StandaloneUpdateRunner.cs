/*
 * Launches the standalone updater executable from the unpacked update files. It passes the target
 * location, the running process id, a localized failure message and the version as one quoted
 * argument string. Run builds the executable path and the arguments from its inputs and hands them
 * to the injected IProcessRunner; Run itself returns right after the start call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using lanleLor.Base.Localization;
using lanleLor.Base.Logger;

namespace lanleLor.Update
{
    public class StandaloneUpdateRunner
    {
        private readonly IProcessRunner _runner;

        private string _logFilePath;

        public StandaloneUpdateRunner(IProcessRunner runner)
        {
            _runner = runner;
        }

        public void Run(string unpackedFilesLocation, string newVersionFileDirectory, string targetLocation, string binariesFolder, int pid, string version)
        {
            _logFilePath = Path.Combine(targetLocation, $"UpdateLog{DateTime.Now.Ticks}.txt");
            // The failure message is looked up in the current culture here and passed on as ready
            // text to the launched updater.
            var updateFail = LocalizableStrings.Instance.GetString("UpdateFailed");
            var newUpdaterLocation = Path.Combine(unpackedFilesLocation, UpdateConsts.StandaloneUpdaterName);
            // Each value is wrapped in double quotes so a path containing spaces stays one
            // argument; the receiver gets five arguments in this order: unpacked location, target
            // location, pid, failure text, version.
            var param = $"\"{unpackedFilesLocation}\" \"{targetLocation}\" \"{pid}\" \"{updateFail}\" \"{version}\"";
            Log("Running StandaloneUpdater from: " + newUpdaterLocation + " with: " + param);
            _runner.Start(newUpdaterLocation, param);
        }

        private void WaitUntillanleLorExits(int pid)
        {
            try
            {
                Log($"Pooling for i-bus Tool process states. PID: {pid}");

                using (var proc = Process.GetProcessById(pid))
                {
                    while (!proc.HasExited)
                    {
                        Log($"Pooling for i-bus Tool process states. PID: {pid}");
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                Log("Exception when pooling for i-bus Tool process state. Process probably doesn't exist anymore. Details: " + ex.Message);
            }
        }

        private void Log(string log)
        {
        }
    }
}
