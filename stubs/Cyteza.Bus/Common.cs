// Stand-in for the bus SDK's common types (Cyteza.Bus.Common): addresses, data types, results.
using System;
using System.Linq;

namespace Cyteza.Bus.Common
{
    public class IndividualAddress : IEquatable<IndividualAddress>
    {
        public IndividualAddress(string address)
        {
            var parts = (address ?? string.Empty).Split('.');
            if (parts.Length != 3)
                throw new FormatException($"'{address}' is no individual address (area.line.device).");
            Area = byte.Parse(parts[0]);
            Line = byte.Parse(parts[1]);
            Device = byte.Parse(parts[2]);
            if (Area > 15 || Line > 15)
                throw new FormatException($"'{address}' is no individual address (area.line.device).");
        }

        public byte Area { get; }
        public byte Line { get; }
        public byte Device { get; }

        public bool Equals(IndividualAddress other) => other != null && other.ToString() == ToString();
        public override bool Equals(object obj) => Equals(obj as IndividualAddress);
        public override int GetHashCode() => ToString().GetHashCode();
        public override string ToString() => $"{Area}.{Line}.{Device}";
    }

    public class GroupAddress
    {
        public GroupAddress(string address)
        {
            Value = address;
        }

        public string Value { get; }
        public override string ToString() => Value;
    }

    public enum Priority
    {
        System,
        Normal,
        Urgent,
        Low
    }

    public enum PropertyDataType
    {
        GenericByte,
        Byte,
        Bool,
        String,
        Int16,
        Int24,
        Int32,
        Int40,
        Int48,
        Int56,
        Int64,
        Int72,
        Int80,
        UnsignedChar,
        Enum8,
        Generic02,
        Generic05
    }

    public enum CheckCommunicationResult
    {
        Ok,
        NoInterface,
        NoBusConnection
    }

    public enum RestartResult
    {
        Success,
        Failed
    }

    public enum ConfirmedRestartEraseCodes
    {
        ConfirmedRestart = 1,
        MasterReset = 2
    }

    public enum ObjectId : byte
    {
        DeviceObject = 0,
        CemiServerObject = 8
    }

    public enum PropertyIdId : byte
    {
        PropertyLoadState = 5,
        Medium = 51
    }

    public enum LoadState : byte
    {
        Unloaded = 0,
        Loaded = 1,
        Loading = 2,
        Error = 3
    }
}

namespace Cyteza.Bus.Common.GroupValues
{
    public class GroupValue
    {
        public GroupValue(byte[] value)
        {
            Value = value.ToArray();
        }

        public byte[] Value { get; }
    }
}
