using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.MetaData;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Engine;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Engine.Sources;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>The console's job: telegrams of the routing multicast group on this machine go to the sinks.</summary>
    public class RecordingTests
    {
        internal static readonly string DataDir = Path.Combine(AppContext.BaseDirectory, "Data");

        internal static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "recorder-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static byte[] RoutingIndication(ushort source, ushort destination, params byte[] tpdu)
        {
            var cemi = new byte[] { 0x29, 0x00, 0xBC, 0xE0, (byte)(source >> 8), (byte)source, (byte)(destination >> 8), (byte)destination, (byte)(tpdu.Length - 1) }.Concat(tpdu).ToArray();
            return new byte[] { 0x06, 0x10, 0x05, 0x30, 0, (byte)(6 + cemi.Length) }.Concat(cemi).ToArray();
        }

        private static IServiceProvider Services(RecorderConfiguration config) => new ServiceCollection()
            .AddSingleton<IProjectInformation>(config.GetMetaData())
            .AddSingleton<IGroupValueFormatter>(GroupValueFormatter.Default)
            .BuildServiceProvider();

        [Fact]
        public async Task RoutingTelegrams_AreWrittenToRollingFileAndSqlite()
        {
            string dir = NewTempDir();
            int port = 40000 + new Random().Next(10000);
            File.Copy(Path.Combine(DataDir, "project.json"), Path.Combine(dir, "project.json"));
            var config = new RecorderConfiguration
            {
                MetaData = "project.json",
                Sources = { new CytezaSourceConfiguration { Id = "Routing", ConnectionString = $"Type=IpRouting;MulticastAddress=224.0.23.12;Port={port};LocalAddress=127.0.0.1" } },
                Sinks =
                {
                    new RollingFileSinkConfiguration { BaseDir = Path.Combine(dir, "data"), FileFormat = FileFormat.Text, RollingStrategy = new RollByEventDataConfiguration { FilePattern = "{L:yyyy-MM-dd}.txt" } },
                    new DatabaseSinkConfiguration { ProviderTypeName = typeof(SqliteFactory).FullName, ProviderAssemblyName = "Microsoft.Data.Sqlite", ConnectionString = "Data Source=" + Path.Combine(dir, "recorder.db") },
                },
            };
            await config.SaveAsync(Path.Combine(dir, "recorder.json"));
            config = await RecorderConfiguration.LoadAsync(Path.Combine(dir, "recorder.json"));

            var recorder = new Lorvinor.Recorder.Engine.Recorder(config, Services(config), NullLogger<Lorvinor.Recorder.Engine.Recorder>.Instance);
            await recorder.OpenAsync();
            using (var sender = new UdpClient(AddressFamily.InterNetwork))
            {
                sender.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Loopback.GetAddressBytes());
                var group = new IPEndPoint(IPAddress.Parse("224.0.23.12"), port);
                var write = RoutingIndication(0x1101, 0x0901, 0x00, 0x81);
                var temperature = RoutingIndication(0x1101, 0x0A03, 0x00, 0x80, 0x0C, 0x1A);
                sender.Send(write, write.Length, group);
                sender.Send(temperature, temperature.Length, group);
            }
            for (int i = 0; i < 50 && recorder.EventCount < 4; i++)
                await Task.Delay(100);
            await recorder.DisposeAsync();

            string file = Directory.GetFiles(Path.Combine(dir, "data"), "*.txt").Single();
            var frames = File.ReadAllLines(file).Where(l => l.StartsWith("T\t")).ToList();
            Assert.Equal(2, frames.Count);
            Assert.EndsWith("\t2900BCE011010901010081\tRouting", frames[0]);

            using var connection = new SqliteConnection("Data Source=" + Path.Combine(dir, "recorder.db"));
            connection.Open();
            using var query = connection.CreateCommand();
            query.CommandText = "SELECT DestinationAddress, Value FROM Recorder WHERE EventType = 'T' ORDER BY Timestamp";
            using var rows = query.ExecuteReader();
            Assert.True(rows.Read());
            Assert.Equal("1/1/1", rows.GetString(0));
            Assert.Equal("On", rows.GetString(1));
            Assert.True(rows.Read());
            Assert.Equal("21 °C", rows.GetString(1));
        }

        [Fact]
        public async Task PipeSink_HandsEventsToTheReader()
        {
            string pipeName = "recorder-test-" + Guid.NewGuid().ToString("N");
            using var server = new NamedPipeServerStream(pipeName, PipeDirection.In);
            var accepted = server.WaitForConnectionAsync();
            var sink = RecorderSink.Create(new PipeSinkConfiguration { PipeHandle = pipeName }, null, NullLogger.Instance);
            await accepted;
            var frame = new FrameEvent(DateTime.UtcNow, "Routing", new byte[] { 0x29, 0x00, 0xBC, 0xE0, 0x11, 0x01, 0x09, 0x01, 0x01, 0x00, 0x81 });
            sink.Write(frame);
            sink.Dispose();

            var events = new BinaryRecorderReader(server, null).Read().ToList();
            var received = Assert.IsType<FrameEvent>(Assert.Single(events));
            Assert.Equal("1/1/1", received.DestinationAddress.ToString());
            Assert.Equal(frame.Timestamp, received.Timestamp);
        }

        [Fact]
        public async Task WrongConfiguration_GivesItsOwnError()
        {
            string dir = NewTempDir();
            string noType = Path.Combine(dir, "no-type.json");
            File.WriteAllText(noType, "{ \"Sources\": [ { \"Type\": \"Cyteza\", \"Id\": \"A\", \"ConnectionString\": \"HostAddress=127.0.0.1\" } ] }");
            var ex = await Assert.ThrowsAsync<RecorderConfigurationException>(() => RecorderConfiguration.LoadAsync(noType));
            Assert.Contains("gives no Type", ex.Message);
        }

        /// <summary>
        /// Through the program's start: demo mode (no licence), then the configuration error ends the run with 2.
        /// The configuration is named relative to the working folder: the start reads a leading '/' as an option.
        /// </summary>
        [Fact]
        public void Console_WithWrongConfiguration_RunsInDemoModeAndExitsWith2()
        {
            var output = new StringWriter();
            var previous = Console.Out;
            string previousDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = DataDir;
            Console.SetOut(output);
            int exitCode;
            try
            {
                var entry = typeof(Lorvinor.Recorder.RecorderConsole.RecorderService).Assembly.EntryPoint;
                exitCode = (int)entry.Invoke(null, new object[] { new[] { "wrong-sink.json" } });
            }
            finally
            {
                Console.SetOut(previous);
                Environment.CurrentDirectory = previousDirectory;
            }
            Assert.Equal(2, exitCode);
            Assert.Contains("Demo version", output.ToString());
            Assert.Contains("Unknown SinkConfiguration type 'Printer'", output.ToString());
        }
    }
}
