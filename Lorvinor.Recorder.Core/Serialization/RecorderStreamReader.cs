/*
 * Reading recordings: the format is detected from the first bytes, then the events are read one by
 * one. Events read are handed the reader's service provider (project information, value formats).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Lorvinor.Recorder.Core.Events;

namespace Lorvinor.Recorder.Core.Serialization
{
    public interface IRecorderReader : IDisposable
    {
        IEnumerable<LoggerEvent> Read();
    }

    /// <summary>Reads events held in memory, e.g. the events the analysis panel shows.</summary>
    public sealed class RecorderObjectReader : IRecorderReader
    {
        private readonly IEnumerable<LoggerEvent> _events;

        public RecorderObjectReader(IEnumerable<LoggerEvent> events)
        {
            _events = events;
        }

        public IEnumerable<LoggerEvent> Read() => _events;

        public void Dispose()
        {
        }
    }

    public abstract class RecorderStreamReader : IRecorderReader
    {
        internal static readonly byte[] BinaryMagic = Encoding.ASCII.GetBytes("LRECBIN1");

        protected RecorderStreamReader(Stream stream, IServiceProvider serviceProvider)
        {
            Stream = stream;
            ServiceProvider = serviceProvider;
        }

        protected Stream Stream { get; }

        protected IServiceProvider ServiceProvider { get; }

        /// <summary>Bytes read so far, or -1 when the stream cannot tell.</summary>
        public long Position => Stream.CanSeek ? Stream.Position : -1;

        public abstract IEnumerable<LoggerEvent> Read();

        protected LoggerEvent Attach(LoggerEvent ev)
        {
            ev.ServiceProvider = ServiceProvider;
            return ev;
        }

        internal static bool IsMagic(byte[] bytes, int count)
        {
            if (count < BinaryMagic.Length)
                return false;
            for (int i = 0; i < BinaryMagic.Length; i++)
                if (bytes[i] != BinaryMagic[i])
                    return false;
            return true;
        }

        public static FileFormat GetFileFormat(string path)
        {
            using var stream = File.OpenRead(path);
            return GetFileFormat(stream);
        }

        /// <summary>Reads the start of a seekable stream and moves back to where it was.</summary>
        public static FileFormat GetFileFormat(Stream stream)
        {
            long start = stream.Position;
            var head = new byte[4096];
            int n = stream.Read(head, 0, head.Length);
            stream.Position = start;
            if (IsMagic(head, n))
                return FileFormat.Binary;
            string text = Encoding.UTF8.GetString(head, 0, n).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            if (text.StartsWith("<") && text.Contains("<Recorder"))
                return FileFormat.Xml;
            foreach (string line in text.Split('\n'))
                if (TextRecorderReader.IsEventLine(line.TrimEnd('\r')))
                    return FileFormat.Text;
            return FileFormat.Unset;
        }

        public static RecorderStreamReader Create(string path, IServiceProvider serviceProvider)
        {
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            try
            {
                return Create(stream, GetFileFormat(stream), serviceProvider);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }

        public static RecorderStreamReader Create(Stream stream, FileFormat format, IServiceProvider serviceProvider) => format switch
        {
            FileFormat.Binary => new BinaryRecorderReader(stream, serviceProvider),
            FileFormat.Text => new TextRecorderReader(stream, serviceProvider),
            FileFormat.Xml => new XmlRecorderReader(stream, serviceProvider),
            _ => throw new InvalidDataException("No recording"),
        };

        public void Dispose() => Stream.Dispose();

        internal static LoggerEvent CreateEvent(char type, DateTime timestamp, string @interface, string data) => type switch
        {
            'T' => new FrameEvent(timestamp, @interface, Convert.FromHexString(data)),
            'M' => MetaEvent.Parse(timestamp, @interface, data),
            'L' => BusloadEvent.Parse(timestamp, @interface, data),
            _ => throw new InvalidDataException("Unknown event type " + type),
        };

        internal static void AddTags(LoggerEvent ev, string tags)
        {
            if (!string.IsNullOrEmpty(tags))
                foreach (string tag in tags.Split(' '))
                    ev.AddTag(tag);
        }
    }

    public sealed class BinaryRecorderReader : RecorderStreamReader
    {
        public BinaryRecorderReader(Stream stream, IServiceProvider serviceProvider) : base(stream, serviceProvider)
        {
        }

        /// <summary>Reads to the end; a record cut short (a file still being written) ends the reading.</summary>
        public override IEnumerable<LoggerEvent> Read()
        {
            var reader = new BinaryReader(Stream, Encoding.UTF8, true);
            var magic = reader.ReadBytes(BinaryMagic.Length);
            if (!IsMagic(magic, magic.Length))
                throw new InvalidDataException("No binary recording");
            while (true)
            {
                LoggerEvent ev;
                try
                {
                    ev = EventCodec.Read(reader);
                }
                catch (EndOfStreamException)
                {
                    yield break;
                }
                if (ev == null)
                    yield break;
                yield return Attach(ev);
            }
        }
    }

    public sealed class TextRecorderReader : RecorderStreamReader
    {
        public TextRecorderReader(Stream stream, IServiceProvider serviceProvider) : base(stream, serviceProvider)
        {
        }

        internal static bool IsEventLine(string line) => line.Length > 2 && "TML".IndexOf(line[0]) >= 0 && line[1] == '\t';

        /// <summary>Reads lines of the default layout (type, time, data, interface[, tags]); other lines, such as a prolog, are skipped.</summary>
        public override IEnumerable<LoggerEvent> Read()
        {
            var reader = new StreamReader(Stream, Encoding.UTF8, true, 4096, true);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (!IsEventLine(line))
                    continue;
                var fields = line.Split('\t');
                if (fields.Length < 3)
                    continue;
                var timestamp = DateTimeOffset.Parse(fields[1], CultureInfo.InvariantCulture).UtcDateTime;
                var ev = CreateEvent(line[0], timestamp, fields.Length > 3 ? fields[3] : "", fields[2]);
                if (fields.Length > 4)
                    AddTags(ev, fields[4]);
                yield return Attach(ev);
            }
        }
    }

    public sealed class XmlRecorderReader : RecorderStreamReader
    {
        public XmlRecorderReader(Stream stream, IServiceProvider serviceProvider) : base(stream, serviceProvider)
        {
        }

        public override IEnumerable<LoggerEvent> Read()
        {
            using var reader = XmlReader.Create(Stream, new XmlReaderSettings { CloseInput = false, IgnoreWhitespace = true });
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element || reader.Name != "Event")
                    continue;
                var ev = CreateEvent(reader.GetAttribute("Type")[0],
                    DateTime.Parse(reader.GetAttribute("Timestamp"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    reader.GetAttribute("Interface"), reader.GetAttribute("Data"));
                AddTags(ev, reader.GetAttribute("Tags"));
                yield return Attach(ev);
            }
        }
    }
}
