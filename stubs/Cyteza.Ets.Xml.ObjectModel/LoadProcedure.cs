/*
 * STAND-IN for the engineering program's XML object model (Cyteza.Ets.Xml.ObjectModel): the load
 * procedure records (LdCtrl*) of an application program, as the product XML files hold them, with
 * their enumerations and the resource locations of device management. The records are plain XML
 * serializable classes; an XxxSpecified flag tells which of two alternative fields is set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cyteza.Ets.Xml.ObjectModel
{
    /// <summary>An element of a load procedure.</summary>
    public abstract class Element
    {
    }

    /// <summary>A load procedure: the load-control records in the order they run.</summary>
    [XmlRoot("LoadProcedure")]
    public class LoadProcedure
    {
        [XmlElement("LdCtrlAbsSegment", typeof(LdCtrlAbsSegment))]
        [XmlElement("LdCtrlRelSegment", typeof(LdCtrlRelSegment))]
        [XmlElement("LdCtrlTaskSegment", typeof(LdCtrlTaskSegment))]
        [XmlElement("LdCtrlTaskPtr", typeof(LdCtrlTaskPtr))]
        [XmlElement("LdCtrlTaskCtrl1", typeof(LdCtrlTaskCtrl1))]
        [XmlElement("LdCtrlTaskCtrl2", typeof(LdCtrlTaskCtrl2))]
        [XmlElement("LdCtrlLoad", typeof(LdCtrlLoad))]
        [XmlElement("LdCtrlLoadCompleted", typeof(LdCtrlLoadCompleted))]
        [XmlElement("LdCtrlUnload", typeof(LdCtrlUnload))]
        [XmlElement("LdCtrlMaxLength", typeof(LdCtrlMaxLength))]
        [XmlElement("LdCtrlDelay", typeof(LdCtrlDelay))]
        [XmlElement("LdCtrlProgressText", typeof(LdCtrlProgressText))]
        [XmlElement("LdCtrlMapError", typeof(LdCtrlMapError))]
        [XmlElement("LdCtrlCompareMem", typeof(LdCtrlCompareMem))]
        [XmlElement("LdCtrlLoadImageMem", typeof(LdCtrlLoadImageMem))]
        [XmlElement("LdCtrlWriteMem", typeof(LdCtrlWriteMem))]
        [XmlElement("LdCtrlCompareRelMem", typeof(LdCtrlCompareRelMem))]
        [XmlElement("LdCtrlLoadImageRelMem", typeof(LdCtrlLoadImageRelMem))]
        [XmlElement("LdCtrlWriteRelMem", typeof(LdCtrlWriteRelMem))]
        [XmlElement("LdCtrlCompareProp", typeof(LdCtrlCompareProp))]
        [XmlElement("LdCtrlLoadImageProp", typeof(LdCtrlLoadImageProp))]
        [XmlElement("LdCtrlWriteProp", typeof(LdCtrlWriteProp))]
        [XmlElement("LdCtrlInvokeFunctionProp", typeof(LdCtrlInvokeFunctionProp))]
        [XmlElement("LdCtrlReadFunctionProp", typeof(LdCtrlReadFunctionProp))]
        [XmlElement("LdCtrlDeclarePropDesc", typeof(LdCtrlDeclarePropDesc))]
        [XmlElement("LdCtrlSetControlVariable", typeof(LdCtrlSetControlVariable))]
        [XmlElement("LdCtrlRestart", typeof(LdCtrlRestart))]
        [XmlElement("LdCtrlConnect", typeof(LdCtrlConnect))]
        [XmlElement("LdCtrlDisconnect", typeof(LdCtrlDisconnect))]
        [XmlElement("LdCtrlClearLCFilterTable", typeof(LdCtrlClearLCFilterTable))]
        [XmlElement("LdCtrlClearCachedObjectTypes", typeof(LdCtrlClearCachedObjectTypes))]
        public List<Element> Items { get; } = new List<Element>();
    }

    /// <summary>A record on a part of the device's load state machine, named by its index (LsmIdx) or by an object type.</summary>
    public abstract class LsmElement : Element
    {
        [XmlAttribute]
        public byte LsmIdx { get; set; }

        [XmlIgnore]
        public bool LsmIdxSpecified { get; set; }

        [XmlAttribute]
        public ushort ObjType { get; set; }

        [XmlIgnore]
        public bool ObjTypeSpecified { get; set; }

        [XmlAttribute]
        public byte Occurrence { get; set; }
    }

    /// <summary>A record on an interface-object property, the object named by its index (ObjIdx) or by its type.</summary>
    public abstract class PropElement : Element
    {
        [XmlAttribute]
        public byte ObjIdx { get; set; }

        [XmlIgnore]
        public bool ObjIdxSpecified { get; set; }

        [XmlAttribute]
        public ushort ObjType { get; set; }

        [XmlIgnore]
        public bool ObjTypeSpecified { get; set; }

        [XmlAttribute]
        public byte Occurrence { get; set; }

        [XmlAttribute]
        public byte PropId { get; set; }
    }

    public class LdCtrlAbsSegment : LsmElement
    {
        [XmlAttribute]
        public ushort Address { get; set; }

        [XmlAttribute]
        public ushort Size { get; set; }

        [XmlAttribute]
        public byte Access { get; set; }

        [XmlAttribute]
        public byte MemType { get; set; }

        [XmlAttribute]
        public byte SegType { get; set; }

        [XmlAttribute]
        public byte SegFlags { get; set; }
    }

    public class LdCtrlRelSegment : LsmElement
    {
        [XmlAttribute]
        public uint Size { get; set; }

        [XmlAttribute]
        public byte Mode { get; set; }

        [XmlAttribute]
        public byte Fill { get; set; }
    }

    public class LdCtrlTaskSegment : LsmElement
    {
        [XmlAttribute]
        public ushort Address { get; set; }
    }

    public class LdCtrlTaskPtr : LsmElement
    {
        [XmlAttribute]
        public ushort InitPtr { get; set; }

        [XmlAttribute]
        public ushort SavePtr { get; set; }

        [XmlAttribute]
        public ushort SerialPtr { get; set; }
    }

    public class LdCtrlTaskCtrl1 : LsmElement
    {
        [XmlAttribute]
        public ushort Address { get; set; }

        [XmlAttribute]
        public byte Count { get; set; }
    }

    public class LdCtrlTaskCtrl2 : LsmElement
    {
        [XmlAttribute]
        public ushort Callback { get; set; }

        [XmlAttribute]
        public ushort Address { get; set; }

        [XmlAttribute]
        public ushort Seg0 { get; set; }

        [XmlAttribute]
        public ushort Seg1 { get; set; }
    }

    public class LdCtrlLoad : LsmElement
    {
    }

    public class LdCtrlLoadCompleted : LsmElement
    {
    }

    public class LdCtrlUnload : LsmElement
    {
    }

    public class LdCtrlMaxLength : LsmElement
    {
        [XmlAttribute]
        public uint Size { get; set; }
    }

    public class LdCtrlDelay : Element
    {
        [XmlAttribute]
        public ushort MilliSeconds { get; set; }
    }

    public class LdCtrlProgressText : Element
    {
        [XmlAttribute]
        public uint TextId { get; set; }
    }

    public class LdCtrlMapError : Element
    {
        [XmlAttribute]
        public byte LdCtrlFilter { get; set; }

        [XmlAttribute]
        public uint OriginalError { get; set; }

        [XmlAttribute]
        public uint MappedError { get; set; }
    }

    public class LdCtrlCompareMem : Element
    {
        [XmlAttribute]
        public LdCtrlMemAddrSpace AddressSpace { get; set; }

        [XmlAttribute]
        public uint Address { get; set; }

        [XmlAttribute]
        public uint Size { get; set; }

        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlLoadImageMem : Element
    {
        [XmlAttribute]
        public LdCtrlMemAddrSpace AddressSpace { get; set; }

        [XmlAttribute]
        public uint Address { get; set; }

        [XmlAttribute]
        public uint Size { get; set; }
    }

    public class LdCtrlWriteMem : Element
    {
        [XmlAttribute]
        public LdCtrlMemAddrSpace AddressSpace { get; set; }

        [XmlAttribute]
        public uint Address { get; set; }

        [XmlAttribute]
        public uint Size { get; set; }

        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlCompareRelMem : Element
    {
        [XmlAttribute]
        public byte ObjIdx { get; set; }

        [XmlAttribute]
        public uint Offset { get; set; }

        [XmlAttribute]
        public uint Size { get; set; }

        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlLoadImageRelMem : Element
    {
        [XmlAttribute]
        public byte ObjIdx { get; set; }

        [XmlAttribute]
        public uint Offset { get; set; }

        [XmlAttribute]
        public uint Size { get; set; }
    }

    public class LdCtrlWriteRelMem : Element
    {
        [XmlAttribute]
        public byte ObjIdx { get; set; }

        [XmlAttribute]
        public uint Offset { get; set; }

        [XmlAttribute]
        public uint Size { get; set; }

        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlCompareProp : PropElement
    {
        [XmlAttribute]
        public ushort StartElement { get; set; }

        [XmlAttribute]
        public ushort Count { get; set; }

        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlLoadImageProp : PropElement
    {
        [XmlAttribute]
        public ushort StartElement { get; set; }

        [XmlAttribute]
        public ushort Count { get; set; }
    }

    public class LdCtrlWriteProp : PropElement
    {
        [XmlAttribute]
        public ushort StartElement { get; set; }

        [XmlAttribute]
        public ushort Count { get; set; }

        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlInvokeFunctionProp : PropElement
    {
        [XmlAttribute(DataType = "hexBinary")]
        public byte[] InlineData { get; set; }
    }

    public class LdCtrlReadFunctionProp : PropElement
    {
    }

    public class LdCtrlDeclarePropDesc : PropElement
    {
        [XmlAttribute]
        public PropType PropType { get; set; }

        [XmlAttribute]
        public ushort MaxElements { get; set; }

        [XmlAttribute]
        public byte ReadAccess { get; set; }

        [XmlAttribute]
        public byte WriteAccess { get; set; }

        [XmlAttribute]
        public bool Writable { get; set; }
    }

    public class LdCtrlSetControlVariable : Element
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Value { get; set; }
    }

    public class LdCtrlRestart : Element
    {
    }

    public class LdCtrlConnect : Element
    {
    }

    public class LdCtrlDisconnect : Element
    {
    }

    public class LdCtrlClearLCFilterTable : Element
    {
    }

    public class LdCtrlClearCachedObjectTypes : Element
    {
    }

    public enum LdCtrlMemAddrSpace
    {
        StandardMemory,
        UserMemory,
        LCSlaveMemory,
        LCFilterMemory
    }

    public enum ResourceAddrSpace
    {
        None,
        StandardMemory,
        UserMemory,
        SystemProperty,
        AppProperty,
        LCSlaveMemory,
        LCFilterMemory,
        ADC,
        Constant,
        Pointer,
        Property,
        RelativeMemory
    }

    public enum ResourceName
    {
        ManagementStyle,
        DeviceManufacturerId,
        DeviceBusVoltage,
        DevicePeiType,
        GroupAddressTableLoadControl,
        GroupAddressTableLoadStatus,
        GroupAddressTablePtr,
        GroupAddressTable,
        GroupAssociationTableLoadControl,
        GroupAssociationTableLoadStatus,
        GroupAssociationTablePtr,
        GroupAssociationTable,
        GroupObjectTablePtr,
        GroupObjectTable,
        GroupFilterTablePtr,
        GroupFilterTable,
        ApplicationId,
        ApplicationLoadControl,
        ApplicationLoadStatus,
        ApplicationRunControl,
        ApplicationRunStatus,
        PeiprogId,
        PeiprogLoadControl,
        PeiprogLoadStatus,
        PeiprogRunControl,
        PeiprogRunStatus,
        ApplicationPeiType,
        ReConfig,
        IndividualAddress,
        DomainAddress,
        FrequencyChannel,
        Sensitivity,
        HardwareConfig1,
        HardwareConfig2,
        HardwareConfig3,
        HardwareConfig4,
        DeviceOrderId,
        DeviceSerialNumber,
        ProgrammingMode,
        PollingGroupSettings,
        ManagementDescriptor01,
        RunError,
        LcConfig,
        LcGrpConfig,
        LcError,
        LcMode,
        GroupObjectTableLoadControl,
        GroupObjectTableLoadStatus,
        GroupAcknowledgeTable,
        HardwareType,
        FirmwareVersion,
        ManufacturerData,
        ApplicationDataPtr,
        PeiprogDataPtr,
        GroupAddressTableStamp,
        GroupAssociationTableStamp,
        GroupObjectTableStamp,
        GroupFilterTableStamp,
        ApplicationStamp,
        PeiprogStamp
    }

    public enum PropType
    {
        PID_MANUFACTURER_ID,
        PID_DEVICE_CONTROL,
        PID_ORDER_INFO,
        PID_RUN_ERROR,
        PID_T_POLL_GROUP,
        PID_SERIAL_NUMBER,
        PID_MANAGEMENT_DESCRIPTOR,
        PID_GRP_OBJ_TABLE,
        PID_GRP_OBJ_TABLE_LOC,
        PID_GRP_OBJ_TABLE_CTRL,
        PID_GRP_ADDR_TABLE,
        PID_GRP_ADDR_TABLE_LOC,
        PID_GRP_ADDR_TABLE_CTRL,
        PID_GRP_ASSOC_TABLE,
        PID_GRP_ASSOC_TABLE_LOC,
        PID_GRP_ASSOC_TABLE_CTRL,
        PID_APPLICATION_ID,
        PID_APPLICATION_CONTROL,
        PID_APPLICATION_RUN_CONTROL,
        PID_APPLICATION_RUN_STATUS,
        PID_PEI_PROGRAM_ID,
        PID_PEI_PROGRAM_CONTROL,
        PID_PEI_PROGRAM_RUN_CONTROL,
        PID_PEI_PROGRAM_RUN_STATUS,
        PID_PEI_TYPE,
        PID_RE_CONFIGURED,
        PID_ADDRESS_TABLE,
        PID_DOMAIN_ADDRESS,
        PID_RF_ENABLE_SBC,
        PID_RF_SBC_NET_TIMEOUT,
        PID_RF_DEVEL_MODE_TIMEOUT,
        PID_RF_FILTER_TABLE,
        PID_RF_FILTER_TABLE_LOC,
        PID_RF_FILTER_TABLE_CTRL,
        PID_SELECTION_TIMEOUT,
        PID_MEDIUM_TYPE,
        PID_FRIENDLY_NAME,
        PID_GROUP_TELEGR_RATE_LIMIT_TIME_BASE,
        PID_GROUP_TELEGR_RATE_LIMIT_NO_OF_TELEGR,
        PID_EMI_TYPE,
        BCU_OPERATION_MODE,
        BCU_ADDITIONAL_INDIVIDUAL_ADDRESS_S_TAB,
        BPSU_EXTEND_STATUS_INFORMATION,
        RF_DOMAIN_ADDRESS,
        PID_PLEI_OFFSETS_FOR_RF,
        RF_PHYSICAL_MEDIUM_PROPERTIES
    }

    /// <summary>Where a device resource lies: an address space with an address, or an interface-object property.</summary>
    public class ResourceLocation
    {
        public ResourceAddrSpace AddressSpace { get; set; }

        public uint StartAddress { get; set; }

        public ushort InterfaceObjectRef { get; set; }

        public ushort PropertyID { get; set; }

        public byte Occurrence { get; set; }

        public ResourceName PtrResource { get; set; }
    }
}
