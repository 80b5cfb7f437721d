/*
 * STAND-IN (object model): the master data of the bus standard that the engineering program ships:
 * medium types, mask versions (the system software of the devices) with their entries, data point
 * types with their subtypes, interface-object types and properties, and property data types.
 */
using System.Collections.Generic;
using System.Xml;
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.ObjectModel.MasterData
{
    public class CytezaMasterData : DomObject
    {
        internal CytezaMasterData()
        {
            MediumTypes = new MediumTypeCollection(this);
            MaskVersions = new MaskVersionCollection(this);
            DatapointTypes = new DatapointTypeCollection(this);
            InterfaceObjectTypes = new InterfaceObjectTypeCollection(this);
            InterfaceObjectProperties = new InterfaceObjectPropertyCollection(this);
            PropertyDataTypes = new PropertyDataTypeCollection(this);
        }

        public uint CurrentVersion { get => Get<uint>(); set => Set(value); }

        public MediumTypeCollection MediumTypes { get; }
        public MaskVersionCollection MaskVersions { get; }
        public DatapointTypeCollection DatapointTypes { get; }
        public InterfaceObjectTypeCollection InterfaceObjectTypes { get; }
        public InterfaceObjectPropertyCollection InterfaceObjectProperties { get; }
        public PropertyDataTypeCollection PropertyDataTypes { get; }
    }

    public class MediumType : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public uint Number { get => Get<uint>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public short DomainAddressLength { get => Get<short>(); set => Set(value); }
        public bool SupportsDomainAddress => DomainAddressLength > 0;
    }

    public class MediumTypeCollection : DomCollection<MediumType>
    {
        internal MediumTypeCollection(DomObject owner) : base(owner) { }
    }

    public class MaskVersion : DomObject
    {
        internal MaskVersion()
        {
            DownwardCompabilityMasks = new RefCollection<MaskVersion>(this);
            MaskEntries = new MaskEntryCollection(this);
            HawkConfigurationData = new List<HawkConfigurationData>();
        }

        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>The mask version number (for example 0x07B0).</summary>
        public ushort Version { get => Get<ushort>(); set => Set(value); }

        public ManagementModels ManagementModel { get => Get<ManagementModels>(); set => Set(value); }
        public byte[] MgmtDescriptor01 { get => Get<byte[]>(); set => Set(value); }
        public MediumType MediumType { get => Get<MediumType>(); set => Set(value); }
        public MediumType OtherMediumType { get => Get<MediumType>(); set => Set(value); }

        public RefCollection<MaskVersion> DownwardCompabilityMasks { get; }
        public MaskEntryCollection MaskEntries { get; }
        public List<HawkConfigurationData> HawkConfigurationData { get; }
    }

    public class MaskVersionCollection : DomCollection<MaskVersion>
    {
        internal MaskVersionCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A named address in a mask's system software.</summary>
    public class MaskEntry : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public ushort Address { get => Get<ushort>(); set => Set(value); }

        public ReadOnlyDomCollection ParentCollection => (ParentInternal as MaskVersion)?.MaskEntries;
    }

    public class MaskEntryCollection : DomCollection<MaskEntry>
    {
        internal MaskEntryCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>Configuration of the bus stack for a mask version.</summary>
    public class HawkConfigurationData : DomObject
    {
        public string ConfigurationData { get => Get<string>(); set => Set(value); }
        public uint LegacyVersion { get => Get<uint>(); set => Set(value); }

        public XmlDocument ConfigurationDataXml
        {
            get
            {
                var document = new XmlDocument();
                if (!string.IsNullOrEmpty(ConfigurationData))
                {
                    document.LoadXml(ConfigurationData);
                }
                return document;
            }
        }
    }

    public class DatapointType : DomObject
    {
        internal DatapointType()
        {
            DatapointSubtypes = new DatapointSubtypeCollection(this);
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public uint Number { get => Get<uint>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }

        /// <summary>The size of its values in bits.</summary>
        public uint SizeInBit { get => Get<uint>(); set => Set(value); }

        public DatapointSubtypeCollection DatapointSubtypes { get; }
    }

    public class DatapointTypeCollection : DomCollection<DatapointType>
    {
        internal DatapointTypeCollection(DomObject owner) : base(owner) { }
    }

    public class DatapointSubtype : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public uint Number { get => Get<uint>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }

        public DatapointType Parent => (DatapointType)ParentInternal;
    }

    public class DatapointSubtypeCollection : DomCollection<DatapointSubtype>
    {
        internal DatapointSubtypeCollection(DomObject owner) : base(owner) { }
    }

    public class InterfaceObjectType : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public uint Number { get => Get<uint>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
    }

    public class InterfaceObjectTypeCollection : DomCollection<InterfaceObjectType>
    {
        internal InterfaceObjectTypeCollection(DomObject owner) : base(owner) { }
    }

    public class InterfaceObjectProperty : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public uint Number { get => Get<uint>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public bool IsArray { get => Get<bool>(); set => Set(value); }
        public InterfaceObjectType InterfaceObjectType { get => Get<InterfaceObjectType>(); set => Set(value); }
        public PropertyDataType PropertyDataType { get => Get<PropertyDataType>(); set => Set(value); }
    }

    public class InterfaceObjectPropertyCollection : DomCollection<InterfaceObjectProperty>
    {
        internal InterfaceObjectPropertyCollection(DomObject owner) : base(owner) { }
    }

    public class PropertyDataType : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public uint Number { get => Get<uint>(); set => Set(value); }
        public uint Size { get => Get<uint>(); set => Set(value); }
        public uint ReadSize { get => Get<uint>(); set => Set(value); }
    }

    public class PropertyDataTypeCollection : DomCollection<PropertyDataType>
    {
        internal PropertyDataTypeCollection(DomObject owner) : base(owner) { }
    }
}
