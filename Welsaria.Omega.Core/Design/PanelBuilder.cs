/*
 * Semi-automatic panel composition: the loads of a panel are wired to actuator outputs. Free
 * outputs of the panel's actuators are used first; for the other loads the builder adds catalog
 * actuators (DIN-rail products, not couplers or extension modules, not excluded, of the
 * manufacturer's own range or of a manufacturer the preferences name), chosen per channel type so
 * that few devices hold the loads and the spare outputs the preferences ask for. A load no
 * actuator can drive stays unwired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public class PanelBuilderPreferences
    {
        /// <summary>
        /// Manufacturers whose products the builder may use besides the manufacturer's own (the
        /// references that name no manufacturer).
        /// </summary>
        public List<string> Manufacturers { get; } = new List<string>();

        /// <summary>
        /// By channel type: the spare outputs to add, in percent of the outputs the loads take.
        /// </summary>
        public Dictionary<string, int> Spares { get; } = new Dictionary<string, int>();
    }

    /// <summary>
    /// The progress of a composition, in percent of the loads handled.
    /// </summary>
    public class PanelCompositionProgress : Progress<int>
    {
    }

    public class PanelBuilder
    {
        private readonly Domain panel;
        private readonly PanelBuilderPreferences preferences;
        private readonly List<BusDevice> createdDevices = new List<BusDevice>();

        public PanelBuilder(Domain panel, PanelBuilderPreferences preferences)
        {
            this.panel = panel;
            this.preferences = preferences;
        }

        /// <summary>
        /// Catalog product ids the builder must not use.
        /// </summary>
        public IEnumerable<string> ExcludedCatalogProducts { get; set; } = new List<string>();

        /// <summary>
        /// The actuators the last composition added to the panel.
        /// </summary>
        public IEnumerable<BusDevice> CreatedDevices => createdDevices;

        /// <summary>
        /// Wires each load to an output of an actuator of the panel, adding actuators as needed.
        /// </summary>
        public void Compose(IList<PowerDevice> loads, CancellationToken cancellationToken, IProgress<int> progress)
        {
            createdDevices.Clear();
            var free = panel.GetBusDevices(BusType.BusCyteza).SelectMany(FreeFunctions).ToList();
            var pending = new List<PowerDevice>();
            int done = 0;
            foreach (var load in loads)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!Wire(load, free))
                    pending.Add(load);
                else
                    progress?.Report(++done * 100 / loads.Count);
            }

            var products = CandidateProducts();
            foreach (var group in pending.GroupBy(load => ChannelTypeFor(load, products)).Where(g => g.Key != null))
            {
                cancellationToken.ThrowIfCancellationRequested();
                var groupLoads = group.ToList();
                int spares = preferences.Spares.TryGetValue(group.Key, out var percent) ? percent : 0;
                int needed = groupLoads.Count + (groupLoads.Count * spares + 99) / 100;
                var outputs = new List<BusFunction>();
                while (outputs.Count < needed)
                {
                    var product = ChooseProduct(products, group.Key, needed - outputs.Count);
                    var device = DomainDesigner.CreateCytezaDevice(panel, product, LocalizationManager.ShortLabel(product.Product), UnassignedLine(), 4, 0);
                    createdDevices.Add(device);
                    outputs.AddRange(device.Functions.Where(f => f.IsVisible && f.Channel?.Type?.Id == group.Key));
                }
                foreach (var load in groupLoads)
                    Wire(load, outputs);
                progress?.Report((done += groupLoads.Count) * 100 / loads.Count);
            }
        }

        /// <summary>
        /// Wires the load to the first free output that drives it, which is then taken.
        /// </summary>
        private bool Wire(PowerDevice load, List<BusFunction> free)
        {
            var function = free.FirstOrDefault(f => PowerDesigner.IsConnectable(load, f) == ConnectabilityStatus.IsConnectable);
            if (function == null)
                return false;
            free.Remove(function);
            PowerDesigner.SetPanel(load, panel);
            var connector = PanelDesigner.CreatePanelConnector(panel);
            PanelDesigner.CreateConnection(connector, load);
            PanelDesigner.CreateConnection(connector, function);
            return true;
        }

        private static IEnumerable<BusFunction> FreeFunctions(BusDevice device) =>
            device.GetFunctions().Where(f => f.Channel != null && f.Channel.ShowInPanel && !f.IsConnected && f.GetPanelConnectors().Count == 0);

        private List<CatalogProduct> CandidateProducts()
        {
            var excluded = new HashSet<string>(ExcludedCatalogProducts ?? Enumerable.Empty<string>());
            return LibraryManager.Catalog.Where(p =>
                p.Mounting == Mounting.DIN_Distribution && !p.IsDeprecated && p.Role == DeviceRole.Device
                && p.BusType != BusType.OptimusExtension && p.Product != null && !excluded.Contains(p.ProductId)
                && p.References.Any(r => string.IsNullOrEmpty(r.Manufacturer) || preferences.Manufacturers.Contains(r.Manufacturer))).ToList();
        }

        /// <summary>
        /// The type (its id) of the first channel of a candidate product that can drive the load.
        /// </summary>
        private static string ChannelTypeFor(PowerDevice load, IEnumerable<CatalogProduct> products) =>
            products.SelectMany(p => Outputs(p)).FirstOrDefault(c => PowerDesigner.CanDrive(c, load))?.Type?.Id;

        /// <summary>
        /// The product with the fewest outputs of the type that still holds the outputs needed,
        /// else the one with the most.
        /// </summary>
        private static CatalogProduct ChooseProduct(IEnumerable<CatalogProduct> products, string type, int needed)
        {
            var offers = products.Select(p => new { Product = p, Count = Outputs(p).Count(c => c.Type?.Id == type) }).Where(o => o.Count > 0).ToList();
            return (offers.Where(o => o.Count >= needed).OrderBy(o => o.Count).FirstOrDefault() ?? offers.OrderByDescending(o => o.Count).First()).Product;
        }

        /// <summary>
        /// The channels a new device of the product shows (one per output).
        /// </summary>
        private static IEnumerable<Channel> Outputs(CatalogProduct product)
        {
            var places = new HashSet<Tuple<int?, int?>>();
            return product.Product.Channels.Where(c => c.Col == null || c.Row == null || places.Add(Tuple.Create(c.Col, c.Row)));
        }

        /// <summary>
        /// New actuators wait on line 0, segment 4, address 0 until the topology places them.
        /// </summary>
        private Line UnassignedLine()
        {
            var installation = panel.Installation;
            return installation.GetLines().FirstOrDefault(l => l.Address == 0) ?? InstallationDesigner.CreateLine(installation, 0);
        }
    }
}
