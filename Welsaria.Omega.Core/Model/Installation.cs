/*
 * An installation (a project): its domains (buildings, floors, rooms, zones, panels ...), lines,
 * devices, links, scenes and group addresses, and named blobs (data stored with the project by
 * the application). A domain keeps its children in order, its outline (Shape) on the plan of its
 * floor and, for a floor, the plan picture.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Library.Products;

namespace Welsaria.Omega.Core.Model
{
    public enum DomainType
    {
        Building,
        Floor,
        Room,
        Area,
        Functional,
        SecondaryFunctional,
        Panel,
        Cabinet,
        TechnicalRoom,
        MainTechnicalRoom,
        Zone,
        ZONE = Zone,
        Office,
        Meter,
        Category,
        Function,
        Line,
        Static,
        Sector,
    }

    public enum CytezaMediumType
    {
        Tp,
        Net,
        Tp1 = Tp,
        Ip = Net,
    }

    /// <summary>
    /// A wire from a panel to a load: the panel's function (breaker or module channel) that feeds it.
    /// </summary>
    public class PanelConnector
    {
        public int Id { get; set; } = Ids.Next();

        [JsonIgnore]
        public Domain Domain { get; set; }
        public BusFunction Function { get; set; }
        public PowerDevice Load { get; set; }

        /// <summary>
        /// The load the connector feeds; with onlyPlaced, none when the load is no longer in the
        /// installation.
        /// </summary>
        public IReadOnlyCollection<PowerDevice> GetPowerDevices(bool onlyPlaced = false) =>
            Load == null || (onlyPlaced && Load.Domain == null) ? new PowerDevice[0] : new[] { Load };
    }

    public class Domain
    {
        public int Id { get; set; } = Ids.Next();
        public string Name { get; set; }
        public string Description { get; set; }
        public DomainType DomainType { get; set; }

        [JsonIgnore]
        public Domain Parent { get; set; }

        [JsonIgnore]
        public Installation Installation { get; set; }
        public List<Domain> Children { get; } = new List<Domain>();
        public List<AbstractDevice> Devices { get; } = new List<AbstractDevice>();
        public List<PanelConnector> PanelConnectors { get; } = new List<PanelConnector>();

        /// <summary>
        /// The outline on the floor plan: "kind|x,y;x,y;..." (kind rect or poly).
        /// </summary>
        public string Shape { get; set; }

        /// <summary>
        /// The encoded picture of the domain (a floor's plan), or null.
        /// </summary>
        public byte[] Image { get; set; }

        public byte[] GetImage() => Image;

        public void SetImage(byte[] image)
        {
            Image = image;
            if (Installation != null)
                Installation.IsDirty = true;
        }

        public IReadOnlyCollection<Domain> GetChildren() => Children;
        public IReadOnlyCollection<BusDevice> GetBusDevices() => Devices.OfType<BusDevice>().ToList();
        public IReadOnlyCollection<BusDevice> GetBusDevices(BusType busType) => Devices.OfType<BusDevice>().Where(d => busType.Includes(d.BusType)).ToList();
        public IReadOnlyCollection<PowerDevice> GetPowerDevices() => Devices.OfType<PowerDevice>().ToList();

        /// <summary>
        /// The loads fed by this domain as a panel.
        /// </summary>
        public IReadOnlyCollection<PowerDevice> GetAssociatedPowerDevices() =>
            Installation?.GetDevices(DeviceType.Load).OfType<PowerDevice>().Where(l => l.Panel == this).ToList() ?? new List<PowerDevice>();

        /// <summary>
        /// Whether the domain is this one or lies within it.
        /// </summary>
        public bool Contains(Domain domain)
        {
            for (var d = domain; d != null; d = d.Parent)
                if (d == this)
                    return true;
            return false;
        }

        /// <summary>
        /// The links drawn in this domain (or one within it) or with a member whose device sits in it.
        /// </summary>
        public IReadOnlyCollection<Link> GetLinks() =>
            Installation?.Links.Where(l => Contains(l.Domain) || l.GetMembers().Any(m => Contains(m.Function?.GetDevice()?.Domain))).ToList() ?? new List<Link>();

        /// <summary>
        /// The names from the top domain down to this one (or its parent), joined by the separator.
        /// </summary>
        public string GetShortPath(bool includeSelf, string separator)
        {
            var names = new List<string>();
            for (var domain = includeSelf ? this : Parent; domain != null; domain = domain.Parent)
                names.Insert(0, domain.Name);
            return string.Join(separator, names);
        }

        public string GetPath(bool includeSelf, string separator) => GetShortPath(includeSelf, separator);
    }

    public class Line
    {
        public int Id { get; set; } = Ids.Next();
        public string Name { get; set; }

        /// <summary>
        /// The line address, area * 16 + line (1.1 is 17).
        /// </summary>
        public int Address { get; set; }
        public CytezaMediumType MainMediumType { get; set; }

        [JsonIgnore]
        public Installation Installation { get; set; }

        public IReadOnlyCollection<BusDevice> GetDevices() =>
            Installation?.GetBusDevices().Where(d => d.Line == this).ToList() ?? new List<BusDevice>();

        /// <summary>
        /// The devices of one segment (0: every segment) of the given bus.
        /// </summary>
        public IReadOnlyCollection<BusDevice> GetDevices(int segment, BusType busType) =>
            GetDevices().Where(d => d.BusType == busType && (segment == 0 || d.Segment == segment)).ToList();

        public void Save()
        {
            if (Installation != null)
                Installation.IsDirty = true;
        }
    }

    public partial class Installation
    {
        private readonly Dictionary<string, byte[]> _blobs = new Dictionary<string, byte[]>();

        /// <summary>
        /// The installation that is open.
        /// </summary>
        public static Installation Instance { get; set; }

        public string Name { get; set; }

        [JsonIgnore]
        public bool IsDirty { get; set; }
        public List<Domain> Domains { get; } = new List<Domain>();
        public List<Line> Lines { get; } = new List<Line>();

        /// <summary>
        /// The links drawn on the plans (direct, group ... links).
        /// </summary>
        public List<Link> Links { get; } = new List<Link>();

        /// <summary>
        /// The scenes; each has its own link (LinkType.Scene) that is not among Links.
        /// </summary>
        public List<Scene> Scenes { get; } = new List<Scene>();

        /// <summary>
        /// The functional domains (groups of functions with a name), each a link that is not
        /// among Links.
        /// </summary>
        public List<Link> FunctionalLinks { get; } = new List<Link>();
        public List<GroupAddress> GroupAddresses { get; } = new List<GroupAddress>();

        public IEnumerable<Domain> GetAllDomains()
        {
            var pending = new Stack<Domain>(Domains);
            while (pending.Count > 0)
            {
                var domain = pending.Pop();
                yield return domain;
                foreach (var child in domain.Children)
                    pending.Push(child);
            }
        }

        /// <summary>
        /// Every link: those of the plans, of the scenes and of the functional domains.
        /// </summary>
        public IEnumerable<Link> AllLinks() => Links.Concat(Scenes.Select(s => s.Link)).Concat(FunctionalLinks);

        public Link GetLink(int id) => AllLinks().FirstOrDefault(l => l.Id == id);

        public IReadOnlyCollection<Scene> GetScenes() => Scenes;

        public IReadOnlyCollection<Link> GetFunctionalLinks() => FunctionalLinks;

        public IReadOnlyCollection<Domain> GetBuildings() => Domains.Where(d => d.DomainType == DomainType.Building).ToList();

        public IReadOnlyCollection<Domain> GetPanels(DomainType type = DomainType.Panel) => GetAllDomains().Where(d => d.DomainType == type).ToList();

        public IReadOnlyCollection<AbstractDevice> GetDevices() => GetAllDomains().SelectMany(d => d.Devices).ToList();

        public IReadOnlyCollection<AbstractDevice> GetDevices(DeviceType type) =>
            GetDevices().Where(d => type == DeviceType.Load ? d is PowerDevice : d is BusDevice).ToList();

        public IReadOnlyCollection<BusDevice> GetBusDevices() => GetDevices().OfType<BusDevice>().ToList();

        public IReadOnlyCollection<BusDevice> GetBusDevices(BusType busType) => GetBusDevices().Where(d => busType.Includes(d.BusType)).ToList();

        public IReadOnlyCollection<Line> GetLines() => Lines;

        /// <summary>
        /// The group addresses. onlyUnforced keeps the computed ones alone; the others leave out
        /// the supervision addresses, the forced ones or those of external links when false.
        /// </summary>
        public IReadOnlyCollection<GroupAddress> GetGroupAddresses(bool onlyUnforced, bool includeSupervision = true, bool includeForced = true, bool includeExternal = true) =>
            GroupAddresses.Where(a =>
                (!onlyUnforced || !a.IsForced) &&
                (includeSupervision || !a.IsSupervision) &&
                (includeForced || !a.IsForced) &&
                (includeExternal || a.Link?.LinkType != LinkType.External)).ToList();

        /// <summary>
        /// The blob stored under the name, or null.
        /// </summary>
        public byte[] GetBlob(string name) => _blobs.TryGetValue(name, out var value) ? value : null;

        public void SaveBlob(string name, byte[] value)
        {
            _blobs[name] = value;
            IsDirty = true;
            DatabaseFactory.Write(this);
        }

        public bool DeleteBlob(string name)
        {
            if (!_blobs.Remove(name))
                return false;
            IsDirty = true;
            DatabaseFactory.Write(this);
            return true;
        }

        /// <summary>
        /// Writes the model and the blobs to the open project database.
        /// </summary>
        public void Save()
        {
            DatabaseFactory.Write(this);
            IsDirty = false;
        }

        [JsonIgnore]
        public IReadOnlyDictionary<string, byte[]> Blobs => _blobs;
    }
}
