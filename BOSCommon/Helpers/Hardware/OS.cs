using System.Diagnostics;

namespace BOSCommon.Helpers.Hardware
{
    /// <summary>The operating system the server runs on, and the running of its command-line tools.</summary>
    public static class OS
    {
        public static bool Linux => Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;

        private static Process Start(string fileName, string arguments, string workingDirectory)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments ?? "")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            if (!string.IsNullOrEmpty(workingDirectory)) startInfo.WorkingDirectory = workingDirectory;
            return Process.Start(startInfo);
        }

        /// <summary>Runs a program, waits for it, and returns what it wrote (output, then errors).</summary>
        public static string StartProcess(string fileName, string arguments = "", string workingDirectory = "")
        {
            using (var process = Start(fileName, arguments, workingDirectory))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output + error.Result;
            }
        }

        /// <summary>Runs a program and waits until it has ended.</summary>
        public static void StartProcessSync(string fileName, string arguments = "", string workingDirectory = "") =>
            StartProcess(fileName, arguments, workingDirectory);

        /// <summary>Runs a program and returns its output lines.</summary>
        public static List<string> StartProcessLines(string fileName, string arguments = "", string workingDirectory = "") =>
            StartProcess(fileName, arguments, workingDirectory).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>Starts a program without waiting for it; the task ends with its output.</summary>
        public static Task<string> StartProcessAsync(string fileName, string arguments = "", string workingDirectory = "") =>
            Task.Run(() => StartProcess(fileName, arguments, workingDirectory));

        /// <summary>An argument in double quotes, quotes inside it escaped.</summary>
        public static string Quote(string argument) => "\"" + (argument ?? "").Replace("\"", "\\\"") + "\"";
    }
}
