/*
 * Entry point that prepares a per-version data folder, normalises and parses the arguments, loads
 * logging settings and checks the licence. It then either installs or uninstalls the service and
 * exits, or builds a generic host that runs RecorderService. The data folder is published as the
 * APPDATABASEDIR environment variable, which licence lookup, configuration discovery and the Linux
 * installer read later. The host is built before the recording configuration exists, because its
 * registrations only read that variable when the service is resolved inside RunAsync. Exit codes
 * are 0 for a normal end, 1 for install usage or platform problems, 2 for host or run errors, and
 * 3 for argument errors or a demo run as a service.
 */
using Lorvinor.Recorder.Core.MetaData;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.Engine;
using Lorvinor.Recorder.Engine.MetaData;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Engine.Sources;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Extensions.Logging;
using Serilog.Settings.Configuration;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvinor.Recorder.RecorderConsole
{
	internal sealed class Program
	{
		private static readonly string DefaultServiceName = "Recorder";

		/// <summary>
		/// Mono always reports a non-interactive process, so there a process counts as interactive
		/// unless systemd started it.
		/// </summary>
		private static bool IsUserInteractive => Environment.UserInteractive || (Type.GetType("Mono.Runtime") != null && !SystemdHostBuilderExtensions.IsSystemdService());

		private static async Task<int> Main(string[] args)
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);


			string appDataBaseDir = Path.Combine(
				IsUserInteractive
					? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
					: Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				"Northwind Labs",
				"Recorder",
				"v" + typeof(Program).Assembly.GetName().Version!.ToString(2));

			Directory.CreateDirectory(appDataBaseDir);
			Environment.SetEnvironmentVariable("APPDATABASEDIR", appDataBaseDir);

			// Changes the array in place, so the host builder below also sees the normalised
			// arguments.
			TweakLegacyCommandLine(args);
			var clo = Parser.Default.ParseArguments<CommandLineOptions>(args);
			if (clo.Errors.Any())
			{
				foreach (var error in clo.Errors)
					Console.Error.WriteLine(error);

				return 3;
			}

			var commandLineOptions = clo.Value;

			// The settings file is required and relative names resolve against the program
			// directory. A missing file throws here, before any logger exists.
			IConfiguration configuration = new ConfigurationBuilder()
				.SetBasePath(AppContext.BaseDirectory)
				.AddJsonFile(commandLineOptions.SettingsFile ?? "appsettings.json", optional: false, reloadOnChange: false)
				.Build();

			Log.Logger = new LoggerConfiguration()
				.ReadFrom.Configuration(configuration)
				.CreateLogger();

			Log.Information($"Recorder v{typeof(Program).Assembly.GetName().Version}");

			try
			{
				var isLicensed = InitLicensing(commandLineOptions);
				Log.Information(isLicensed ? "Full version" : "Demo version");

				// Install and uninstall are only handled from a console. A null result means
				// neither was asked for, and recording goes ahead.
				if (IsUserInteractive)
				{
					var result = await HandleServiceConfigurationCommandsAsync(commandLineOptions);

					if (result != null)
						return result.Value;
				}

				if (!isLicensed)
				{
					Console.WriteLine("Machine ID: {0}", Licensing.MachineIds.First());

					// Unlicensed runs are refused outside a console, so the demo timeout below
					// only applies to console sessions.
					if (!IsUserInteractive)
					{
						Log.Error("Demo mode does not support running as a Service");
						return 3;
					}
				}

				var builder = Host.CreateDefaultBuilder(args)
					.UseWindowsService()
					.UseSystemd();

				// This is still null when the host is built. The factories below dereference it
				// only when RecorderService or IProjectInformation is first resolved, which
				// happens after it is assigned in the next block.
				RecorderConfiguration? config = null;
				var groupValueFormatter = await GroupValueFormatter.GetAsync();
				var propertyInformation = await PropertyInformation.GetAsync();


				IHost host;
				try
				{
					host = builder.ConfigureServices(services =>
						services.AddHostedService<RecorderService>()
							.AddLogging(builder => builder.ClearProviders().AddSerilog(Log.Logger, true))
							.AddSingleton<IGroupValueFormatter>(groupValueFormatter)
							.AddSingleton<IPropertyInformation>(propertyInformation)
							.AddSingleton<RecorderConfiguration>(_ => config!)
							.AddSingleton<IProjectInformation>(_ => config!.GetMetaData())
					).Build();
				}
				catch (Exception ex)
				{
					Log.Fatal(ex, "Host builder error");
					return 2;
				}

				try
				{
					config = await LoadConfigurationAsync(commandLineOptions, host.Services);

					if (!isLicensed)
						Console.WriteLine("Running in Demo Mode; terminating after 30 minutes");

					// An unlicensed run gets a source that cancels itself after 30 minutes, which
					// stops the host through the token passed to RunAsync.
					var cancel = isLicensed ? new CancellationTokenSource() : new CancellationTokenSource(TimeSpan.FromMinutes(30));

					if (IsUserInteractive)
					{
						if (commandLineOptions.PipeHandle != null)
							config.Sinks.Add(new PipeSinkConfiguration { PipeHandle = commandLineOptions.PipeHandle });

						Console.CancelKeyPress += (_, _) => cancel.Cancel();
					}

					await host.RunAsync(cancel.Token);
					return 0;
				}
				catch (OperationCanceledException)
				{
					// Cancellation, including the demo timeout, counts as a normal end.
					return 0;
				}
				catch (Exception ex)
				{
					// Failures in finding or loading the configuration also land here.
					Log.Error(ex, "Run error");
					return 2;
				}
			}
			finally
			{
				// Runs on every path, including early returns, so buffered log events are written
				// before exit.
				await Log.CloseAndFlushAsync();
			}
		}

		/// <summary>
		/// Rewrites older spellings in the array itself. A leading slash becomes a dash, -user
		/// becomes --user, and -pipe:X becomes --pipe=X. A bare argument ending in .lic becomes
		/// --license=&lt;arg&gt; unless it directly follows --license. Example: { "/user", "svc",
		/// "site.lic" } becomes { "--user", "svc", "--license=site.lic" }.
		/// </summary>
		private static void TweakLegacyCommandLine(string[] args)
		{
			for (var i=0; i<args.Length; i++)
			{
				var arg = args[i];

				if (arg.StartsWith('-') || arg.StartsWith('/'))
				{
					if (arg.StartsWith('/'))
						arg = args[i] = "-" + arg[1..];

					if (arg == "-user")
						args[i] = "--user";
					else if (arg.StartsWith("-pipe:"))
						args[i] = "--pipe=" + arg["-pipe:".Length..];
				}
				else
				{
					if (arg.EndsWith(".lic", StringComparison.InvariantCultureIgnoreCase) && !arg.StartsWith("--license="))
					{
						if (i <= 0 || args[i - 1] != "--license")
							args[i] = "--license=" + arg;
					}
				}
			}
		}

		/// <summary>
		/// Returns true at the first source that initialises a licence. An explicit --license path
		/// is the only source tried, and if that file is missing the error is logged and demo mode
		/// follows. Otherwise the parameterless initialiser is tried first, then the program
		/// directory, then the APPDATABASEDIR folder.
		/// </summary>
		private static bool InitLicensing(CommandLineOptions args)
		{
			if (args.LicenseFile != null)
			{
				if (!File.Exists(args.LicenseFile))
				{
					Log.Logger.Error("Specified license file {0} not found", args.LicenseFile);
				}
				else if (Licensing.InitFromFile(args.LicenseFile))
					return true;
			}
			else
			{
				if (Licensing.InitFromWibuKey() || Licensing.InitFromDirectory(AppContext.BaseDirectory) || Licensing.InitFromDirectory(Environment.GetEnvironmentVariable("APPDATABASEDIR")))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Takes the bare argument first, then the host configuration's "config" key. Failing both,
		/// it looks for a single *.json file that is neither appsettings.json nor *.settings.json,
		/// searching the program directory and then APPDATABASEDIR if the first search found none.
		/// Zero or several candidates both end in "No configuration given". Example:
		/// appsettings.json, site.json and site.settings.json together yield site.json.
		/// </summary>
		private static async Task<RecorderConfiguration> LoadConfigurationAsync(CommandLineOptions commandLineOptions, IServiceProvider serviceProvider)
		{
			var configFile = commandLineOptions.RecorderConfigFile ?? serviceProvider.GetService<IConfiguration>()?["config"];

			if (configFile == null)
			{
				var files = Directory.GetFiles(Path.GetDirectoryName(typeof(RecorderService).Assembly.Location)!, "*.json")
					.Where(f => !Path.GetFileName(f).Equals("appsettings.json", StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".settings.json", StringComparison.OrdinalIgnoreCase))
					.ToArray();

				if (files.Length == 0)
				{
					files = Directory.GetFiles(Environment.GetEnvironmentVariable("APPDATABASEDIR")!, "*.json")
						.Where(f => !Path.GetFileName(f).Equals("appsettings.json", StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".settings.json", StringComparison.OrdinalIgnoreCase))
						.ToArray();
				}

				if (files.Length == 1)
					configFile = files[0];
			}

			if (configFile == null)
				throw new Exception("No configuration given");

			// Relative names are joined to the host's content root when an IHostEnvironment is
			// registered, and are left as given otherwise.
			if (!Path.IsPathRooted(configFile))
			{
				var env = serviceProvider.GetService<IHostEnvironment>();

				if (env != null)
					configFile = Path.Combine(env.ContentRootPath, configFile);
			}

			if (!File.Exists(configFile))
				throw new FileNotFoundException(null, configFile);

			Log.Logger.Information("Loading configuration {0}", configFile);

			return await RecorderConfiguration.LoadAsync(configFile);
		}

		/// <summary>
		/// Returns null when neither --install nor --uninstall is set, and an exit code otherwise.
		/// Uninstall takes precedence if both are given. Install needs a configuration file and the
		/// RECORDER-RUN licence component. A relative configuration path is made absolute against
		/// the current directory, so the stored service command does not depend on where the
		/// installer ran.
		/// </summary>
		private static async Task<int?> HandleServiceConfigurationCommandsAsync(CommandLineOptions commandLineOptions)
		{
			if (!commandLineOptions.Install && !commandLineOptions.Uninstall)
				return null;

			if (!OperatingSystem.IsWindows())
			{
				Console.Error.WriteLine("Install/uninstall not supported on Platform {0}", Environment.OSVersion.Platform);
				return 1;
			}

			var serviceName = commandLineOptions.ServiceName ?? DefaultServiceName;
			var userName = commandLineOptions.UserName;
			var configFile = commandLineOptions.RecorderConfigFile;

			if (configFile != null && !Path.IsPathRooted(configFile))
				configFile = Path.GetFullPath(configFile);

			var settingsFile = commandLineOptions.SettingsFile;

			var builder = Host.CreateDefaultBuilder();
			var host = builder.ConfigureServices(services => services.AddHostedService<RecorderService>().AddLogging(builder => builder.ClearProviders().AddSerilog(Log.Logger, true))).Build();
			var logger = new SerilogLoggerProvider(Log.Logger, false).CreateLogger("ServiceConfiguration");

			if (commandLineOptions.Uninstall)
			{
				if (OperatingSystem.IsWindows())
					await ServiceInstallHelperWindows.UninstallServiceAsync(serviceName, logger);
				else if (OperatingSystem.IsLinux())
					ServiceInstallHelperLinux.UninstallService(userName!, serviceName, logger);
				else
				{
					Console.Error.WriteLine("Uninstall not supported on Platform {0}", Environment.OSVersion.Platform);
					return 1;
				}
			}
			else if (commandLineOptions.Install)
			{
				if (configFile == null)
				{
					Console.WriteLine("Usage: {0} --install --user <user> <config file>", Assembly.GetEntryAssembly()!.GetName().Name);
					return 1;
				}

				if (!Licensing.IsComponentLicensed("RECORDER-RUN"))
				{
					Console.Error.WriteLine("Demo mode does not support running as a Service");
					return 3;
				}

				if (OperatingSystem.IsWindows())
					await ServiceInstallHelperWindows.InstallServiceAsync(userName!, Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, ".exe"), settingsFile!, configFile, serviceName, logger);
				else if (OperatingSystem.IsLinux())
					await ServiceInstallHelperLinux.InstallServiceAsync(userName!, settingsFile!, configFile, serviceName, logger);
				else
				{
					Console.WriteLine("Install not supported on Platform {0}", Environment.OSVersion.Platform);
					return 1;
				}
			}

			return 0;
		}
	}
}
