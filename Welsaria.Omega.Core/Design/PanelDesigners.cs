/*
 * Operations of the panel screens: panels (switchboards) and the wires from a panel to its loads,
 * extension modules of panel actuators, Modbus devices and their addresses, and the adaptation
 * of an actuator output to a load. An output of a product can offer several functions (channels
 * drawn at the same place of the product); one of them is visible at a time, and adapting the
 * output to a load shows the one that can drive it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public enum DesignCheckResult
    {
        Ok,
        AddressAlreadyUsed,
    }

    public static partial class DomainDesigner
    {
        /// <summary>
        /// A new panel (switchboard) in the building.
        /// </summary>
        public static Domain CreatePanel(Domain building, string name) => CreateChild(building, name, DomainType.Panel);

        /// <summary>
        /// A Modbus device with the lowest address (from 1) that no Modbus device of the
        /// installation holds.
        /// </summary>
        public static BusDevice CreateModbusDevice(Domain domain, CatalogProduct product, string name)
        {
            var device = NewDevice(product, name);
            var used = new HashSet<int>((domain?.Installation?.GetBusDevices() ?? new List<BusDevice>())
                .Select(d => d.PhysicalDevice).OfType<ModbusDevice>().Select(m => m.Address));
            int address = 1;
            while (used.Contains(address))
                address++;
            device.PhysicalDevice = new ModbusDevice { Address = address };
            return Add(domain, device);
        }

        /// <summary>
        /// A load has no devices of its own: it is taken out with its wires.
        /// </summary>
        public static void DeleteDevice(Domain domain, PowerDevice load, bool deleteChildren) =>
            DeleteDevice(domain, (AbstractDevice)load, deleteChildren);

        /// <summary>
        /// Removes the wires from panels to the device (to the load, or from its functions).
        /// </summary>
        private static void DeletePanelConnectors(AbstractDevice device)
        {
            var installation = device.Installation;
            if (installation == null)
                return;
            foreach (var panel in installation.GetAllDomains().ToList())
                foreach (var connector in panel.PanelConnectors.Where(c => c.Load == device || c.Function?.Device == device).ToList())
                    PanelDesigner.DeletePanelConnector(panel, connector);
        }

        /// <summary>
        /// Hides each function whose channel sits at the place of an earlier channel of the
        /// product: an output shows one of its functions at a time.
        /// </summary>
        private static void ShowOneFunctionPerOutput(BusDevice device)
        {
            var places = new HashSet<Tuple<int, int>>();
            foreach (var function in device.Functions.Where(f => f.Channel?.Col != null && f.Channel.Row != null))
                function.IsVisible = places.Add(Tuple.Create(function.Channel.Col.Value, function.Channel.Row.Value));
        }
    }

    /// <summary>
    /// Extension modules of panel actuators: each sits behind its master, in a chain.
    /// </summary>
    public static class OptimusDesigner
    {
        /// <summary>
        /// The master's channels meant for extension modules are named "optimus.ext{position}.…".
        /// </summary>
        private static readonly Regex ExtensionChannel = new Regex(@"^optimus\.ext(\d+)\.");

        /// <summary>
        /// The extension modules of the master, by their place in its chain.
        /// </summary>
        public static IReadOnlyCollection<BusDevice> GetExtensions(BusDevice master)
        {
            var id = master?.PhysicalDevice?.DeviceId;
            if (id == null)
                return new List<BusDevice>();
            var devices = master.Installation?.GetBusDevices() ?? master.Domain?.GetBusDevices() ?? new List<BusDevice>();
            return devices.Where(d => d.PhysicalDevice is ExtensionDevice e && e.MasterId == id)
                .OrderBy(d => ((ExtensionDevice)d.PhysicalDevice).Position).ToList();
        }

        /// <summary>
        /// How many modules the master takes: the places its extension channels name.
        /// </summary>
        public static int GetMaxExtensionsCount(BusDevice master) =>
            master?.Functions.Select(f => ExtensionChannel.Match(f.Channel?.Id ?? string.Empty))
                .Where(m => m.Success).Select(m => m.Groups[1].Value).Distinct().Count() ?? 0;
    }

    public static partial class PanelDesigner
    {
        /// <summary>
        /// A new wire from the panel, connected to nothing yet.
        /// </summary>
        public static PanelConnector CreatePanelConnector(Domain panel)
        {
            var connector = new PanelConnector { Domain = panel };
            panel.PanelConnectors.Add(connector);
            DomainDesigner.ModifyDomain(panel);
            return connector;
        }

        /// <summary>
        /// The wire feeds the load (from its function, once it has one).
        /// </summary>
        public static void CreateConnection(PanelConnector connector, PowerDevice load)
        {
            connector.Load = load;
            Connect(connector);
        }

        /// <summary>
        /// The wire comes from the function (and drives its load, once it has one).
        /// </summary>
        public static void CreateConnection(PanelConnector connector, BusFunction function)
        {
            connector.Function = function;
            Connect(connector);
        }

        private static void Connect(PanelConnector connector)
        {
            if (connector.Load != null && connector.Function != null && !connector.Load.ConnectedFunctions.Contains(connector.Function))
                connector.Load.ConnectedFunctions.Add(connector.Function);
            DomainDesigner.ModifyDomain(connector.Domain);
        }
    }

    public static partial class PowerDesigner
    {
        /// <summary>
        /// As IsConnectable; without allowAdaptedFunction a function that another function of its
        /// output would have to replace is not connectable.
        /// </summary>
        public static ConnectabilityStatus IsConnectable(PowerDevice load, IFunction function, bool allowAdaptedFunction)
        {
            var status = IsConnectable(load, function);
            return status == ConnectabilityStatus.ConnectableButNeedsAdaptedFunction && !allowAdaptedFunction ? ConnectabilityStatus.NotConnectable : status;
        }

        /// <summary>
        /// Shows, at the function's output, the function that can drive the load (the function
        /// itself when it can) and hides the others; throws when none can.
        /// </summary>
        public static BusFunction AdaptFunctionToPowerDevice(BusFunction function, PowerDevice load)
        {
            var output = OutputFunctions(function);
            var adapted = output.FirstOrDefault(f => CanDrive(f, load))
                ?? throw new InvalidOperationException($"No function of the output of {function.Name} can drive {load.Name}.");
            foreach (var other in output)
                other.IsVisible = other == adapted;
            BusFunctionDesigner.ModifyBusFunction(adapted);
            return adapted;
        }

        /// <summary>
        /// Copies the function's parameter values onto the same-named parameters of the load.
        /// </summary>
        public static void ApplyToPowerDevice(BusFunction function, PowerDevice load)
        {
            foreach (var parameter in load.Parameters)
            {
                var source = function.Parameters.FirstOrDefault(p => p.Definition?.Id == parameter.Definition?.Id);
                if (source != null)
                    parameter.Value = source.Value;
            }
            load.Save();
        }

        /// <summary>
        /// Whether the function receives a datapoint type the load's channel takes.
        /// </summary>
        internal static bool CanDrive(IFunction function, PowerDevice load) => Drives(function.Direction, function.GetDatapoints(), load);

        /// <summary>
        /// Whether a function of the channel could drive the load.
        /// </summary>
        internal static bool CanDrive(Channel channel, PowerDevice load) => Drives(AbstractFunction.DirectionOf(channel), channel.GetDatapoints(), load);

        private static bool Drives(FunctionDirection direction, IEnumerable<Datapoint> datapoints, PowerDevice load)
        {
            var loadTypes = load.GetDatapoints().Select(d => d.MainCC?.DPT).ToList();
            return direction != FunctionDirection.Input && datapoints.Where(d => !d.IsOutput).Any(d => loadTypes.Contains(d.MainCC?.DPT));
        }

        /// <summary>
        /// The functions of the device whose channels sit at the place of the function's channel
        /// (the function alone when its channel has no place).
        /// </summary>
        internal static IReadOnlyList<BusFunction> OutputFunctions(BusFunction function)
        {
            var channel = function.Channel;
            if (channel?.Col == null || channel.Row == null || function.BusDevice == null)
                return new[] { function };
            return function.BusDevice.Functions.Where(f => f.Channel?.Col == channel.Col && f.Channel.Row == channel.Row).ToList();
        }
    }

    /// <summary>
    /// Addresses of Modbus devices (1 to 247 on a line).
    /// </summary>
    public static class ModbusDeviceDesigner
    {
        public static DesignCheckResult CheckAddressFree(BusDevice device, int address) =>
            (device.Installation?.GetBusDevices() ?? new List<BusDevice>())
                .Any(d => d != device && (d.PhysicalDevice as ModbusDevice)?.Address == address)
                ? DesignCheckResult.AddressAlreadyUsed : DesignCheckResult.Ok;

        public static void UpdateAddress(BusDevice device, int address)
        {
            ((ModbusDevice)device.PhysicalDevice).Address = address;
            BusDeviceDesigner.ModifyDevice(device);
        }
    }

    public static partial class InstallationDesigner
    {
        public static Domain CreateBuilding(Installation installation, string name) => CreateBuilding(installation, name, null);
    }

    public static partial class SModeDeviceDesigner
    {
        /// <summary>
        /// Gives the device the address on its line and segment.
        /// </summary>
        public static void UpdateIA(BusDevice device, int ia) => UpdateIA(device, device.Line, device.Segment, ia);
    }
}
