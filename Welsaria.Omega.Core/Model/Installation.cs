/*
 * An installation (a project): its domains (buildings, floors, rooms, panels ...), lines, devices,
 * links and group addresses, and named blobs (data stored with the project by the application).
 */
using System.Collections.Generic;
using System.Linq;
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
        Panel,
        Cabinet,
        TechnicalRoom,
        MainTechnicalRoom,
    }

    public enum CytezaMediumType
    {
        Tp,
        Net,
    }

    public class Domain
    {
        private static int _lastId;

        public int Id { get; set; } = System.Threading.Interlocked.Increment(ref _lastId);
        public string Name { get; set; }
        public string Description { get; set; }
        public DomainType DomainType { get; set; }
        public Domain Parent { get; set; }
        public Installation Installation { get; set; }
        public List<Domain> Children { get; } = new List<Domain>();
        public List<AbstractDevice> Devices { get; } = new List<AbstractDevice>();

        public IReadOnlyCollection<Domain> GetChildren() => Children;
        public IReadOnlyCollection<BusDevice> GetBusDevices() => Devices.OfType<BusDevice>().ToList();
        public IReadOnlyCollection<BusDevice> GetBusDevices(BusType busType) => Devices.OfType<BusDevice>().Where(d => d.BusType == busType).ToList();
        public IReadOnlyCollection<PowerDevice> GetPowerDevices() => Devices.OfType<PowerDevice>().ToList();

        /// <summary>
        /// The links whose members sit in this domain.
        /// </summary>
        public IReadOnlyCollection<Link> GetLinks() =>
            Installation?.Links.Where(l => l.Domain == this || l.GetMembers().Any(m => m.Function?.Device?.Domain == this)).ToList() ?? new List<Link>();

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
    }

    public class Line
    {
        private static int _lastId;

        public int Id { get; set; } = System.Threading.Interlocked.Increment(ref _lastId);
        public string Name { get; set; }

        /// <summary>
        /// The line address, area * 16 + line (1.1 is 17).
        /// </summary>
        public int Address { get; set; }
        public CytezaMediumType MainMediumType { get; set; }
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

    public class Installation
    {
        private readonly Dictionary<string, byte[]> _blobs = new Dictionary<string, byte[]>();

        /// <summary>
        /// The installation that is open.
        /// </summary>
        public static Installation Instance { get; set; }

        public string Name { get; set; }
        public bool IsDirty { get; set; }
        public List<Domain> Domains { get; } = new List<Domain>();
        public List<Line> Lines { get; } = new List<Line>();
        public List<Link> Links { get; } = new List<Link>();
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

        public IReadOnlyCollection<Domain> GetBuildings() => Domains.Where(d => d.DomainType == DomainType.Building).ToList();

        public IReadOnlyCollection<Domain> GetPanels(DomainType type = DomainType.Panel) => GetAllDomains().Where(d => d.DomainType == type).ToList();

        public IReadOnlyCollection<AbstractDevice> GetDevices() => GetAllDomains().SelectMany(d => d.Devices).ToList();

        public IReadOnlyCollection<AbstractDevice> GetDevices(DeviceType type) =>
            GetDevices().Where(d => type == DeviceType.Load ? d is PowerDevice : d is BusDevice).ToList();

        public IReadOnlyCollection<BusDevice> GetBusDevices() => GetDevices().OfType<BusDevice>().ToList();

        public IReadOnlyCollection<BusDevice> GetBusDevices(BusType busType) => GetBusDevices().Where(d => d.BusType == busType).ToList();

        public IReadOnlyCollection<Line> GetLines() => Lines;

        /// <summary>
        /// The group addresses; without supervision the supervision addresses are left out.
        /// </summary>
        public IReadOnlyCollection<GroupAddress> GetGroupAddresses(bool includeSupervision) =>
            GroupAddresses.Where(a => includeSupervision || !a.IsSupervision).ToList();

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

        public IReadOnlyDictionary<string, byte[]> Blobs => _blobs;
    }
}
