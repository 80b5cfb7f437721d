/*
 * Operations on domains, buildings, functional domains, loads and panels: creating, ordering,
 * copying and deleting them, placing devices on plans, and the small rules on loads (which bus
 * function may drive them, their dynamic icon).
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public static partial class DomainDesigner
    {
        /// <summary>
        /// A new last child of the domain: a floor in a building, a room in a floor, unless the
        /// type is given.
        /// </summary>
        public static Domain CreateChild(Domain parent, string name, DomainType? type)
        {
            var child = new Domain
            {
                Name = name,
                DomainType = type ?? (parent.DomainType == DomainType.Building ? DomainType.Floor : DomainType.Room),
                Parent = parent,
                Installation = parent.Installation,
            };
            parent.Children.Add(child);
            ModifyDomain(parent);
            return child;
        }

        /// <summary>
        /// Deletes the child domain with everything in it: its devices (out of their links), its
        /// sub-domains and the links drawn in it.
        /// </summary>
        public static void DeleteChild(Domain parent, Domain child)
        {
            var installation = parent.Installation;
            foreach (var domain in new[] { child }.Concat(GetAllChildren(child)).ToList())
            {
                foreach (var device in domain.Devices.ToList())
                    DeleteDevice(domain, device, true);
                if (installation != null)
                    foreach (var link in installation.Links.Where(l => l.Domain == domain).ToList())
                        LinkDesigner.DeleteLink(domain, link);
            }
            parent.Children.Remove(child);
            child.Parent = null;
            ModifyDomain(parent);
        }

        /// <summary>
        /// Moves the domain just before its sibling.
        /// </summary>
        public static void MoveBefore(Domain domain, Domain sibling) => Move(domain, sibling, 0);

        /// <summary>
        /// Moves the domain just after its sibling.
        /// </summary>
        public static void MoveAfter(Domain domain, Domain sibling) => Move(domain, sibling, 1);

        /// <summary>
        /// A load of the product placed in the domain, with the product's parameters.
        /// </summary>
        public static PowerDevice CreatePowerDevice(Domain domain, Product product, string name)
        {
            var load = new PowerDevice { Name = name, Product = product };
            foreach (var definition in product?.Parameters ?? new List<Library.ParameterTypes.ParameterDefinition>())
                load.Parameters.Add(new BusParameter(definition, load));
            return Add(domain, load);
        }

        /// <summary>
        /// A copy of the load (product, name, preset and parameter values) in the domain.
        /// </summary>
        public static PowerDevice CopyPowerDevice(Domain domain, PowerDevice load)
        {
            var copy = CreatePowerDevice(domain, load.Product, load.Name);
            copy.PresetId = load.PresetId;
            foreach (var parameter in copy.Parameters)
                parameter.Value = load.Parameters.FirstOrDefault(p => p.Definition?.Id == parameter.Definition?.Id)?.Value ?? parameter.Value;
            return copy;
        }

        private static void Move(Domain domain, Domain sibling, int offset)
        {
            var siblings = domain.Parent?.Children ?? domain.Installation?.Domains;
            if (siblings == null || !siblings.Contains(sibling) || domain == sibling)
                return;
            siblings.Remove(domain);
            siblings.Insert(siblings.IndexOf(sibling) + offset, domain);
            ModifyDomain(domain);
        }
    }

    public static partial class InstallationDesigner
    {
        public static Domain CreateBuilding(Installation installation, string name, string description)
        {
            var building = new Domain { Name = name, Description = description, DomainType = DomainType.Building, Installation = installation };
            installation.Domains.Add(building);
            installation.IsDirty = true;
            return building;
        }

        /// <summary>
        /// Deletes the building with its floors, their devices and links.
        /// </summary>
        public static void DeleteBuilding(Installation installation, Domain building)
        {
            foreach (var child in building.Children.ToList())
                DomainDesigner.DeleteChild(building, child);
            foreach (var device in building.Devices.ToList())
                DomainDesigner.DeleteDevice(building, device, true);
            installation.Domains.Remove(building);
            installation.IsDirty = true;
        }

        /// <summary>
        /// A functional domain: a named group of functions, held as a link of its own.
        /// </summary>
        public static Link CreateFunctionalDomain(Installation installation, string name)
        {
            var link = new Link { Name = name, LinkType = LinkType.Functional, Installation = installation };
            installation.FunctionalLinks.Add(link);
            installation.IsDirty = true;
            return link;
        }

        public static void DeleteFunctionalDomain(Installation installation, Link link)
        {
            installation.FunctionalLinks.Remove(link);
            installation.GroupAddresses.RemoveAll(a => a.LinkId == link.Id);
            installation.IsDirty = true;
        }

        /// <summary>
        /// Keeps every supervision address as it is: they become forced.
        /// </summary>
        public static void ForceSupervisionGroupAddresses()
        {
            var installation = GetInstallation();
            foreach (var address in installation.GroupAddresses.Where(a => a.IsSupervision))
                address.IsForced = true;
            installation.IsDirty = true;
        }

        /// <summary>
        /// Drops every forced address: each link's computed addresses apply again.
        /// </summary>
        public static void ResetForcedGroupAddresses()
        {
            var installation = GetInstallation();
            installation.GroupAddresses.RemoveAll(a => a.IsForced && !a.IsSupervision);
            foreach (var address in installation.GroupAddresses.Where(a => a.IsSupervision))
                address.IsForced = false;
            installation.IsDirty = true;
        }
    }

    public static partial class BusDeviceDesigner
    {
        /// <summary>
        /// The model of the device's reference, else of its catalog product.
        /// </summary>
        public static string Model(BusDevice device) => device.Reference?.Model ?? device.CatalogProduct?.Model;

        /// <summary>
        /// Sets the bus state; with notify the installation records the change.
        /// </summary>
        public static void SetBusState(BusDevice device, BusDeviceBusState state, bool notify)
        {
            device.BusState = state;
            if (notify)
                device.Save();
        }
    }

    public static partial class BusFunctionDesigner
    {
        /// <summary>
        /// Applies the preset to a bus function or to a load; with a processor the values are
        /// staged in it and committed.
        /// </summary>
        public static void ApplyPreset(IFunction function, Library.ChannelTypes.ChannelTypePreset preset, ActivationProcessor proc = null, bool apply = true)
        {
            if (function is BusFunction busFunction)
                ApplyPreset(busFunction, preset, proc, apply);
            else if (function is PowerDevice load)
                ApplyPreset(load, preset, proc, apply);
        }

        /// <summary>
        /// Records a change of the function: its device needs to be programmed again.
        /// </summary>
        public static void ModifyBusFunction(BusFunction function)
        {
            if (function?.BusDevice != null)
                BusDeviceDesigner.ModifyDevice(function.BusDevice);
        }
    }

    public static partial class PowerDesigner
    {
        /// <summary>
        /// Whether the bus function can drive the load: it must receive (an output or two-way
        /// function) a datapoint type the load's channel takes. When another function of its
        /// output can, the function needs adapting (AdaptFunctionToPowerDevice).
        /// </summary>
        public static ConnectabilityStatus IsConnectable(PowerDevice load, IFunction function)
        {
            if (function == null || load == null)
                return ConnectabilityStatus.NotConnectable;
            if (load.Channel == null)
                return ConnectabilityStatus.NoPower;
            if (CanDrive(function, load))
                return ConnectabilityStatus.IsConnectable;
            return function is BusFunction busFunction && OutputFunctions(busFunction).Any(f => CanDrive(f, load))
                ? ConnectabilityStatus.ConnectableButNeedsAdaptedFunction : ConnectabilityStatus.NotConnectable;
        }

        /// <summary>
        /// Feeds the load from the panel (null: from none).
        /// </summary>
        public static void SetPanel(PowerDevice load, Domain panel)
        {
            load.Panel = panel;
            load.Save();
        }
    }

    public static class DeviceDesigner
    {
        public static void SetMap(AbstractDevice device, double x, double y) => device.SetMap(x, y);

        public static void ModifyDevice(AbstractDevice device)
        {
            if (device is BusDevice busDevice)
                BusDeviceDesigner.ModifyDevice(busDevice);
            else
                device.Save();
        }

        /// <summary>
        /// A load shows the icon of its preset when the presets of its channel type have icons.
        /// </summary>
        public static bool SupportsDynamicIcon(PowerDevice load) =>
            load?.Channel?.Type?.Presets.Any(p => p.Icon?.ImageMedium != null) == true;

        public static Icon GetDynamicIcon(PowerDevice load) => load.Preset?.Icon ?? load.Product?.Icon;
    }

    public static class FunctionDesigner
    {
        /// <summary>
        /// The business of the function's channel type; "other" when it names none.
        /// </summary>
        public static string GetBusinessCategory(IFunction function) =>
            string.IsNullOrEmpty(function?.Channel?.Type?.BusinessCategory) ? "other" : function.Channel.Type.BusinessCategory;
    }

    public static partial class PanelDesigner
    {
        /// <summary>
        /// Unwires the load: the connector leaves the panel and the function no longer drives it.
        /// </summary>
        public static void DeletePanelConnector(Domain panel, PanelConnector connector)
        {
            panel.PanelConnectors.Remove(connector);
            if (connector.Load != null && connector.Function != null)
                connector.Load.ConnectedFunctions.Remove(connector.Function);
            DomainDesigner.ModifyDomain(panel);
        }
    }

    public static partial class SModeDeviceDesigner
    {
        /// <summary>
        /// Gives the device the lowest free address of its line (a device without a line keeps
        /// none).
        /// </summary>
        public static void UpdateIA(BusDevice device)
        {
            if (device.Line == null)
                return;
            device.PhysicalDevice.Ia = 0;
            UpdateIA(device, device.Line, device.Segment, GetFreeAddress(device.Line));
        }
    }
}
