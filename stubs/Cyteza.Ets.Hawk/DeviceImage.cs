/*
 * STAND-IN (bus stack): the standard memory image of a device and the reconstruction services for
 * plug-ins. The image is the absolute segments of the device's application program with the
 * device's parameter values written in at their offsets; the procedure connects, loads each
 * segment, restarts the device and disconnects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.Xml.ObjectModel;
using Device = Cyteza.Ets.ObjectModel.Project.Device;
using ResourceLocation = Cyteza.Ets.Hawk.TypeDefinitions.ResourceLocation;

namespace Cyteza.Ets.Hawk.DeagleImpl
{
    /// <summary>The data provider over the object model's database (its root).</summary>
    public class DataProviderDeagle : IDataProvider
    {
        public DataProviderDeagle(Root database)
        {
        }
    }
}

namespace Cyteza.Ets.Hawk.Impl
{
    public class DeviceImage
    {
        /// <summary>The interpreter of load-control records (ADM1).</summary>
        internal static readonly Guid Adm1Interpreter = new Guid("A708ADE0-C76F-11D3-B261-00104B091E6B");

        private readonly IDataProvider _dataProvider;

        public DeviceImage(IDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public ImageAndProcedure CreateStdImage(DomObject deviceObject, IDeviceDescriptor deviceDescriptor, DeviceAccessType deviceAccessType, int options)
        {
            var device = (Device)deviceObject;
            ApplicationProgram program = device.Hardware2Program?.ApplicationProgram;
            if (program == null)
            {
                throw new InvalidOperationException(device + " has no application program.");
            }
            var segments = new List<HawkImageSegment>();
            var controls = new List<Element> { new LdCtrlConnect() };
            foreach (ApplicationAbsoluteSegment segment in program.AbsoluteSegments.OfType<ApplicationAbsoluteSegment>())
            {
                byte[] data = new byte[segment.Size];
                Array.Copy(segment.Data ?? new byte[0], data, Math.Min(data.Length, segment.Data?.Length ?? 0));
                foreach (var parameter in device.ParameterInstanceRefs)
                {
                    if (parameter.ParameterReference.Parameter is MemoryParameter memoryParameter && memoryParameter.CodeSegment == segment)
                    {
                        WriteValue(data, memoryParameter, parameter.Value);
                    }
                }
                segments.Add(new HawkImageSegment
                {
                    Location = new ResourceLocation { AddressSpace = AddressSpace.std_mem, StartAddress = segment.Address },
                    Data = data,
                    Mask = Enumerable.Repeat((byte)0xFF, data.Length).ToArray()
                });
                controls.Add(new LdCtrlLoadImageMem { AddressSpace = LdCtrlMemAddrSpace.StandardMemory, Address = segment.Address, Size = segment.Size });
            }
            controls.Add(new LdCtrlRestart());
            controls.Add(new LdCtrlDisconnect());
            var processor = new LoadControlsProcessor(program.MaskVersion?.Name);
            const int length = LoadControlsProcessor.RecordLength;
            var procedure = new byte[(controls.Count + 2) * length];
            for (int i = 0; i < controls.Count; i++)
            {
                Array.Copy(processor.ProcessLoadControl(controls[i]), 0, procedure, (i + 1) * length, length);
            }
            procedure[(controls.Count + 1) * length] = 0xFF;
            return new ImageAndProcedure { Image = segments.ToArray(), Procedure = new Procedure { Data = procedure, Interpreter = Adm1Interpreter } };
        }

        /// <summary>Writes a parameter value (a number) at the parameter's offset and bit offset, in the size of its type.</summary>
        private static void WriteValue(byte[] data, MemoryParameter parameter, object value)
        {
            int sizeInBit = (int)((parameter.ParameterType as ParameterTypeNumber)?.SizeInBit
                                  ?? (uint)((parameter.ParameterType as ParameterTypeRestriction)?.SizeInBit ?? 8));
            if (!long.TryParse(Convert.ToString(value), out long number))
            {
                return;
            }
            for (int bit = 0; bit < sizeInBit; bit++)
            {
                int position = (int)(parameter.Offset * 8 + parameter.BitOffset + bit);
                int index = position / 8;
                if (index >= data.Length)
                {
                    return;
                }
                int mask = 0x80 >> (position % 8);
                bool set = ((number >> (sizeInBit - 1 - bit)) & 1) != 0;
                data[index] = (byte)(set ? data[index] | mask : data[index] & ~mask);
            }
        }
    }
}

namespace Cyteza.Ets.Hawk
{
    /// <summary>Reconstruction of devices through a plug-in.</summary>
    public class HawkReconstructionSupport
    {
        /// <summary>The image the device should have: its standard image, as the plug-in changes it before a download.</summary>
        public HawkImageSegment[] ConstructDeviceImage(IDataProvider dataProvider, DomObject device, IDeviceDescriptor deviceDescriptor, DeviceAccessType deviceAccessType, IReconstructionImpl implementation)
        {
            ImageAndProcedure image = new Impl.DeviceImage(dataProvider).CreateStdImage(device, deviceDescriptor, deviceAccessType, 0);
            implementation.HandlePreDownloadProcedure(image);
            return image.Image;
        }

        /// <summary>Reads the device's image in the passes the plug-in specifies, until it says the last one.</summary>
        public HawkImageSegment[] ReadDeviceImageByPlugin(IDataProvider dataProvider, string applicationProgramId, IDeviceDescriptor deviceDescriptor, DeviceAccessType deviceAccessType, DeviceManagement deviceManagement, IReconstructionImpl implementation)
        {
            var read = new List<HawkImageSegment>();
            while (true)
            {
                Tuple<ImageAndProcedure, bool, ushort> pass = implementation.ReconstructionHelper.StdSpecifyNextImageRead(dataProvider, applicationProgramId, deviceDescriptor, deviceAccessType, read.ToArray());
                implementation.HandleMultiPassProcedure(pass.Item1);
                foreach (HawkImageSegment segment in pass.Item1.Image ?? new HawkImageSegment[0])
                {
                    read.Add(new HawkImageSegment
                    {
                        Location = segment.Location,
                        Data = deviceManagement.ReadMemory(Xml.ObjectModel.ResourceAddrSpace.StandardMemory, segment.Location.StartAddress, (uint)segment.Data.Length),
                        Mask = segment.Mask
                    });
                }
                implementation.ReconstructionHelper.SetProgressPercent(pass.Item3);
                if (pass.Item2)
                {
                    return read.ToArray();
                }
            }
        }

        public void ReconstructDeviceByPlugin(IDataProvider dataProvider, DomObject device, IDeviceDescriptor deviceDescriptor, DeviceAccessType deviceAccessType, HawkImageSegment[] imageRead, ReconstructDeviceOperation operation, IReconstructionImpl implementation)
        {
            implementation.ReconstructionHelper.StdReconstructDevice(dataProvider, device, deviceDescriptor, deviceAccessType, imageRead, operation);
        }
    }
}
