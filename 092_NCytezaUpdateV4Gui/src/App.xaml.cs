using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Discovery;
using Cyteza.Falcon.Sdk;
using NCytezaUpdateV4Gui.ViewModels;
using NCytezaUpdateV4Lib;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace NCytezaUpdateV4Gui
{
    /// <summary>
    /// Lists the interfaces, connects to the first IP interface and lists the devices of line 1.1 with their product info.
    /// </summary>
    public partial class App : Application
    {
        public List<InterfaceViewModel> Interfaces { get; } = new List<InterfaceViewModel>();

        public InterfaceViewModel CurrentInterface { get; private set; }

        public ObservableCollection<DeviceViewModel> Devices { get; } = new ObservableCollection<DeviceViewModel>();

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            List<IpDeviceDiscoveryResult> ipInterfaces = CytezaBus.DiscoverIpDevices().ToList();
            Interfaces.AddRange(ipInterfaces.Select(r => new InterfaceViewModel(new CIpInterface(r))));
            Interfaces.AddRange(CytezaBus.GetAttachedUsbDevices().Select(r => new InterfaceViewModel(new CUsbInterface(r))));
            CurrentInterface = Interfaces.FirstOrDefault(i => i.mbIsIpInterface);
            new MainWindow { DataContext = this }.Show();
            if (ipInterfaces.Count == 0) return;

            CytezaBus bus = new CytezaBus(IpTunnelingConnectorParameters.FromDiscovery(ipInterfaces[0]));
            await bus.ConnectAsync();
            CNetwork network = new CNetwork(await bus.GetNetworkAsync());
            foreach (string address in await network.axfnScanIndividualAddressRange("1.1.0", "1.1.255", null, CancellationToken.None))
            {
                DeviceViewModel device = new DeviceViewModel(address);
                device.vfnAddDevice(await CDevice.xfnReadAsync(bus, address, CancellationToken.None));
                await Task.Run(device.vfnReadProductInfo);
                Devices.Add(device);
            }
        }
    }
}
