/*
 * The events a recorder writes: frames seen on the bus, meta events of the recorder itself, and
 * busload reports. Each has a UTC timestamp, the id of the interface (source) it came from and
 * optional tags. Format() fills a layout such as "T\t{L:yyyy-MM-dd HH:mm:ss}\t{D}\t{I}".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Lorvinor.Recorder.Core.Events
{
    public enum EventType
    {
        Frame,
        Meta,
        Busload,
    }

    /// <summary>Maximum text length of a property, used for database columns.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class AdditionalTypeInfoAttribute : Attribute
    {
        public AdditionalTypeInfoAttribute(int maxLength)
        {
            MaxLength = maxLength;
        }

        public int MaxLength { get; }
    }

    /// <summary>Marks a method that takes a service provider and is offered as a property under this name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PropertyWithContextAttribute : Attribute
    {
        public PropertyWithContextAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public abstract class LoggerEvent
    {
        private List<string> _tags;

        protected LoggerEvent(DateTime timestamp, string @interface)
        {
            Timestamp = timestamp.Kind == DateTimeKind.Local ? timestamp.ToUniversalTime() : DateTime.SpecifyKind(timestamp, DateTimeKind.Utc);
            Interface = @interface ?? "";
        }

        /// <summary>UTC time of the event.</summary>
        public DateTime Timestamp { get; }

        public DateTime LocalTimestamp => Timestamp.ToLocalTime();

        public string Interface { get; }

        public abstract EventType EventType { get; }

        /// <summary>One letter: T (telegram), M (meta), L (load).</summary>
        public string ShortEventTypeName => EventType switch { EventType.Frame => "T", EventType.Meta => "M", _ => "L" };

        public IReadOnlyList<string> TagList => _tags;

        public string Tags => _tags == null ? "" : string.Join(" ", _tags);

        [AdditionalTypeInfo(255)]
        public string Tag => Tags;

        public void AddTag(string tag)
        {
            if (string.IsNullOrWhiteSpace(tag))
                return;
            _tags ??= new List<string>();
            if (!_tags.Contains(tag))
                _tags.Add(tag);
        }

        public void RemoveTag(string tag)
        {
            if (_tags != null && _tags.Remove(tag) && _tags.Count == 0)
                _tags = null;
        }

        public FrameEvent Frame => this as FrameEvent;

        public MetaEvent Meta => this as MetaEvent;

        public BusloadEvent Busload => this as BusloadEvent;

        /// <summary>The event's data as text: the frame bytes in hex, the meta type and message, or mean/maximum load.</summary>
        public abstract string FormattedData { get; }

        /// <summary>Services the event reads project information and value formats from (may be null).</summary>
        [Browsable(false)]
        public IServiceProvider ServiceProvider { get; set; }

        protected T GetService<T>(IServiceProvider serviceProvider = null) where T : class
            => (serviceProvider ?? ServiceProvider)?.GetService(typeof(T)) as T;

        /// <summary>
        /// Fills a layout: {T} UTC time, {L} local time (both take a format after ':'), {I} interface, {D} data,
        /// {E} event type letter, {G} tags, {V} formatted value; any other name is a property path such as
        /// {Frame.SourceAddress}, then <paramref name="lookup"/>; unknown names give "". "{{" and "}}" are braces.
        /// </summary>
        public string Format(string format, Func<string, string> lookup = null, IServiceProvider serviceProvider = null)
        {
            if (format == null)
                return "";
            var previous = ServiceProvider;
            if (serviceProvider != null)
                ServiceProvider = serviceProvider;
            try
            {
                var sb = new StringBuilder();
                for (int i = 0; i < format.Length; i++)
                {
                    char c = format[i];
                    if ((c == '{' || c == '}') && i + 1 < format.Length && format[i + 1] == c)
                    {
                        sb.Append(c);
                        i++;
                        continue;
                    }
                    int end = c == '{' ? format.IndexOf('}', i + 1) : -1;
                    if (end < 0)
                    {
                        sb.Append(c);
                        continue;
                    }
                    string field = format.Substring(i + 1, end - i - 1);
                    int colon = field.IndexOf(':');
                    string name = colon < 0 ? field : field.Substring(0, colon);
                    string spec = colon < 0 ? null : field.Substring(colon + 1);
                    sb.Append(FormatField(name, spec, lookup));
                    i = end;
                }
                return sb.ToString();
            }
            finally
            {
                ServiceProvider = previous;
            }
        }

        private string FormatField(string name, string spec, Func<string, string> lookup)
        {
            object value = name switch
            {
                "T" => Timestamp,
                "L" => LocalTimestamp,
                "I" => Interface,
                "D" => FormattedData,
                "E" => ShortEventTypeName,
                "G" => Tags,
                "V" => this is FrameEvent f ? f.FormattedValue : FormattedData,
                _ => GetPropertyValue(name, out bool found) is var v && found ? v : lookup?.Invoke(name),
            };
            if (value is IFormattable formattable)
                return formattable.ToString(spec, CultureInfo.InvariantCulture);
            return value?.ToString() ?? "";
        }

        /// <summary>Reads a dotted property path such as "Frame.SourceAddress" from this event.</summary>
        public object GetPropertyValue(string path, out bool found)
        {
            object current = this;
            found = false;
            foreach (string part in path.Split('.'))
            {
                if (current == null)
                    return null;
                PropertyInfo property = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                {
                    MethodInfo method = current.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.GetCustomAttribute<PropertyWithContextAttribute>()?.PropertyName == part);
                    if (method == null)
                        return null;
                    current = method.Invoke(current, new object[] { ServiceProvider });
                    continue;
                }
                current = property.GetValue(current);
            }
            found = true;
            return current;
        }

        public override string ToString() => Format("{E}\t{L:yyyy-MM-dd HH:mm:ss.fff}\t{D}\t{I}");
    }
}
