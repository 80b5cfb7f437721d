/*
 * Devices of an installation: bus devices (with channels, parameters and a preset) and power
 * devices (loads) that bus functions drive. Every device sits in a domain.
 */
using System;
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
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public Domain Domain { get; set; }
        public Guid DomainId => Domain?.Id ?? Guid.Empty;
        public CatalogProduct CatalogProduct { get; set; }
        public string PresetId { get; set; }
        public List<BusParameter> Parameters { get; } = new List<BusParameter>();

        public Installation Installation => Domain?.Installation;

        public IReadOnlyCollection<Link> GetLinks() =>
            Installation?.Links.Where(l => l.GetMembers().Any(m => m.Device == this)).ToList() ?? new List<Link>();

        /// <summary>
        /// Marks the installation as changed.
        /// </summary>
        public void Save()
        {
            if (Installation != null)
                Installation.IsDirty = true;
        }
    }

    public class BusDevice : AbstractDevice
    {
        public BusType BusType { get; set; }
        public Product Product => CatalogProduct?.Product;
        public Line Line { get; set; }
        public int Segment { get; set; }
        public int? IndividualAddress { get; set; }
        public BusDevice Master { get; set; }
        public BusDeviceBusState BusState { get; set; } = BusDeviceBusState.Dirty;
        public List<BusFunction> Functions { get; } = new List<BusFunction>();

        public IReadOnlyCollection<IFunction> GetAllFunctions() => Functions;

        public IReadOnlyCollection<BusFunction> GetFunctions() => Functions.Where(f => f.IsVisible).ToList();

        public BusFunction GetFunction(Guid id) => Functions.FirstOrDefault(f => f.Id == id);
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
