/*
 * Puts a saved solution (its devices, loads and links, as SProducts holds them) into a floor: each
 * device of the catalog and each load of the power library is created again with its name, preset
 * and parameter values (and its channels' presets and values), placed at the same distance from
 * the drop point as from the solution's top-left item, and the links between them are drawn again
 * with their node at the same offset. A device whose product the libraries no longer hold is
 * counted as missing and left out, with its links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public static class SolutionImporter
    {
        public class Result
        {
            public List<AbstractDevice> Devices { get; } = new List<AbstractDevice>();
            public List<Link> Links { get; } = new List<Link>();

            /// <summary>
            /// The devices left out because their product is not in the libraries.
            /// </summary>
            public int Missing { get; set; }
        }

        /// <summary>
        /// Imports the solution with its top-left item at (x, y) of the floor's plan. Bus devices go
        /// on the line, segment 4, with free addresses; domainAt gives the domain (zone or floor)
        /// at a point.
        /// </summary>
        public static Result Import(Domain floor, SProducts items, double x, double y, Line line, Func<Point, Domain, Domain> domainAt = null)
        {
            var result = new Result();
            var functions = new Dictionary<int, IFunction>();
            Domain DomainAt(double px, double py) => domainAt?.Invoke(new Point(px, py), floor) ?? floor;

            foreach (var saved in items.BusDevices ?? new List<SDevice>())
            {
                var product = LibraryManager.Catalog.FirstOrDefault(p => p.Id == saved.CatalogProductID)
                              ?? LibraryManager.Catalog.FirstOrDefault(p => p.ProductId + p.Id == saved.ProductId);
                if (product == null)
                {
                    result.Missing++;
                    continue;
                }
                double px = x + saved.X - items.MinX, py = y + saved.Y - items.MinY;
                var device = DomainDesigner.CreateCytezaDevice(DomainAt(px, py), product, saved.Name, line, 4, SModeDeviceDesigner.GetFreeAddress(line));
                device.PresetId = saved.PresetId;
                SetValues(device.Parameters, saved.Parameters);
                foreach (var savedFunction in saved.BusFunctions ?? new List<SBusFunction>())
                {
                    var function = device.GetFunction(savedFunction.ChannelId);
                    if (function == null)
                        continue;
                    function.Name = savedFunction.Name;
                    function.Preset = function.Channel?.Type?.Presets.FirstOrDefault(p => p.Id == savedFunction.ChannelPresetValue);
                    SetValues(function.Parameters, savedFunction.ChannelParameters);
                    functions[savedFunction.FunctionId] = function;
                }
                device.SetMap(floor, px, py);
                result.Devices.Add(device);
            }

            foreach (var saved in items.PowerDevices ?? new List<SDevice>())
            {
                var product = LibraryManager.PowerProducts.FirstOrDefault(p => p.Id == saved.ProductId);
                if (product == null)
                {
                    result.Missing++;
                    continue;
                }
                double px = x + saved.X - items.MinX, py = y + saved.Y - items.MinY;
                var load = DomainDesigner.CreatePowerDevice(DomainAt(px, py), product, saved.Name);
                load.PresetId = saved.PresetId;
                SetValues(load.Parameters, saved.Parameters);
                foreach (var savedFunction in saved.PowerFunctions ?? new List<SPowerFunction>())
                    functions[savedFunction.Id] = load;
                load.SetMap(floor, px, py);
                result.Devices.Add(load);
            }

            var links = (items.BusDevices ?? new List<SDevice>()).Concat(items.PowerDevices ?? new List<SDevice>())
                .SelectMany(d => d.Links ?? new List<SLink>()).GroupBy(l => l.Id).Select(g => g.First());
            foreach (var saved in links)
            {
                var members = (saved.Members ?? new List<SMember>()).Select(m => functions.TryGetValue(m.LinkFunctionId, out var f) ? f : null).ToList();
                if (members.Any(m => m == null) || members.Count < 2)
                    continue;
                var link = LinkDesigner.CreateLink(floor, saved.Name);
                link.LinkType = saved.Type;
                foreach (var function in members)
                    link.AddMember(function);
                LinkDesigner.SetMap(link, floor, x + saved.X - items.MinX, y + saved.Y - items.MinY);
                LinkDesigner.ModifyLink(link);
                result.Links.Add(link);
            }
            return result;
        }

        private static void SetValues(IEnumerable<BusParameter> parameters, IEnumerable<SParameter> saved)
        {
            var values = (saved ?? Enumerable.Empty<SParameter>()).GroupBy(p => p.Id).ToDictionary(g => g.Key, g => g.First().Value);
            foreach (var parameter in parameters)
                if (parameter.Definition?.Id != null && values.TryGetValue(parameter.Definition.Id, out var value))
                    parameter.Value = value;
        }
    }
}
