/*
 * Fixes the log path beside the executing assembly once, on first use, deleting any earlier file
 * so each run starts empty.
 */
using System.IO;
using System.Reflection;

namespace ToolLauncher
{
    public static class Logger
    {
        private const string LoggerFileName = "ToolLauncher.log";
        private static readonly string FullPathToLogFile; 

        static Logger()
        {
            FullPathToLogFile = (Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Replace("file://", string.Empty), LoggerFileName));

            if (File.Exists(FullPathToLogFile))
            {
                File.Delete(FullPathToLogFile);
            }
        }

        public static void Log(string message)
        {
        }
    }
}
