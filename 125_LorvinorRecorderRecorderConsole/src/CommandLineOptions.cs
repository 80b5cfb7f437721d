/*
 * Declares the switches that CommandLineParser fills in Program.Main. They cover the licence file,
 * service install or uninstall with its account and name, a hidden pipe handle, the recording
 * configuration as the first bare argument, and the settings file. Program rewrites older slash
 * and single-dash spellings into these forms before parsing.
 */
using CommandLine;

namespace Lorvinor.Recorder.RecorderConsole
{
	public class CommandLineOptions
	{
		[Option("license", Required = false, HelpText = "Specify location of license file")]
		public string? LicenseFile { get; set; }

		[Option('i', "install", Required = false, HelpText = "Install Recorder as Windows Service/Linux Deamon")]
		public bool Install { get; set; }

		[Option('u', "uninstall", Required = false, HelpText = "Uninstall Recorder as Windows Service/Linux Deamon")]
		public bool Uninstall { get; set; }

		[Option("user", Required = false, HelpText = "Specifies the user name for the Windows Service/Linux Deamon")]
		public string? UserName { get; set; }

		[Option('s', "service", Required = false, Default = "Recorder", HelpText = "Specifies the Windows Service/Linux Deamon name")]
		public string ServiceName { get; set; } = "Recorder";

		/// <summary>
		/// Only used in console runs, where Program adds a pipe sink with this handle.
		/// </summary>
		[Option("pipe", Required = false, Hidden = true)]
		public string? PipeHandle { get; set; }

		[Value(0, HelpText = "Configuration file")]
		public string? RecorderConfigFile { get; set; }

		[Option("settings", Required = false, Default = "appsettings.json", HelpText = "Specify location of appsettings.json file")]
		public string SettingsFile { get; set; } = "appsettings.json";
	}
}
