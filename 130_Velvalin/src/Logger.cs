/*
 * Records conversion problems in three places: an in-memory failure list, the project-wide status,
 * and timestamped text logs for errors and infos. Init must run first to open the two log writers.
 * Until then, or whenever a path is empty, an error is only kept in memory and an info message is
 * dropped. Every LogError overload funnels into the six-argument string version, and Dispose
 * flushes and closes the writers at program end.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Velvalin
{
    public static class Logger
    {
        //
        // Fields
        //
        private const string DateTimeISO = "yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff";
        /// <summary>
        /// These two values are passed to FileIO.TryCreate as the number of attempts and the wait
        /// between attempts when a log file cannot be created at once.
        /// </summary>
        private const int MaxFileCreationAttempts = 15;
        private const int WaitBetweenFileCreationAttempts = 200;

        /// <summary>
        /// Each entry is [error type number, key, item type number, id, opt]. Entries are added
        /// even when the file log cannot be written.
        /// </summary>
        private static readonly List<string[]> failures = new List<string[]>();
        /// <summary>
        /// Separate locks let error and info writes proceed independently while keeping each
        /// two-line entry together.
        /// </summary>
        private static readonly object errorLocker = new object();
        private static readonly object infoLocker = new object();

        private static StreamWriter errorLogWriter;
        private static StreamWriter infoLogWriter;
        private static string errorLogPath;
        private static string infoLogPath;

        //
        // Properties
        //
        public static List<string[]> Failures
        {
            get
            {
                return failures;
            }
        }

        //
        // Internal Methods
        //
        internal static void Init(string errorPath, string infoPath)
        {
            errorLogPath = errorPath;
            infoLogPath = infoPath;
            CreateErrorLog();
            CreateInfoLog();
            // This first info entry reaches the file only if the info writer was opened; otherwise
            // the write fails and is swallowed.
            LogInfo("STARTING ...  " + Program.Name + " Version: " + Program.Version);
        }

        private static void CreateErrorLog()
        {
            errorLogWriter = FileIO.TryCreate(errorLogPath, Logger.MaxFileCreationAttempts, Logger.WaitBetweenFileCreationAttempts);
        }

        private static void CreateInfoLog()
        {
            infoLogWriter = FileIO.TryCreate(infoLogPath, Logger.MaxFileCreationAttempts, Logger.WaitBetweenFileCreationAttempts);
        }

        internal static void Dispose()
        {
            if(infoLogWriter != null)
            {
                // Disposing in finally releases the file even if Flush throws.
                try
                {
                    infoLogWriter.Flush();
                }
                finally
                {
                    infoLogWriter.Dispose();
                }
            }

            if (errorLogWriter != null)
            {
                try
                {
                    errorLogWriter.Flush();
                }
                finally
                {
                    errorLogWriter.Dispose();
                }
            }
        }

        public static void LogError(string message, ErrorType errorType, string key)
        {
            Logger.LogError(message, errorType, key, ItemType.None, string.Empty, string.Empty);
        }

        public static void LogError(string message, ErrorType errorType, string key, ItemType itemType, long id)
        {
            // A numeric id is stored as its decimal text, so 0L becomes "0".
            Logger.LogError(message, errorType, key, itemType, id.ToString(), string.Empty);
        }

        public static void LogError(string message, ErrorType errorType, string key, ItemType itemType, long id, string opt)
        {
            Logger.LogError(message, errorType, key, itemType, id.ToString(), opt);
        }

        public static void LogError(string message, ErrorType errorType, string key, ItemType itemType, string id)
        {
            Logger.LogError(message, errorType, key, itemType, id, string.Empty);
        }

        public static void LogError(string message, ErrorType errorType, string key, ItemType itemType, string id, string opt)
        {
            failures.Add(new string[]
            {
                ((int)errorType).ToString(),
                key,
                ((int)itemType).ToString(),
                id,
                opt
            });

            // Status only escalates. A warning turns Succeeded into Warnings but leaves Warnings
            // or Errors alone, a fatal error always sets Errors, and Info changes nothing.
            switch (errorType)
            {
                case ErrorType.Warning:
                    if (OutputFiles.Project.GlobalStatus == OutputFiles.Project.Status.Succeeded)
                    {
                        OutputFiles.Project.GlobalStatus = OutputFiles.Project.Status.Warnings;
                    }
                    break;

                case ErrorType.Fatal:
                    OutputFiles.Project.GlobalStatus = OutputFiles.Project.Status.Errors;
                    break;
            }

            // Any exception while writing is swallowed, so a broken log never aborts the
            // conversion.
            try
            {
                if (string.IsNullOrEmpty(errorLogPath) == false)
                {
                    lock (errorLocker)
                    {
                        // The timestamp format quotes its separators so the culture cannot replace
                        // them, giving year-month-day, then hours, minutes, seconds and
                        // milliseconds.
                        errorLogWriter.WriteLine("---------- " + DateTime.Now.ToString(DateTimeISO));
                        errorLogWriter.WriteLine(message);
                    }
                }
            }
            catch
            {
                // noop
                // avoid crashes though the logger is not working
            }
        }

        public static void LogInfo(string message)
        {
            try
            {
                if (string.IsNullOrEmpty(infoLogPath) == false)
                {
                    lock (infoLocker)
                    {
                        infoLogWriter.WriteLine("---------- " + DateTime.Now.ToString(DateTimeISO));
                        infoLogWriter.WriteLine(message);
                    }
                }
            }
            catch
            {
                // noop
                // avoid crashes though the logger is not working
            }
        }

        /// <summary>
        /// These numeric values are what LogError stores in the first column of each failure entry,
        /// so changing them changes the recorded codes.
        /// </summary>
        public enum ErrorType
        {
            Info = 0,
            Warning = 1,
            Fatal = 2
        }

        /// <summary>
        /// These numbers fill the third column of each failure entry.
        /// </summary>
        public enum ItemType
        {
            None = 0,
            Action = 1,
            ActionCmd = 2,
            Device = 3,
            Floor = 4,
            Function = 5,
            FunctionDevice = 6,
            Menu = 7,
            MyTouchButton = 8,
            MyTouchButtons = 9,
            Plugin = 10,
            PluginInstance = 11,
            Room = 12,
            Slot = 13,
            Template = 14,
            Timer = 15,
            User = 16,
            Archive = 17,
            MsgArchive = 18,
            Browser = 19,
            Usergroup = 20,
            Localization = 21
        }
    }
}
