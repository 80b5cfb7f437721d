/*
 * Events of the recorder itself (start, stop, a source connecting or failing) and periodic busload
 * reports (mean and maximum frames per second over a period).
 */
using System;
using System.Globalization;

namespace Lorvinor.Recorder.Core.Events
{
    public enum MetaEventType
    {
        RecorderStarted,
        RecorderStopped,
        SourceConnected,
        SourceDisconnected,
        Error,
        Info,
    }

    public sealed class MetaEvent : LoggerEvent
    {
        public MetaEvent(DateTime timestamp, string @interface, MetaEventType type, string message) : base(timestamp, @interface)
        {
            Type = type;
            Message = message ?? "";
        }

        public override EventType EventType => EventType.Meta;

        public MetaEventType Type { get; }

        [AdditionalTypeInfo(512)]
        public string Message { get; }

        public override string FormattedData => Message.Length == 0 ? Type.ToString() : Type + " " + Message;

        /// <summary>Reads <see cref="FormattedData"/> back.</summary>
        public static MetaEvent Parse(DateTime timestamp, string @interface, string data)
        {
            int space = data.IndexOf(' ');
            string type = space < 0 ? data : data.Substring(0, space);
            return new MetaEvent(timestamp, @interface, (MetaEventType)Enum.Parse(typeof(MetaEventType), type), space < 0 ? "" : data.Substring(space + 1));
        }
    }

    public sealed class BusloadEvent : LoggerEvent
    {
        public BusloadEvent(DateTime timestamp, string @interface, double mean, int maximum) : base(timestamp, @interface)
        {
            Mean = mean;
            Maximum = maximum;
        }

        public override EventType EventType => EventType.Busload;

        /// <summary>Mean frames per second over the reporting period.</summary>
        public double Mean { get; }

        /// <summary>Most frames in one second of the period.</summary>
        public int Maximum { get; }

        public string MeanMaximum => Mean.ToString("0.0", CultureInfo.InvariantCulture) + "/" + Maximum.ToString(CultureInfo.InvariantCulture);

        public override string FormattedData => MeanMaximum;

        public static BusloadEvent Parse(DateTime timestamp, string @interface, string data)
        {
            var parts = data.Split('/');
            return new BusloadEvent(timestamp, @interface, double.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}

namespace Lorvinor.Recorder.Core.Events
{
    /// <summary>How an event stands to the filter of a view: not filtered, taken, or rejected.</summary>
    public enum FilterMatch
    {
        None,
        Match,
        NoMatch,
    }
}
