/*
 * Writes and deletes systemd unit files named after the service under /etc/systemd/system.
 * Installing loads the recording configuration first, because it decides which output folders get
 * new ownership and whether a USB device needs wider permissions. Only then is the unit written
 * that starts the Recorder binary with the configuration path.
 */
using Lorvinor.Recorder.Engine;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Engine.Sources;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Lorvinor.Recorder.RecorderConsole
{
	internal static class ServiceInstallHelperLinux
	{
		public static void UninstallService(string serviceAccount, string serviceName, ILogger logger)
		{
			var serviceFileName = "/etc/systemd/system/" + serviceName + ".service";

			File.Delete(serviceFileName);
		}

		public static async Task InstallServiceAsync(string serviceAccount, string settingsFile, string configFile, string serviceName, ILogger logger)
		{
			var serviceFileName = "/etc/systemd/system/" + serviceName + ".service";

			var programDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location);
			var configDirectory = Path.GetDirectoryName(configFile);

			var config = await RecorderConfiguration.LoadAsync(configFile);

			// For any account other than root or pi, the account is created with a nologin shell
			// unless it is the current user. It is then given the program directory, the
			// configuration file when that lives elsewhere, and every rolling-file output folder.
			// Failures to start a tool are only printed, and installation continues.
			if (serviceAccount != "root" && serviceAccount != "pi")
			{
				if (serviceAccount != Environment.UserName)
				{
					try
					{
						await Process.Start("useradd", new[] { "-s", "/sbin/nologin", serviceAccount }).WaitForExitAsync();
					}
					catch (Exception ex)
					{
						Console.WriteLine("useradd failed: {0}", ex.Message);
					}
				}

				try
				{
					await Process.Start("chown", new[] { "-R", serviceAccount, programDirectory ?? "" }).WaitForExitAsync();
				}
				catch (Exception ex)
				{
					Console.WriteLine("chown {0} failed: {1}", programDirectory, ex.Message);
				}

				if (configDirectory != programDirectory)
				{
					try
					{
						await Process.Start("chown", new[] { serviceAccount, configFile }).WaitForExitAsync();
					}
					catch (Exception ex)
					{
						Console.WriteLine("chown {0} failed: {1}", configFile, ex.Message);
					}
				}

				foreach (var sink in config.Sinks.OfType<RollingFileSinkConfiguration>())
				{
					if (sink.BaseDir != null)
					{
						// %NAME% placeholders are filled from the environment, and unknown names
						// become empty. Because Program sets APPDATABASEDIR, %APPDATABASEDIR%/data
						// expands into the versioned data folder.
						var baseDir = Regex.Replace(sink.BaseDir, @"%(?<v>[^%]+)%", m => Environment.GetEnvironmentVariable(m.Groups["v"].Value) ?? "");

						if (!Directory.Exists(baseDir))
							Directory.CreateDirectory(baseDir);

						try
						{
							await Process.Start("chown", new[] { "-R", serviceAccount, baseDir }).WaitForExitAsync();
						}
						catch (Exception ex)
						{
							Console.WriteLine("chown {0} failed: {1}", baseDir, ex.Message);
						}
					}
				}
			}

			foreach (var sourceConfig in config.Sources.OfType<CytezaSourceConfiguration>())
			{
				if (sourceConfig.ConnectionString != null && sourceConfig.ConnectionString.Contains("type=USB", StringComparison.OrdinalIgnoreCase))
				{
					// Runs at most once, for the first CYTEZA source whose connection string contains
					// type=USB, whatever account is chosen.
					await Process.Start("chmod", new[] { "a+rw", "/dev/hidraw0" }).WaitForExitAsync();
					break;
				}
			}


			// CreateNew throws if the unit file already exists, so a previous installation has to
			// be uninstalled first.
			using var stream = new FileStream(serviceFileName, FileMode.CreateNew, FileAccess.Write);
			using var writer = new StreamWriter(stream);

			await writer.WriteLineAsync("[Unit]");
			await writer.WriteLineAsync("Description=" + serviceName);
			await writer.WriteLineAsync();
			await writer.WriteLineAsync("[Service]");
			await writer.WriteLineAsync("Type=simple");
			await writer.WriteLineAsync("Restart=on-failure");
			await writer.WriteLineAsync("RestartSec=10  # Restart service after 10 seconds if service crashes");
			await writer.WriteLineAsync("SyslogIdentifier=" + serviceName);
			// Example: program directory /opt/recorder with configuration /srv/rec/site.json gives
			// ExecStart=/opt/recorder/Recorder /srv/rec/site.json and WorkingDirectory=/srv/rec.
			// User and Group both take the account name.
			await writer.WriteLineAsync("ExecStart=" + Path.Combine(programDirectory!, "Recorder") + " " + configFile);
			await writer.WriteLineAsync("WorkingDirectory=" + configDirectory);
			await writer.WriteLineAsync("User=" + serviceAccount);
			await writer.WriteLineAsync("Group=" + serviceAccount);
			await writer.WriteLineAsync();
			await writer.WriteLineAsync("[Install]");
		}
	}
}
