/*
 * Finds executables on the machine: FindExecutable asks the command interpreter's "where" for a
 * program name and gives its first hit; GetStandardBrowserPath reads the program the user chose
 * for http links from the registry and gives its path.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace JaldeMex.Omega.Common.Controls.Helpers
{
    public class DefaultPathHelper : IDefaultPathHelper
    {
        private const string UserChoiceKey = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";

        /// <summary>
        /// The first path "where" gives for the name, or null when it finds none.
        /// </summary>
        public string FindExecutable(string path)
        {
            var startInfo = new ProcessStartInfo("where", "\"" + path + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
            };
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    var firstLine = process.StandardOutput.ReadLine();
                    process.WaitForExit();
                    return process.ExitCode == 0 && !string.IsNullOrWhiteSpace(firstLine) ? firstLine.Trim() : null;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The program of the user's http handler (its open command without the arguments), or
        /// null when none is registered.
        /// </summary>
        public string GetStandardBrowserPath()
        {
            var progId = Registry.CurrentUser.OpenSubKey(UserChoiceKey)?.GetValue("ProgId") as string;
            if (string.IsNullOrEmpty(progId))
                return null;
            var command = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command")?.GetValue(null) as string;
            if (string.IsNullOrWhiteSpace(command))
                return null;
            command = command.Trim();
            if (command.StartsWith("\"", StringComparison.Ordinal))
                return command.Substring(1, command.IndexOf('"', 1) - 1);
            var exe = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            return exe > 0 ? command.Substring(0, exe + 4) : command.Split(' ')[0];
        }
    }
}
