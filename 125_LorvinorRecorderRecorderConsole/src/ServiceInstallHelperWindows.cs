/*
 * Installs and removes the recorder as a Windows service with the service control tool (sc.exe):
 * the service runs the console with its configuration file (and settings file), starts
 * automatically and, when a user is given, runs under that account.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Lorvinor.Recorder.RecorderConsole
{
	public static class ServiceInstallHelperWindows
	{
		public static async Task InstallServiceAsync(string? serviceAccount, string programPath, string? settingsFile, string configFile, string serviceName, ILogger logger)
		{
			var command = "\"" + programPath + "\" \"" + configFile + "\"";
			if (!string.IsNullOrEmpty(settingsFile))
				command += " --settings \"" + settingsFile + "\"";

			var arguments = new List<string> { "create", serviceName, "binPath=", command, "start=", "auto", "DisplayName=", serviceName };
			if (!string.IsNullOrEmpty(serviceAccount))
			{
				arguments.Add("obj=");
				arguments.Add(serviceAccount!);
			}

			await RunScAsync(arguments, logger);
			await RunScAsync(new[] { "description", serviceName, "Records bus traffic" }, logger);
		}

		public static async Task UninstallServiceAsync(string serviceName, ILogger logger)
		{
			await RunScAsync(new[] { "stop", serviceName }, logger);
			await RunScAsync(new[] { "delete", serviceName }, logger);
		}

		private static async Task RunScAsync(IEnumerable<string> arguments, ILogger logger)
		{
			var startInfo = new ProcessStartInfo("sc.exe") { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
			foreach (var argument in arguments)
				startInfo.ArgumentList.Add(argument);

			using var process = Process.Start(startInfo)!;
			var output = await process.StandardOutput.ReadToEndAsync();
			await process.WaitForExitAsync();

			if (process.ExitCode == 0)
				logger.LogInformation("sc {0}: {1}", string.Join(" ", startInfo.ArgumentList), output.Trim());
			else
				logger.LogError("sc {0} failed ({1}): {2}", string.Join(" ", startInfo.ArgumentList), process.ExitCode, output.Trim());
		}
	}
}
