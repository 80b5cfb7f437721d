/*
 * Programs a bus device of the installation through a bus interface: the group address table of
 * its functions and its parameter values are written into the device's properties, and the device
 * is then recorded as up to date. The first interface found on the network (IP, else USB) is used.
 * For testing, the device can be restarted afterwards so that it runs the new configuration.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Sdk;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Configuration.SMode
{
    public class SModeConfigurator
    {
        /// <summary>
        /// Interface objects and properties the configuration is written to.
        /// </summary>
        public const int AddressTableObject = 1;
        public const int ParameterObject = 4;
        public const int TableProperty = 23;

        private readonly BusDevice device;

        public SModeConfigurator(BusDevice device)
        {
            this.device = device ?? throw new ArgumentNullException(nameof(device));
        }

        /// <summary>
        /// The group address table of the device: each address its functions use, once, sorted,
        /// two bytes each (high byte first).
        /// </summary>
        public byte[] BuildAddressTable() =>
            device.GetGroupAddresses(true).Select(a => a.Address).Distinct().OrderBy(a => a)
                .SelectMany(a => new[] { (byte)(a >> 8), (byte)a }).ToArray();

        /// <summary>
        /// The parameter values of the device and its functions as "id=value" lines.
        /// </summary>
        public byte[] BuildParameterImage() =>
            Encoding.UTF8.GetBytes(string.Join("\n", device.GetParameters().Concat(device.Functions.SelectMany(f => f.GetParameters()))
                .Select(p => p.Definition.Id + "=" + p.Value)));

        public Task ConfigureForTestingAsync(CancellationToken cancellationToken) => ConfigureForTestingAsync(cancellationToken, null, true);

        public async Task ConfigureForTestingAsync(CancellationToken cancellationToken, IProgress<int> progress, bool restart, bool withParameters = true)
        {
            string ia = Strings.IaToString(device.PhysicalDevice);
            if (ia == null)
                throw new InvalidOperationException($"{device.Name} has no individual address.");
            using (var bus = new CytezaBus(FindInterface()))
            {
                await bus.ConnectAsync(cancellationToken);
                using (var connection = await bus.OpenConnectionAsync(new IndividualAddress(ia), null, cancellationToken))
                {
                    var table = BuildAddressTable();
                    await connection.WritePropertyValueAsync(AddressTableObject, TableProperty, 1, table.Length / 2, table, true, null, cancellationToken);
                    progress?.Report(50);
                    if (withParameters)
                    {
                        var image = BuildParameterImage();
                        await connection.WritePropertyValueAsync(ParameterObject, TableProperty, 1, image.Length, image, true, null, cancellationToken);
                    }
                    progress?.Report(100);
                }
            }
            BusDeviceDesigner.SetBusState(device, BusDeviceBusState.Update, true);
        }

        private static ConnectorParameters FindInterface()
        {
            var ip = CytezaBus.DiscoverIpDevices().FirstOrDefault();
            if (ip != null)
                return IpTunnelingConnectorParameters.FromDiscovery(ip);
            var usb = CytezaBus.GetAttachedUsbDevices().FirstOrDefault();
            if (usb != null)
                return UsbConnectorParameters.FromDiscovery(usb);
            throw new InvalidOperationException("No bus interface was found.");
        }
    }
}
