using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Evaluation.Expressions;
using Lorvinor.Recorder.Evaluation.Serialization;
using Lorvinor.Recorder.RecorderUI.ViewModel;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>The UI's convert and analyse logic: reading, merging, filtering and exporting recordings.</summary>
    public class ConvertAnalyzeTests
    {
        private static readonly DateTime Start = new(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);

        private static FrameEvent Frame(int second, ushort destination, params byte[] tpdu)
        {
            var cemi = new byte[] { 0x29, 0x00, 0xBC, 0xE0, 0x11, 0x05, (byte)(destination >> 8), (byte)destination, (byte)(tpdu.Length - 1) }.Concat(tpdu).ToArray();
            return new FrameEvent(Start.AddSeconds(second), "Routing", cemi);
        }

        private static string WriteRecording(string dir, string name, FileFormat format, params LoggerEvent[] events)
        {
            string path = Path.Combine(dir, name);
            using (var writer = RecorderStreamWriter.Create(path, null, format, FileMode.CreateNew))
            {
                writer.OnOpen();
                foreach (var ev in events)
                    writer.Write(ev);
                writer.OnClose();
            }
            return path;
        }

        [Fact]
        public void Combine_MergesInTimeOrder_DropsDuplicates_FiltersAndWritesColumns()
        {
            string dir = RecordingTests.NewTempDir();
            var duplicate = Frame(2, 0x0901, 0x00, 0x80);
            string a = WriteRecording(dir, "a.bin", FileFormat.Binary, Frame(1, 0x0901, 0x00, 0x81), duplicate, Frame(5, 0x0A03, 0x00, 0x80, 0x0C, 0x1A));
            string b = WriteRecording(dir, "b.txt", FileFormat.Text, duplicate, Frame(3, 0x0902, 0x00, 0x81));
            Assert.Equal(FileFormat.Binary, RecorderStreamReader.GetFileFormat(a));
            Assert.Equal(FileFormat.Text, RecorderStreamReader.GetFileFormat(b));

            var filter = FilterExpression.Parse("Frame.DestinationAddress : [1/1/*]");
            var columns = new[]
            {
                new ColumnSpecification("Timestamp", "HH:mm:ss", "Time", DbType.DateTime),
                new ColumnSpecification("Frame.DestinationAddress", null, "Group", DbType.String),
                new ColumnSpecification("Frame.Asdu", null, "Data", DbType.String),
            };
            string output = Path.Combine(dir, "out.csv");
            using (var writer = new ConfigurableColumnsTextWriter(output, null, FileMode.CreateNew) { Columns = columns, Separator = ';' })
            using (var reader = new MergeReader(new IRecorderReader[] { RecorderStreamReader.Create(a, null), RecorderStreamReader.Create(b, null) }, filter, 1000))
            {
                writer.OnOpen();
                foreach (var ev in reader.Read())
                    writer.Write(ev);
                writer.OnClose();
            }

            Assert.Equal(new[] { "Time;Group;Data", "08:00:01;1/1/1;$01", "08:00:02;1/1/1;$00", "08:00:03;1/1/2;$01" }, File.ReadAllLines(output));
        }

        [Fact]
        public async Task ConvertPanel_ConvertEachFile_KeepsTheSubfoldersUnderANewTargetFolder()
        {
            string dir = RecordingTests.NewTempDir();
            Directory.CreateDirectory(Path.Combine(dir, "in", "a"));
            Directory.CreateDirectory(Path.Combine(dir, "in", "b"));
            WriteRecording(dir, Path.Combine("in", "a", "x.bin"), FileFormat.Binary, Frame(1, 0x0901, 0x00, 0x81));
            WriteRecording(dir, Path.Combine("in", "b", "y.bin"), FileFormat.Binary, Frame(2, 0x0902, 0x00, 0x80));
            var panel = new ConvertPanelViewModel(new ServiceCollection().AddLogging().BuildServiceProvider());
            panel.AddInputFolder(Path.Combine(dir, "in"));
            panel.TargetDir = Path.Combine(dir, "out");

            await panel.ConvertCommand.ExecuteAsync(null);

            // Each output: the column captions and its one event.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "out", "a", "x.txt")).Length);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "out", "b", "y.txt")).Length);
        }

        [Fact]
        public async Task ConvertPanel_ConvertEachFile_IntoItsOwnFolder_ReplacesTheInput()
        {
            string dir = RecordingTests.NewTempDir();
            string x = WriteRecording(dir, "x.txt", FileFormat.Text, Frame(1, 0x0901, 0x00, 0x81));
            var panel = new ConvertPanelViewModel(new ServiceCollection().AddLogging().BuildServiceProvider());
            panel.AddInputFiles([x]);
            panel.TargetDir = dir;

            await panel.ConvertCommand.ExecuteAsync(null);

            // The column captions and the one event.
            Assert.Equal(2, File.ReadAllLines(x).Length);
        }

        [Fact]
        public void ExportToDatabase_CommitsTheFilteredRows()
        {
            string dir = RecordingTests.NewTempDir();
            string connectionString = "Data Source=" + Path.Combine(dir, "export.db");
            var columns = new[]
            {
                new ColumnSpecification("Interface", null, "Interface", DbType.String) { MaxLength = 50 },
                new ColumnSpecification("Frame.DestinationAddress", null, "Group", DbType.String),
            };
            using (var writer = new ConfigurableColumnsDatabaseWriter(DbProvider.FromProviderType(DatabaseProvider.SqlLite), connectionString, "Export", columns, FilterExpression.Parse("Frame.DestinationAddress != 1/1/2"), null))
            {
                writer.Open(() => null);
                using (var transaction = writer.BeginWrite())
                {
                    writer.Write(transaction, Frame(1, 0x0901, 0x00, 0x81));
                    writer.Write(transaction, Frame(2, 0x0902, 0x00, 0x81));
                }
            }

            using var connection = new SqliteConnection(connectionString);
            connection.Open();
            using var query = connection.CreateCommand();
            query.CommandText = "SELECT Frame_DestinationAddress FROM Export";
            Assert.Equal("1/1/1", query.ExecuteScalar());
        }

        [Theory]
        [InlineData(typeof(SqliteFactory), "Data Source", "rec.db")]
        [InlineData(typeof(MySql.Data.MySqlClient.MySqlClientFactory), "Server", "db")]
        public void DatabaseSink_SavedConnectionString_IsLoadedForEditing(Type factory, string key, string value)
        {
            var sink = new DatabaseSinkConfiguration { ProviderTypeName = factory.FullName, ProviderAssemblyName = factory.Assembly.GetName().Name, ConnectionString = key + "=" + value };
            var viewModel = (DatabaseSinkViewModel)SinkViewModel.Create(sink);
            Assert.Equal(value, viewModel.ConnectionString[key]);
            Assert.Contains(value, sink.ConnectionString);
        }

        [Fact]
        public void XmlRecording_ReadsBackWithTags()
        {
            string dir = RecordingTests.NewTempDir();
            var meta = new MetaEvent(Start, "Routing", MetaEventType.SourceConnected, "IpRouting");
            meta.AddTag("start");
            string path = WriteRecording(dir, "r.xml", FileFormat.Xml, meta, new BusloadEvent(Start.AddMinutes(1), "Routing", 2.5, 7));

            using var reader = RecorderStreamReader.Create(path, null);
            var events = reader.Read().ToList();
            Assert.Equal(FileFormat.Xml, RecorderStreamReader.GetFileFormat(path));
            Assert.Equal("SourceConnected IpRouting", events[0].FormattedData);
            Assert.Equal("start", events[0].Tags);
            Assert.Equal("2.5/7", Assert.IsType<BusloadEvent>(events[1]).MeanMaximum);
        }

        [Theory]
        [InlineData("Frame.DestinationAddress = 1/1/1", true)]
        [InlineData("Frame.DestinationAddress : [1/2/*, 2/*/*]", false)]
        [InlineData("Frame.DestinationAddress > 1/0/255 && Frame.HopCount >= 6", true)]
        [InlineData("Frame.SourceAddress : [1.1.*]\nInterface ~ \"^rout\"", true)]
        [InlineData("Interface = \"x\" || TagList ? dup", true)]
        [InlineData("!(TagList ? dup)", false)]
        [InlineData("Frame.Apci = GroupValueWrite and Frame.IsValidMessage", true)]
        [InlineData("EventType != Frame", false)]
        public void Filter_Rules(string filter, bool expected)
        {
            var frame = Frame(1, 0x0901, 0x00, 0x81);
            frame.AddTag("dup");
            Assert.Equal(expected, FilterExpression.Parse(filter)(frame));
        }

        [Theory]
        [InlineData("Frame.Unknown = 1", "unknown property")]
        [InlineData("Interface = \"open", "closing quote")]
        [InlineData("(Interface = a", "')' expected")]
        public void Filter_Errors(string filter, string message)
        {
            var ex = Assert.Throws<FormatException>(() => FilterExpression.Parse(filter));
            Assert.Contains(message, ex.Message);
        }

        [Fact]
        public void Licence_IsRefusedWithoutTheMakersKey()
        {
            string licence = "Components=RECORDER,RECORDER-RUN\nMachineId=" + Licensing.MachineIds.First() + "\nSignature=AAAA";
            var ex = Assert.Throws<NotLicensedException>(() => Licensing.LoadLicenseData(System.Text.Encoding.UTF8.GetBytes(licence)));
            Assert.Contains("cannot be verified", ex.Message);
            ex = Assert.Throws<NotLicensedException>(() => Licensing.LoadLicenseData(System.Text.Encoding.UTF8.GetBytes("Components=RECORDER\nMachineId=0000\nSignature=AAAA")));
            Assert.Contains("another machine", ex.Message);
            Assert.False(Licensing.IsComponentLicensed("RECORDER-RUN"));
        }
    }
}
