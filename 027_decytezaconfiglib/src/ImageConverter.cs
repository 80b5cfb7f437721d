/*
 * Runs an external imager executable on a configuration and a source and target directory, and
 * signals a ManualResetEvent when the run ends. ConvertImages(object) fits the WaitCallback
 * signature, so instances can be queued on the thread pool and waited on through their events.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace de.cyteza.config_lib
{
    public sealed class ImageConverter
    {
        internal const string Application = "SELSATIAImager.exe";

        private ManualResetEvent doneEvent;
        private string configuration;
        private string sourceDirectory;
        private string targetDirectory;

        /// <summary>
        /// Uses the same directory as both source and target.
        /// </summary>
        public ImageConverter(string configuration, string directory, ManualResetEvent doneEvent) : this(configuration, directory, directory, doneEvent)
        {
        }

        public ImageConverter(string configuration, string sourceDirectory, string targetDirectory, ManualResetEvent doneEvent)
        {
            this.configuration = configuration;
            this.sourceDirectory = sourceDirectory;
            this.targetDirectory = targetDirectory;
            this.doneEvent = doneEvent;
        }

        public string TargetDirectory
        {
            get { return targetDirectory; }
        }

        public void ConvertImages(object context)
        {
            try
            {
                ConvertImages();
            }
            finally
            {
                // Set in finally, so waiters are released even when the process fails to start or
                // an exception escapes.
                doneEvent.Set();
            }
        }

        private void ConvertImages()
        {
            try
            {
                using (var process = new Process())
                {
                    process.StartInfo.FileName = Application;
                    // Passes three quoted arguments in a fixed order: configuration, source
                    // directory, target directory.
                    process.StartInfo.Arguments = Quote(configuration) + " " + Quote(sourceDirectory) + " " + Quote(targetDirectory);
                    process.Start();
                    try
                    {
                        // Throws when the process has already exited; this is logged and the wait
                        // still follows.
                        process.PriorityClass = ProcessPriorityClass.AboveNormal;
                    }
                    catch (InvalidOperationException e)
                    {
                        // The type name goes in as the log key; it has no leading "#", so it is
                        // logged untranslated.
                        CLog.Error.Log(GetType().FullName, e);
                    }
                    process.WaitForExit();
                }
            }
            catch (IOException e)
            {
                CLog.Error.Log(GetType().FullName, e);
            }
            catch (Win32Exception e)
            {
                // Process.Start throws this exception when, for example, the executable cannot be
                // found.
                CLog.Error.Log(GetType().FullName, e);
            }
        }

        private static string Quote(string value)
        {
            if (string.IsNullOrEmpty(value) || value.StartsWith("\"")) return value;

            // A trailing backslash is doubled so it does not escape the closing quote under
            // Windows argument parsing: C:\img\ becomes "C:\img\\". Empty values and values
            // already starting with a quote are returned unchanged.
            return "\"" + value + (value.EndsWith("\\") ? "\\" : string.Empty) + "\"";
        }
    }
}
