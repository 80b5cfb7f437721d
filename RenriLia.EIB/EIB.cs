using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using RenriLia.EIB.Driver.Common;

namespace RenriLia.EIB
{
    /// <summary>The KNX IP interface node: the group objects (data points) lie below it, in folders.</summary>
    [Serializable]
    [NodeInfo(DisplayName = "KNX", Icon = "EIB.svg", Info = "KNX/EIB bus over an IP interface.", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class CYTEZA : NodeBase
    {
        public CYTEZA()
        {
        }

        protected CYTEZA(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Address", Description = "IP address of the KNX interface.")]
        public string Address { get; set; }

        [NodeSetting(DisplayName = "Group addresses", Description = "How group addresses are written.")]
        public GroupAddressesType GroupAddresses { get; set; } = GroupAddressesType.ThreeLevel;

        /// <summary>The group addresses of the data points below this interface, with their paths.</summary>
        public Dictionary<string, string> GetGroupAddresses() =>
            Host.ToList().Where(h => h.NodeObject is Common.EIBDataPoint).ToDictionary(h => h.Path, h => ((Common.EIBDataPoint)h.NodeObject).Address);
    }

    /// <summary>A folder of data points below a KNX interface (the group address ranges of an import).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Folder", Icon = "Folder.svg", Parents = "RenriLia.EIB.CYTEZA, RenriLia.EIB; RenriLia.EIB.CYTEZAFolder, RenriLia.EIB", FolderNode = true)]
    public class CYTEZAFolder : NodeBase
    {
        public CYTEZAFolder()
        {
        }

        protected CYTEZAFolder(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

namespace RenriLia.EIB.Common
{
    /// <summary>A KNX group object: its group address, the address its state is read back from, and its data point type.</summary>
    [Serializable]
    public abstract class EIBDataPoint : NodeBase
    {
        protected EIBDataPoint()
        {
        }

        protected EIBDataPoint(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Group address")]
        public string Address { get; set; }

        [NodeSetting(DisplayName = "Status address", Editor = "Devices.EIB.StatusAddressPicker")]
        public string StatusAddress { get; set; }

        /// <summary>The data point subtype (the y of DPT x.y).</summary>
        [NodeSetting(DisplayName = "Data point subtype")]
        public int ValueType { get; set; }

        public void SetValueType(int dataType) => ValueType = dataType;
    }
}

namespace RenriLia.EIB.DPT
{
    using RenriLia.EIB.Common;

    /// <summary>DPT 1: a switch (on/off).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Switch", Icon = "Switch.svg", Parents = "RenriLia.EIB.CYTEZA, RenriLia.EIB; RenriLia.EIB.CYTEZAFolder, RenriLia.EIB")]
    public class switchable : EIBDataPoint
    {
        public switchable()
        {
        }

        protected switchable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeValue(DisplayName = "Value")]
        public bool Value { get; set; }
    }

    /// <summary>DPT 3: relative dimming.</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Dimmer", Icon = "Dimmer.svg", Parents = "RenriLia.EIB.CYTEZA, RenriLia.EIB; RenriLia.EIB.CYTEZAFolder, RenriLia.EIB")]
    public class dimmable : EIBDataPoint
    {
        public dimmable()
        {
        }

        protected dimmable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeValue(DisplayName = "Value")]
        public int Value { get; set; }
    }

    /// <summary>Any other data point type: its value as the bus gives it.</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Data point", Icon = "EIB.svg", Parents = "RenriLia.EIB.CYTEZA, RenriLia.EIB; RenriLia.EIB.CYTEZAFolder, RenriLia.EIB")]
    public class other : EIBDataPoint
    {
        public other()
        {
        }

        protected other(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeValue(DisplayName = "Value")]
        public string Value { get; set; }
    }
}

namespace RenriLia.EIB.Driver.Common
{
    /// <summary>The configuration's data point types, numbered as the KNX main data point types (DPT x.y: x).</summary>
    public enum CytezaDataPointTypes
    {
        Undefined = 0,
        switchable = 1,
        control = 2,
        dimmable = 3,
        character = 4,
        unsigned8 = 5,
        signed8 = 6,
        unsigned16 = 7,
        signed16 = 8,
        float16 = 9,
        time = 10,
        date = 11,
        unsigned32 = 12,
        signed32 = 13,
        float32 = 14,
        access = 15,
        text = 16,
        scene = 17,
        sceneControl = 18,
        dateTime = 19,
        enum8 = 20,
        rgb = 232,
        other = 1000,
    }

    /// <summary>The types a 1-byte group object of unknown type may be (names as in CytezaDataPointTypes).</summary>
    public enum Uncertain1ByteTypes { Undefined, character, unsigned8, signed8, scene, sceneControl, enum8, other }

    public enum Uncertain2ByteTypes { Undefined, unsigned16, signed16, float16, other }

    public enum Uncertain3ByteTypes { Undefined, time, date, rgb, other }

    public enum Uncertain4ByteTypes { Undefined, unsigned32, signed32, float32, access, other }

    /// <summary>How group addresses are written: a number, main/sub (5/11 bits) or main/middle/sub (5/3/8 bits).</summary>
    public enum GroupAddressesType
    {
        Free,
        TwoLevel,
        ThreeLevel,
        Level3 = ThreeLevel,
    }

    public static class AddressHelper
    {
        public static string GroupToString(GroupAddressesType type, ushort address)
        {
            switch (type)
            {
                case GroupAddressesType.ThreeLevel:
                    return $"{address >> 11}/{(address >> 8) & 7}/{address & 0xFF}";
                case GroupAddressesType.TwoLevel:
                    return $"{address >> 11}/{address & 0x7FF}";
                default:
                    return address.ToString();
            }
        }

        /// <summary>The group address written as a/b/c, a/b or a number; -1 when the text is none of these.</summary>
        public static int StringToGroup(string text)
        {
            var parts = (text ?? "").Split('/');
            if (!parts.All(p => int.TryParse(p, out _))) return -1;
            var numbers = parts.Select(int.Parse).ToArray();
            switch (numbers.Length)
            {
                case 3:
                    return (numbers[0] << 11) | (numbers[1] << 8) | numbers[2];
                case 2:
                    return (numbers[0] << 11) | numbers[1];
                case 1:
                    return numbers[0];
                default:
                    return -1;
            }
        }
    }
}

namespace RenriLia.EIB.Config.Import
{
    using RenriLia.EIB.Driver.Common;

    /// <summary>A group address read from an ETS project or export, and whether and as what it is imported.</summary>
    public class ImportObject
    {
        public string DeviceName { get; set; }
        /// <summary>The folder path below the interface (main\middle group names).</summary>
        public string Path { get; set; }
        public string EIBAddress { get; set; }
        public string EIBStatusAddress { get; set; }
        /// <summary>The data point subtype (y of DPT x.y).</summary>
        public int DataType { get; set; }
        /// <summary>The enum whose names the type may be chosen from (CytezaDataPointTypes or an Uncertain*Types).</summary>
        public Type EIBDeviceEnumType { get; set; } = typeof(CytezaDataPointTypes);
        public CytezaDataPointTypes EIBDeviceType { get; set; }
        public bool UndefinedDeviceType { get; set; }
        public bool Import { get; set; }
    }
}

namespace RenriLia.EIB.Config
{
    /// <summary>A USB KNX interface found on the server's machine (what the interface node's USB setting picks).</summary>
    [Serializable]
    public class USBDevice
    {
        public string Name { get; set; }
        /// <summary>The device's path on the server's machine.</summary>
        public string Path { get; set; }
        public string SerialNumber { get; set; }

        public override bool Equals(object obj) => obj is USBDevice other && other.Path == Path && other.SerialNumber == SerialNumber;
        public override int GetHashCode() => (Path ?? "").GetHashCode();
        public override string ToString() => string.IsNullOrEmpty(SerialNumber) ? Name : Name + " (" + SerialNumber + ")";
    }
}
