/*
 * STAND-IN (object model): the product catalogue of the manufacturers: hardware with its products
 * and the application programs they run (Hardware2Program), catalogue sections and items, and an
 * application program's memory segments, parameters, parameter types and communication objects.
 * The project file (ProjectFile.cs) fills it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel.MasterData;

namespace Cyteza.Ets.ObjectModel.Product
{
    public class Manufacturer : DomObject
    {
        internal Manufacturer()
        {
            ApplicationPrograms = new ApplicationProgramCollection(this);
            Hardware = new HardwareCollection(this);
            CatalogSections = new CatalogSectionCollection(this);
            Baggages = new BaggageCollection(this);
            CompatibilityGroup = new ManufacturerCollection(this, false);
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public ushort CytezaManufacturerId { get => Get<ushort>(); set => Set(value); }
        public CultureInfo DefaultLanguage { get => Get<CultureInfo>(); set => Set(value); }
        public string OrderNumberFormattingScript { get => Get<string>(); set => Set(value); }

        public ApplicationProgramCollection ApplicationPrograms { get; }
        public HardwareCollection Hardware { get; }
        public CatalogSectionCollection CatalogSections { get; }
        public BaggageCollection Baggages { get; }

        /// <summary>The manufacturers whose products count as this manufacturer's.</summary>
        public ManufacturerCollection CompatibilityGroup { get; }
    }

    public class ManufacturerCollection : DomCollection<Manufacturer>
    {
        internal ManufacturerCollection(DomObject owner, bool ownsItems = true) : base(owner, ownsItems) { }
    }

    public class Hardware : DomObject
    {
        internal Hardware()
        {
            Products = new ProductCollection(this);
            Hardware2Programs = new Hardware2ProgramCollection(this);
            HasIndividualAddress = true;
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public string SerialNumber { get => Get<string>(); set => Set(value); }
        public ushort VersionNumber { get => Get<ushort>(); set => Set(value); }
        public float BusCurrent { get => Get<float>(); set => Set(value); }
        public ushort NonRegRelevantDataVersion { get => Get<ushort>(); set => Set(value); }
        public bool HasIndividualAddress { get => Get<bool>(); set => Set(value); }
        public bool HasApplicationProgram { get => Get<bool>(); set => Set(value); }
        public bool HasApplicationProgram2 { get => Get<bool>(); set => Set(value); }
        public bool IsAccessory { get => Get<bool>(); set => Set(value); }
        public bool IsCable { get => Get<bool>(); set => Set(value); }
        public bool IsChoke { get => Get<bool>(); set => Set(value); }
        public bool IsCoupler { get => Get<bool>(); set => Set(value); }
        public bool IsIpEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsPowerLineRepeater { get => Get<bool>(); set => Set(value); }
        public bool IsPowerLineSignalFilter { get => Get<bool>(); set => Set(value); }
        public bool IsPowerSupply { get => Get<bool>(); set => Set(value); }
        public bool NoDownloadWithoutPlugIn { get => Get<bool>(); set => Set(value); }
        public Manufacturer OriginalManufacturer { get => Get<Manufacturer>(); set => Set(value); }

        public ProductCollection Products { get; }
        public Hardware2ProgramCollection Hardware2Programs { get; }

        public Manufacturer Parent => (Manufacturer)ParentInternal;
    }

    public class HardwareCollection : DomCollection<Hardware>
    {
        internal HardwareCollection(DomObject owner) : base(owner) { }
    }

    public class Product : DomObject
    {
        internal Product()
        {
            ProductAttributes = new ProductAttributeCollection(this);
            ProductBaggages = new ProductBaggageCollection(this);
        }

        public string Text { get => Get<string>(); set => Set(value); }
        public string OrderNumber { get => Get<string>(); set => Set(value); }
        public bool IsRailMounted { get => Get<bool>(); set => Set(value); }
        public float WidthInMillimeter { get => Get<float>(); set => Set(value); }
        public string VisibleDescription { get => Get<string>(); set => Set(value); }
        public CultureInfo DefaultLanguage { get => Get<CultureInfo>(); set => Set(value); }
        public ushort NonRegRelevantDataVersion { get => Get<ushort>(); set => Set(value); }

        public ProductAttributeCollection ProductAttributes { get; }
        public ProductBaggageCollection ProductBaggages { get; }

        public Hardware Parent => (Hardware)ParentInternal;

        public override string ToString() => "Product '" + Text + "'";
    }

    public class ProductCollection : DomCollection<Product>
    {
        internal ProductCollection(DomObject owner) : base(owner) { }
    }

    public class ProductAttribute : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public string Value { get => Get<string>(); set => Set(value); }
    }

    public class ProductAttributeCollection : DomCollection<ProductAttribute>
    {
        internal ProductAttributeCollection(DomObject owner) : base(owner) { }
    }

    public class ProductBaggage : DomObject
    {
        public Baggage Baggage { get => Get<Baggage>(); set => Set(value); }
    }

    public class ProductBaggageCollection : DomCollection<ProductBaggage>
    {
        internal ProductBaggageCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A file that the manufacturer ships with its products (for example a plug-in).</summary>
    public class Baggage : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public string TargetPath { get => Get<string>(); set => Set(value); }
        public string Version { get => Get<string>(); set => Set(value); }
        public DateTime TimeInfo { get => Get<DateTime>(); set => Set(value); }
        public bool InstallOnImport { get => Get<bool>(); set => Set(value); }
        public bool Hidden { get => Get<bool>(); set => Set(value); }
        public bool ReadOnly { get => Get<bool>(); set => Set(value); }
        public bool GroupAddresses16BitEnabled { get => Get<bool>(); set => Set(value); }
    }

    public class BaggageCollection : DomCollection<Baggage>
    {
        internal BaggageCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>An application program (and optionally a second one) that a hardware runs.</summary>
    public class Hardware2Program : DomObject
    {
        public Hardware2Program()
        {
            MediumTypes = new List<MediumType>();
        }

        public ApplicationProgram ApplicationProgram { get => Get<ApplicationProgram>(); set => Set(value); }
        public ApplicationProgram ApplicationProgram2 { get => Get<ApplicationProgram>(); set => Set(value); }
        public byte[] CheckSums { get => Get<byte[]>(); set => Set(value); }
        public byte[] LoadedImage { get => Get<byte[]>(); set => Set(value); }
        public bool IsBrokenForEditing { get => Get<bool>(); set => Set(value); }
        public bool NoDownloadWithoutPlugin { get => Get<bool>(); set => Set(value); }
        public bool RequiresReImport { get => Get<bool>(); set => Set(value); }

        public List<MediumType> MediumTypes { get; }

        public Hardware Parent => (Hardware)ParentInternal;
    }

    public class Hardware2ProgramCollection : DomCollection<Hardware2Program>
    {
        internal Hardware2ProgramCollection(DomObject owner) : base(owner) { }
    }

    public class CatalogSection : DomObject
    {
        internal CatalogSection()
        {
            CatalogItems = new CatalogItemCollection(this);
            ChildCatalogSections = new CatalogSectionCollection(this);
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public string Number { get => Get<string>(); set => Set(value); }
        public string VisibleDescription { get => Get<string>(); set => Set(value); }
        public CultureInfo DefaultLanguage { get => Get<CultureInfo>(); set => Set(value); }
        public ushort NonRegRelevantDataVersion { get => Get<ushort>(); set => Set(value); }

        public CatalogItemCollection CatalogItems { get; }
        public CatalogSectionCollection ChildCatalogSections { get; }

        public CatalogSection CatalogSectionParent => ParentInternal as CatalogSection;
    }

    public class CatalogSectionCollection : DomCollection<CatalogSection>
    {
        internal CatalogSectionCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>An orderable item of the catalogue: a product with the program it comes with.</summary>
    public class CatalogItem : DomObject
    {
        internal CatalogItem()
        {
            MediumTypes = new List<MediumType>();
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public int Number { get => Get<int>(); set => Set(value); }
        public string VisibleDescription { get => Get<string>(); set => Set(value); }
        public CultureInfo DefaultLanguage { get => Get<CultureInfo>(); set => Set(value); }
        public ushort NonRegRelevantDataVersion { get => Get<ushort>(); set => Set(value); }
        public Product Product { get => Get<Product>(); set => Set(value); }
        public Hardware2Program Hardware2Program { get => Get<Hardware2Program>(); set => Set(value); }

        public List<MediumType> MediumTypes { get; }

        public CatalogSection Parent => ParentInternal as CatalogSection;

        public Manufacturer ParentManufacturer
        {
            get
            {
                DomObject current = ParentInternal;
                while (current is CatalogSection)
                {
                    current = current.ParentInternal;
                }
                return current as Manufacturer;
            }
        }
    }

    public class CatalogItemCollection : DomCollection<CatalogItem>
    {
        internal CatalogItemCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>Where a table of an application program lies: segment, offset and size in entries.</summary>
    public class ApplicationTable
    {
        public ApplicationAbsoluteSegment Segment { get; set; }
        public uint Offset { get; set; }
        public uint MaxEntries { get; set; }
    }

    public class ApplicationProgramOptions
    {
        public bool LegacyProxyCommunicationObjects { get; set; }
        public bool PreferPartialDownload { get; set; }
        public bool EasyControlModeStyle { get; set; }
        public bool ObjectTableLengthAlwaysOne { get; set; }
        public string TextParameterEncoding { get; set; }
        public bool TextParameterZeroTerminate { get; set; }
        public string ParameterByteOrder { get; set; }
        public bool LegacyNoPartialDownload { get; set; }
        public bool LegacyNoMemoryWriteVerify { get; set; }
        public bool LegacyNoOptimisticWrite { get; set; }
        public bool LegacyNoPropertyWriteErrors { get; set; }
        public bool LegacyNoBackgroundDownload { get; set; }
        public bool LegacyDoNotCheckManufacturer { get; set; }
        public bool LegacyAlwaysReloadOnCoVisibilityChange { get; set; }
        public bool LegacyNeverReloadOnCoVisibilityChange { get; set; }
        public bool LegacyNoSupportOfUndoDelete { get; set; }
        public bool LegacyAllowPartialDownloadOnAp2Mismatch { get; set; }
        public bool LegacyKeepObjectTableGaps { get; set; }
        public bool DeviceInfoIgnoreRunState { get; set; }
        public bool DeviceInfoIgnoreLoadedState { get; set; }
        public bool DeviceCompareAllowCompatibleManufacturerId { get; set; }
        public bool PartialDownloadOnlyVisibleParameters { get; set; }
        public bool LineCoupler0912NewProgrammingStyle { get; set; }
        public bool? Comparable { get; set; }
        public bool? Reconstructable { get; set; }
    }

    /// <summary>The plug-ins and files an application program brings along.</summary>
    public class ApplicationProgramExtension
    {
        internal ApplicationProgramExtension(Manufacturer manufacturer)
        {
            Baggages = new BaggageCollection(manufacturer);
        }

        public EtsDataHandlerCapabilities DataHandlerCapabilities { get; set; }
        public Guid Ets3HawkPlugin { get; set; }
        public Guid Ets3UiPlugin { get; set; }
        public Guid Ets3DataPlugin { get; set; }
        public string EtsUiPlugin { get; set; }
        public string EtsDataHandlerPlugin { get; set; }
        public string EtsDownloadPlugin { get; set; }
        public BaggageCollection Baggages { get; }
    }

    /// <summary>The parameters of an application program: the parameters themselves and the unions that overlay them.</summary>
    public class ApplicationProgramParameters
    {
        internal ApplicationProgramParameters(ApplicationProgram owner)
        {
            Parameters = new ParameterCollection(owner);
            Unions = new ParameterUnionCollection(owner);
        }

        public ParameterCollection Parameters { get; }
        public ParameterUnionCollection Unions { get; }
    }

    /// <summary>A code segment of a mask's system software that the program patches (fix-up).</summary>
    public class ApplicationFixUp
    {
        public MaskEntry FunctionReference { get; set; }
        public ApplicationAbsoluteSegment CodeSegment { get; set; }
        public List<uint> Offsets { get; } = new List<uint>();
    }

    public class ApplicationProgram : DomObject
    {
        internal ApplicationProgram()
        {
            AbsoluteSegments = new ApplicationSegmentCollection(this);
            RelativeSegments = new ApplicationSegmentCollection(this);
            ApplicationBinaryDatas = new ApplicationBinaryDataCollection(this);
            CommunicationObjects = new CommunicationObjectCollection(this);
            CommunicationObjectReferences = new CommunicationObjectReferenceCollection(this);
            ParameterTypes = new ParameterTypeCollection(this);
            ParameterReferences = new ParameterReferenceCollection(this);
            ParameterCalculations = new ParameterCalculationCollection(this);
            Parameters = new ApplicationProgramParameters(this);
            FixUpList = new List<ApplicationFixUp>();
            ReplacesVersions = new List<byte>();
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public ushort ApplicationNumber { get => Get<ushort>(); set => Set(value); }
        public byte ApplicationVersion { get => Get<byte>(); set => Set(value); }
        public int AdditionalAddressesCount { get => Get<int>(); set => Set(value); }
        public bool Broken { get => Get<bool>(); set => Set(value); }
        public uint ComObjectTableOffset { get => Get<uint>(); set => Set(value); }
        public ApplicationAbsoluteSegment CommunicationObjectTableSegment { get => Get<ApplicationAbsoluteSegment>(); set => Set(value); }
        public CultureInfo DefaultLanguage { get => Get<CultureInfo>(); set => Set(value); }
        public XmlDocument DeviceCompare { get => Get<XmlDocument>(); set => Set(value); }
        public bool DownloadInfoIncomplete { get => Get<bool>(); set => Set(value); }
        public XmlDocument Dynamic { get => Get<XmlDocument>(); set => Set(value); }
        public bool DynamicTableManagement { get => Get<bool>(); set => Set(value); }
        public string Fingerprint { get => Get<string>(); set => Set(value); }
        public string HelpFile { get => Get<string>(); set => Set(value); }
        public uint HelpTopic { get => Get<uint>(); set => Set(value); }
        public ApplicationProgramIpConfig IpConfig { get => Get<ApplicationProgramIpConfig>(); set => Set(value); }
        public bool IsRegistered { get => Get<bool>(); set => Set(value); }
        public bool Linkable { get => Get<bool>(); set => Set(value); }
        public XmlDocument LoadProcedures { get => Get<XmlDocument>(); set => Set(value); }
        public LoadProcedureStyle LoadProcedureStyle { get => Get<LoadProcedureStyle>(); set => Set(value); }
        public MaskVersion MaskVersion { get => Get<MaskVersion>(); set => Set(value); }
        public string MinEtsVersion { get => Get<string>(); set => Set(value); }
        public ushort NonRegRelevantDataVersion { get => Get<ushort>(); set => Set(value); }
        public Manufacturer OriginalManufacturer { get => Get<Manufacturer>(); set => Set(value); }
        public byte PeiType { get => Get<byte>(); set => Set(value); }
        public bool PreEts4Style { get => Get<bool>(); set => Set(value); }
        public ApplicationProgramType ProgramType { get => Get<ApplicationProgramType>(); set => Set(value); }
        public bool RequiresExternalSoftware { get => Get<bool>(); set => Set(value); }
        public string VisibleDescription { get => Get<string>(); set => Set(value); }
        public ApplicationTable AddressTable { get => Get<ApplicationTable>(); set => Set(value); }
        public ApplicationTable AssociationTable { get => Get<ApplicationTable>(); set => Set(value); }
        public ApplicationProgramOptions ApplicationProgramOptions { get => Get<ApplicationProgramOptions>(); set => Set(value); }
        public ApplicationProgramExtension Extension { get => Get<ApplicationProgramExtension>(); set => Set(value); }

        public ApplicationSegmentCollection AbsoluteSegments { get; }
        public ApplicationSegmentCollection RelativeSegments { get; }
        public ApplicationBinaryDataCollection ApplicationBinaryDatas { get; }
        public CommunicationObjectCollection CommunicationObjects { get; }
        public CommunicationObjectReferenceCollection CommunicationObjectReferences { get; }
        public ParameterTypeCollection ParameterTypes { get; }
        public ParameterReferenceCollection ParameterReferences { get; }
        public ParameterCalculationCollection ParameterCalculations { get; }
        public ApplicationProgramParameters Parameters { get; }
        public List<ApplicationFixUp> FixUpList { get; }
        public List<byte> ReplacesVersions { get; }

        public string DeviceCompareAsString => DeviceCompare?.OuterXml;
        public string DynamicAsString => Dynamic?.OuterXml;

        public Manufacturer Manufacturer => (Manufacturer)ParentInternal;
        public Manufacturer Parent => (Manufacturer)ParentInternal;
    }

    public class ApplicationProgramCollection : DomCollection<ApplicationProgram>
    {
        internal ApplicationProgramCollection(DomObject owner) : base(owner) { }
    }

    public abstract class ApplicationSegment : DomObject
    {
        public uint Size { get => Get<uint>(); set => Set(value); }

        /// <summary>The segment's initial content.</summary>
        public byte[] Data { get => Get<byte[]>(); set => Set(value); }
    }

    public class ApplicationAbsoluteSegment : ApplicationSegment
    {
        public uint Address { get => Get<uint>(); set => Set(value); }
        public MemoryType MemoryType { get => Get<MemoryType>(); set => Set(value); }
        public bool UserMemory { get => Get<bool>(); set => Set(value); }
    }

    public class ApplicationRelativeSegment : ApplicationSegment
    {
        public uint Offset { get => Get<uint>(); set => Set(value); }
        public ushort LoadStateMachine { get => Get<ushort>(); set => Set(value); }
    }

    public class ApplicationSegmentCollection : DomCollection<ApplicationSegment>
    {
        internal ApplicationSegmentCollection(DomObject owner) : base(owner) { }
    }

    public class ApplicationBinaryData : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public byte[] Data { get => Get<byte[]>(); set => Set(value); }
    }

    public class ApplicationBinaryDataCollection : DomCollection<ApplicationBinaryData>
    {
        internal ApplicationBinaryDataCollection(DomObject owner) : base(owner) { }
    }

    public abstract class CommunicationObjectBase : DomObject
    {
        internal CommunicationObjectBase()
        {
            DatapointType = new RefCollection(this);
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public string FunctionText { get => Get<string>(); set => Set(value); }
        public Priority Priority { get => Get<Priority>(); set => Set(value); }
        public ObjectSize ObjectSize { get => Get<ObjectSize>(); set => Set(value); }
        public bool CommunicationFlag { get => Get<bool>(); set => Set(value); }
        public bool ReadFlag { get => Get<bool>(); set => Set(value); }
        public bool WriteFlag { get => Get<bool>(); set => Set(value); }
        public bool TransmitFlag { get => Get<bool>(); set => Set(value); }
        public bool UpdateFlag { get => Get<bool>(); set => Set(value); }
        public bool ReadOnInitFlag { get => Get<bool>(); set => Set(value); }

        /// <summary>The data point types and subtypes of the object.</summary>
        public RefCollection DatapointType { get; }

        public ApplicationProgram Parent => (ApplicationProgram)ParentInternal;
    }

    public class CommunicationObject : CommunicationObjectBase
    {
        public uint Number { get => Get<uint>(); set => Set(value); }
    }

    public class CommunicationObjectCollection : DomCollection<CommunicationObject>
    {
        internal CommunicationObjectCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A use of a communication object in the program, which may change its texts and flags.</summary>
    public class CommunicationObjectReference : CommunicationObjectBase
    {
        public CommunicationObject CommunicationObject { get => Get<CommunicationObject>(); set => Set(value); }
        public string Tag { get => Get<string>(); set => Set(value); }
    }

    public class CommunicationObjectReferenceCollection : DomCollection<CommunicationObjectReference>
    {
        internal CommunicationObjectReferenceCollection(DomObject owner) : base(owner) { }
    }

    public class Parameter : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public string SuffixText { get => Get<string>(); set => Set(value); }
        public Access Access { get => Get<Access>(); set => Set(value); }
        public bool LegacyPatchAlways { get => Get<bool>(); set => Set(value); }
        public ParameterType ParameterType { get => Get<ParameterType>(); set => Set(value); }

        /// <summary>The default value.</summary>
        public object Value { get => Get<object>(); set => Set(value); }

        public ApplicationProgram Parent => ParentInternal as ApplicationProgram;
    }

    public class ParameterCollection : DomCollection<Parameter>
    {
        internal ParameterCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A parameter stored in the device's memory, at an offset in a segment.</summary>
    public class MemoryParameter : Parameter
    {
        public ApplicationSegment CodeSegment { get => Get<ApplicationSegment>(); set => Set(value); }
        public uint Offset { get => Get<uint>(); set => Set(value); }
        public byte BitOffset { get => Get<byte>(); set => Set(value); }
    }

    /// <summary>A parameter stored in an interface-object property of the device.</summary>
    public class PropertyParameter : Parameter
    {
        public byte? ObjectIndex { get => Get<byte?>(); set => Set(value); }
        public ushort? ObjectType { get => Get<ushort?>(); set => Set(value); }
        public byte Occurrence { get => Get<byte>(); set => Set(value); }
        public byte PropertyId { get => Get<byte>(); set => Set(value); }
        public uint PropertyOffset { get => Get<uint>(); set => Set(value); }
        public byte PropertyBitOffset { get => Get<byte>(); set => Set(value); }
    }

    /// <summary>A parameter of a union: the union places it in memory, at an offset in the union.</summary>
    public class UnionMemoryParameter : Parameter
    {
        public ApplicationSegment CodeSegment { get => Get<ApplicationSegment>(); set => Set(value); }
        public uint Offset { get => Get<uint>(); set => Set(value); }
        public byte BitOffset { get => Get<byte>(); set => Set(value); }
        public bool DefaultUnionParameter { get => Get<bool>(); set => Set(value); }
        public uint UnionOffset { get => Get<uint>(); set => Set(value); }
        public byte UnionBitOffset { get => Get<byte>(); set => Set(value); }
    }

    /// <summary>A parameter of a union that lies in a property.</summary>
    public class UnionPropertyParameter : Parameter
    {
        public byte? ObjectIndex { get => Get<byte?>(); set => Set(value); }
        public ushort? ObjectType { get => Get<ushort?>(); set => Set(value); }
        public byte Occurrence { get => Get<byte>(); set => Set(value); }
        public byte PropertyId { get => Get<byte>(); set => Set(value); }
        public uint PropertyOffset { get => Get<uint>(); set => Set(value); }
        public byte PropertyBitOffset { get => Get<byte>(); set => Set(value); }
        public bool DefaultUnionParameter { get => Get<bool>(); set => Set(value); }
        public uint UnionOffset { get => Get<uint>(); set => Set(value); }
        public byte UnionBitOffset { get => Get<byte>(); set => Set(value); }
    }

    /// <summary>Parameters that share one place in memory.</summary>
    public class Union : DomObject
    {
        internal Union()
        {
            UnionParameters = new ParameterCollection(this);
        }

        public uint SizeInBit { get => Get<uint>(); set => Set(value); }
        public ParameterCollection UnionParameters { get; }
    }

    public class ParameterUnionCollection : DomCollection<Union>
    {
        internal ParameterUnionCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A use of a parameter in the program's dialog, which may change its text, access and default.</summary>
    public class ParameterReference : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public string SuffixText { get => Get<string>(); set => Set(value); }
        public string Tag { get => Get<string>(); set => Set(value); }
        public int DisplayOrder { get => Get<int>(); set => Set(value); }
        public Access Access { get => Get<Access>(); set => Set(value); }
        public Parameter Parameter { get => Get<Parameter>(); set => Set(value); }
        public ParameterCalculation ParameterCalculation { get => Get<ParameterCalculation>(); set => Set(value); }

        /// <summary>The default value: the reference's own, else the parameter's.</summary>
        public object Value { get => Get<object>() ?? Parameter?.Value; set => Set(value); }

        public ApplicationProgram Parent => (ApplicationProgram)ParentInternal;
    }

    public class ParameterReferenceCollection : DomCollection<ParameterReference>
    {
        internal ParameterReferenceCollection(DomObject owner) : base(owner) { }
    }

    public class ParameterCalculation : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public string Language { get => Get<string>(); set => Set(value); }
        public string LRTransformation { get => Get<string>(); set => Set(value); }
        public string RLTransformation { get => Get<string>(); set => Set(value); }
        public List<CalculationParameter> LParameters { get; } = new List<CalculationParameter>();
        public List<CalculationParameter> RParameters { get; } = new List<CalculationParameter>();
    }

    public class ParameterCalculationCollection : DomCollection<ParameterCalculation>
    {
        internal ParameterCalculationCollection(DomObject owner) : base(owner) { }
    }

    public class CalculationParameter
    {
        public string AliasName { get; set; }
        public ParameterReference ParameterRef { get; set; }
        public ParameterCalculation ParameterCalculation { get; set; }
    }

    public class ParameterType : DomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public string Plugin { get => Get<string>(); set => Set(value); }
    }

    public class ParameterTypeCollection : DomCollection<ParameterType>
    {
        internal ParameterTypeCollection(DomObject owner) : base(owner) { }
    }

    public class ParameterTypeNone : ParameterType
    {
    }

    public class ParameterTypeNumber : ParameterType
    {
        public uint SizeInBit { get => Get<uint>(); set => Set(value); }
        public NumberTypes NumberType { get => Get<NumberTypes>(); set => Set(value); }
        public long MinInclusive { get => Get<long>(); set => Set(value); }
        public long MaxInclusive { get => Get<long>(); set => Set(value); }
        public UiHint UiHint { get => Get<UiHint>(); set => Set(value); }
    }

    public class ParameterTypeFloat : ParameterType
    {
        public ParameterTypeFloatEncoding Encoding { get => Get<ParameterTypeFloatEncoding>(); set => Set(value); }
        public double MinInclusive { get => Get<double>(); set => Set(value); }
        public double MaxInclusive { get => Get<double>(); set => Set(value); }
        public UiHint UiHint { get => Get<UiHint>(); set => Set(value); }
        public string DisplayFormat { get => Get<string>(); set => Set(value); }
    }

    public class ParameterTypeText : ParameterType
    {
        public long SizeInBit { get => Get<long>(); set => Set(value); }
        public string Pattern { get => Get<string>(); set => Set(value); }
    }

    /// <summary>A colour (values are System.Drawing.Color).</summary>
    public class ParameterTypeColor : ParameterType
    {
    }

    public class ParameterTypeTime : ParameterType
    {
        public uint SizeInBit { get => Get<uint>(); set => Set(value); }
        public TimeUnits TimeUnit { get => Get<TimeUnits>(); set => Set(value); }
        public long MinInclusive { get => Get<long>(); set => Set(value); }
        public long MaxInclusive { get => Get<long>(); set => Set(value); }
        public UiHint UiHint { get => Get<UiHint>(); set => Set(value); }
    }

    public class ParameterTypeDate : ParameterType
    {
        public ParameterTypeDateEncoding Encoding { get => Get<ParameterTypeDateEncoding>(); set => Set(value); }
        public bool DisplayTheYear { get => Get<bool>(); set => Set(value); }
    }

    public class ParameterTypeIPAddress : ParameterType
    {
        public IPAddressTypes AddressType { get => Get<IPAddressTypes>(); set => Set(value); }
        public IPAddressVersions Version { get => Get<IPAddressVersions>(); set => Set(value); }
    }

    public class ParameterTypePicture : ParameterType
    {
        public Baggage Baggage { get => Get<Baggage>(); set => Set(value); }
        public HorizontalAlignment HorizontalAlignment { get => Get<HorizontalAlignment>(); set => Set(value); }
    }

    /// <summary>A type whose values are a fixed list (an enumeration) or binary data.</summary>
    public class ParameterTypeRestriction : ParameterType
    {
        internal ParameterTypeRestriction()
        {
            Enumerations = new TypeRestrictionEnumerationCollection(this);
        }

        public BaseTypes BaseType { get => Get<BaseTypes>(); set => Set(value); }
        public long SizeInBit { get => Get<long>(); set => Set(value); }
        public TypeRestrictionEnumerationCollection Enumerations { get; }
    }

    public class TypeRestrictionEnumeration : DomObject
    {
        public uint Value { get => Get<uint>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public int DisplayOrder { get => Get<int>(); set => Set(value); }
        public byte[] BinaryValue { get => Get<byte[]>(); set => Set(value); }
    }

    public class TypeRestrictionEnumerationCollection : DomCollection<TypeRestrictionEnumeration>
    {
        internal TypeRestrictionEnumerationCollection(DomObject owner) : base(owner) { }
    }
}
