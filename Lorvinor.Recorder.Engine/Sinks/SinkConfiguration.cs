/*
 * Sink configurations: where recorded events go. Sources (comma-separated source ids, empty for
 * all) limits a sink to some sources.
 */
using System;
using System.Linq;
using Lorvinor.Recorder.Core.Serialization;

namespace Lorvinor.Recorder.Engine.Sinks
{
    public abstract class SinkConfiguration
    {
        public bool IsEnabled { get; set; } = true;

        /// <summary>Comma-separated ids of the sources this sink takes events from; empty takes all.</summary>
        public string Sources { get; set; }

        public bool Accepts(string sourceId)
            => string.IsNullOrWhiteSpace(Sources) || Sources.Split(',').Any(s => string.Equals(s.Trim(), sourceId, StringComparison.OrdinalIgnoreCase));

        public virtual void Validate()
        {
        }
    }

    public abstract class RollingStrategyConfiguration
    {
    }

    /// <summary>
    /// A new file whenever the file name, filled from the event (see LoggerEvent.Format), changes:
    /// "{L:yyyy-MM-dd}.bin" gives one file a day.
    /// </summary>
    public class RollByEventDataConfiguration : RollingStrategyConfiguration
    {
        public string FilePattern { get; set; } = "{L:yyyy\\-MM\\-dd}.bin";
    }

    public class RollingFileSinkConfiguration : SinkConfiguration
    {
        public static readonly TextFormatConfiguration DefaultConfig = new()
        {
            Prolog = "",
            FrameEventFormat = TextFormatConfiguration.DefaultFrameEventFormat,
            MetaEventFormat = TextFormatConfiguration.DefaultMetaEventFormat,
            BusloadEventFormat = TextFormatConfiguration.DefaultBusloadEventFormat,
        };

        /// <summary>Folder of the files; %NAME% takes the environment variable NAME (e.g. %APPDATABASEDIR%).</summary>
        public string BaseDir { get; set; } = "%APPDATABASEDIR%/data";

        /// <summary>Unset takes the format from the file name's extension.</summary>
        public FileFormat FileFormat { get; set; } = FileFormat.Binary;

        public RollingStrategyConfiguration RollingStrategy { get; set; } = new RollByEventDataConfiguration();

        public TimeSpan FlushPeriod { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>The folder may be missing (a drive not plugged in): events are dropped until it is back.</summary>
        public bool IsRemovableDrive { get; set; }

        /// <summary>Files older than this many days are deleted when a new file starts; 0 keeps all.</summary>
        public int DeleteAfterDays { get; set; }

        /// <summary>Folder each finished file is copied to.</summary>
        public string SynchronizeTo { get; set; }

        /// <summary>Text layout; null takes DefaultConfig.</summary>
        public TextFormatConfiguration Config { get; set; }

        public TextFormatConfiguration EvaluatedConfig => Config ?? DefaultConfig;

        public override void Validate()
        {
            if (string.IsNullOrWhiteSpace(BaseDir))
                throw new RecorderConfigurationException("A rolling file sink has no BaseDir");
            if (RollingStrategy is RollByEventDataConfiguration { FilePattern: null or "" })
                throw new RecorderConfigurationException("A rolling file sink has no FilePattern");
        }
    }

    public class ConsoleSinkConfiguration : SinkConfiguration
    {
        public TextFormatConfiguration Config { get; set; }
    }

    /// <summary>The hidden --pipe sink: binary records to an anonymous pipe handle or a named pipe.</summary>
    public class PipeSinkConfiguration : SinkConfiguration
    {
        public string PipeHandle { get; set; }
    }

    public enum SyslogTransport
    {
        Udp,
        Tcp,
    }

    public enum SyslogSerializer
    {
        Rfc3164,
        Rfc5424,
    }

    public class SyslogSinkConfiguration : SinkConfiguration
    {
        public static readonly TextFormatConfiguration DefaultConfig = new()
        {
            FrameEventFormat = "{D}",
            MetaEventFormat = "{D}",
            BusloadEventFormat = "{D}",
        };

        public SyslogTransport Transport { get; set; }
        public string SyslogServer { get; set; }
        public int SyslogPort { get; set; } = 514;
        public SyslogSerializer Serializer { get; set; }

        /// <summary>Null sends "Recorder".</summary>
        public string AppName { get; set; }

        public TextFormatConfiguration Config { get; set; }

        public TextFormatConfiguration EvaluatedConfig => Config ?? DefaultConfig;

        public override void Validate()
        {
            if (string.IsNullOrWhiteSpace(SyslogServer))
                throw new RecorderConfigurationException("A syslog sink has no SyslogServer");
        }
    }

    public class DatabaseSinkConfiguration : SinkConfiguration
    {
        public string ProviderTypeName { get; set; }
        public string ProviderAssemblyName { get; set; }
        public string ConnectionString { get; set; }
        public string TableName { get; set; } = "Recorder";
        public TimeSpan FlushPeriod { get; set; } = TimeSpan.FromSeconds(5);

        public override void Validate()
        {
            if (string.IsNullOrWhiteSpace(ProviderTypeName) || string.IsNullOrWhiteSpace(ConnectionString))
                throw new RecorderConfigurationException("A database sink needs ProviderTypeName and ConnectionString");
            if (string.IsNullOrWhiteSpace(TableName))
                throw new RecorderConfigurationException("A database sink has no TableName");
        }
    }
}
