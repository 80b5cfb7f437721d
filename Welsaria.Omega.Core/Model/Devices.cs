/*
 * Devices of an installation: bus devices (with channels, parameters and a preset) and power
 * devices (loads) that bus functions drive. Every device sits in a domain and has a place (a map)
 * on each floor plan it is drawn on. Bus devices on the twisted-pair or IP bus carry their
 * addressing (line, segment, individual address) in an SModeDevice. A load is the one function of
 * its own, so it can be a member of links and scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Library.WidgetTypes;

namespace Welsaria.Omega.Core.Model
{
    public interface IDatabaseObject
    {
        void Save();
    }

    public enum DeviceType
    {
        BusDevice,
        Bus = BusDevice,
        Load,
    }

    [Flags]
    public enum BusDeviceBusState
    {
        Update = 0,
        Dirty = 1,
        Discovered = 2,
        Missing = 4,
        ApplySceneProgramming = 8,
        ApplyPowerConstraintsProgramming = 16,
    }

    /// <summary>
    /// The place of a device on a floor plan.
    /// </summary>
    public class DeviceMap
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public abstract class AbstractDevice : IDatabaseObject, IDatabaseObjectWithIntId
    {
        public int Id { get; set; } = Ids.Next();
        public string Name { get; set; }

        [JsonIgnore]
        public Domain Domain { get; set; }
        public int DomainId => Domain?.Id ?? 0;
        public CatalogProduct CatalogProduct { get; set; }
        public string PresetId { get; set; }
        public List<BusParameter> Parameters { get; } = new List<BusParameter>();

        /// <summary>
        /// The place of the device on each floor it is drawn on, by domain id.
        /// </summary>
        public Dictionary<int, DeviceMap> Maps { get; } = new Dictionary<int, DeviceMap>();

        [JsonIgnore]
        public Installation Installation => Domain?.Installation;

        public IReadOnlyCollection<BusParameter> GetParameters(bool allowParameterWithoutEntity = false) =>
            Parameters.Where(p => allowParameterWithoutEntity || p.Definition != null).ToList();

        public abstract IReadOnlyCollection<IFunction> GetAllFunctions();

        public IReadOnlyCollection<Link> GetLinks() =>
            Installation?.AllLinks().Where(l => l.GetMembers().Any(m => m.Function?.GetDevice() == this)).ToList() ?? new List<Link>();

        /// <summary>
        /// The device's place on the domain's plan (the plan of the floor holding the domain);
        /// null when it has none there.
        /// </summary>
        public DeviceMap GetMap(Domain domain)
        {
            for (var d = domain; d != null; d = d.Parent)
                if (Maps.TryGetValue(d.Id, out var map))
                    return map;
            return null;
        }

        public void SetMap(Domain domain, double x, double y)
        {
            Maps[(domain ?? Domain)?.Id ?? 0] = new DeviceMap { X = x, Y = y };
            Save();
        }

        /// <summary>
        /// Places the device on the plan of its own domain.
        /// </summary>
        public void SetMap(double x, double y) => SetMap(Domain, x, y);

        /// <summary>
        /// Takes the device out of its domain.
        /// </summary>
        public void Delete()
        {
            var installation = Installation;
            Domain?.Devices.Remove(this);
            Domain = null;
            if (installation != null)
                installation.IsDirty = true;
        }

        /// <summary>
        /// Marks the installation as changed.
        /// </summary>
        public void Save()
        {
            if (Installation != null)
                Installation.IsDirty = true;
        }
    }

    /// <summary>
    /// The bus addressing of a device: its line, segment and individual address on the line.
    /// </summary>
    public class SModeDevice
    {
        public Line Line { get; set; }
        public int Segment { get; set; }
        public int Ia { get; set; }
    }

    public class BusDevice : AbstractDevice
    {
        public BusType BusType { get; set; }

        [JsonIgnore]
        public Product Product => CatalogProduct?.Product;

        /// <summary>
        /// The commercial reference chosen for the device (its range, design and colour); null
        /// takes the catalog product's first one.
        /// </summary>
        public ProductReference Reference { get; set; }
        public BusDevice Master { get; set; }
        public BusDeviceBusState BusState { get; set; } = BusDeviceBusState.Dirty;
        public List<BusFunction> Functions { get; } = new List<BusFunction>();

        /// <summary>
        /// The addressing of the device (an SModeDevice), or null for buses without one.
        /// </summary>
        public SModeDevice PhysicalDevice { get; set; }

        [JsonIgnore]
        public Line Line => PhysicalDevice?.Line;

        [JsonIgnore]
        public int Segment => PhysicalDevice?.Segment ?? 0;

        public bool IsRepeater() => CatalogProduct?.Role == DeviceRole.Repeater;

        public override IReadOnlyCollection<IFunction> GetAllFunctions() => Functions;

        public IReadOnlyCollection<BusFunction> GetFunctions() => Functions.Where(f => f.IsVisible).ToList();

        public BusFunction GetFunction(int id) => Functions.FirstOrDefault(f => f.Id == id);

        /// <summary>
        /// The function of the given channel of the product.
        /// </summary>
        public BusFunction GetFunction(string channelId) => Functions.FirstOrDefault(f => f.Channel?.Id == channelId);

        public void SetBusState(BusDeviceBusState state)
        {
            BusState = state;
            Save();
        }

        /// <summary>
        /// The group addresses of the device's functions; without supervision the supervision
        /// addresses are left out.
        /// </summary>
        public IReadOnlyCollection<GroupAddress> GetGroupAddresses(bool includeSupervision) =>
            Installation?.GroupAddresses.Where(a => a.Device == this && (includeSupervision || !a.IsSupervision)).ToList()
            ?? new List<GroupAddress>();

        /// <summary>
        /// The widget groups of the product for the supervision, each named after the device.
        /// </summary>
        public IReadOnlyCollection<SelectedWidgetGroup> GetSelectedWidgetGroups(SupervisionType supervision) =>
            (Product?.WidgetGroups ?? new List<WidgetGroup>()).Where(g => g.Supervision == supervision)
                .Select(g => new SelectedWidgetGroup { WidgetGroupId = g.Id, FinalName = Name + " - " + LocalizationManager.Label(g) })
                .ToList();
    }

    public enum ConnectabilityStatus
    {
        IsConnectable,
        Connectable = IsConnectable,
        ConnectableButNeedsAdaptedFunction,
        NoPower,
        NotConnectable,
    }

    public partial class PowerDevice : AbstractDevice, IFunction
    {
        /// <summary>
        /// The power product (the kind of load) of the library.
        /// </summary>
        public Product Product { get; set; }

        /// <summary>
        /// The panel (electrical board) that feeds the load; null when none does.
        /// </summary>
        public Domain Panel { get; set; }

        /// <summary>
        /// The bus functions that drive this load.
        /// </summary>
        public List<BusFunction> ConnectedFunctions { get; } = new List<BusFunction>();

        [JsonIgnore]
        public bool IsConnected => ConnectedFunctions.Count > 0;

        public IReadOnlyCollection<BusFunction> GetConnectedFunctions() => ConnectedFunctions;

        public IReadOnlyCollection<PanelConnector> GetPanelConnectors() =>
            Installation?.GetAllDomains().SelectMany(d => d.PanelConnectors).Where(c => c.Load == this).ToList()
            ?? new List<PanelConnector>();

        public override IReadOnlyCollection<IFunction> GetAllFunctions() => new IFunction[] { this };

        /// <summary>
        /// A load is its own function.
        /// </summary>
        public IReadOnlyCollection<IFunction> GetFunctions() => GetAllFunctions();

        [JsonIgnore]
        public Channel Channel => Product?.Channels.FirstOrDefault();

        [JsonIgnore]
        public AbstractDevice Device => this;

        [JsonIgnore]
        public FunctionType FunctionType => FunctionType.Power;

        /// <summary>
        /// A load is driven: it receives.
        /// </summary>
        [JsonIgnore]
        public FunctionDirection Direction => FunctionDirection.Output;

        /// <summary>
        /// The presets the load can take: those of its channel type, else of its product.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyList<ChannelTypePreset> Presets =>
            Channel?.Type?.Presets.Count > 0 ? Channel.Type.Presets : (IReadOnlyList<ChannelTypePreset>)Product?.Presets ?? new ChannelTypePreset[0];

        [JsonIgnore]
        public ChannelTypePreset Preset => Presets.FirstOrDefault(p => p.Id == PresetId);

        string IFunction.PresetId
        {
            get => PresetId ?? "None";
            set => PresetId = value == "None" ? null : value;
        }

        [JsonIgnore]
        public bool IsLinked => IsInLink();

        public AbstractDevice GetDevice() => this;

        public IReadOnlyCollection<Datapoint> GetDatapoints(Func<Datapoint, bool> filter = null) =>
            (Channel?.GetDatapoints() ?? new List<Datapoint>()).Where(d => filter == null || filter(d)).ToList();

        public BusParameter GetParameter(string id, bool allowParameterWithoutEntity = false) =>
            GetParameters(allowParameterWithoutEntity).FirstOrDefault(p => p.Definition?.Id == id);

        IReadOnlyCollection<Link> IFunction.GetLinks() => FunctionFilter.LinksOf(Installation, this);

        public bool IsInLink() => FunctionFilter.LinksOf(Installation, this).Count > 0;

        public bool IsInLink(LinkType exceptType) => FunctionFilter.LinksOf(Installation, this).Any(l => l.LinkType != exceptType);
    }
}
