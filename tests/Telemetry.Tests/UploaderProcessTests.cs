using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Cyteza.Ets.Telemetry.Uploader.UploaderProcess;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Telemetry.Tests
{
    public class UploaderProcessTests : IDisposable
    {
        private readonly DirectoryInfo _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tele-" + Guid.NewGuid()));

        public void Dispose() => _dir.Delete(true);

        // Starts the uploader the way the starter does: the extensionless file under Uploader/any.
        private static int RunUploader(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Uploader", "any", "Cyteza.Ets.Telemetry.Uploader.UploaderProcess");
            var info = new ProcessStartInfo(exe, string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) };
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private string Snapshot(string name, string json)
        {
            var path = Path.Combine(_dir.FullName, name);
            File.WriteAllText(path, json);
            return path;
        }

        [Fact]
        public void Upload_SendsEachSnapshotToItsRoute_AndDeletesIt()
        {
            using (var service = new LocalService())
            {
                var metrics = Snapshot("2026-01-01T00-00-00Z-metrics.json", "{\"m\":1}");
                var logs = Snapshot("2026-01-01T00-00-00Z-logs.json", "{\"l\":2}");
                var other = Snapshot("notes.txt", "x");

                Assert.Equal(0, RunUploader(_dir.FullName, service.Url, "--dry-run"));
                Assert.Empty(service.Received);
                Assert.True(File.Exists(metrics));

                Assert.Equal((int)ExitCode.Success, RunUploader(_dir.FullName, service.Url));
                var received = service.Received.OrderBy(r => r.Path).ToList();
                Assert.Equal(new[] { ("/api/errors", "{\"l\":2}"), ("/api/metrics", "{\"m\":1}") }, received);
                Assert.False(File.Exists(metrics) || File.Exists(logs));
                Assert.True(File.Exists(other));
            }
        }

        [Fact]
        public void MissingFolder_And_UnreachableUrl_GiveTheirExitCodes()
        {
            var url = $"http://127.0.0.1:{LocalService.FreePort()}/api/";
            Assert.Equal((int)ExitCode.ArgumentException, RunUploader(Path.Combine(_dir.FullName, "missing"), url));

            var file = Snapshot("2026-01-01T00-00-00Z-metrics.json", "{}");
            Assert.Equal((int)ExitCode.HttpException, RunUploader(_dir.FullName, url, "metrics"));
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void CliParser_ReadsDryRunAndCommands_AndRejectsTooFewArguments()
        {
            var parser = new CliParser(new[] { _dir.FullName, "http://127.0.0.1:1/api", "--dry-run", "errorlogs" });
            Assert.True(parser.Valid);
            Assert.True(parser.Options.DryRun);
            Assert.Equal(UploaderCommands.ErrorLogs, parser.Commands);
            Assert.Equal("http://127.0.0.1:1/api/", parser.Options.Host.ToString());

            Assert.Equal(UploaderCommands.All, new CliParser(new[] { _dir.FullName, "http://h/", "metrics", "errorlogs" }).Commands);
            Assert.False(new CliParser(new[] { _dir.FullName }).Valid);
        }

        [Fact]
        public void Limiter_KeepsTheNewestFiles_OfThePatternOnly()
        {
            var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["FileLimit"] = "2" }).Build();
            var start = DateTime.UtcNow.AddHours(-1);
            for (var i = 0; i < 4; i++)
            {
                File.SetLastWriteTimeUtc(Snapshot($"{i}-metrics.json", "{}"), start.AddMinutes(i));
            }
            File.SetLastWriteTimeUtc(Snapshot("old-logs.json", "{}"), start.AddDays(-1));

            new FileCountDescByTimeFileLimiterService(config).EraseOldFilesOverLimit(_dir, "*-metrics.json");

            Assert.Equal(new[] { "2-metrics.json", "3-metrics.json", "old-logs.json" }, _dir.GetFiles().Select(f => f.Name).OrderBy(n => n));
        }
    }
}
