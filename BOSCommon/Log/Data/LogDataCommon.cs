using BOSCommon.Log.Common;

namespace BOSCommon.Log.Data
{
    /// <summary>One line of a server log table (device messages, debug, monitor).</summary>
    [Serializable]
    public class LogDataCommon
    {
        public DateTime Time { get; set; } = DateTime.Now;
    }

    /// <summary>A message of a device or the server in the device log ("Devices" table).</summary>
    [Serializable]
    public class DevicesLog : LogDataCommon
    {
        public const string TableName = "Devices";

        public DevicesLog()
        {
        }

        public DevicesLog(MessageType type, string source, string device, string message)
        {
            Type = type;
            Source = source;
            Device = device;
            Message = message;
        }

        public MessageType Type { get; set; }

        /// <summary>The assembly (plug-in) the message comes from.</summary>
        public string Source { get; set; }

        /// <summary>Path of the node the message is about.</summary>
        public string Device { get; set; }

        /// <summary>The message, stored by its name and translated for the reader.</summary>
        public string Message { get; set; }

        /// <summary>Web path of the device's icon, filled in for clients.</summary>
        public string Image { get; set; }

        public override string ToString() => $"{Time:G} [{Type}] {Device}: {Message}";
    }
}
