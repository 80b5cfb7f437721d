/*
 * Converts values between the SDK's plug-in, project, product and reconstruction types and the
 * Hawk type definitions, in both directions. Most conversions map enums flag by flag or case by
 * case, and switch-based ones throw ArgumentOutOfRangeException for values outside their listed
 * cases. Image segments, resource locations and device-info fragments are rebuilt field by field.
 * A download procedure goes out as an image plus one byte blob of load controls tagged with the
 * ADM1 interpreter id. It comes back by cutting that blob into fixed-length ADM1 records, decoding
 * each with a LoadControlsProcessor for the application program's mask version, and wrapping each
 * decoded element in the matching SDK load-control class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.Sdk.Product;
using Cyteza.Ets.Sdk.PlugIn;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.LoadControls;
using Cyteza.Ets.Xml.ObjectModel;
using Cyteza.Ets.Sdk.Reconstruction;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// Stateless helpers; several methods are extension methods on the enum, array or procedure
    /// they convert, so callers can write value.ToHawk() or value.ToSdk().
    /// </summary>
    internal static class HawkTypeConversion
    {
        /// <summary>
        /// Builds the Hawk flag set by testing seven SDK flags one at a time and OR-ing in the
        /// counterpart of each one present; SDK flags not tested here are dropped.
        /// </summary>
        internal static Hawk.TypeDefinitions.LoadDeviceOptions ToHawk(PlugIn.LoadDeviceOptions loadDeviceOptions)
        {
            // The master-reset flag is removed before the tests so it cannot take part in any
            // HasFlag match; it is never carried into the Hawk value.
            loadDeviceOptions &= ~PlugIn.LoadDeviceOptions.DeviceInMasterResetState;
            // Starting from zero means an input with none of the tested flags yields an empty Hawk
            // value. Example: LoadApplicationProgram | LockDevice becomes
            // FullLoadApplicationProgram | LockDevice.
            Hawk.TypeDefinitions.LoadDeviceOptions result = 0;

            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.PartialLoadParameters))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.PartialLoadParameters;
            }
            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.PartialLoadGroupCommunication))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.PartialLoadGroupCommunication;
            }
            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.LoadApplicationProgram))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.FullLoadApplicationProgram;
            }
            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.LockDevice))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.LockDevice;
            }
            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.PartialLoadMediumConfiguration))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.PartialLoadMediumConfiguration;
            }
            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.LoadNetworkConfiguration))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.FullLoadNetworkConfiguration;
            }
            if (loadDeviceOptions.HasFlag(PlugIn.LoadDeviceOptions.ExpectDeviceInProgrammingMode))
            {
                result |= Hawk.TypeDefinitions.LoadDeviceOptions.AssumeDeviceInProgrammingMode;
            }

            return result;
        }

        /// <summary>
        /// Inverse of the flag mapping above for the same seven flags. DeviceInMasterResetState is
        /// never produced, so a round trip through ToHawk and back loses it.
        /// </summary>
        internal static PlugIn.LoadDeviceOptions ToSdk(Hawk.TypeDefinitions.LoadDeviceOptions loadDeviceOptions)
        {
            PlugIn.LoadDeviceOptions result = 0;
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.PartialLoadParameters))
            {
                result |= PlugIn.LoadDeviceOptions.PartialLoadParameters;
            }
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.PartialLoadGroupCommunication))
            {
                result |= PlugIn.LoadDeviceOptions.PartialLoadGroupCommunication;
            }
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.FullLoadApplicationProgram))
            {
                result |= PlugIn.LoadDeviceOptions.LoadApplicationProgram;
            }
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.LockDevice))
            {
                result |= PlugIn.LoadDeviceOptions.LockDevice;
            }
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.PartialLoadMediumConfiguration))
            {
                result |= PlugIn.LoadDeviceOptions.PartialLoadMediumConfiguration;
            }
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.FullLoadNetworkConfiguration))
            {
                result |= PlugIn.LoadDeviceOptions.LoadNetworkConfiguration;
            }
            if (loadDeviceOptions.HasFlag(Hawk.TypeDefinitions.LoadDeviceOptions.AssumeDeviceInProgrammingMode))
            {
                result |= PlugIn.LoadDeviceOptions.ExpectDeviceInProgrammingMode;
            }
            return result;
        }

        /// <summary>
        /// Maps the four access types by name; any other value, such as an undefined cast integer,
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static Hawk.TypeDefinitions.DeviceAccessType ToHawk(this DeviceAccessType deviceAccessType)
        {
            switch (deviceAccessType)
            {
                case DeviceAccessType.Remote:
                    return Hawk.TypeDefinitions.DeviceAccessType.Remote;

                case DeviceAccessType.LocalEmi1:
                    return Hawk.TypeDefinitions.DeviceAccessType.LocalEmi1;

                case DeviceAccessType.LocalEmi2:
                    return Hawk.TypeDefinitions.DeviceAccessType.LocalEmi2;

                case DeviceAccessType.LocalGeneric:
                    return Hawk.TypeDefinitions.DeviceAccessType.LocalGeneric;

                default:
                    throw new ArgumentOutOfRangeException("deviceAccessType");
            }
        }

        /// <summary>
        /// Exact inverse of the mapping above, with the same four cases and the same exception for
        /// anything else.
        /// </summary>
        internal static DeviceAccessType ToSdk(this Hawk.TypeDefinitions.DeviceAccessType deviceAccessType)
        {
            switch (deviceAccessType)
            {
                case Hawk.TypeDefinitions.DeviceAccessType.Remote:
                    return DeviceAccessType.Remote;

                case Hawk.TypeDefinitions.DeviceAccessType.LocalEmi1:
                    return DeviceAccessType.LocalEmi1;

                case Hawk.TypeDefinitions.DeviceAccessType.LocalEmi2:
                    return DeviceAccessType.LocalEmi2;

                case Hawk.TypeDefinitions.DeviceAccessType.LocalGeneric:
                    return DeviceAccessType.LocalGeneric;

                default:
                    throw new ArgumentOutOfRangeException("deviceAccessType");
            }
        }

        /// <summary>
        /// Collects each segment's HawkSegment in enumeration order; Select keeps that order. There
        /// is no null check, so a null argument makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        internal static HawkImageSegment[] ToHawk(this ImageSegments imageSegments)
        {           
            return new List<ImageSegment>(imageSegments).Select(segment => segment.HawkSegment).ToArray();
        }

        /// <summary>
        /// Null-tolerant wrapper: null gives null, otherwise only Image is filled and Procedure is
        /// left unset.
        /// </summary>
        internal static ImageAndProcedure ToHawkImageProcedure(ImageSegments imageSegments)
        {
            if (imageSegments == null)
            {
                return null;
            }
            return new ImageAndProcedure { Image = ToHawk(imageSegments) };
        }

        /// <summary>
        /// Null gives null and an empty array gives an empty collection. Each Hawk segment's
        /// location goes through the ResourceLocation conversion, while Data and Mask are passed on
        /// as they are.
        /// </summary>
        internal static ImageSegments ToSdk(this HawkImageSegment[] imageSegments)
        {
            if (imageSegments == null)
            {
                return null;
            }

            ImageSegments segments = new ImageSegments();
            foreach(var segment in imageSegments)
            {
                var sdkSegment =  new ImageSegment(ToSdk(segment.Location), segment.Data, segment.Mask);
                segments.Add(sdkSegment);
            }
            return segments;
        }

        /// <summary>
        /// Four-way mapping from the SDK write options to the lower-case Hawk.WriteOptions members;
        /// other values throw.
        /// </summary>
        internal static Hawk.WriteOptions ToXmlObjectModel(WriteOptions writeOptions)
        {
            switch (writeOptions)
            {
                case WriteOptions.NoVerify:
                    return Hawk.WriteOptions.noVerify;

                case WriteOptions.AutoVerify:
                    return Hawk.WriteOptions.autoVerify;

                case WriteOptions.Optimistic:
                    return Hawk.WriteOptions.optimistic;

                case WriteOptions.Verify:
                    return Hawk.WriteOptions.verify;

                default:
                    throw new ArgumentOutOfRangeException("writeOptions");
            }
        }

        /// <summary>
        /// Input and output are the same Hawk type, so the three listed operations pass through
        /// unchanged and any other value throws ArgumentOutOfRangeException.
        /// </summary>
        internal static Hawk.TypeDefinitions.ReconstructDeviceOperation ToHawk(Hawk.TypeDefinitions.ReconstructDeviceOperation reconstructDeviceOperation)
        {
            switch (reconstructDeviceOperation)
            {                
                case Hawk.TypeDefinitions.ReconstructDeviceOperation.Compare:
                    return Hawk.TypeDefinitions.ReconstructDeviceOperation.Compare;
                case Hawk.TypeDefinitions.ReconstructDeviceOperation.Reconstruct:
                    return Hawk.TypeDefinitions.ReconstructDeviceOperation.Reconstruct;
                case Hawk.TypeDefinitions.ReconstructDeviceOperation.Update:
                    return Hawk.TypeDefinitions.ReconstructDeviceOperation.Update;
                default:
                    throw new ArgumentOutOfRangeException("reconstructDeviceOperation");
            }
        }

        /// <summary>
        /// Maps the twelve SDK address spaces one to one onto Hawk AddressSpace members; ToSdk
        /// below is the exact inverse, so a round trip returns the original for these twelve.
        /// </summary>
        internal static AddressSpace ToHawk(ResourceAddressSpace addressSpace)
        {
            switch (addressSpace)
            {
                case ResourceAddressSpace.None:
                    return AddressSpace.NONE;
                case ResourceAddressSpace.StandardMemory:
                    return AddressSpace.std_mem;
                case ResourceAddressSpace.UserMemory:
                    return AddressSpace.usr_mem;
                case ResourceAddressSpace.SystemProperty:
                    return AddressSpace.sys_prop;
                case ResourceAddressSpace.AppProperty:
                    return AddressSpace.app_prop;
                case ResourceAddressSpace.LCSlaveMemory:
                    return AddressSpace.lc_slv_mem;
                case ResourceAddressSpace.LCFilterMemory:
                    return AddressSpace.lc_filt_mem;
                case ResourceAddressSpace.ADC:
                    return AddressSpace.adc;
                case ResourceAddressSpace.Constant:
                    return AddressSpace.constant;
                case ResourceAddressSpace.Pointer:
                    return AddressSpace.ptr;
                case ResourceAddressSpace.Property:
                    return AddressSpace.property;
                case ResourceAddressSpace.RelativeMemory:
                    return AddressSpace.rel_mem_addr;
                default:
                    throw new ArgumentOutOfRangeException("addressSpace");
            }
        }

        /// <summary>
        /// Inverse of the address-space mapping above; a Hawk value outside the twelve cases throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static ResourceAddressSpace ToSdk(AddressSpace addressSapce)
        {
            switch (addressSapce)
            {
                case AddressSpace.NONE:
                    return ResourceAddressSpace.None;
                case AddressSpace.std_mem:
                    return ResourceAddressSpace.StandardMemory;
                case AddressSpace.usr_mem:
                    return ResourceAddressSpace.UserMemory;
                case AddressSpace.sys_prop:
                    return ResourceAddressSpace.SystemProperty;
                case AddressSpace.app_prop:
                    return ResourceAddressSpace.AppProperty;
                case AddressSpace.lc_slv_mem:
                    return ResourceAddressSpace.LCSlaveMemory;
                case AddressSpace.lc_filt_mem:
                    return ResourceAddressSpace.LCFilterMemory;
                case AddressSpace.adc:
                    return ResourceAddressSpace.ADC;
                case AddressSpace.constant:
                    return ResourceAddressSpace.Constant;
                case AddressSpace.ptr:
                    return ResourceAddressSpace.Pointer;
                case AddressSpace.property:
                    return ResourceAddressSpace.Property;
                case AddressSpace.rel_mem_addr:
                    return ResourceAddressSpace.RelativeMemory;
                default:
                    throw new ArgumentOutOfRangeException("addressSapce");
            }
        }

        /// <summary>
        /// A null tuple gives null. Item1 is decoded against the given application program by the
        /// ToSdk(ApplicationProgram, ImageAndProcedure) overload below, and Item2 and Item3 are
        /// handed to MultiPassResult unchanged.
        /// </summary>
        internal static MultiPassResult ToSdk(Product.ApplicationProgram applicationProgram, Tuple<ImageAndProcedure, bool, ushort> result)
        {
            if (result == null)
            {
                return null;
            }
            return new MultiPassResult(ToSdk(applicationProgram, result.Item1), result.Item2, result.Item3);
        }

        /// <summary>
        /// Copies the fields one by one; StartAddress becomes StartAddressOrOffset, and the address
        /// space conversion throws for an unmapped value. PtrResource has no SDK field here and is
        /// not carried over.
        /// </summary>
        internal static ResourceLocation ToSdk(Hawk.TypeDefinitions.ResourceLocation resourceLocation)
        {
            return new ResourceLocation
            {
                AddressSpace = HawkTypeConversion.ToSdk(resourceLocation.AddressSpace),
                InterfaceObjectRef = resourceLocation.InterfaceObjectRef,
                Occurrence = resourceLocation.Occurrence,
                PropertyId = resourceLocation.PropertyID,
                StartAddressOrOffset = resourceLocation.StartAddress,
            };
        }

        /// <summary>
        /// Reverse field copy. PtrResource is always set to 0, so a Hawk location converted to the
        /// SDK and back does not keep its original PtrResource.
        /// </summary>
        internal static Hawk.TypeDefinitions.ResourceLocation ToHawk(ResourceLocation resourceLocation)
        {
            return new Hawk.TypeDefinitions.ResourceLocation
            {
                AddressSpace = HawkTypeConversion.ToHawk(resourceLocation.AddressSpace),
                InterfaceObjectRef = resourceLocation.InterfaceObjectRef,
                Occurrence = resourceLocation.Occurrence,
                PropertyID = resourceLocation.PropertyId,
                PtrResource = 0,
                StartAddress = resourceLocation.StartAddressOrOffset,
            };
        }

        /// <summary>
        /// Null gives null. The image comes from the segment conversion above, which throws if
        /// ImageSegments is null. The procedure is tagged with the ADM1 interpreter id, and its
        /// Data is the serialized load-control bytes. The ToSdk overloads below read that same
        /// layout back in records of Adm1RecordLength bytes.
        /// </summary>
        internal static ImageAndProcedure ToHawk(this DownloadProcedure procedure)
        {
            if (procedure == null)
            {
                return null;
            }

            ImageAndProcedure result = new ImageAndProcedure();
            result.Image = ToHawk(procedure.ImageSegments);
            result.Procedure = new Procedure();
            result.Procedure.Interpreter = LoadControl.Adm1InterpreterClsid;
            result.Procedure.Data = procedure.LoadControls.GetLoadControlBytes();
            return result;
        }

        /// <summary>
        /// Basic is always in the result; GroupCommunication is added only when the Hawk value has
        /// AppSpecificAddress.
        /// </summary>
        internal static PlugIn.DeviceInfoOptions ToSdk(Hawk.TypeDefinitions.DeviceInfoOptions deviceInfoOptions)
        {
            PlugIn.DeviceInfoOptions result = PlugIn.DeviceInfoOptions.Basic;
            if (deviceInfoOptions.HasFlag(Hawk.TypeDefinitions.DeviceInfoOptions.AppSpecificAddress))
            {
                result = result | PlugIn.DeviceInfoOptions.GroupCommunication;
            }
            return result;
        }

        /// <summary>
        /// Starts from zero, so Basic has no Hawk counterpart; only GroupCommunication maps, to
        /// AppSpecificAddress.
        /// </summary>
        internal static Hawk.TypeDefinitions.DeviceInfoOptions ToHawk(PlugIn.DeviceInfoOptions deviceInfoOptions)
        {
            Hawk.TypeDefinitions.DeviceInfoOptions result = 0;
            if (deviceInfoOptions.HasFlag(PlugIn.DeviceInfoOptions.GroupCommunication))
            {
                result = result | Hawk.TypeDefinitions.DeviceInfoOptions.AppSpecificAddress;
            }
            return result;
        }

        /// <summary>
        /// Walks the items in order and keeps that order in the Hawk fragment. Sections become Hawk
        /// sections with their entries copied by label and value, top-level entries are copied
        /// directly, and items of any other type are skipped.
        /// </summary>
        internal static Hawk.TypeDefinitions.DeviceInfoFragment ToHawk(PlugIn.DeviceInfoFragment deviceInfoFragment)
        {
            Hawk.TypeDefinitions.DeviceInfoFragment result = new Hawk.TypeDefinitions.DeviceInfoFragment();

            foreach (PlugIn.DeviceInfoFragment.InfoItem infoItem in deviceInfoFragment.InfoItems)
            {
                if (infoItem is PlugIn.DeviceInfoFragment.InfoSection)
                {
                    var infoSection = (PlugIn.DeviceInfoFragment.InfoSection)infoItem;
                    // The section is added to the result before its entries are filled in;
                    // AddEntry then fills the same object already held in the list.
                    var section = new Hawk.TypeDefinitions.DeviceInfoFragment.InfoSection(infoSection.Label);
                    result.InfoItems.Add(section);
                    foreach (var infoEntry in infoSection.Entries)
                    {
                        section.AddEntry(infoEntry.Label, infoEntry.Value);
                    }
                }
                if (infoItem is PlugIn.DeviceInfoFragment.InfoEntry)
                {
                    var infoEntry = (PlugIn.DeviceInfoFragment.InfoEntry)infoItem;
                    result.InfoItems.Add(new Hawk.TypeDefinitions.DeviceInfoFragment.InfoEntry(infoEntry.Label, infoEntry.Value));
                }
            }

            return result;
        }

        /// <summary>
        /// Only the three compare flags are tested; any other Hawk bits are dropped, and an input
        /// with none of them gives zero.
        /// </summary>
        internal static PlugIn.CompareDeviceOptions ToSdk(Hawk.TypeDefinitions.CompareDeviceOptions compareDeviceOptions)
        {
            PlugIn.CompareDeviceOptions result = 0;
            if (compareDeviceOptions.HasFlag(Hawk.TypeDefinitions.CompareDeviceOptions.CompareApplicationProgram))
            {
                result |= PlugIn.CompareDeviceOptions.CompareApplicationProgram;
            }
            if (compareDeviceOptions.HasFlag(Hawk.TypeDefinitions.CompareDeviceOptions.CompareGroupCommunication))
            {
                result |= PlugIn.CompareDeviceOptions.CompareGroupCommunication;
            }
            if (compareDeviceOptions.HasFlag(Hawk.TypeDefinitions.CompareDeviceOptions.CompareParameters))
            {
                result |= PlugIn.CompareDeviceOptions.CompareParameters;
            }
            return result;
        }

        /// <summary>
        /// Returns null when either argument is null. Otherwise the image segments are converted
        /// and the procedure bytes are decoded into SDK load controls.
        /// </summary>
        internal static DownloadProcedure ToSdk(Device device, Hawk.TypeDefinitions.ImageAndProcedure imageAndProcedure)
        {
            if (imageAndProcedure == null || device == null)
            {
                return null;
            }

            DownloadProcedure downloadProcedure = new DownloadProcedure(device);
            downloadProcedure.ImageSegments.AddRange(ToSdk(imageAndProcedure.Image));

            // Decoding depends on the mask version of the device's application program, so
            // Hardware2Program and its ApplicationProgram must be present.
            LoadControlsProcessor processor = new LoadControlsProcessor(device.Hardware2Program.ApplicationProgram.MaskVersion.Id);
            // One buffer is reused for every record and overwritten on each pass.
            byte[] adm1Record = new byte[LoadControl.Adm1RecordLength];
            // Steps through the data one record at a time. If the length is not a whole multiple
            // of the record length, the final Array.Copy runs past the end of the source and
            // throws ArgumentException. Example: with record length R and data of length 3R,
            // records start at 0, R and 2R.
            for (int i = 0; i < imageAndProcedure.Procedure.Data.Length; i += LoadControl.Adm1RecordLength)
            {
                Array.Copy(imageAndProcedure.Procedure.Data, i, adm1Record, 0, LoadControl.Adm1RecordLength);
                Element xmlLoadControl = processor.ProcessLoadControl(adm1Record, LdCtrlProcType.Adm);
                // Records the processor does not turn into an element are skipped, not added as
                // empty entries.
                if (xmlLoadControl != null)
                {
                    downloadProcedure.LoadControls.Add(ToSdk(xmlLoadControl, adm1Record));
                }
            }
            return downloadProcedure;
        }

        /// <summary>
        /// Converts to <see cref="DownloadProcedure"/>. Due to precompiled loadcontrol data resolves the loadcontrols on the new applicationprogram.
        /// </summary>
        internal static DownloadProcedure ToSdk(Cyteza.Ets.Sdk.Product.ApplicationProgram applicationProgram, Hawk.TypeDefinitions.ImageAndProcedure imageAndProcedure)
        {
            // There is no null guard here, unlike the device overload: imageAndProcedure, its
            // Image and its Procedure must all be non-null. The procedure is built on the given
            // application program rather than on a device.
            DownloadProcedure downloadProcedure = new DownloadProcedure(applicationProgram);
            downloadProcedure.ImageSegments.AddRange(ToSdk(imageAndProcedure.Image));

            // Records are decoded against the mask version of the program passed in, not one taken
            // from a device.
            LoadControlsProcessor processor = new LoadControlsProcessor(applicationProgram.MaskVersion.Id);
            byte[] adm1Record = new byte[LoadControl.Adm1RecordLength];
            // Same record-by-record decoding as the device overload, with the same requirement
            // that the data length be a multiple of the record length.
            for (int i = 0; i < imageAndProcedure.Procedure.Data.Length; i += LoadControl.Adm1RecordLength)
            {
                Array.Copy(imageAndProcedure.Procedure.Data, i, adm1Record, 0, LoadControl.Adm1RecordLength);
                Element xmlLoadControl = processor.ProcessLoadControl(adm1Record, LdCtrlProcType.Adm);
                if (xmlLoadControl != null)
                {
                    downloadProcedure.LoadControls.Add(ToSdk(xmlLoadControl, adm1Record));
                }
            }
            return downloadProcedure;
        }

        /// <summary>
        /// Decodes only a procedure's load-control bytes. No image segments are added, so
        /// ImageSegments stays as the DownloadProcedure constructor leaves it. procedure and its
        /// Data must be non-null.
        /// </summary>
        internal static DownloadProcedure ToSdk(Device device, Hawk.TypeDefinitions.Procedure procedure)
        {
            DownloadProcedure downloadProcedure = new DownloadProcedure(device);

            LoadControlsProcessor processor = new LoadControlsProcessor(device.Hardware2Program.ApplicationProgram.MaskVersion.Id);
            byte[] adm1Record = new byte[LoadControl.Adm1RecordLength];
            for (int i = 0; i < procedure.Data.Length; i += LoadControl.Adm1RecordLength)
            {
                Array.Copy(procedure.Data, i, adm1Record, 0, LoadControl.Adm1RecordLength);
                Element xmlLoadControl = processor.ProcessLoadControl(adm1Record, LdCtrlProcType.Adm);
                if (xmlLoadControl != null)
                {
                    downloadProcedure.LoadControls.Add(ToSdk(xmlLoadControl, adm1Record));
                }
            }
            return downloadProcedure;
        }
                
        /// <summary>
        /// Chooses the SDK load-control class from the runtime type of the decoded element. The
        /// checks run in the order written, the first match returns, and an element of any type not
        /// listed throws ArgumentException.
        /// </summary>
        private static LoadControl ToSdk(Element xmlLoadControl, byte[] adm1Record)
        {
            if (xmlLoadControl is LdCtrlAbsSegment)
            {
                return new AbsSegment(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlClearCachedObjectTypes)
            {
                return new ClearCachedObjectTypes(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlClearLCFilterTable)
            {
                return new ClearLCFilterTable(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlCompareMem)
            {
                return new CompareMem(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlCompareProp)
            {
                return new CompareProp(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlCompareRelMem)
            {
                return new CompareRelMem(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlConnect)
            {
                return new Connect(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlDeclarePropDesc)
            {
                return new DeclarePropDesc(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlDelay)
            {
                return new Delay(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlDisconnect)
            {
                return new Disconnect(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlInvokeFunctionProp)
            {
                return new InvokeFunctionProp(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlLoad)
            {
                return new Load(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlLoadCompleted)
            {
                return new LoadCompleted(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlLoadImageMem)
            {
                return new LoadImageMem(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlLoadImageProp)
            {
                return new LoadImageProp(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlLoadImageRelMem)
            {
                return new LoadImageRelMem(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlMapError)
            {
                return new MapError(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlMaxLength)
            {
                return new MaxLength(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlProgressText)
            {
                return new ProgressText(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlReadFunctionProp)
            {
                return new ReadFunctionProp(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlRelSegment)
            {
                return new RelSegment(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlRestart)
            {
                return new Restart(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlSetControlVariable)
            {
                return new SetControlVariable(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlTaskCtrl1)
            {
                return new TaskCtrl1(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlTaskCtrl2)
            {
                return new TaskCtrl2(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlTaskPtr)
            {
                return new TaskPtr(xmlLoadControl);
            }
            // TaskSegment is the only class that also receives the raw ADM1 record bytes alongside
            // the decoded element.
            if (xmlLoadControl is LdCtrlTaskSegment)
            {
                return new TaskSegment(xmlLoadControl, adm1Record);
            }
            if (xmlLoadControl is LdCtrlUnload)
            {
                return new Unload(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlWriteMem)
            {
                return new WriteMem(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlWriteProp)
            {
                return new WriteProp(xmlLoadControl);
            }
            if (xmlLoadControl is LdCtrlWriteRelMem)
            {
                return new WriteRelMem(xmlLoadControl);
            }

            throw new ArgumentException("Unsupported type");
        }
        /// <summary>
        /// Treats the input as a single value, not a flag set. Two options map to SDK values;
        /// UnlockDevice and FullUnloadNetworkConfiguration are rejected with an "unsupported
        /// option" message, and any other value throws without one.
        /// </summary>
        internal static PlugIn.UnloadDeviceOptions ToSdk(Hawk.TypeDefinitions.UnloadDeviceOptions unloadDeviceOptions)
        {
            switch (unloadDeviceOptions)
            {
                case Hawk.TypeDefinitions.UnloadDeviceOptions.FullUnloadApplicationProgram:
                    return PlugIn.UnloadDeviceOptions.UnloadApplicationProgram;

                case Hawk.TypeDefinitions.UnloadDeviceOptions.MustBeInProgrammingMode:
                    return PlugIn.UnloadDeviceOptions.DeviceMustBeInProgrammingMode;

                case Hawk.TypeDefinitions.UnloadDeviceOptions.UnlockDevice:
                case Hawk.TypeDefinitions.UnloadDeviceOptions.FullUnloadNetworkConfiguration:
                    throw new ArgumentOutOfRangeException("unloadDeviceOptions", "unsupported option");

                default:
                    throw new ArgumentOutOfRangeException("unloadDeviceOptions");
            }
        }

        /// <summary>
        /// Extension on the SDK reconstruction operation that maps Compare, Reconstruct and Update
        /// by name; anything else throws ArgumentOutOfRangeException.
        /// </summary>
        internal static Hawk.TypeDefinitions.ReconstructDeviceOperation ToHawk(this Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation operation)
        {
            switch (operation)
            {
                case Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation.Compare:
                    return Hawk.TypeDefinitions.ReconstructDeviceOperation.Compare;

                case Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation.Reconstruct:
                    return Hawk.TypeDefinitions.ReconstructDeviceOperation.Reconstruct;

                case Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation.Update:
                    return Hawk.TypeDefinitions.ReconstructDeviceOperation.Update;

                default:
                    throw new ArgumentOutOfRangeException("operation");
            }

        }

        /// <summary>
        /// Inverse of the mapping above for the same three operations, with the same exception for
        /// any other value.
        /// </summary>
        internal static Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation ToSdk(this Hawk.TypeDefinitions.ReconstructDeviceOperation operation)
        {
            switch (operation)
            {
                case Hawk.TypeDefinitions.ReconstructDeviceOperation.Compare:
                    return Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation.Compare;

                case Hawk.TypeDefinitions.ReconstructDeviceOperation.Reconstruct:
                    return Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation.Reconstruct;

                case Hawk.TypeDefinitions.ReconstructDeviceOperation.Update:
                    return Cyteza.Ets.Sdk.Reconstruction.ReconstructDeviceOperation.Update;

                default:
                    throw new ArgumentOutOfRangeException("operation");
            }

        }
    }
}
