/*
 * Hosted service that runs one Engine.Recorder for the host's lifetime, using the
 * RecorderConfiguration that Program registers and loads before RunAsync. ExecuteAsync opens the
 * recorder and then idles until the host stops. Leaving the method disposes the recorder through
 * await using.
 */
using Lorvinor.Recorder.Engine;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvinor.Recorder.RecorderConsole
{
	public class RecorderService : BackgroundService
	{
		private readonly ILogger<RecorderService> _logger;
		private readonly IHostEnvironment _environment;
		private readonly IConfiguration _configuration;
		private readonly RecorderConfiguration _recorderConfiguration;
		private readonly IServiceProvider _serviceProvider;

		public RecorderService(IHostEnvironment environment, IConfiguration configuration, RecorderConfiguration recorderConfiguration, ILogger<RecorderService> logger, IServiceProvider serviceProvider)
		{
			_configuration = configuration;
			_environment = environment;
			_recorderConfiguration = recorderConfiguration;
			_logger = logger;
			_serviceProvider = serviceProvider;
		}

		protected override async Task ExecuteAsync(CancellationToken stoppingToken)
		{
			// If no logger is registered, a NullLogger is passed instead, so the recorder never
			// receives null.
			await using var recorder = new Engine.Recorder(_recorderConfiguration, _serviceProvider, _serviceProvider.GetService<ILogger<Engine.Recorder>>() ?? new NullLogger<Engine.Recorder>());

			await recorder.OpenAsync();

			// Task.Delay throws OperationCanceledException once the token fires, which ends the
			// method and disposes the recorder as soon as shutdown begins.
			while (!stoppingToken.IsCancellationRequested)
				await Task.Delay(1000, stoppingToken);
		}
	}
}
