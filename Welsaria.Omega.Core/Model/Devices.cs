/*
 * Devices of an installation: bus devices (with channels, parameters and a preset) and power
 * devices (loads) that bus functions drive. Every device sits in a domain. Bus devices on the
 * twisted-pair or IP bus carry their addressing (line, segment, individual address) in an
 * SModeDevice.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;

namespace Welsaria.Omega.Core.Model
{
    public interface IDatabaseObject
    {
        void Save();
    }

    public enum DeviceType
    {
        BusDevice,
        Load,
    }

    public enum BusDeviceBusState
    {
        Update,
        Dirty,
        Discovered,
        Missing,
        ApplySceneProgramming,
        ApplyPowerConstraintsProgramming,
    }

    public abstract class AbstractDevice : IDatabaseObject
    {
        private static int _lastId;

        public int Id { get; set; } = System.Threading.Interlocked.Increment(ref _lastId);
        public string Name { get; set; }
        public Domain Domain { get; set; }
        public int DomainId => Domain?.Id ?? 0;
        public CatalogProduct CatalogProduct { get; set; }
        public string PresetId { get; set; }
        public List<BusParameter> Parameters { get; } = new List<BusParameter>();

        public Installation Installation => Domain?.Installation;

        public IReadOnlyCollection<Link> GetLinks() =>
            Installation?.Links.Where(l => l.GetMembers().Any(m => m.Function?.Device == this)).ToList() ?? new List<Link>();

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
        public Product Product => CatalogProduct?.Product;
        public BusDevice Master { get; set; }
        public BusDeviceBusState BusState { get; set; } = BusDeviceBusState.Dirty;
        public List<BusFunction> Functions { get; } = new List<BusFunction>();

        /// <summary>
        /// The addressing of the device (an SModeDevice), or null for buses without one.
        /// </summary>
        public object PhysicalDevice { get; set; }

        public Line Line => (PhysicalDevice as SModeDevice)?.Line;
        public int Segment => (PhysicalDevice as SModeDevice)?.Segment ?? 0;

        public bool IsRepeater() => CatalogProduct?.Role == DeviceRole.Repeater;

        public IReadOnlyCollection<IFunction> GetAllFunctions() => Functions;

        public IReadOnlyCollection<BusFunction> GetFunctions() => Functions.Where(f => f.IsVisible).ToList();

        public BusFunction GetFunction(int id) => Functions.FirstOrDefault(f => f.Id == id);
    }

    public class PowerDevice : AbstractDevice
    {
        public List<Preset> Presets { get; } = new List<Preset>();

        /// <summary>
        /// The bus functions that drive this load.
        /// </summary>
        public List<BusFunction> ConnectedFunctions { get; } = new List<BusFunction>();

        public bool IsConnected => ConnectedFunctions.Count > 0;

        public IReadOnlyCollection<BusFunction> GetConnectedFunctions() => ConnectedFunctions;
    }
}
