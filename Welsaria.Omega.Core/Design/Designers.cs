/*
 * Operations on the installation model: creating and copying devices, applying presets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public static partial class DomainDesigner
    {
        public static BusDevice CreateBusDevice(Domain domain, CatalogProduct product, string name) =>
            Add(domain, NewDevice(product, name));

        public static BusDevice CreateZigbeeDevice(Domain domain, CatalogProduct product, string name, int? networkAddress) =>
            Add(domain, NewDevice(product, name));

        public static BusDevice CreateCytezaDevice(Domain domain, CatalogProduct product, string name, Line line, int segment, int? ia = null)
        {
            var device = NewDevice(product, name);
            device.PhysicalDevice = new SModeDevice { Line = line, Segment = segment, Ia = ia ?? 0 };
            return Add(domain, device);
        }

        /// <summary>
        /// An extension sits on the line of its master.
        /// </summary>
        public static BusDevice CreateExtensionDevice(Domain domain, CatalogProduct product, string name, BusDevice master, ActivationProcessor proc = null)
        {
            var device = NewDevice(product, name);
            device.Master = master;
            if (master?.PhysicalDevice is SModeDevice address)
                device.PhysicalDevice = new ExtensionDevice
                {
                    Line = address.Line,
                    Segment = address.Segment,
                    MasterId = address.DeviceId,
                    Position = OptimusDesigner.GetExtensions(master).Count + 1,
                };
            return Add(domain, device);
        }

        public static BusDevice CopyBusDevice(Domain domain, BusDevice device) =>
            Add(domain, Copy(device, device.Line, device.Segment));

        public static IEnumerable<Domain> GetAllChildren(Domain domain)
        {
            foreach (var child in domain.Children)
            {
                yield return child;
                foreach (var grandChild in GetAllChildren(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Takes the device out of the installation, with its link memberships and the wires
        /// from panels to it; a physical deletion takes its extension modules with it.
        /// </summary>
        public static void DeleteDevice(Domain domain, AbstractDevice device, bool isPhysicalDeletion)
        {
            if (isPhysicalDeletion && device is BusDevice master)
                foreach (var extension in OptimusDesigner.GetExtensions(master))
                    DeleteDevice(extension.Domain, extension, true);
            DeletePanelConnectors(device);
            foreach (var link in device.GetLinks())
                foreach (var function in link.GetMembers().Select(m => m.Function).Where(f => f.Device == device).ToList())
                    link.RemoveMember(function);
            device.Delete();
            if (isPhysicalDeletion && device is BusDevice busDevice)
                busDevice.PhysicalDevice = null;
            ModifyDomain(domain);
        }

        public static void MoveDevice(Domain target, AbstractDevice device)
        {
            device.Domain?.Devices.Remove(device);
            Add(target, device);
        }

        public static void ModifyDomain(Domain domain)
        {
            if (domain?.Installation != null)
                domain.Installation.IsDirty = true;
        }

        public static BusDevice CopyZigbeeDevice(Domain domain, BusDevice device) =>
            Add(domain, Copy(device, null, 0));

        public static BusDevice CopyCytezaDevice(Domain domain, BusDevice device, Line line, int segment) =>
            Add(domain, Copy(device, line, segment));

        private static BusDevice NewDevice(CatalogProduct product, string name)
        {
            var device = new BusDevice
            {
                Name = name,
                CatalogProduct = product,
                BusType = product.BusType,
            };
            var definitions = product.Product;
            if (definitions != null)
            {
                device.Parameters.AddRange(definitions.Parameters.Select(d => new BusParameter(d, device)));
                foreach (var channel in definitions.Channels)
                    device.Functions.Add(new BusFunction { Name = LocalizationManager.Label(channel), Channel = channel, Device = device });
                ShowOneFunctionPerOutput(device);
            }
            return device;
        }

        /// <summary>
        /// The copy takes the source's product, name, preset and parameter values, not its address.
        /// </summary>
        private static BusDevice Copy(BusDevice source, Line line, int segment)
        {
            var copy = NewDevice(source.CatalogProduct, source.Name);
            if (line != null)
                copy.PhysicalDevice = new SModeDevice { Line = line, Segment = segment };
            copy.PresetId = source.PresetId;
            foreach (var parameter in copy.Parameters)
                parameter.Value = source.Parameters.FirstOrDefault(p => p.Definition?.Id == parameter.Definition?.Id)?.Value ?? parameter.Value;
            for (int i = 0; i < copy.Functions.Count && i < source.Functions.Count; i++)
            {
                copy.Functions[i].Name = source.Functions[i].Name;
                copy.Functions[i].Preset = source.Functions[i].Preset;
            }
            return copy;
        }

        private static T Add<T>(Domain domain, T device) where T : AbstractDevice
        {
            device.Domain = domain;
            domain?.Devices.Add(device);
            device.Save();
            return device;
        }
    }

    public static partial class BusDeviceDesigner
    {
        /// <summary>
        /// Sets the preset of the device (null: none) and puts the preset's values on its
        /// parameters; null preset puts the defaults. With a processor the values are staged in it,
        /// and committed when apply is set.
        /// </summary>
        public static void ApplyPreset(BusDevice device, ChannelTypePreset preset, ActivationProcessor proc, bool apply)
        {
            device.PresetId = preset?.Id;
            PresetValues.Apply(device.Parameters, preset, proc, apply);
        }

        public static bool IsLineCoupler(BusDevice device) => IsLineCoupler(device?.CatalogProduct);
        public static bool IsLineCoupler(CatalogProduct product) => product?.Role == DeviceRole.LineCoupler;
        public static bool IsIpCoupler(BusDevice device) => IsIpCoupler(device?.CatalogProduct);
        public static bool IsIpCoupler(CatalogProduct product) => product?.Role == DeviceRole.IpCoupler;

        /// <summary>
        /// A device is configured once its programming on the bus is up to date.
        /// </summary>
        public static bool IsConfigured(BusDevice device) => device.BusState == BusDeviceBusState.Update;

        public static void SetBusState(BusDevice device, BusDeviceBusState state) => device.SetBusState(state);

        /// <summary>
        /// Records a change of the device: it needs to be programmed again.
        /// </summary>
        public static void ModifyDevice(BusDevice device) => SetBusState(device, BusDeviceBusState.Dirty);
    }

    public static partial class BusFunctionDesigner
    {
        public static void ApplyPreset(BusFunction function, ChannelTypePreset preset, ActivationProcessor proc, bool apply)
        {
            function.Preset = preset;
            PresetValues.Apply(function.Parameters, preset, proc, apply);
        }

        public static void ApplyPreset(PowerDevice load, ChannelTypePreset preset, ActivationProcessor proc, bool apply)
        {
            load.PresetId = preset?.Id;
            PresetValues.Apply(load.Parameters, preset, proc, apply);
        }
    }

    public static partial class PowerDesigner
    {
        /// <summary>
        /// Copies the load's parameter values onto the same-named parameters of the function.
        /// </summary>
        public static void ApplyToBusFunction(PowerDevice load, BusFunction function, ActivationProcessor proc)
        {
            foreach (var parameter in function.Parameters)
            {
                var source = load.Parameters.FirstOrDefault(p => p.Definition?.Id == parameter.Definition?.Id);
                if (source == null)
                    continue;
                if (proc != null)
                    proc.GetProcessingParameter(parameter).Value = source.Value;
                else
                    parameter.Value = source.Value;
            }
        }
    }

    public static partial class InstallationDesigner
    {
        public static Installation GetInstallation() => Installation.Instance;

        public static Line CreateLine(Installation installation, int address)
        {
            var line = new Line { Address = address, Name = LineDesigner.AddressToString(address), Installation = installation };
            installation.Lines.Add(line);
            installation.IsDirty = true;
            return line;
        }

        /// <summary>
        /// Removes the line; its devices lose their addressing.
        /// </summary>
        public static void DeleteLine(Installation installation, Line line)
        {
            foreach (var device in line.GetDevices())
                device.PhysicalDevice = null;
            installation.Lines.Remove(line);
            installation.IsDirty = true;
        }

        public static void DeleteAllGroupAddresses(Installation installation)
        {
            installation.GroupAddresses.Clear();
            installation.IsDirty = true;
        }

        /// <summary>
        /// Points every device at the library's current entry of its product.
        /// </summary>
        public static void SyncWithLibrary(Installation installation)
        {
            foreach (var device in installation.GetDevices())
                device.CatalogProduct = LibraryManager.Find(device.CatalogProduct?.ProductId) ?? device.CatalogProduct;
        }

        /// <summary>
        /// The links that do not join an input with an output.
        /// </summary>
        public static IEnumerable<Link> CheckLinkComplete(Installation installation) =>
            installation.Links.Where(l => !l.IsComplete).ToList();

        /// <summary>
        /// Each function whose data type differs from that of the link's first member, with its link.
        /// </summary>
        public static IEnumerable<Tuple<IFunction, Link>> CheckFunctionCompatible(Installation installation)
        {
            foreach (var link in installation.Links)
            {
                var functions = link.GetMembers().Select(m => m.Function).OfType<AbstractFunction>().ToList();
                foreach (var function in functions.Skip(1).Where(f => f.DataType != functions[0].DataType))
                    yield return Tuple.Create<IFunction, Link>(function, link);
            }
        }

        /// <summary>
        /// The ids of the loads that no bus function drives.
        /// </summary>
        public static IEnumerable<int> CheckPowerConnected(Installation installation) =>
            installation.GetDevices(DeviceType.Load).OfType<PowerDevice>().Where(l => !l.IsConnected).Select(l => l.Id).ToList();

        /// <summary>
        /// The ids of the loads whose driving functions sit in no link.
        /// </summary>
        public static IEnumerable<int> CheckPowerLinked(Installation installation) =>
            installation.GetDevices(DeviceType.Load).OfType<PowerDevice>()
                .Where(l => !l.ConnectedFunctions.Any(f => installation.Links.Any(k => k.GetMembers().Any(m => m.Function == f))))
                .Select(l => l.Id).ToList();
    }

    public static partial class LinkDesigner
    {
        public static void DeleteLink(Domain domain, Link link)
        {
            var installation = domain?.Installation ?? link.Domain?.Installation;
            if (installation == null)
                return;
            installation.Links.Remove(link);
            installation.GroupAddresses.RemoveAll(a => a.LinkId == link.Id);
            installation.IsDirty = true;
        }
    }

    /// <summary>
    /// Individual addresses of devices on twisted-pair lines.
    /// </summary>
    public static partial class SModeDeviceDesigner
    {
        public static void UpdateIA(BusDevice device, Line line, int segment, int ia)
        {
            device.PhysicalDevice = new SModeDevice { Line = line, Segment = segment, Ia = ia };
            BusDeviceDesigner.ModifyDevice(device);
        }

        /// <summary>
        /// A repeater takes the given address on segment 1 of its line.
        /// </summary>
        public static void ApplyRepeater(BusDevice repeater, int ia) => UpdateIA(repeater, repeater.Line, 1, ia);

        /// <summary>
        /// A coupler is addressed area.line.0 on segment 1.
        /// </summary>
        public static void ApplyLineCoupler(BusDevice coupler) => UpdateIA(coupler, coupler.Line, 1, 0);

        /// <summary>
        /// The number of other devices of the line that hold the address (0: free).
        /// </summary>
        public static int CheckAddressFree(BusDevice device, Line line, int ia) =>
            line.GetDevices().Count(d => d != device && (d.PhysicalDevice as SModeDevice)?.Ia == ia);

        /// <summary>
        /// The lowest device address (from 1) that no device of the line holds.
        /// </summary>
        public static int GetFreeAddress(Line line)
        {
            var used = new HashSet<int>(line.GetDevices().Select(d => (d.PhysicalDevice as SModeDevice)?.Ia ?? 0));
            int ia = 1;
            while (used.Contains(ia))
                ia++;
            return ia;
        }
    }

    public static partial class LineDesigner
    {
        /// <summary>
        /// "1.2" gives 18 (area * 16 + line).
        /// </summary>
        public static int StringToAddress(string address)
        {
            var parts = address.Split('.');
            return int.Parse(parts[0]) * 16 + int.Parse(parts[1]);
        }

        public static string AddressToString(int address) => $"{address / 16}.{address % 16}";

        /// <summary>
        /// The current drawn by the devices of a segment, power supplies left out.
        /// </summary>
        public static double GetSegmentConsumption(Line line, int segment) =>
            line.GetDevices().Where(d => d.Segment == segment && d.CatalogProduct?.Role != DeviceRole.PowerSupply)
                .Sum(d => d.CatalogProduct?.Consumption ?? 0);
    }

    public static class Tp1PowerSupplyDeviceDesigner
    {
        /// <summary>
        /// The number of power supplies of the segment (0: the segment has none).
        /// </summary>
        public static int CheckSegmentFree(Line line, int segment) =>
            line.GetDevices().Count(d => d.Segment == segment && d.CatalogProduct?.Role == DeviceRole.PowerSupply);

        /// <summary>
        /// The current a power supply delivers, in mA.
        /// </summary>
        public static double GetPower(BusDevice powerSupply) => GetPower(powerSupply?.CatalogProduct);

        public static double GetPower(CatalogProduct powerSupply) => powerSupply?.Consumption ?? 0;
    }

    internal static class PresetValues
    {
        public static void Apply(IEnumerable<BusParameter> parameters, ChannelTypePreset preset, ActivationProcessor proc, bool apply)
        {
            foreach (var parameter in parameters)
            {
                string value = parameter.Definition?.DefaultValue;
                if (preset != null && parameter.Definition?.Id != null && preset.Values.TryGetValue(parameter.Definition.Id, out var presetValue))
                    value = presetValue;
                if (proc != null)
                    proc.GetProcessingParameter(parameter).Value = value;
                else
                    parameter.Value = value;
            }
            if (apply)
                proc?.Commit();
        }
    }
}
