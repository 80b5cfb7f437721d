/*
 * Writing recordings in the three formats, and the binary record codec shared by files and pipes.
 * A writer is told when output starts (OnOpen: magic, XML root or text prolog) and ends (OnClose).
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Lorvinor.Recorder.Core.Events;

namespace Lorvinor.Recorder.Core.Serialization
{
    /// <summary>Binary record: type (0 frame, 1 meta, 2 busload), UTC ticks, interface, tags, then the event's data.</summary>
    public static class EventCodec
    {
        public static void Write(BinaryWriter writer, LoggerEvent ev)
        {
            writer.Write((byte)ev.EventType);
            writer.Write(ev.Timestamp.Ticks);
            writer.Write(ev.Interface);
            writer.Write(ev.Tags);
            switch (ev)
            {
                case FrameEvent frame:
                    writer.Write(frame.RawData.Length);
                    writer.Write(frame.RawData);
                    break;
                case MetaEvent meta:
                    writer.Write((int)meta.Type);
                    writer.Write(meta.Message);
                    break;
                case BusloadEvent load:
                    writer.Write(load.Mean);
                    writer.Write(load.Maximum);
                    break;
            }
        }

        /// <summary>Returns null at the end of the stream.</summary>
        public static LoggerEvent Read(BinaryReader reader)
        {
            int type = reader.BaseStream.CanSeek && reader.BaseStream.Position >= reader.BaseStream.Length ? -1 : reader.Read();
            if (type < 0)
                return null;
            var timestamp = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
            string @interface = reader.ReadString();
            string tags = reader.ReadString();
            LoggerEvent ev = (EventType)type switch
            {
                EventType.Frame => new FrameEvent(timestamp, @interface, ReadBytes(reader, reader.ReadInt32())),
                EventType.Meta => new MetaEvent(timestamp, @interface, (MetaEventType)reader.ReadInt32(), reader.ReadString()),
                EventType.Busload => new BusloadEvent(timestamp, @interface, reader.ReadDouble(), reader.ReadInt32()),
                _ => throw new InvalidDataException("Unknown record type " + type),
            };
            RecorderStreamReader.AddTags(ev, tags);
            return ev;
        }

        private static byte[] ReadBytes(BinaryReader reader, int count)
        {
            var bytes = reader.ReadBytes(count);
            if (bytes.Length < count)
                throw new EndOfStreamException();
            return bytes;
        }
    }

    public abstract class RecorderStreamWriter : IDisposable
    {
        protected RecorderStreamWriter(Stream stream, IServiceProvider serviceProvider)
        {
            Stream = stream;
            ServiceProvider = serviceProvider;
        }

        protected Stream Stream { get; }

        protected IServiceProvider ServiceProvider { get; }

        public static FileFormat FileFormatFromFileName(string path)
        {
            string ext = Path.GetExtension(path);
            if (string.Equals(ext, ".xml", StringComparison.OrdinalIgnoreCase))
                return FileFormat.Xml;
            if (string.Equals(ext, ".txt", StringComparison.OrdinalIgnoreCase) || string.Equals(ext, ".csv", StringComparison.OrdinalIgnoreCase))
                return FileFormat.Text;
            return FileFormat.Binary;
        }

        public static RecorderStreamWriter Create(string path, IServiceProvider serviceProvider, FileFormat format, FileMode mode)
        {
            var stream = new FileStream(path, mode, FileAccess.Write, FileShare.Read);
            return Create(stream, serviceProvider, format);
        }

        public static RecorderStreamWriter Create(Stream stream, IServiceProvider serviceProvider, FileFormat format, TextFormatConfiguration textFormat = null) => format switch
        {
            FileFormat.Binary => new BinaryRecorderWriter(stream, serviceProvider),
            FileFormat.Text => new TextRecorderWriter(stream, serviceProvider, textFormat),
            FileFormat.Xml => new XmlRecorderWriter(stream, serviceProvider),
            _ => throw new ArgumentOutOfRangeException(nameof(format)),
        };

        public virtual void OnOpen()
        {
        }

        public abstract void Write(LoggerEvent ev);

        public virtual void OnClose()
        {
        }

        /// <summary>Hands what the format's writer holds on to the stream.</summary>
        protected abstract void FlushWriter();

        public void Flush()
        {
            FlushWriter();
            Stream.Flush();
        }

        public void Dispose()
        {
            FlushWriter();
            Stream.Dispose();
        }
    }

    public sealed class BinaryRecorderWriter : RecorderStreamWriter
    {
        private readonly BinaryWriter _writer;

        public BinaryRecorderWriter(Stream stream, IServiceProvider serviceProvider) : base(stream, serviceProvider)
        {
            _writer = new BinaryWriter(stream, Encoding.UTF8, true);
        }

        public override void OnOpen() => _writer.Write(RecorderStreamReader.BinaryMagic);

        public override void Write(LoggerEvent ev) => EventCodec.Write(_writer, ev);

        protected override void FlushWriter() => _writer.Flush();
    }

    public class TextRecorderWriter : RecorderStreamWriter
    {
        private readonly StreamWriter _writer;

        public TextRecorderWriter(Stream stream, IServiceProvider serviceProvider, TextFormatConfiguration config = null) : base(stream, serviceProvider)
        {
            _writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true);
            Config = config ?? new TextFormatConfiguration();
        }

        public TextFormatConfiguration Config { get; }

        protected StreamWriter Writer => _writer;

        public override void OnOpen()
        {
            if (!string.IsNullOrEmpty(Config.Prolog))
                _writer.WriteLine(Config.Prolog);
        }

        public override void Write(LoggerEvent ev)
        {
            string layout = ev.EventType switch
            {
                EventType.Frame => Config.FrameEventFormat ?? TextFormatConfiguration.DefaultFrameEventFormat,
                EventType.Meta => Config.MetaEventFormat ?? TextFormatConfiguration.DefaultMetaEventFormat,
                _ => Config.BusloadEventFormat ?? TextFormatConfiguration.DefaultBusloadEventFormat,
            };
            _writer.WriteLine(ev.Format(layout, null, ServiceProvider));
        }

        protected override void FlushWriter() => _writer.Flush();
    }

    public sealed class XmlRecorderWriter : RecorderStreamWriter
    {
        private readonly XmlWriter _writer;

        public XmlRecorderWriter(Stream stream, IServiceProvider serviceProvider) : base(stream, serviceProvider)
        {
            _writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false, Encoding = new UTF8Encoding(false) });
        }

        public override void OnOpen()
        {
            _writer.WriteStartDocument();
            _writer.WriteStartElement("Recorder");
        }

        public override void Write(LoggerEvent ev)
        {
            _writer.WriteStartElement("Event");
            _writer.WriteAttributeString("Type", ev.ShortEventTypeName);
            _writer.WriteAttributeString("Timestamp", ev.Timestamp.ToString("o", CultureInfo.InvariantCulture));
            _writer.WriteAttributeString("Interface", ev.Interface);
            _writer.WriteAttributeString("Data", ev.FormattedData);
            if (ev.TagList != null)
                _writer.WriteAttributeString("Tags", ev.Tags);
            _writer.WriteEndElement();
        }

        public override void OnClose()
        {
            _writer.WriteEndElement();
            _writer.WriteEndDocument();
        }

        protected override void FlushWriter() => _writer.Flush();
    }
}
