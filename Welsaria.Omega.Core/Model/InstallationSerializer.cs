/*
 * Writes the model of an installation as JSON and reads it back. Objects shared between parts of
 * the model (a function that is a link member, a line of devices, a catalog entry) are written
 * once and referred to; the links back to owners (a domain's parent, a device's domain, a
 * function's device ...) are not written but set again after reading.
 */
using System.Linq;
using Newtonsoft.Json;

namespace Welsaria.Omega.Core.Model
{
    public static class InstallationSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Reuse,
        };

        public static string Write(Installation installation) => JsonConvert.SerializeObject(installation, Settings);

        /// <summary>
        /// Reads the model into the installation (which keeps its blobs) and returns it.
        /// </summary>
        public static Installation Read(string json, Installation installation)
        {
            JsonConvert.PopulateObject(json, installation, Settings);
            Attach(installation);
            return installation;
        }

        /// <summary>
        /// Sets every link back to an owner and reserves the identifiers read.
        /// </summary>
        public static void Attach(Installation installation)
        {
            foreach (var top in installation.Domains)
                top.Parent = null;
            foreach (var domain in installation.GetAllDomains().ToList())
            {
                domain.Installation = installation;
                Ids.Reserve(domain.Id);
                foreach (var child in domain.Children)
                    child.Parent = domain;
                foreach (var connector in domain.PanelConnectors)
                    connector.Domain = domain;
                foreach (var device in domain.Devices)
                {
                    device.Domain = domain;
                    Ids.Reserve(device.Id);
                    foreach (var parameter in device.Parameters)
                        parameter.Parent = device;
                    if (device is BusDevice busDevice)
                    {
                        if (busDevice.PhysicalDevice != null)
                            Ids.Reserve(busDevice.PhysicalDevice.DeviceId);
                        foreach (var function in busDevice.Functions)
                        {
                            function.Device = busDevice;
                            Ids.Reserve(function.Id);
                            foreach (var parameter in function.Parameters)
                                parameter.Parent = function;
                        }
                    }
                }
            }
            foreach (var line in installation.Lines)
            {
                line.Installation = installation;
                Ids.Reserve(line.Id);
            }
            foreach (var scene in installation.Scenes)
            {
                scene.Link.Scene = scene;
                Ids.Reserve(scene.Id);
            }
            foreach (var link in installation.AllLinks())
            {
                link.Installation = installation;
                Ids.Reserve(link.Id);
                foreach (var member in link.GetMembers())
                    member.LinkId = link.Id;
            }
            var functions = installation.GetDevices().SelectMany(d => d.GetAllFunctions()).ToDictionary(f => f.Id);
            foreach (var address in installation.GroupAddresses)
            {
                address.Link = installation.GetLink(address.LinkId);
                address.Function = functions.TryGetValue(address.FunctionId, out var function) ? function : null;
            }
        }
    }
}
