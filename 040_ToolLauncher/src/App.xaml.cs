/*
 * Launches binaries\Application.exe, resolved from the current working directory and run with its
 * own folder as working directory, then shuts this app down once Startup fires.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ToolLauncher
{
	public partial class App
	{
		static App()
		{
			// Registered in the static constructor, so it is in place before the instance
			// constructor starts the process.
			AppDomain.CurrentDomain.UnhandledException += (sender, args) => Logger.Log(args.ExceptionObject.ToString());
		}

		public App()
		{
			var app = Path.GetFullPath(@".\binaries\Application.exe");
			Logger.Log($"Full path to application {app}");
			Logger.Log($"Working directory {Path.GetDirectoryName(app)}");

			Process.Start(new ProcessStartInfo(app) { WorkingDirectory = Path.GetDirectoryName(app) });
			Startup += (sender, args) => Shutdown();
		}
	}
}
