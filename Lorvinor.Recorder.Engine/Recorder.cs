/*
 * The recorder: opens the sinks and sources of a configuration and hands every event a source
 * delivers to the sinks that take that source. Start and stop are recorded as meta events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Engine.Sources;
using Microsoft.Extensions.Logging;

namespace Lorvinor.Recorder.Engine
{
    public sealed class Recorder : IAsyncDisposable
    {
        private readonly RecorderConfiguration _configuration;
        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<Recorder> _logger;
        private readonly List<RecorderSink> _sinks = new();
        private readonly List<CytezaSource> _sources = new();
        private readonly object _sync = new();

        public Recorder(RecorderConfiguration configuration, IServiceProvider serviceProvider, ILogger<Recorder> logger)
        {
            _configuration = configuration;
            _serviceProvider = serviceProvider;
            _logger = logger;
        }

        /// <summary>Events written so far.</summary>
        public long EventCount { get; private set; }

        public async Task OpenAsync()
        {
            _configuration.Validate();
            foreach (var sinkConfiguration in _configuration.Sinks.Where(s => s.IsEnabled))
                _sinks.Add(RecorderSink.Create(sinkConfiguration, _serviceProvider, _logger));

            Dispatch(new MetaEvent(DateTime.UtcNow, "", MetaEventType.RecorderStarted, "Recorder started"));

            foreach (var sourceConfiguration in _configuration.Sources.Where(s => s.IsEnabled))
            {
                if (sourceConfiguration is not CytezaSourceConfiguration cyteza)
                    throw new RecorderConfigurationException($"Source '{sourceConfiguration.Id}': unsupported source type {sourceConfiguration.GetType().Name}");
                var source = CytezaSource.Create(cyteza, _logger);
                source.EventReceived += Dispatch;
                try
                {
                    await source.OpenAsync();
                    _sources.Add(source);
                }
                catch (Exception ex) when (ex is not RecorderConfigurationException)
                {
                    // One interface that cannot be opened does not stop the others.
                    _logger.LogError(ex, "Source {0} could not be opened", cyteza.Id);
                    Dispatch(new MetaEvent(DateTime.UtcNow, cyteza.Id, MetaEventType.Error, ex.Message));
                }
            }
            if (_sources.Count == 0)
                throw new InvalidOperationException("No source could be opened");
        }

        private void Dispatch(LoggerEvent ev)
        {
            ev.ServiceProvider = _serviceProvider;
            lock (_sync)
            {
                EventCount++;
                foreach (var sink in _sinks.Where(s => s.Configuration.Accepts(ev.Interface) || ev.Interface.Length == 0))
                {
                    try
                    {
                        sink.Write(ev);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Sink {0} failed to write", sink.Configuration.GetType().Name);
                    }
                }
            }
        }

        public async ValueTask DisposeAsync()
        {
            foreach (var source in _sources)
                await source.DisposeAsync();
            _sources.Clear();
            Dispatch(new MetaEvent(DateTime.UtcNow, "", MetaEventType.RecorderStopped, "Recorder stopped"));
            lock (_sync)
            {
                foreach (var sink in _sinks)
                    sink.Dispose();
                _sinks.Clear();
            }
        }
    }
}
