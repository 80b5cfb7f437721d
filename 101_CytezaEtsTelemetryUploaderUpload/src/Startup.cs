/*
 * Registers everything the uploader resolves, all as singletons: Serilog-backed logging,
 * configuration from appsettings.json, network, HTTP and API services, and both upload commands.
 * Setting up logging also replaces the global static Log.Logger. From then on, debug-level and
 * higher events go to the console and to a file under the local application data folder.
 * appsettings.json is added as a required file, so a missing file throws while the collection is
 * built.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Uploader.UploaderProcess.Commands;
using Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi;
using Cyteza.Ets.Telemetry.Uploader.Windows;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public static class Startup
    {
        public static IServiceCollection BuildServiceCollection()
        {
            var serviceCollection = new ServiceCollection();

            // AddLogging runs ConfigureLogging right away, so Log.Logger is set before the
            // remaining registrations.
            serviceCollection.AddLogging(ConfigureLogging);

            ConfigureAppSettings(serviceCollection);
            ConfigureServices(serviceCollection);
            ConfigureCommands(serviceCollection);
            return serviceCollection;
        }

        public static void ConfigureLogging(ILoggingBuilder builder)
        {
            var fileName = Assembly.GetExecutingAssembly().GetName().Name;
            // Each log file is capped at 1024*1024*1024 bytes (1 GiB), and at most 31 files are
            // retained.
            Log.Logger = new LoggerConfiguration()
                        .MinimumLevel.Debug()
                        .MinimumLevel.Override("Microsoft", Serilog.Events.LogEventLevel.Information)
                        .Enrich.FromLogContext()
                        .WriteTo.Console()
                        .WriteTo.File(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder
                                                    .LocalApplicationData), "CYTEZA/ETS6/Log/" + fileName + ".log"),
                            fileSizeLimitBytes: 1024L * 1024 * 1024,
                            retainedFileCountLimit: 31)
                        .CreateLogger();
            // dispose: true makes the logging provider dispose the Serilog logger when it is
            // itself disposed.
            builder.AddSerilog(dispose: true);
        }

        public static void ConfigureServices(IServiceCollection serviceCollection)
        {
            // Registers IServiceProvider as a factory that returns the provider doing the
            // resolving.
            serviceCollection.AddSingleton(serviceProvider => serviceProvider);
            serviceCollection.AddSingleton<IFileLimiterService, FileCountDescByTimeFileLimiterService>();
            serviceCollection.AddSingleton<INetworkInformationProvider, NetworkInformationProvider>();
            serviceCollection.AddSingleton<IHttpClientFactory, TelemetryHttpClientFactory>();
            serviceCollection.AddSingleton<IMetricsApi, MetricsApi>();
            serviceCollection.AddSingleton<IErrorApi, ErrorApi>();
        }

        private static void ConfigureAppSettings(IServiceCollection serviceCollection)
        {
            var config = new ConfigurationBuilder()
                         .AddJsonFile("appsettings.json")
                         .Build();

            // Registered as IConfiguration so that FileCountDescByTimeFileLimiterService can read
            // FileLimit.
            serviceCollection.AddSingleton<IConfiguration>(config);
        }

        private static void ConfigureCommands(IServiceCollection serviceCollection)
        {
            // Singletons, so CommandExecution gets the same command instances every time it
            // resolves them.
            serviceCollection.AddSingleton<IUploadMetricsCommand, UploadMetricsCommand>();
            serviceCollection.AddSingleton<IUploadErrorLogsCommand, UploadErrorLogsCommand>();
        }
    }
}
