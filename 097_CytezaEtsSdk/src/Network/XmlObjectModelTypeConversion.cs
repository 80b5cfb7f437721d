/*
 * Converts enumeration values, and one resource-location record, between the SDK's own enum types
 * and the matching types of the XML object model, in both directions. Each direction is its own
 * static method built on a switch that pairs members by name, so the two enums may number their
 * members differently without changing the result. Methods named ToXmlObjectModel go from the SDK
 * side to the XML side, and methods named ToSdk go back. Only the resource-location builder
 * composes the others: it converts its address space through one of the enum overloads. No state
 * is kept, so the methods can be called in any order. Any value without a case, including an
 * integer cast to an enum that names no member, ends in an exception rather than a fallback value.
 */
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Xml.ObjectModel;
using System;
using LdCtrlMemAddrSpace = Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace;
using PropType = Cyteza.Ets.Xml.ObjectModel.PropType;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// Holds only static conversion helpers and no fields. Callers use the type name and never
    /// create an instance.
    /// </summary>
    internal static class XmlObjectModelTypeConversion
    {
        #region PropType

        /// <summary>
        /// Maps an SDK property identifier to the XML model's identifier across 46 members. Most
        /// names are the same on both sides, but a few are renamed, so the pairs are spelled out
        /// case by case. A numeric cast would instead match members by underlying value. ToSdk
        /// below reverses each of these 46 pairs.
        /// </summary>
        internal static Cyteza.Ets.Xml.ObjectModel.PropType ToXmlObjectModel(Cyteza.Ets.Common.Types.Enumerations.PropType propertyType)
        {
            // Each case returns directly, so no break is needed and the order of the cases has no
            // effect on the result.
            switch (propertyType)
            {
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_MANUFACTURER_ID: return PropType.PID_MANUFACTURER_ID;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_DEVICE_CONTROL: return PropType.PID_DEVICE_CONTROL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_ORDER_INFO: return PropType.PID_ORDER_INFO;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RUN_ERROR: return PropType.PID_RUN_ERROR;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_T_POLL_GROUP: return PropType.PID_T_POLL_GROUP;
                // A renamed pair: the SDK's PID_SERIAL becomes PID_SERIAL_NUMBER in the XML model,
                // and ToSdk turns it back.
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_SERIAL: return PropType.PID_SERIAL_NUMBER;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_MANAGEMENT_DESCRIPTOR: return PropType.PID_MANAGEMENT_DESCRIPTOR;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_OBJ_TABLE: return PropType.PID_GRP_OBJ_TABLE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_OBJ_TABLE_LOC: return PropType.PID_GRP_OBJ_TABLE_LOC;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_OBJ_TABLE_CTRL: return PropType.PID_GRP_OBJ_TABLE_CTRL;
                // The three group-address members are spelled ADR on the SDK side and ADDR on the
                // XML side. For example, PID_GRP_ADR_TABLE_LOC becomes PID_GRP_ADDR_TABLE_LOC
                // here.
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ADR_TABLE: return PropType.PID_GRP_ADDR_TABLE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ADR_TABLE_LOC: return PropType.PID_GRP_ADDR_TABLE_LOC;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ADR_TABLE_CTRL: return PropType.PID_GRP_ADDR_TABLE_CTRL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ASSOC_TABLE: return PropType.PID_GRP_ASSOC_TABLE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ASSOC_TABLE_LOC: return PropType.PID_GRP_ASSOC_TABLE_LOC;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ASSOC_TABLE_CTRL: return PropType.PID_GRP_ASSOC_TABLE_CTRL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_ID: return PropType.PID_APPLICATION_ID;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_CONTROL: return PropType.PID_APPLICATION_CONTROL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_RUN_CONTROL: return PropType.PID_APPLICATION_RUN_CONTROL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_RUN_STATUS: return PropType.PID_APPLICATION_RUN_STATUS;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_ID: return PropType.PID_PEI_PROGRAM_ID;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_CONTROL: return PropType.PID_PEI_PROGRAM_CONTROL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_RUN_CONTROL: return PropType.PID_PEI_PROGRAM_RUN_CONTROL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_RUN_STATUS: return PropType.PID_PEI_PROGRAM_RUN_STATUS;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_TYPE: return PropType.PID_PEI_TYPE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RE_CONFIGURED: return PropType.PID_RE_CONFIGURED;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_ADDRESS_TABLE: return PropType.PID_ADDRESS_TABLE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_DOMAIN_ADDRESS: return PropType.PID_DOMAIN_ADDRESS;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_ENABLE_SBC : return PropType.PID_RF_ENABLE_SBC;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_SBC_NET_TIMEOUT: return PropType.PID_RF_SBC_NET_TIMEOUT;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_DEVEL_MODE_TIMEOUT: return PropType.PID_RF_DEVEL_MODE_TIMEOUT;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_FILTER_TABLE: return PropType.PID_RF_FILTER_TABLE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_FILTER_TABLE_LOC: return PropType.PID_RF_FILTER_TABLE_LOC;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_FILTER_TABLE_CTRL: return PropType.PID_RF_FILTER_TABLE_CTRL;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_SELECTION_TIMEOUT: return PropType.PID_SELECTION_TIMEOUT;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_MEDIUM_TYPE: return PropType.PID_MEDIUM_TYPE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_FRIENDLY_NAME: return PropType.PID_FRIENDLY_NAME;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GROUP_TELEGR_RATE_LIMIT_TIME_BASE: return PropType.PID_GROUP_TELEGR_RATE_LIMIT_TIME_BASE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GROUP_TELEGR_RATE_LIMIT_NO_OF_TELEGR: return PropType.PID_GROUP_TELEGR_RATE_LIMIT_NO_OF_TELEGR;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_EMI_TYPE: return PropType.PID_EMI_TYPE;
                // The BCU_, BPSU_ and RF_ members have no PID_ prefix on either side, so they map
                // under identical names like most of the others.
                case Cyteza.Ets.Common.Types.Enumerations.PropType.BCU_OPERATION_MODE: return PropType.BCU_OPERATION_MODE;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.BCU_ADDITIONAL_INDIVIDUAL_ADDRESS_S_TAB: return PropType.BCU_ADDITIONAL_INDIVIDUAL_ADDRESS_S_TAB;              
                case Cyteza.Ets.Common.Types.Enumerations.PropType.BPSU_EXTEND_STATUS_INFORMATION: return PropType.BPSU_EXTEND_STATUS_INFORMATION;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.RF_DOMAIN_ADDRESS: return PropType.RF_DOMAIN_ADDRESS;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PLEI_OFFSETS_FOR_RF: return PropType.PID_PLEI_OFFSETS_FOR_RF;
                case Cyteza.Ets.Common.Types.Enumerations.PropType.RF_PHYSICAL_MEDIUM_PROPERTIES: return PropType.RF_PHYSICAL_MEDIUM_PROPERTIES;
                // Reached by any SDK member without a case, and by an integer cast to the enum
                // that matches no member. A member added to the SDK enum needs a case here and a
                // matching one in ToSdk, or it fails only at run time.
                default: throw new ArgumentOutOfRangeException("propertyType");
            }
        }


        /// <summary>
        /// Inverse of the method above. Each of the 46 XML members it accepts goes back to the SDK
        /// member it came from, so converting a value to the XML model and back returns it
        /// unchanged. The parameter is the XML enum, so the unqualified PropType in the case labels
        /// is the aliased XML type.
        /// </summary>
        internal static Cyteza.Ets.Common.Types.Enumerations.PropType ToSdk(Cyteza.Ets.Xml.ObjectModel.PropType propertyType)
        {
            // As in the forward switch, every case returns directly and the cases are listed in
            // the same order, which makes the two easy to compare line by line.
            switch (propertyType)
            {
                case PropType.PID_MANUFACTURER_ID: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_MANUFACTURER_ID;
                case PropType.PID_DEVICE_CONTROL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_DEVICE_CONTROL;
                case PropType.PID_ORDER_INFO: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_ORDER_INFO;
                case PropType.PID_RUN_ERROR: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RUN_ERROR;
                case PropType.PID_T_POLL_GROUP: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_T_POLL_GROUP;
                // Reverses the serial-number rename: PID_SERIAL_NUMBER returns to PID_SERIAL.
                case PropType.PID_SERIAL_NUMBER: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_SERIAL;
                case PropType.PID_MANAGEMENT_DESCRIPTOR: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_MANAGEMENT_DESCRIPTOR;
                case PropType.PID_GRP_OBJ_TABLE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_OBJ_TABLE;
                case PropType.PID_GRP_OBJ_TABLE_LOC: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_OBJ_TABLE_LOC;
                case PropType.PID_GRP_OBJ_TABLE_CTRL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_OBJ_TABLE_CTRL;
                // The ADDR spellings return to the SDK's ADR spellings, mirroring the forward
                // mapping for all three group-address members.
                case PropType.PID_GRP_ADDR_TABLE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ADR_TABLE;
                case PropType.PID_GRP_ADDR_TABLE_LOC: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ADR_TABLE_LOC;
                case PropType.PID_GRP_ADDR_TABLE_CTRL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ADR_TABLE_CTRL;
                case PropType.PID_GRP_ASSOC_TABLE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ASSOC_TABLE;
                case PropType.PID_GRP_ASSOC_TABLE_LOC: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ASSOC_TABLE_LOC;
                case PropType.PID_GRP_ASSOC_TABLE_CTRL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GRP_ASSOC_TABLE_CTRL;
                case PropType.PID_APPLICATION_ID: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_ID;
                case PropType.PID_APPLICATION_CONTROL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_CONTROL;
                case PropType.PID_APPLICATION_RUN_CONTROL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_RUN_CONTROL;
                case PropType.PID_APPLICATION_RUN_STATUS: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_APPLICATION_RUN_STATUS;
                case PropType.PID_PEI_PROGRAM_ID: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_ID;
                case PropType.PID_PEI_PROGRAM_CONTROL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_CONTROL;
                case PropType.PID_PEI_PROGRAM_RUN_CONTROL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_RUN_CONTROL;
                case PropType.PID_PEI_PROGRAM_RUN_STATUS: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_PROGRAM_RUN_STATUS;
                case PropType.PID_PEI_TYPE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PEI_TYPE;
                case PropType.PID_RE_CONFIGURED: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RE_CONFIGURED;
                case PropType.PID_ADDRESS_TABLE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_ADDRESS_TABLE;
                case PropType.PID_DOMAIN_ADDRESS: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_DOMAIN_ADDRESS;
                case PropType.PID_RF_ENABLE_SBC: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_ENABLE_SBC ;
                case PropType.PID_RF_SBC_NET_TIMEOUT: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_SBC_NET_TIMEOUT;
                case PropType.PID_RF_DEVEL_MODE_TIMEOUT: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_DEVEL_MODE_TIMEOUT;
                case PropType.PID_RF_FILTER_TABLE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_FILTER_TABLE;
                case PropType.PID_RF_FILTER_TABLE_LOC: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_FILTER_TABLE_LOC;
                case PropType.PID_RF_FILTER_TABLE_CTRL: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_RF_FILTER_TABLE_CTRL;
                case PropType.PID_SELECTION_TIMEOUT: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_SELECTION_TIMEOUT;
                case PropType.PID_MEDIUM_TYPE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_MEDIUM_TYPE;
                case PropType.PID_FRIENDLY_NAME: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_FRIENDLY_NAME;
                case PropType.PID_GROUP_TELEGR_RATE_LIMIT_TIME_BASE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GROUP_TELEGR_RATE_LIMIT_TIME_BASE;
                case PropType.PID_GROUP_TELEGR_RATE_LIMIT_NO_OF_TELEGR: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_GROUP_TELEGR_RATE_LIMIT_NO_OF_TELEGR;
                case PropType.PID_EMI_TYPE: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_EMI_TYPE;
                case PropType.BCU_OPERATION_MODE: return Cyteza.Ets.Common.Types.Enumerations.PropType.BCU_OPERATION_MODE;
                case PropType.BCU_ADDITIONAL_INDIVIDUAL_ADDRESS_S_TAB: return Cyteza.Ets.Common.Types.Enumerations.PropType.BCU_ADDITIONAL_INDIVIDUAL_ADDRESS_S_TAB;              
                case PropType.BPSU_EXTEND_STATUS_INFORMATION: return Cyteza.Ets.Common.Types.Enumerations.PropType.BPSU_EXTEND_STATUS_INFORMATION;
                case PropType.RF_DOMAIN_ADDRESS: return Cyteza.Ets.Common.Types.Enumerations.PropType.RF_DOMAIN_ADDRESS;
                case PropType.PID_PLEI_OFFSETS_FOR_RF: return Cyteza.Ets.Common.Types.Enumerations.PropType.PID_PLEI_OFFSETS_FOR_RF;
                case PropType.RF_PHYSICAL_MEDIUM_PROPERTIES: return Cyteza.Ets.Common.Types.Enumerations.PropType.RF_PHYSICAL_MEDIUM_PROPERTIES;
                // Any XML value not listed lands here, so callers that read property identifiers
                // from XML data should expect ArgumentOutOfRangeException for an identifier this
                // switch does not name.
                default: throw new System.ArgumentOutOfRangeException("propertyType");
            }
        }
        #endregion PropType

        #region ResourceAddressSpace

        /// <summary>
        /// Narrows an SDK address space to the load-control memory-space enum, accepting just the
        /// four memory kinds. The method has its own name because a ToXmlObjectModel overload
        /// already takes ResourceAddressSpace, and C# cannot overload on return type alone. For
        /// example, UserMemory gives LdCtrlMemAddrSpace.UserMemory, while None, SystemProperty,
        /// Pointer and the other non-memory spaces fall to the exception.
        /// </summary>
        internal static LdCtrlMemAddrSpace ToXmlObjectModelLdCtrlMemAddrSpace(ResourceAddressSpace addressSpace)
        {
            switch (addressSpace)
            {
                case ResourceAddressSpace.StandardMemory: return LdCtrlMemAddrSpace.StandardMemory;
                case ResourceAddressSpace.UserMemory: return LdCtrlMemAddrSpace.UserMemory;
                case ResourceAddressSpace.LCSlaveMemory: return LdCtrlMemAddrSpace.LCSlaveMemory;
                case ResourceAddressSpace.LCFilterMemory: return LdCtrlMemAddrSpace.LCFilterMemory;
                // Any space outside the four memory kinds ends here with
                // ArgumentOutOfRangeException. Callers therefore have to keep property, pointer,
                // constant and None spaces away from this method.
                default: throw new ArgumentOutOfRangeException("addressSapce");
            }
        }

        /// <summary>
        /// Maps each of the 12 SDK address spaces to the XML address-space enum under the same
        /// name. Unlike the narrowing method above, it accepts non-memory spaces such as
        /// SystemProperty and Pointer.
        /// </summary>
        internal static ResourceAddrSpace ToXmlObjectModel(ResourceAddressSpace addressSapce)
        {
            switch (addressSapce)
            {
                // None has a case of its own and does not fall to the exception, so an unset
                // address space survives a round trip through ToSdk.
                case ResourceAddressSpace.None: return ResourceAddrSpace.None;
                case ResourceAddressSpace.StandardMemory: return ResourceAddrSpace.StandardMemory;
                case ResourceAddressSpace.UserMemory: return ResourceAddrSpace.UserMemory;
                case ResourceAddressSpace.SystemProperty: return ResourceAddrSpace.SystemProperty;
                case ResourceAddressSpace.AppProperty: return ResourceAddrSpace.AppProperty;
                case ResourceAddressSpace.LCSlaveMemory: return ResourceAddrSpace.LCSlaveMemory;
                case ResourceAddressSpace.LCFilterMemory: return ResourceAddrSpace.LCFilterMemory;
                case ResourceAddressSpace.ADC: return ResourceAddrSpace.ADC;
                case ResourceAddressSpace.Constant: return ResourceAddrSpace.Constant;
                case ResourceAddressSpace.Pointer: return ResourceAddrSpace.Pointer;
                // Property, Pointer and Constant are among the eight spaces the load-control
                // narrowing rejects; here they pass through unchanged.
                case ResourceAddressSpace.Property: return ResourceAddrSpace.Property;
                case ResourceAddressSpace.RelativeMemory: return ResourceAddrSpace.RelativeMemory;
                // Reached only by values outside the 12 listed members, such as an integer cast to
                // the enum that names no member.
                default: throw new ArgumentOutOfRangeException("addressSapce");
            }
        }

        /// <summary>
        /// Reverse of the previous method over the same 12 members, so an address space converted
        /// to the XML model and back returns unchanged.
        /// </summary>
        internal static ResourceAddressSpace ToSdk(Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace addressSapce)
        {
            switch (addressSapce)
            {
                case ResourceAddrSpace.None: return ResourceAddressSpace.None;
                case ResourceAddrSpace.StandardMemory: return ResourceAddressSpace.StandardMemory;
                case ResourceAddrSpace.UserMemory: return ResourceAddressSpace.UserMemory;
                case ResourceAddrSpace.SystemProperty: return ResourceAddressSpace.SystemProperty;
                case ResourceAddrSpace.AppProperty: return ResourceAddressSpace.AppProperty;
                case ResourceAddrSpace.LCSlaveMemory: return ResourceAddressSpace.LCSlaveMemory;
                case ResourceAddrSpace.LCFilterMemory: return ResourceAddressSpace.LCFilterMemory;
                case ResourceAddrSpace.ADC: return ResourceAddressSpace.ADC;
                case ResourceAddrSpace.Constant: return ResourceAddressSpace.Constant;
                case ResourceAddrSpace.Pointer: return ResourceAddressSpace.Pointer;
                case ResourceAddrSpace.Property: return ResourceAddressSpace.Property;
                case ResourceAddrSpace.RelativeMemory: return ResourceAddressSpace.RelativeMemory;
                // An XML address space not in this list throws ArgumentOutOfRangeException; the
                // method never falls back to None.
                default: throw new ArgumentOutOfRangeException("addressSapce");
            }
        }

        #endregion ResourceAddressSpace

        #region ResourceLocation

        /// <summary>
        /// Builds a new XML resource location from the incoming location, allocating a fresh object
        /// on every call. The address space goes through the ToXmlObjectModel overload chosen by
        /// its static type. The interface object reference, occurrence, property id and start
        /// address are assigned directly. A null argument fails at the first member access with
        /// NullReferenceException.
        /// </summary>
        public static Cyteza.Ets.Xml.ObjectModel.ResourceLocation ToXmlObjectModel(ResourceLocation resourceLocation)
        {
            // The address space is converted first in the initializer. If it has no mapping, the
            // exception propagates and no partly filled object reaches the caller. PtrResource is
            // set to ResourceName.ManagementStyle for every input and is not read from the
            // location. StartAddress receives StartAddressOrOffset, so the XML field holds
            // whichever of the two the location carries.
            return new Cyteza.Ets.Xml.ObjectModel.ResourceLocation
            {
                AddressSpace = ToXmlObjectModel(resourceLocation.AddressSpace),
                InterfaceObjectRef = resourceLocation.InterfaceObjectRef,
                Occurrence = resourceLocation.Occurrence,
                PropertyID = resourceLocation.PropertyId,
                PtrResource = ResourceName.ManagementStyle,
                StartAddress = resourceLocation.StartAddressOrOffset
            };
        }

        /// <summary>
        /// Maps the SDK load-control memory space to the XML one for four members. The cases are in
        /// a different order from the address-space switches, which has no effect because each case
        /// is independent.
        /// </summary>
        internal static Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace ToXmlObjectModel(Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace ldCtrlMemAddrSpace)
        {
            switch (ldCtrlMemAddrSpace)
            {
                case Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.LCFilterMemory: return Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.LCFilterMemory;
                case Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.LCSlaveMemory: return Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.LCSlaveMemory;
                case Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.StandardMemory: return Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.StandardMemory;
                case Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.UserMemory: return Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.UserMemory;
                // Throws ArgumentException rather than the ArgumentOutOfRangeException used by the
                // other converters. A caller that catches only ArgumentOutOfRangeException will
                // not catch this one, while catching ArgumentException covers both.
                default: throw new ArgumentException("ldCtrlMemAddrSpace");
            }
        }

        /// <summary>
        /// Maps the SDK resource names (a plural-named enum) to the XML ResourceName enum, one to
        /// one by identical member names, across 60 cases. ToSdk below reverses every pair.
        /// </summary>
        internal static Cyteza.Ets.Xml.ObjectModel.ResourceName ToXmlObjectModel(ResourceNames resourceName)
        {
            switch (resourceName)
            {
                // ManagementStyle is also the value the resource-location builder assigns to
                // PtrResource directly, without calling this method.
                case ResourceNames.ManagementStyle: return ResourceName.ManagementStyle;
                case ResourceNames.DeviceManufacturerId: return ResourceName.DeviceManufacturerId;
                case ResourceNames.DeviceBusVoltage: return ResourceName.DeviceBusVoltage;
                case ResourceNames.DevicePeiType: return ResourceName.DevicePeiType;
                case ResourceNames.GroupAddressTableLoadControl: return ResourceName.GroupAddressTableLoadControl;
                case ResourceNames.GroupAddressTableLoadStatus: return ResourceName.GroupAddressTableLoadStatus;
                case ResourceNames.GroupAddressTablePtr: return ResourceName.GroupAddressTablePtr;
                case ResourceNames.GroupAddressTable: return ResourceName.GroupAddressTable;
                case ResourceNames.GroupAssociationTableLoadControl: return ResourceName.GroupAssociationTableLoadControl;
                case ResourceNames.GroupAssociationTableLoadStatus: return ResourceName.GroupAssociationTableLoadStatus;
                case ResourceNames.GroupAssociationTablePtr: return ResourceName.GroupAssociationTablePtr;
                case ResourceNames.GroupAssociationTable: return ResourceName.GroupAssociationTable;
                case ResourceNames.GroupObjectTablePtr: return ResourceName.GroupObjectTablePtr;
                case ResourceNames.GroupObjectTable: return ResourceName.GroupObjectTable;
                case ResourceNames.GroupFilterTablePtr: return ResourceName.GroupFilterTablePtr;
                case ResourceNames.GroupFilterTable: return ResourceName.GroupFilterTable;
                case ResourceNames.ApplicationId: return ResourceName.ApplicationId;
                case ResourceNames.ApplicationLoadControl: return ResourceName.ApplicationLoadControl;
                case ResourceNames.ApplicationLoadStatus: return ResourceName.ApplicationLoadStatus;
                case ResourceNames.ApplicationRunControl: return ResourceName.ApplicationRunControl;
                case ResourceNames.ApplicationRunStatus: return ResourceName.ApplicationRunStatus;
                case ResourceNames.PeiprogId: return ResourceName.PeiprogId;
                case ResourceNames.PeiprogLoadControl: return ResourceName.PeiprogLoadControl;
                case ResourceNames.PeiprogLoadStatus: return ResourceName.PeiprogLoadStatus;
                case ResourceNames.PeiprogRunControl: return ResourceName.PeiprogRunControl;
                case ResourceNames.PeiprogRunStatus: return ResourceName.PeiprogRunStatus;
                case ResourceNames.ApplicationPeiType: return ResourceName.ApplicationPeiType;
                case ResourceNames.ReConfig: return ResourceName.ReConfig;
                case ResourceNames.IndividualAddress: return ResourceName.IndividualAddress;
                case ResourceNames.DomainAddress: return ResourceName.DomainAddress;
                case ResourceNames.FrequencyChannel: return ResourceName.FrequencyChannel;
                case ResourceNames.Sensitivity: return ResourceName.Sensitivity;
                case ResourceNames.HardwareConfig1: return ResourceName.HardwareConfig1;
                case ResourceNames.HardwareConfig2: return ResourceName.HardwareConfig2;
                case ResourceNames.HardwareConfig3: return ResourceName.HardwareConfig3;
                case ResourceNames.HardwareConfig4: return ResourceName.HardwareConfig4;
                case ResourceNames.DeviceOrderId: return ResourceName.DeviceOrderId;
                case ResourceNames.DeviceSerialNumber: return ResourceName.DeviceSerialNumber;
                case ResourceNames.ProgrammingMode: return ResourceName.ProgrammingMode;
                case ResourceNames.PollingGroupSettings: return ResourceName.PollingGroupSettings;
                case ResourceNames.ManagementDescriptor01: return ResourceName.ManagementDescriptor01;
                case ResourceNames.RunError: return ResourceName.RunError;
                case ResourceNames.LcConfig: return ResourceName.LcConfig;
                case ResourceNames.LcGrpConfig: return ResourceName.LcGrpConfig;
                case ResourceNames.LcError: return ResourceName.LcError;
                case ResourceNames.LcMode: return ResourceName.LcMode;
                case ResourceNames.GroupObjectTableLoadControl: return ResourceName.GroupObjectTableLoadControl;
                case ResourceNames.GroupObjectTableLoadStatus: return ResourceName.GroupObjectTableLoadStatus;
                case ResourceNames.GroupAcknowledgeTable: return ResourceName.GroupAcknowledgeTable;
                case ResourceNames.HardwareType: return ResourceName.HardwareType;
                case ResourceNames.FirmwareVersion: return ResourceName.FirmwareVersion;
                case ResourceNames.ManufacturerData: return ResourceName.ManufacturerData;
                case ResourceNames.ApplicationDataPtr: return ResourceName.ApplicationDataPtr;
                case ResourceNames.PeiprogDataPtr: return ResourceName.PeiprogDataPtr;
                case ResourceNames.GroupAddressTableStamp: return ResourceName.GroupAddressTableStamp;
                case ResourceNames.GroupAssociationTableStamp: return ResourceName.GroupAssociationTableStamp;
                case ResourceNames.GroupObjectTableStamp: return ResourceName.GroupObjectTableStamp;
                case ResourceNames.GroupFilterTableStamp: return ResourceName.GroupFilterTableStamp;
                case ResourceNames.ApplicationStamp: return ResourceName.ApplicationStamp;
                case ResourceNames.PeiprogStamp: return ResourceName.PeiprogStamp;
                // A resource name added to the SDK enum without a case here fails at run time with
                // ArgumentOutOfRangeException. Keep this switch and its ToSdk counterpart in step.
                default: throw new ArgumentOutOfRangeException("resourceName");
            }
        }

        /// <summary>
        /// Inverse of the method above over the same 60 members, so a name converted to the XML
        /// model and back returns unchanged. Overload resolution picks this method because its
        /// argument is the XML ResourceName.
        /// </summary>
        internal static ResourceNames ToSdk(Cyteza.Ets.Xml.ObjectModel.ResourceName resourceName)
        {
            switch (resourceName)
            {
                case ResourceName.ManagementStyle: return ResourceNames.ManagementStyle;
                case ResourceName.DeviceManufacturerId: return ResourceNames.DeviceManufacturerId;
                case ResourceName.DeviceBusVoltage: return ResourceNames.DeviceBusVoltage;
                case ResourceName.DevicePeiType: return ResourceNames.DevicePeiType;
                case ResourceName.GroupAddressTableLoadControl: return ResourceNames.GroupAddressTableLoadControl;
                case ResourceName.GroupAddressTableLoadStatus: return ResourceNames.GroupAddressTableLoadStatus;
                case ResourceName.GroupAddressTablePtr: return ResourceNames.GroupAddressTablePtr;
                case ResourceName.GroupAddressTable: return ResourceNames.GroupAddressTable;
                case ResourceName.GroupAssociationTableLoadControl: return ResourceNames.GroupAssociationTableLoadControl;
                case ResourceName.GroupAssociationTableLoadStatus: return ResourceNames.GroupAssociationTableLoadStatus;
                case ResourceName.GroupAssociationTablePtr: return ResourceNames.GroupAssociationTablePtr;
                case ResourceName.GroupAssociationTable: return ResourceNames.GroupAssociationTable;
                case ResourceName.GroupObjectTablePtr: return ResourceNames.GroupObjectTablePtr;
                case ResourceName.GroupObjectTable: return ResourceNames.GroupObjectTable;
                case ResourceName.GroupFilterTablePtr: return ResourceNames.GroupFilterTablePtr;
                case ResourceName.GroupFilterTable: return ResourceNames.GroupFilterTable;
                case ResourceName.ApplicationId: return ResourceNames.ApplicationId;
                case ResourceName.ApplicationLoadControl: return ResourceNames.ApplicationLoadControl;
                case ResourceName.ApplicationLoadStatus: return ResourceNames.ApplicationLoadStatus;
                case ResourceName.ApplicationRunControl: return ResourceNames.ApplicationRunControl;
                case ResourceName.ApplicationRunStatus: return ResourceNames.ApplicationRunStatus;
                case ResourceName.PeiprogId: return ResourceNames.PeiprogId;
                case ResourceName.PeiprogLoadControl: return ResourceNames.PeiprogLoadControl;
                case ResourceName.PeiprogLoadStatus: return ResourceNames.PeiprogLoadStatus;
                case ResourceName.PeiprogRunControl: return ResourceNames.PeiprogRunControl;
                case ResourceName.PeiprogRunStatus: return ResourceNames.PeiprogRunStatus;
                case ResourceName.ApplicationPeiType: return ResourceNames.ApplicationPeiType;
                case ResourceName.ReConfig: return ResourceNames.ReConfig;
                case ResourceName.IndividualAddress: return ResourceNames.IndividualAddress;
                case ResourceName.DomainAddress: return ResourceNames.DomainAddress;
                case ResourceName.FrequencyChannel: return ResourceNames.FrequencyChannel;
                case ResourceName.Sensitivity: return ResourceNames.Sensitivity;
                case ResourceName.HardwareConfig1: return ResourceNames.HardwareConfig1;
                case ResourceName.HardwareConfig2: return ResourceNames.HardwareConfig2;
                case ResourceName.HardwareConfig3: return ResourceNames.HardwareConfig3;
                case ResourceName.HardwareConfig4: return ResourceNames.HardwareConfig4;
                case ResourceName.DeviceOrderId: return ResourceNames.DeviceOrderId;
                case ResourceName.DeviceSerialNumber: return ResourceNames.DeviceSerialNumber;
                case ResourceName.ProgrammingMode: return ResourceNames.ProgrammingMode;
                case ResourceName.PollingGroupSettings: return ResourceNames.PollingGroupSettings;
                case ResourceName.ManagementDescriptor01: return ResourceNames.ManagementDescriptor01;
                case ResourceName.RunError: return ResourceNames.RunError;
                case ResourceName.LcConfig: return ResourceNames.LcConfig;
                case ResourceName.LcGrpConfig: return ResourceNames.LcGrpConfig;
                case ResourceName.LcError: return ResourceNames.LcError;
                case ResourceName.LcMode: return ResourceNames.LcMode;
                case ResourceName.GroupObjectTableLoadControl: return ResourceNames.GroupObjectTableLoadControl;
                case ResourceName.GroupObjectTableLoadStatus: return ResourceNames.GroupObjectTableLoadStatus;
                case ResourceName.GroupAcknowledgeTable: return ResourceNames.GroupAcknowledgeTable;
                case ResourceName.HardwareType: return ResourceNames.HardwareType;
                case ResourceName.FirmwareVersion: return ResourceNames.FirmwareVersion;
                case ResourceName.ManufacturerData: return ResourceNames.ManufacturerData;
                case ResourceName.ApplicationDataPtr: return ResourceNames.ApplicationDataPtr;
                case ResourceName.PeiprogDataPtr: return ResourceNames.PeiprogDataPtr;
                case ResourceName.GroupAddressTableStamp: return ResourceNames.GroupAddressTableStamp;
                case ResourceName.GroupAssociationTableStamp: return ResourceNames.GroupAssociationTableStamp;
                case ResourceName.GroupObjectTableStamp: return ResourceNames.GroupObjectTableStamp;
                case ResourceName.GroupFilterTableStamp: return ResourceNames.GroupFilterTableStamp;
                case ResourceName.ApplicationStamp: return ResourceNames.ApplicationStamp;
                case ResourceName.PeiprogStamp: return ResourceNames.PeiprogStamp;
                // Any XML name not listed throws here, including values read from data that name
                // no member.
                default: throw new ArgumentOutOfRangeException("resourceName");
            }
        }

        /// <summary>
        /// Converts the XML load-control memory space back to the SDK enum. It is the inverse of
        /// the four-case converter above and lists its cases in the same order.
        /// </summary>
        internal static Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace ToSdk(Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace ldCtrlMemAddrSpace)
        {
            switch (ldCtrlMemAddrSpace)
            {
                case Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.LCFilterMemory: return Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.LCFilterMemory;
                case Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.LCSlaveMemory: return Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.LCSlaveMemory;
                case Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.StandardMemory: return Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.StandardMemory;
                case Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace.UserMemory: return Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace.UserMemory;
                // Like its forward counterpart, this throws ArgumentException and not
                // ArgumentOutOfRangeException, so the same catch rules apply to both directions.
                default: throw new ArgumentException("ldCtrlMemAddrSpace");
            }
        }
        #endregion ResourceLocation
    }
}
