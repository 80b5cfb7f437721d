using System.Runtime.Serialization;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.References;

namespace RenriLia.Tasks.Common
{
    /// <summary>A command of a task's command list.</summary>
    [Serializable]
    public abstract class TaskCommandBase : HostObject
    {
        protected TaskCommandBase()
        {
        }

        protected TaskCommandBase(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [SettingInfo(DisplayName = "Enabled")]
        public bool Enabled { get; set; } = true;
    }
}

namespace RenriLia.Tasks.TaskCommands
{
    using RenriLia.Tasks.Common;

    /// <summary>Sends an HTTP request (with the task's values) to a URL.</summary>
    [Serializable]
    public class HttpRequest : TaskCommandBase
    {
        public HttpRequest()
        {
        }

        protected HttpRequest(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [SettingInfo(DisplayName = "URL")]
        public string Url { get; set; }

        [SettingInfo(DisplayName = "POST data")]
        public string PostData { get; set; }

        [SettingInfo(DisplayName = "User name")]
        public string Username { get; set; }

        [SettingInfo(DisplayName = "Password", PasswordField = true)]
        public string Password { get; set; }

        /// <summary>Milliseconds (1000–60000).</summary>
        [SettingInfo(DisplayName = "Timeout")]
        public int Timeout { get; set; } = 5000;

        [SettingInfo(DisplayName = "Reported values")]
        public List<ValueReference> ReportedProperties { get; set; } = new List<ValueReference>();
    }
}

namespace RenriLia.Tasks.Common.Schedule
{
    public enum ScheduleEventType
    {
        Time,
        Dawn,
        Day,
        Dusk,
        Night,
    }

    /// <summary>A time of day; for sun events the schedule editor sets it from the sun times.</summary>
    [Serializable]
    public class ScheduleTime
    {
        public int Hour { get; set; }
        public int Minute { get; set; }

        public override string ToString() => $"{Hour:00}:{Minute:00}";
    }

    /// <summary>A command a schedule runs (a function or value of a node).</summary>
    [Serializable]
    public class ScheduleCommandBase
    {
        public string Name { get; set; }
        public FunctionReference Function { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>When a schedule runs one of its commands: a time or a sun event, on which days.</summary>
    [Serializable]
    public class ScheduleTimeEvent
    {
        public ScheduleEventType ScheduleEventType { get; set; }
        public ScheduleTime Time { get; set; } = new ScheduleTime();
        /// <summary>The days of the week it repeats on.</summary>
        public List<DayOfWeek> Repeat { get; set; } = Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().ToList();
        /// <summary>Name of the command it runs.</summary>
        public string Command { get; set; }
        public string Parameters { get; set; }
    }

    /// <summary>A schedule's setting: its events and the commands they may run.</summary>
    [Serializable]
    public class ScheduleParameters
    {
        public List<ScheduleTimeEvent> ScheduleTimeEvents { get; set; } = new List<ScheduleTimeEvent>();
        public List<ScheduleCommandBase> ScheduleCommands { get; set; } = new List<ScheduleCommandBase>();
    }

    public static class ScheduleSorter
    {
        /// <summary>Orders events by their time of day.</summary>
        public static int ScheduleDataSorter(ScheduleTimeEvent a, ScheduleTimeEvent b) =>
            (a.Time.Hour * 60 + a.Time.Minute).CompareTo(b.Time.Hour * 60 + b.Time.Minute);
    }
}

namespace RenriLia.Tasks.Common.VariableGroup
{
    /// <summary>A value of a variable group: the referenced node value and how the group shows it.</summary>
    [Serializable]
    public class VariableGroupValue : HostObject, ICloneable
    {
        public VariableGroupValue()
        {
        }

        protected VariableGroupValue(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [SettingInfo]
        public ValueReference Reference { get; set; } = new ValueReference();

        [SettingInfo]
        public bool Enabled { get; set; } = true;

        [SettingInfo]
        public string Unit { get; set; }

        [SettingInfo]
        public string ValueTemplate { get; set; }

        [SettingInfo]
        public string Image { get; set; }

        /// <summary>The referenced value's display name, else its name.</summary>
        public string DisplayName => Reference?.ValueData?.DisplayName ?? Reference?.PropertyName;

        /// <summary>The value's image: its own, else the one the referenced value shows.</summary>
        public string GetImage()
        {
            if (!string.IsNullOrEmpty(Image)) return Image;
            var host = Reference?.ReferencedHost;
            return host == null ? null : host.GetValueSettings(Reference.PropertyName).Image;
        }

        public object Clone() => BOSCommon.Helpers.ByteArrayUtil.GetObjectClone(this);
    }

    [Serializable]
    public class VariableGroupParameters
    {
        public List<VariableGroupValue> Values { get; set; } = new List<VariableGroupValue>();
    }
}

namespace RenriLia.Tasks.Common.DataLogger
{
    /// <summary>An entry of a data logger.</summary>
    [Serializable]
    public class LogDataBase
    {
        public DateTime Time { get; set; }
    }

    /// <summary>An analog value at a time.</summary>
    [Serializable]
    public class AnalogLogItem : LogDataBase
    {
        public double Value { get; set; }
    }

    /// <summary>A counter reading: the value, its change since the last entry and the total.</summary>
    [Serializable]
    public class CounterLogItem : LogDataBase
    {
        public double Value { get; set; }
        public double Delta { get; set; }
        public double Total { get; set; }
    }
}
