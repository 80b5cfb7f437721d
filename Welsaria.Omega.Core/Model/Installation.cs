/*
 * An installation (a project): its domains, lines, devices and links, and named blobs (text
 * stored with the project by the application).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welsaria.Omega.Core.Model
{
    public enum DomainType
    {
        Building,
        Floor,
        Room,
        Area,
        Functional,
        Line,
        Panel,
        Cabinet,
    }

    public class Domain
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public string Description { get; set; }
        public DomainType DomainType { get; set; }
        public Domain Parent { get; set; }
        public Installation Installation { get; set; }
        public List<Domain> Children { get; } = new List<Domain>();
        public List<AbstractDevice> Devices { get; } = new List<AbstractDevice>();

        public IReadOnlyCollection<Domain> GetChildren() => Children;
        public IReadOnlyCollection<BusDevice> GetBusDevices() => Devices.OfType<BusDevice>().ToList();
        public IReadOnlyCollection<PowerDevice> GetPowerDevices() => Devices.OfType<PowerDevice>().ToList();
    }

    public class Line
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public int Number { get; set; }
        public Installation Installation { get; set; }

        public IReadOnlyCollection<BusDevice> GetDevices() =>
            Installation?.GetBusDevices().Where(d => d.Line == this).ToList() ?? new List<BusDevice>();
    }

    public class Installation
    {
        private readonly Dictionary<string, string> _blobs = new Dictionary<string, string>();

        /// <summary>
        /// The installation that is open.
        /// </summary>
        public static Installation Instance { get; set; }

        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public bool IsDirty { get; set; }
        public List<Domain> Domains { get; } = new List<Domain>();
        public List<Line> Lines { get; } = new List<Line>();
        public List<Link> Links { get; } = new List<Link>();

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

        public IReadOnlyCollection<AbstractDevice> GetDevices() => GetAllDomains().SelectMany(d => d.Devices).ToList();
        public IReadOnlyCollection<BusDevice> GetBusDevices() => GetDevices().OfType<BusDevice>().ToList();
        public IReadOnlyCollection<Line> GetLines() => Lines;

        /// <summary>
        /// The blob stored under the name, or null.
        /// </summary>
        public string GetBlob(string name) => _blobs.TryGetValue(name, out var value) ? value : null;

        public void SaveBlob(string name, string value)
        {
            _blobs[name] = value;
            IsDirty = true;
        }

        public bool DeleteBlob(string name)
        {
            IsDirty |= _blobs.ContainsKey(name);
            return _blobs.Remove(name);
        }

        public IReadOnlyCollection<string> GetBlobNames() => _blobs.Keys.ToList();
    }
}
