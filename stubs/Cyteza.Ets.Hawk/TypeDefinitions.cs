/*
 * STAND-IN for the bus stack's type definitions (Cyteza.Ets.Hawk.TypeDefinitions): memory images,
 * load procedures and the options of downloads, unloads and device info. Load controls travel as
 * 16-byte records (ADM1 form): the record type, a byte of flags telling which alternative fields
 * are set, then the fields in their order; records of type 0 and 0xFF open and end a procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Hawk.TypeDefinitions
{
    [Flags]
    public enum LoadDeviceOptions
    {
        PartialLoadParameters = 1,
        PartialLoadGroupCommunication = 2,
        FullLoadApplicationProgram = 4,
        LockDevice = 8,
        PartialLoadMediumConfiguration = 16,
        FullLoadNetworkConfiguration = 32,
        AssumeDeviceInProgrammingMode = 64
    }

    [Flags]
    public enum UnloadDeviceOptions
    {
        FullUnloadApplicationProgram = 1,
        MustBeInProgrammingMode = 2,
        UnlockDevice = 4,
        FullUnloadNetworkConfiguration = 8
    }

    [Flags]
    public enum DeviceInfoOptions
    {
        AppSpecificAddress = 1
    }

    [Flags]
    public enum CompareDeviceOptions
    {
        CompareApplicationProgram = 1,
        CompareGroupCommunication = 2,
        CompareParameters = 4
    }

    public enum DeviceAccessType
    {
        Remote,
        LocalEmi1,
        LocalEmi2,
        LocalGeneric,
        Broadcast,
        Point2Point
    }

    public enum ReconstructDeviceOperation
    {
        Compare,
        Reconstruct,
        Update
    }

    public enum AddressSpace
    {
        NONE,
        std_mem,
        usr_mem,
        sys_prop,
        app_prop,
        lc_slv_mem,
        lc_filt_mem,
        adc,
        constant,
        ptr,
        property,
        rel_mem_addr
    }

    /// <summary>The form of load-control records.</summary>
    public enum LdCtrlProcType
    {
        Adm
    }

    public interface IDeviceDescriptor
    {
        /// <summary>The id of the device's mask version in the master data ("MV-07B0").</summary>
        string MaskVersionId { get; }

        bool Has4ByteAssociationTableEntries { get; }
    }

    /// <summary>The product and project data the bus stack works on.</summary>
    public interface IDataProvider
    {
    }

    public class ResourceLocation
    {
        public AddressSpace AddressSpace { get; set; }
        public uint StartAddress { get; set; }
        public ushort InterfaceObjectRef { get; set; }
        public ushort PropertyID { get; set; }
        public byte Occurrence { get; set; }
        public int PtrResource { get; set; }
    }

    /// <summary>A piece of a device's memory image: where it lies, its bytes and which bits of them count.</summary>
    public class HawkImageSegment
    {
        public ResourceLocation Location { get; set; }
        public byte[] Data { get; set; }
        public byte[] Mask { get; set; }
    }

    /// <summary>A load procedure: its records and the interpreter that runs them.</summary>
    public class Procedure
    {
        public byte[] Data { get; set; }
        public Guid Interpreter { get; set; }

        public override string ToString() => Util.Format(this);
    }

    public class ImageAndProcedure
    {
        public HawkImageSegment[] Image { get; set; }
        public Procedure Procedure { get; set; }
    }

    /// <summary>Device information a plug-in adds: entries and sections of entries.</summary>
    public class DeviceInfoFragment
    {
        public List<InfoItem> InfoItems { get; } = new List<InfoItem>();

        public abstract class InfoItem
        {
            protected InfoItem(string label)
            {
                Label = label;
            }

            public string Label { get; }
        }

        public class InfoEntry : InfoItem
        {
            public InfoEntry(string label, string value) : base(label)
            {
                Value = value;
            }

            public string Value { get; }
        }

        public class InfoSection : InfoItem
        {
            public InfoSection(string label) : base(label)
            {
            }

            public List<InfoEntry> Entries { get; } = new List<InfoEntry>();

            public void AddEntry(string label, string value)
            {
                Entries.Add(new InfoEntry(label, value));
            }
        }
    }

    /// <summary>What a compare of a device found.</summary>
    public class CompareDeviceHelper
    {
    }

    /// <summary>The reconstruction services a plug-in uses.</summary>
    public interface IReconstructionHelper
    {
        void ReportDifference(string text);
        void SetProgressPercent(double percent);
        void SetProgressText(string text);
        void StdReconstructDevice(IDataProvider dataProvider, object device, IDeviceDescriptor targetDeviceDescriptor, DeviceAccessType deviceAccessType, HawkImageSegment[] imageRead, ReconstructDeviceOperation operation);
        Tuple<ImageAndProcedure, bool, ushort> StdSpecifyNextImageRead(IDataProvider dataProvider, object applicationProgram, IDeviceDescriptor targetDeviceDescriptor, DeviceAccessType deviceAccessType, HawkImageSegment[] imageReadSoFar);
    }

    /// <summary>A plug-in's reconstruction.</summary>
    public interface IReconstructionImpl
    {
        IReconstructionHelper ReconstructionHelper { get; }
        void HandleMultiPassProcedure(ImageAndProcedure procedure);
        void HandlePreDownloadProcedure(ImageAndProcedure procedure);
    }

    /// <summary>Turns load controls into 16-byte records and back.</summary>
    public class LoadControlsProcessor
    {
        internal const int RecordLength = 16;

        private static readonly Type[] s_recordTypes = typeof(Element).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(Element)) && !t.IsAbstract)
            .OrderBy(t => t.Name, StringComparer.Ordinal)
            .ToArray();

        public LoadControlsProcessor(string maskVersion)
        {
            MaskVersion = maskVersion;
        }

        /// <summary>The mask version the records are for.</summary>
        public string MaskVersion { get; }

        public byte[] ProcessLoadControl(Element loadControl)
        {
            var record = new byte[RecordLength];
            record[0] = (byte)(Array.IndexOf(s_recordTypes, loadControl.GetType()) + 1);
            int position = 2;
            int specifiedBit = 0;
            foreach (var property in Fields(loadControl.GetType()))
            {
                if (property.Name.EndsWith("Specified"))
                {
                    if ((bool)property.GetValue(loadControl))
                    {
                        record[1] |= (byte)(1 << specifiedBit);
                    }
                    specifiedBit++;
                    continue;
                }
                byte[] bytes = Encode(property.GetValue(loadControl), property.PropertyType);
                int length = Math.Min(bytes.Length, RecordLength - position);
                Array.Copy(bytes, 0, record, position, length);
                position += length;
            }
            return record;
        }

        /// <summary>The load control of a record; null for the opening and closing records.</summary>
        public Element ProcessLoadControl(byte[] record, LdCtrlProcType type)
        {
            if (record[0] == 0 || record[0] == 0xFF || record[0] > s_recordTypes.Length)
            {
                return null;
            }
            var loadControl = (Element)Activator.CreateInstance(s_recordTypes[record[0] - 1]);
            int position = 2;
            int specifiedBit = 0;
            foreach (var property in Fields(loadControl.GetType()))
            {
                if (property.Name.EndsWith("Specified"))
                {
                    property.SetValue(loadControl, (record[1] & (1 << specifiedBit)) != 0);
                    specifiedBit++;
                    continue;
                }
                property.SetValue(loadControl, Decode(record, ref position, property.PropertyType));
            }
            return loadControl;
        }

        internal static string NameOf(byte recordType) => recordType == 0 || recordType > s_recordTypes.Length ? null : s_recordTypes[recordType - 1].Name;

        private static IEnumerable<System.Reflection.PropertyInfo> Fields(Type type) => type.GetProperties().OrderBy(p => p.MetadataToken);

        private static byte[] Encode(object value, Type type)
        {
            if (type == typeof(byte[]))
            {
                var data = (byte[])value ?? new byte[0];
                return new[] { (byte)data.Length }.Concat(data).ToArray();
            }
            if (type == typeof(string))
            {
                byte[] text = Encoding.UTF8.GetBytes((string)value ?? "");
                return new[] { (byte)text.Length }.Concat(text).ToArray();
            }
            ulong number = type == typeof(bool) ? ((bool)value ? 1UL : 0UL) : Convert.ToUInt64(value);
            int size = Size(type);
            return Enumerable.Range(0, size).Select(i => (byte)(number >> (8 * (size - 1 - i)))).ToArray();
        }

        private static object Decode(byte[] record, ref int position, Type type)
        {
            if (type == typeof(byte[]) || type == typeof(string))
            {
                int length = position < RecordLength ? Math.Min(record[position], RecordLength - position - 1) : 0;
                byte[] data = record.Skip(position + 1).Take(length).ToArray();
                position += length + 1;
                return type == typeof(string) ? (object)Encoding.UTF8.GetString(data) : data;
            }
            int size = Size(type);
            ulong number = 0;
            for (int i = 0; i < size; i++)
            {
                number = (number << 8) | (position < RecordLength ? record[position] : (byte)0);
                position++;
            }
            if (type == typeof(bool))
            {
                return number != 0;
            }
            return type.IsEnum ? Enum.ToObject(type, number) : Convert.ChangeType(number, type);
        }

        private static int Size(Type type)
        {
            if (type.IsEnum || type == typeof(byte) || type == typeof(bool))
            {
                return 1;
            }
            return type == typeof(ushort) ? 2 : 4;
        }
    }
}
