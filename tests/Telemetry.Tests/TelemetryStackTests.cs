using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Impl.Core.Configuration;
using Cyteza.Ets.Telemetry.Impl.Core.Services;
using Cyteza.Ets.Telemetry.Impl.Logging;
using log4net;
using Xunit;

namespace Telemetry.Tests
{
    public class TelemetryStackTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "tele-" + Guid.NewGuid());

        public void Dispose()
        {
            if (Directory.Exists(_root)) { Directory.Delete(_root, true); }
        }

        // The settings a host gives: folders below a temporary root, and the local service.
        private sealed class HostConfiguration : DefaultMetricsConfiguration
        {
            public HostConfiguration(string root, string url, bool enabled)
            {
                Root = root;
                Url = url;
                Enabled = enabled;
                DelayBetweenWrites = TimeSpan.FromHours(1);
            }

            private string Root { get; }

            private string Url { get; }

            public override string MetricsBaseDirectoryPath => Root;

            public override string MachineGuidFileBaseDirectoryPath => Root;

            public override string UserGuidFileBaseDirectoryPath => Root;

            public override string ServiceUrl => Url;
        }

        private IContainer Compose(string url, bool enabled = true)
        {
            var builder = new ContainerBuilder();
            builder.AddAppMetricsTelemetryServices();
            builder.RegisterTelemetryConfiguration(new HostConfiguration(_root, url, enabled));
            builder.RegisterInstance(LogManager.GetLogger(typeof(TelemetryStackTests))).As<ILog>();
            return builder.Build();
        }

        [Fact]
        public async Task Stack_WritesSnapshots_AndUploadServiceHandsThemToTheUploader()
        {
            using (var service = new LocalService())
            using (var container = Compose(service.Url))
            {
                var telemetry = container.Resolve<ITelemetryContext>();
                telemetry.Counter(("feature", "open")).Increment(3);
                telemetry.Gauge(("memory", "used")).SetValue(42.5);
                using (telemetry.Timer(("operation", "load"))) { }
                container.Resolve<ILoggingContext>().Error<TelemetryStackTests>().Message("boom")
                         .AddException(new InvalidOperationException("bad")).Build().Submit();

                var writers = new Microsoft.Extensions.Hosting.BackgroundService[]
                {
                    container.Resolve<MetricsWriterBackgroundService>(), container.Resolve<LogWriterBackgroundService>()
                };
                foreach (var writer in writers) { await writer.StartAsync(CancellationToken.None); }
                foreach (var writer in writers) { await writer.StopAsync(CancellationToken.None); }

                var folder = container.Resolve<ITelemetryConfiguration>().MetricsDirectoryPath;
                var metrics = File.ReadAllText(Directory.GetFiles(folder, "*-metrics.json").Single());
                var logs = File.ReadAllText(Directory.GetFiles(folder, "*-logs.json").Single());
                Assert.Contains("\"type\":\"counter\"", metrics);
                Assert.Contains("\"count\":3", metrics);
                Assert.Contains("\"feature\":\"open\"", metrics);
                Assert.Contains("\"value\":42.5", metrics);
                Assert.Contains("\"type\":\"timer\"", metrics);
                Assert.Contains("\"message\":\"boom\"", logs);
                Assert.Contains("\"severity\":\"Error\"", logs);

                Assert.True(await container.Resolve<IUploadService>().Run(CancellationToken.None));

                Assert.Equal(metrics, service.Received.Single(r => r.Path == "/api/metrics").Body);
                Assert.Equal(logs, service.Received.Single(r => r.Path == "/api/errors").Body);
                Assert.Empty(Directory.GetFiles(folder));
            }
        }

        [Fact]
        public async Task LogWriter_WritesEachEntryOnce()
        {
            using (var container = Compose("http://127.0.0.1:1/api/"))
            {
                var logging = container.Resolve<ILoggingContext>();
                var writer = container.Resolve<LogWriterBackgroundService>();
                var folder = container.Resolve<ITelemetryConfiguration>().MetricsDirectoryPath;
                logging.Error<TelemetryStackTests>().Message("first").Submit();
                await writer.StartAsync(CancellationToken.None);
                await writer.StopAsync(CancellationToken.None);
                File.Delete(Directory.GetFiles(folder, "*-logs.json").Single());

                logging.Error<TelemetryStackTests>().Message("second").Submit();
                await writer.StopAsync(CancellationToken.None);

                var logs = File.ReadAllText(Directory.GetFiles(folder, "*-logs.json").Single());
                Assert.Contains("\"message\":\"second\"", logs);
                Assert.DoesNotContain("\"message\":\"first\"", logs);
            }
        }

        [Fact]
        public async Task UploadService_IsFalse_WhenTheUploaderFails()
        {
            using (var container = Compose($"http://127.0.0.1:{LocalService.FreePort()}/api/"))
            {
                var folder = Directory.CreateDirectory(container.Resolve<ITelemetryConfiguration>().MetricsDirectoryPath).FullName;
                File.WriteAllText(Path.Combine(folder, "2026-01-01T00-00-00Z-metrics.json"), "{}");

                Assert.False(await container.Resolve<IUploadService>().Run(CancellationToken.None));
            }
        }

        [Fact]
        public async Task Disabled_DeletesPendingSnapshotsAtStart_AndUploadsNothing()
        {
            using (var container = Compose("http://127.0.0.1:1/api/", enabled: false))
            {
                var folder = Directory.CreateDirectory(container.Resolve<ITelemetryConfiguration>().MetricsDirectoryPath).FullName;
                File.WriteAllText(Path.Combine(folder, "2026-01-01T00-00-00Z-metrics.json"), "{}");
                File.WriteAllText(Path.Combine(folder, "keep.txt"), "x");

                var writer = container.Resolve<MetricsWriterBackgroundService>();
                await writer.StartAsync(CancellationToken.None);
                await writer.StopAsync(CancellationToken.None);

                Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName));
                Assert.True(await container.Resolve<IUploadService>().Run(CancellationToken.None));
            }
        }

        [Fact]
        public async Task Disabled_StartsWithoutMetricsFolder()
        {
            using (var container = Compose("http://127.0.0.1:1/api/", enabled: false))
            {
                var writers = new Microsoft.Extensions.Hosting.BackgroundService[]
                {
                    container.Resolve<MetricsWriterBackgroundService>(), container.Resolve<LogWriterBackgroundService>()
                };
                foreach (var writer in writers) { await writer.StartAsync(CancellationToken.None); }
                foreach (var writer in writers) { await writer.StopAsync(CancellationToken.None); }
            }
        }

        // An uploader process whose exit the test decides.
        private sealed class FakeProcess : IUploaderProcess
        {
            public event EventHandler<UploaderProcessExitedEventArgs> ProcessExited;

            public void Exit(int code) => ProcessExited?.Invoke(this, new UploaderProcessExitedEventArgs(code));

            public void Kill() { }

            public void Start() { }

            public void Dispose() { }
        }

        private sealed class FakeStarter : IUploaderProcessStarter
        {
            public List<FakeProcess> Started { get; } = new List<FakeProcess>();

            public IUploaderProcess Start(string metricsDirectory, string serviceUrl, bool dryRun, bool startProcess)
            {
                Started.Add(new FakeProcess());
                return Started[Started.Count - 1];
            }
        }

        [Fact]
        public async Task UploadService_LateExitOfACancelledUpload_DoesNotEndTheNextOne()
        {
            var starter = new FakeStarter();
            var service = new UploadService(starter, new HostConfiguration(_root, "http://localhost/api/", true), LogManager.GetLogger(typeof(TelemetryStackTests)));
            using (var cancel = new CancellationTokenSource())
            {
                var first = service.Run(cancel.Token);
                cancel.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => first);
            }

            var second = service.Run(CancellationToken.None);
            starter.Started[0].Exit(1);
            Assert.False(second.IsCompleted);
            starter.Started[1].Exit(0);
            Assert.True(await second);
        }
    }
}
