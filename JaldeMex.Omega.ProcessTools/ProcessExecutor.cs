/*
 * Written for the build (not in the first commit): starts an external program, as
 * UsbPatchHelper (079) calls it: CreateProcess(path).WithArguments(...).WithElevation().Run(),
 * where Run waits for the program and returns its exit code.
 */
using System.Diagnostics;

namespace JaldeMex.Omega.ProcessTools
{
    public class ProcessExecutor
    {
        public ProcessBuilder CreateProcess(string fileName)
        {
            return new ProcessBuilder(fileName);
        }
    }

    public class ProcessBuilder
    {
        private readonly ProcessStartInfo _startInfo;

        public ProcessBuilder(string fileName)
        {
            _startInfo = new ProcessStartInfo(fileName) { UseShellExecute = false };
        }

        public ProcessBuilder WithArguments(params string[] arguments)
        {
            _startInfo.Arguments = string.Join(" ", arguments);
            return this;
        }

        /// <summary>
        /// Asks the shell to start the program with administrator rights (UAC prompt).
        /// </summary>
        public ProcessBuilder WithElevation()
        {
            _startInfo.UseShellExecute = true;
            _startInfo.Verb = "runas";
            return this;
        }

        public int Run()
        {
            using (var process = Process.Start(_startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
