/*
 * The sinks at work: rolling files, a database table, syslog, the console and the --pipe handle.
 * The recorder hands each event to every enabled sink that takes its source; sinks with a flush
 * period write out what they hold on a timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.Serialization;
using Microsoft.Extensions.Logging;

namespace Lorvinor.Recorder.Engine.Sinks
{
    public abstract class RecorderSink : IDisposable
    {
        private Timer _flushTimer;

        protected RecorderSink(SinkConfiguration configuration, IServiceProvider serviceProvider, ILogger logger)
        {
            Configuration = configuration;
            ServiceProvider = serviceProvider;
            Logger = logger;
        }

        public SinkConfiguration Configuration { get; }

        protected IServiceProvider ServiceProvider { get; }

        protected ILogger Logger { get; }

        protected object Sync { get; } = new();

        public static RecorderSink Create(SinkConfiguration configuration, IServiceProvider serviceProvider, ILogger logger) => configuration switch
        {
            RollingFileSinkConfiguration file => new RollingFileSink(file, serviceProvider, logger),
            DatabaseSinkConfiguration database => new DatabaseSink(database, serviceProvider, logger),
            SyslogSinkConfiguration syslog => new SyslogSink(syslog, serviceProvider, logger),
            ConsoleSinkConfiguration console => new StreamSink(console, serviceProvider, logger, Console.OpenStandardOutput(), FileFormat.Text, console.Config),
            PipeSinkConfiguration pipe => new StreamSink(pipe, serviceProvider, logger, OpenPipe(pipe.PipeHandle), FileFormat.Binary, null),
            _ => throw new RecorderConfigurationException("Unknown sink " + configuration.GetType().Name),
        };

        /// <summary>A number is an anonymous pipe handle handed down by the parent process; anything else names a named pipe.</summary>
        private static Stream OpenPipe(string handle)
        {
            if (long.TryParse(handle, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                return new AnonymousPipeClientStream(PipeDirection.Out, handle);
            var pipe = new NamedPipeClientStream(".", handle, PipeDirection.Out);
            pipe.Connect(10000);
            return pipe;
        }

        public void Write(LoggerEvent ev)
        {
            lock (Sync)
                WriteCore(ev);
        }

        protected abstract void WriteCore(LoggerEvent ev);

        protected abstract void FlushCore();

        protected void StartFlushTimer(TimeSpan period)
        {
            if (period > TimeSpan.Zero)
                _flushTimer = new Timer(_ => Flush(), null, period, period);
        }

        public void Flush()
        {
            lock (Sync)
            {
                try
                {
                    FlushCore();
                }
                catch (Exception ex) when (ex is IOException or System.Data.Common.DbException or SocketException)
                {
                    Logger.LogError(ex, "Sink {0}: flush failed", GetType().Name);
                }
            }
        }

        public virtual void Dispose()
        {
            _flushTimer?.Dispose();
            Flush();
        }
    }

    /// <summary>Files in BaseDir named by the rolling pattern; a new file starts when the name changes.</summary>
    internal sealed class RollingFileSink : RecorderSink
    {
        private readonly RollingFileSinkConfiguration _config;
        private RecorderStreamWriter _writer;
        private string _currentFile;

        public RollingFileSink(RollingFileSinkConfiguration config, IServiceProvider serviceProvider, ILogger logger) : base(config, serviceProvider, logger)
        {
            _config = config;
            StartFlushTimer(config.FlushPeriod);
        }

        public static string ExpandEnvironment(string path) => Regex.Replace(path, "%(?<v>[^%]+)%", m => Environment.GetEnvironmentVariable(m.Groups["v"].Value) ?? "");

        private string BaseDir => ExpandEnvironment(_config.BaseDir);

        protected override void WriteCore(LoggerEvent ev)
        {
            string pattern = (_config.RollingStrategy as RollByEventDataConfiguration)?.FilePattern ?? new RollByEventDataConfiguration().FilePattern;
            string file = Path.Combine(BaseDir, ev.Format(pattern, null, ServiceProvider));
            if (file != _currentFile)
            {
                CloseFile();
                if (!OpenFile(file))
                    return;
            }
            _writer.Write(ev);
        }

        private bool OpenFile(string file)
        {
            if (!Directory.Exists(BaseDir))
            {
                if (_config.IsRemovableDrive)
                    return false;
                Directory.CreateDirectory(BaseDir);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file)!);
            var format = _config.FileFormat == FileFormat.Unset ? RecorderStreamWriter.FileFormatFromFileName(file) : _config.FileFormat;
            // An XML document cannot be continued: an existing one gets a sibling file.
            if (format == FileFormat.Xml)
                for (int n = 1; File.Exists(file); n++)
                    file = Path.Combine(Path.GetDirectoryName(_currentFile ?? file)!, Path.GetFileNameWithoutExtension(_currentFile ?? file) + "_" + n + Path.GetExtension(file));
            bool append = File.Exists(file) && new FileInfo(file).Length > 0;
            var stream = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.Read);
            _writer = RecorderStreamWriter.Create(stream, ServiceProvider, format, _config.EvaluatedConfig);
            if (!append)
                _writer.OnOpen();
            _currentFile = file;
            Logger.LogInformation("Writing {0}", file);
            DeleteOldFiles();
            return true;
        }

        private void CloseFile()
        {
            if (_writer == null)
                return;
            _writer.OnClose();
            _writer.Dispose();
            _writer = null;
            if (!string.IsNullOrEmpty(_config.SynchronizeTo) && _currentFile != null)
            {
                try
                {
                    string target = ExpandEnvironment(_config.SynchronizeTo);
                    Directory.CreateDirectory(target);
                    File.Copy(_currentFile, Path.Combine(target, Path.GetFileName(_currentFile)), true);
                }
                catch (IOException ex)
                {
                    Logger.LogWarning("Synchronizing {0} failed: {1}", _currentFile, ex.Message);
                }
            }
            _currentFile = null;
        }

        private void DeleteOldFiles()
        {
            if (_config.DeleteAfterDays <= 0)
                return;
            var limit = DateTime.Now.AddDays(-_config.DeleteAfterDays);
            foreach (var old in new DirectoryInfo(BaseDir).GetFiles("*", SearchOption.AllDirectories).Where(f => f.LastWriteTime < limit && f.FullName != _currentFile))
            {
                try
                {
                    old.Delete();
                }
                catch (IOException ex)
                {
                    Logger.LogWarning("Deleting {0} failed: {1}", old.FullName, ex.Message);
                }
            }
        }

        protected override void FlushCore() => _writer?.Flush();

        public override void Dispose()
        {
            base.Dispose();
            lock (Sync)
                CloseFile();
        }
    }

    /// <summary>Collects events and inserts them in one transaction per flush period.</summary>
    internal sealed class DatabaseSink : RecorderSink
    {
        private readonly RecorderDatabaseWriter _writer;
        private readonly List<LoggerEvent> _pending = new();

        public DatabaseSink(DatabaseSinkConfiguration config, IServiceProvider serviceProvider, ILogger logger) : base(config, serviceProvider, logger)
        {
            var factory = RecorderDatabaseWriter.GetDbProviderFactory(config.ProviderTypeName, config.ProviderAssemblyName);
            _writer = new RecorderDatabaseWriter(factory, config.ConnectionString, config.TableName, RecorderDatabaseWriter.DefaultColumns);
            _writer.Open();
            StartFlushTimer(config.FlushPeriod > TimeSpan.Zero ? config.FlushPeriod : TimeSpan.FromSeconds(1));
        }

        protected override void WriteCore(LoggerEvent ev) => _pending.Add(ev);

        protected override void FlushCore()
        {
            if (_pending.Count == 0)
                return;
            using (var transaction = _writer.BeginWrite())
            {
                foreach (var ev in _pending)
                    _writer.Write(transaction, ev);
                transaction.Commit();
            }
            _pending.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            _writer.Dispose();
        }
    }

    /// <summary>Syslog messages over UDP or TCP (octet counting), in RFC 3164 or RFC 5424 form, facility local0.</summary>
    internal sealed class SyslogSink : RecorderSink
    {
        private const int Facility = 16;
        private readonly SyslogSinkConfiguration _config;
        private UdpClient _udp;
        private TcpClient _tcp;

        public SyslogSink(SyslogSinkConfiguration config, IServiceProvider serviceProvider, ILogger logger) : base(config, serviceProvider, logger)
        {
            _config = config;
            if (config.Transport == SyslogTransport.Tcp)
                _tcp = new TcpClient(config.SyslogServer, config.SyslogPort);
            else
                _udp = new UdpClient(config.SyslogServer, config.SyslogPort);
        }

        protected override void WriteCore(LoggerEvent ev)
        {
            var layout = _config.EvaluatedConfig;
            string text = ev.Format(ev.EventType switch
            {
                EventType.Frame => layout.FrameEventFormat,
                EventType.Meta => layout.MetaEventFormat,
                _ => layout.BusloadEventFormat,
            } ?? "{D}", null, ServiceProvider);
            int severity = ev is MetaEvent { Type: MetaEventType.Error } ? 3 : 6;
            string app = _config.AppName ?? "Recorder";
            string host = Environment.MachineName;
            var time = ev.LocalTimestamp;
            string message = _config.Serializer == SyslogSerializer.Rfc5424
                ? $"<{Facility * 8 + severity}>1 {ev.Timestamp:yyyy-MM-ddTHH:mm:ss.fffZ} {host} {app} - {ev.ShortEventTypeName} - {text}"
                : $"<{Facility * 8 + severity}>{time.ToString("MMM", CultureInfo.InvariantCulture)} {time.Day,2} {time:HH:mm:ss} {host} {app}: {text}";
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            if (_udp != null)
                _udp.Send(bytes, bytes.Length);
            else
            {
                byte[] framed = Encoding.ASCII.GetBytes(bytes.Length + " ").Concat(bytes).ToArray();
                _tcp.GetStream().Write(framed, 0, framed.Length);
            }
        }

        protected override void FlushCore()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            _udp?.Dispose();
            _tcp?.Dispose();
        }
    }

    /// <summary>Events written in a recording format to a stream: the console (text) or the --pipe handle (binary).</summary>
    internal sealed class StreamSink : RecorderSink
    {
        private readonly RecorderStreamWriter _writer;

        public StreamSink(SinkConfiguration config, IServiceProvider serviceProvider, ILogger logger, Stream stream, FileFormat format, TextFormatConfiguration layout) : base(config, serviceProvider, logger)
        {
            _writer = RecorderStreamWriter.Create(stream, serviceProvider, format, layout);
            _writer.OnOpen();
        }

        protected override void WriteCore(LoggerEvent ev)
        {
            _writer.Write(ev);
            _writer.Flush();
        }

        protected override void FlushCore() => _writer.Flush();

        public override void Dispose()
        {
            base.Dispose();
            lock (Sync)
            {
                _writer.OnClose();
                _writer.Dispose();
            }
        }
    }
}
