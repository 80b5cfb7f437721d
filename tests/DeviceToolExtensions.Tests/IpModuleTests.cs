using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Network;
using lanleLor.Communication;
using lanleLor.Configuration;
using lanleLor.GUI;
using lanleLor.Ip;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IoC;
using lanleLor.Ip.IPDiscoverers;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Ip.RawData;
using lanleLor.Ip.Communication;
using lanleLor.Utils.Pool;
using lanleLor.Utils;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DeviceToolExtensions.Tests
{
    [Collection("Ip")]
    public class IpModuleTests
    {
        private class NoWait : ISleepService
        {
            public void Sleep(int miliseconds)
            {
            }
        }

        private static System.Type Internal(string name) => typeof(IPModule).Assembly.GetType(name, true);

        // The services of the IP module that discovery and firmware update use. IPModule itself also
        // registers WPF view models (colours, visibilities), which cannot be loaded under Mono.
        private static IContainer BuildIpModule(ISettingsManager settings)
        {
            var builder = new ContainerBuilder();
            builder.RegisterType(Internal("lanleLor.Ip.CYTEZAStandardSearch.DeviceFactory")).As<IDeviceFactory>().SingleInstance();
            builder.RegisterType(Internal("lanleLor.Ip.Devices.FirmwareUpdaters.FirmwareUpdaterProvider")).As<IFirmwareUpdaterProvider>().SingleInstance();
            builder.RegisterType<IPDeviceCommunicationFactory>().As<IIPDeviceCommunicationFactory>().SingleInstance();
            builder.RegisterType<ThreadSafeMultipleResourcesPool<IPEndPoint, IUdpCustomClient>>().As<IResourcesPool<IPEndPoint, IUdpCustomClient>>().SingleInstance();
            builder.RegisterType<Iprs3xxOperationsFactory>().As<IOperationsFactory>().SingleInstance();
            builder.RegisterType<UnicastGroupManager>().As<IUnicastGroupManager>().SingleInstance();
            builder.RegisterType<FirmwareProvider>().As<IFirmwareProvider>().SingleInstance();
            builder.RegisterType<FirmwareListLoader>().As<IFirmwareListLoader>().SingleInstance();
            builder.RegisterType<FirmwareFactory>().As<IFirmwareFactory>().SingleInstance();
            builder.RegisterType<FirmwareFinderManager>().As<IFirmwareFinderManager>().SingleInstance();
            builder.RegisterType<IgnoredFirmwaresManager>().As<IIgnoredFirmwaresManager>().SingleInstance();
            builder.RegisterInstance(settings).As<ISettingsManager>();
            builder.RegisterType<Branding>().As<IBranding>().SingleInstance();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<NetworkInterfacesInformationProvider>().As<INetworkInterfacesInformationProvider>().SingleInstance();
            builder.RegisterInstance(new SimulatedDeviceAccess(new ConnectionStatistics(), null)).As<IDeviceAccess>();
            builder.RegisterType<NoWait>().As<ISleepService>();
            return builder.Build();
        }

        private static string LocalFirmwareDirectory(IContainer container)
        {
            var directory = container.Resolve<IIgnoredFirmwaresManager>().LocalFirmwareDirectory;
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
            Directory.CreateDirectory(directory);
            return directory;
        }

        [Fact]
        public async Task The_ip_module_finds_a_router_on_this_machine_and_updates_its_firmware_over_xml_rpc()
        {
            using (var router = new SimulatedIpRouter())
            using (var container = BuildIpModule(TestSettings.Create("DRAVEVIO")))
            {
                var directory = LocalFirmwareDirectory(container);
                var firmwareBytes = Enumerable.Range(0, 100000).Select(i => (byte)(i * 7)).ToArray();
                File.WriteAllBytes(Path.Combine(directory, "IPR_S_351_V1.2.035.enc"), firmwareBytes);

                CytezaDiscoverer.SearchAddress = IPAddress.Loopback;
                CytezaDiscoverer.SearchInterfaceAddress = IPAddress.Loopback;
                var discoverer = new CytezaDiscoverer(container.Resolve<IDeviceFactory>(), router.SearchPort) { SearchTimeout = 1000 };
                var discovery = new DiscoveryService(new IIpDiscoverer[] { discoverer }, container.Resolve<INetworkInterfacesInformationProvider>());

                var device = Assert.IsType<Iprs351Device>((await discovery.Search()).Single());
                Assert.Equal(IPAddress.Loopback, device.IPAddress);
                Assert.Equal(new MACAddress(SimulatedIpRouter.Mac), device.MAC);
                Assert.Equal("1.1.1", device.IndividualAddress.ToString());
                Assert.Equal("0.2.34", device.FirmwareVersion);
                Assert.Equal(FirmwareStatus.NewFirmwareAvailable, device.FirmwareStatus);

                var firmware = (await container.Resolve<IFirmwareProvider>().GetLocalList()).Single();
                var updater = container.Resolve<IFirmwareUpdaterProvider>().GetFirmwareUpdater(device, discovery, container.Resolve<IBranding>(), new UpdateStepsMetadata());
                var finished = new TaskCompletionSource<int>();
                updater.UpdateIpCpuFinishedEvent += (sender, args) => finished.TrySetResult(args.Result);
                discovery.StartPoolingSearch();
                updater.StartUpdate(device, firmware);
                var done = await Task.WhenAny(finished.Task, Task.Delay(TimeSpan.FromSeconds(90)));
                discovery.StopPoolingSearch();

                Assert.Same(finished.Task, done);
                Assert.Equal(0, finished.Task.Result);
                Assert.Equal(FirmwareUpdaterState.CompletedWithSuccess, updater.FirmwareUpdaterState);
                Assert.Equal(new[] { 0, 1 }, router.ChunkSequence);
                Assert.Equal(firmwareBytes, router.ReceivedFirmware);
            }
        }

        [Fact]
        public async Task The_firmware_list_shows_which_firmware_is_here_and_a_listed_file_downloads()
        {
            using (var container = BuildIpModule(TestSettings.Create("DRAVEVIO")))
            using (var server = new HttpListener())
            {
                var directory = LocalFirmwareDirectory(container);
                File.WriteAllBytes(Path.Combine(directory, "IPR_S_351_V1.2.034.enc"), new byte[10]);
                var newFirmware = Encoding.ASCII.GetBytes("new firmware image");
                var list = "<Firmwares>" +
                           "<Firmware FileName=\"IPR_S_351_V1.2.034.enc\" MD5=\"x\" Length=\"10\" />" +
                           $"<Firmware FileName=\"IPR_S_351_V1.3.040.enc\" MD5=\"y\" Length=\"{newFirmware.Length}\" />" +
                           "<Firmware FileName=\"Unknown_device_V1.0.enc\" MD5=\"z\" Length=\"5\" />" +
                           "</Firmwares>";
                server.Prefixes.Add("http://127.0.0.1:18080/");
                server.Start();
                var serving = Task.Run(async () =>
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = await server.GetContextAsync(); }
                        catch (Exception) { return; }
                        var body = context.Request.Url.AbsolutePath.EndsWith(FirmwareProvider.FirmwareListFileName) ? Encoding.UTF8.GetBytes(list) : newFirmware;
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });

                var provider = container.Resolve<IFirmwareProvider>();
                await provider.Reload();

                Assert.Equal(lanleLor.Base.Updates.ConnectionStatus.Connected, provider.Status);
                Assert.Equal(new[] { "IPR_S_351_V1.2.034.enc", "IPR_S_351_V1.3.040.enc" }, provider.AvailableFirmwares.Select(f => f.FileName).ToArray());
                Assert.Equal(AssemblyState.UpToDate, provider.AvailableFirmwares.First().FirmwareState);
                Assert.Equal(AssemblyState.Update, provider.AvailableFirmwares.Last().FirmwareState);
                Assert.True(provider.NewFirmwaresAvailable);
                Assert.Equal("040", provider.AvailableFirmwares.Last().RuntimeVersion);

                var listed = provider.AvailableFirmwares.Last();
                var destination = Path.Combine(directory, listed.FileName);
                await new FirmwareDownloadJob(listed.FileName, new Uri("http://127.0.0.1:18080/" + listed.FileName), destination, listed.Size).StartDownloadFileAsync();
                Assert.Equal(newFirmware, File.ReadAllBytes(destination));

                server.Stop();
            }
        }

        [Fact]
        public void A_firmware_with_a_lower_ecu_version_is_not_newer_whatever_its_runtime_version()
        {
            var directory = Path.GetTempPath();
            var ipr = new Ipxs3Firmware("IPR_S_351_V1.0.110.enc", "IPR", "1.0", "110", directory, DeviceType.Iprs351, 0, null);
            Assert.False(ipr.CheckIfNewer("2.0", "105"));
            Assert.True(ipr.CheckIfNewer("1.0", "105"));

            var abas = new AbasFirmware("ABAS.enc", "ABAS", "1.2", "2.0", directory, DeviceType.Abas, 0, null);
            Assert.False(abas.CheckIfNewer("1.3", "1.5"));
            Assert.True(abas.CheckIfNewer("1.2", "1.5"));
        }

        [Fact]
        public void A_missing_bus_state_is_not_available_and_a_reported_ok_is_ok()
        {
            Assert.Equal(BusState.Na, new BusStateParser().ParseFromLine("BusState="));
            Assert.Equal(BusState.Ok, new BusStateParser().ParseFromLine("BusState=OK"));
            Assert.Equal(BusState.Nok, new BusStateParser().ParseFromLine("BusState=NG"));
        }

        [Fact]
        public void An_update_log_with_a_failed_step_is_failed_and_one_with_a_running_step_is_pending()
        {
            var failed = new UpdateLog("<header>\n<t1>\t<7>\t<1>\t<2>\t<6>\t<0>\t<Copy_firmware>\n<t2>\t<7>\t<2>\t<3>\t<6>\t<-2>\t<Archive_integrity_error>");
            Assert.Equal(lanleLor.Base.ViewModels.TriStateStatus.Failed, failed.Status);
            Assert.Equal("Archive_integrity_error", failed.StatusMessage);
            Assert.Equal(2, failed.GetLastUpdateLogItem().ActionId);

            var pending = new UpdateLog("<header>\n<t1>\t<7>\t<-1>\t<1>\t<6>\t<0>\t<Waiting>");
            Assert.Equal(lanleLor.Base.ViewModels.TriStateStatus.Pending, pending.Status);
            Assert.Equal("Waiting", pending.StatusMessage);
        }

        [Fact]
        public void Raw_data_of_an_ip_router_without_its_device_is_parsed_without_the_device_lines()
        {
            var input = string.Join("\n", "DRAVEVIO IPR/S 3.1", "", "", "IpAddr=192.168.0.10 Subnet=255.255.255.0 Gateway=192.168.0.1 DHCP=0",
                                    "BaseT=100", "SerNum=00:02:01:00:00:01", "PA=0x1101", "RoutingMC=224.0.23.12", "ProgMode=OFF", "", "", "BusState=OK");

            var rawData = Assert.IsType<Ipxs3RawData>(new RawDataFactory().CreateRawData(input, null));
            Assert.Null(rawData.IpAddressAssignmentMethod);
            Assert.Equal("Bus state = OK", rawData.BusState);
        }
    }
}
