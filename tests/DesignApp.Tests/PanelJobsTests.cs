using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JaldeMex.Omega.CommonProtocol;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using Xunit;

namespace DesignApp.Tests
{
    /// <summary>
    /// The panel screen's jobs through the design model, as its view models call it (the view
    /// models hold WPF types, which Mono cannot load): the semi-automatic composition of a panel,
    /// wiring a load to an actuator output, extension modules of a master, adapting an output to a
    /// load, and Modbus addresses.
    /// </summary>
    public class PanelJobsTests
    {
        private static readonly ConnectionCode Switching = new ConnectionCode { Id = "SW", DPT = "1.001" };
        private static readonly ConnectionCode Dimming = new ConnectionCode { Id = "DIM", DPT = "5.001" };
        private static readonly ConnectionCode Moving = new ConnectionCode { Id = "MOVE", DPT = "1.008" };
        private readonly Installation installation;
        private readonly Domain building;
        private readonly Domain room;
        private readonly Domain panel;
        private readonly string databasePath;

        public PanelJobsTests()
        {
            TestEnvironment.Init();
            LoadLibrary();
            databasePath = Path.Combine(Path.GetTempPath(), "panels-" + Guid.NewGuid().ToString("N") + ".odb");
            installation = DatabaseFactory.OpenCurrentDatabase(databasePath);
            building = InstallationDesigner.CreateBuilding(installation, "Building");
            room = DomainDesigner.CreateChild(DomainDesigner.CreateChild(building, "Ground floor", null), "Room", null);
            panel = DomainDesigner.CreatePanel(building, "Panel 1");
        }

        [Fact]
        public void TheCompositionWiresEachLoadAndAddsTheFewestActuatorsWithTheirSpares()
        {
            var lights = Enumerable.Range(1, 5).Select(i => Load("light", "Light " + i)).ToList();
            var dimmed = Load("dimmable", "Dimmed");
            var socket = Load("socket", "Socket");
            var preferences = new PanelBuilderPreferences();
            preferences.Spares["switching10A"] = 50;
            var builder = new PanelBuilder(panel, preferences);

            builder.Compose(lights.Concat(new[] { dimmed, socket }).ToList(), CancellationToken.None, null);

            // 5 lights and 50 % spares need 8 switching outputs: one 8-output actuator rather than
            // four 2-output ones; the dimmer of another manufacturer is not used.
            Assert.Equal(new[] { "SW8" }, builder.CreatedDevices.Select(d => d.CatalogProduct.ProductId));
            Assert.Equal(5, lights.Select(l => l.ConnectedFunctions.Single()).Distinct().Count());
            Assert.Empty(dimmed.ConnectedFunctions);
            Assert.Empty(socket.ConnectedFunctions);
            Assert.Equal(panel, lights[0].Panel);
            var address = builder.CreatedDevices.Single().PhysicalDevice;
            Assert.Equal(new[] { 0, 4, 0 }, new[] { address.Line.Address, address.Segment, address.Ia });

            // The free outputs are filled first; the one light left (with its spare) goes on an
            // actuator that is not excluded, and the other manufacturer's dimmer is used once the
            // preferences name it.
            preferences.Manufacturers.Add("Other");
            var more = new PanelBuilder(panel, preferences) { ExcludedCatalogProducts = new[] { "SW8" } };
            var moreLights = Enumerable.Range(6, 4).Select(i => Load("light", "Light " + i)).ToList();
            more.Compose(moreLights.Concat(new[] { dimmed }).ToList(), CancellationToken.None, null);
            Assert.Equal(new[] { "SW2", "DIM1" }, more.CreatedDevices.Select(d => d.CatalogProduct.ProductId));
            Assert.Equal(new[] { "SW8", "SW8", "SW8", "SW2" }, moreLights.Select(l => l.ConnectedFunctions.Single().BusDevice.CatalogProduct.ProductId));
            Assert.Equal(3, panel.GetBusDevices(BusType.BusCyteza).Count);
        }

        [Fact]
        public void ALoadWiredToAnOutputStaysWiredInTheSavedProjectUntilUnwired()
        {
            var actuator = DomainDesigner.CreateCytezaDevice(panel, LibraryManager.Find("SW2"), "Switch", InstallationDesigner.CreateLine(installation, 0), 4, 0);
            var light = Load("light", "Light");
            var output = actuator.Functions.First();
            Assert.Equal(ConnectabilityStatus.IsConnectable, PowerDesigner.IsConnectable(light, output, false));
            Assert.Equal(ConnectabilityStatus.NotConnectable, PowerDesigner.IsConnectable(Load("dimmable", "Dimmed"), output, false));

            // As the actuators view wires a dropped load: the panel feeds it through a connector.
            PowerDesigner.SetPanel(light, panel);
            var connector = PanelDesigner.CreatePanelConnector(panel);
            PanelDesigner.CreateConnection(connector, light);
            PanelDesigner.CreateConnection(connector, output);
            installation.Save();

            var reopened = DatabaseFactory.OpenCurrentDatabase(databasePath);
            var reopenedPanel = reopened.GetPanels().Single();
            var reopenedLight = reopenedPanel.GetAssociatedPowerDevices().Single();
            var wired = reopenedLight.ConnectedFunctions.Single();
            Assert.True(wired.IsConnected);
            Assert.Equal(reopenedPanel, wired.GetPanelConnectors().Single().Domain);

            PanelDesigner.DeletePanelConnector(reopenedPanel, wired.GetPanelConnectors().Single());
            Assert.False(wired.IsConnected);
        }

        [Fact]
        public void ExtensionModulesChainBehindTheirMasterAndGoWithIt()
        {
            var helper = new DeviceHelper();
            var line = InstallationDesigner.CreateLine(installation, 17);
            var master = helper.CreateDevice(panel, LibraryManager.Find("optimus.master.switch"), "Master", line, 1, 5);
            var extension = LibraryManager.Find("optimus.extension.switch");
            var first = helper.CreateDeviceExtension(panel, extension, "Ext", master);
            var second = helper.CreateDeviceExtension(panel, extension, "Ext", master);
            Assert.Equal(2, OptimusDesigner.GetMaxExtensionsCount(master));
            Assert.Equal(new[] { first, second }, OptimusDesigner.GetExtensions(master));
            Assert.Equal(new[] { 1, 2 }, new[] { first, second }.Select(e => ((ExtensionDevice)e.PhysicalDevice).Position));
            Assert.Equal(line, second.Line);

            var light = Load("light", "Light");
            var connector = PanelDesigner.CreatePanelConnector(panel);
            PanelDesigner.CreateConnection(connector, light);
            PanelDesigner.CreateConnection(connector, master.GetFunctions().First());
            installation.Save();
            var reopened = DatabaseFactory.OpenCurrentDatabase(databasePath);
            var reopenedMaster = reopened.GetBusDevices().Single(d => d.Name == "Master");
            Assert.Equal(2, OptimusDesigner.GetExtensions(reopenedMaster).Count);

            // Deleting the master (physically) takes its modules and unwires its loads.
            DomainDesigner.DeleteDevice(reopenedMaster.Domain, reopenedMaster, true);
            Assert.Empty(reopened.GetBusDevices());
            Assert.Empty(reopened.GetDevices(DeviceType.Actuator).Cast<PowerDevice>().Single().ConnectedFunctions);
        }

        [Fact]
        public void AnOutputIsAdaptedToTheLoadDroppedOnIt()
        {
            var master = new DeviceHelper().CreateDevice(panel, LibraryManager.Find("optimus.master.switch"), "Master", InstallationDesigner.CreateLine(installation, 0), 4, 0);
            var switchOutput = master.GetFunctions().First();
            Assert.Equal("optimus.master.switch1", switchOutput.Channel.Id);
            var blind = Load("blind", "Blind");
            Assert.Equal(ConnectabilityStatus.ConnectableButNeedsAdaptedFunction, PowerDesigner.IsConnectable(blind, switchOutput));
            Assert.Equal(ConnectabilityStatus.NotConnectable, PowerDesigner.IsConnectable(blind, switchOutput, false));

            var adapted = PowerDesigner.AdaptFunctionToPowerDevice(switchOutput, blind);
            Assert.Equal("optimus.master.blind1", adapted.Channel.Id);
            Assert.DoesNotContain(switchOutput, master.GetFunctions());
            Assert.Equal(ConnectabilityStatus.IsConnectable, PowerDesigner.IsConnectable(blind, adapted));
            Assert.Throws<InvalidOperationException>(() => PowerDesigner.AdaptFunctionToPowerDevice(adapted, Load("dimmable", "Dimmed")));
        }

        [Fact]
        public void ModbusDevicesTakeFreeAddresses()
        {
            var meter = LibraryManager.Find("METER");
            var first = DomainDesigner.CreateModbusDevice(panel, meter, "Meter 1");
            var second = DomainDesigner.CreateModbusDevice(panel, meter, "Meter 2");
            Assert.Equal(new[] { 1, 2 }, new[] { first, second }.Select(d => ((ModbusDevice)d.PhysicalDevice).Address));
            Assert.Equal(DesignCheckResult.AddressAlreadyUsed, ModbusDeviceDesigner.CheckAddressFree(second, 1));
            Assert.Equal(DesignCheckResult.Ok, ModbusDeviceDesigner.CheckAddressFree(first, 1));

            ModbusDeviceDesigner.UpdateAddress(first, 7);
            Assert.Equal(1, ((ModbusDevice)DomainDesigner.CreateModbusDevice(panel, meter, "Meter 3").PhysicalDevice).Address);
            Assert.Equal(3, installation.GetBusDevices(BusType.Modbus).Count);
            Assert.Empty(panel.GetBusDevices(BusType.BusCyteza));
        }

        private PowerDevice Load(string productId, string name) =>
            DomainDesigner.CreatePowerDevice(room, LibraryManager.PowerProducts.Single(p => p.Id == productId), name);

        /// <summary>
        /// DIN-rail actuators (switching with 2 and 8 outputs, a dimmer of another manufacturer, a
        /// master whose outputs switch or move a blind, with two extension places, its extension
        /// module), a Modbus meter, and the loads (light, dimmable light, blind, socket with no
        /// datapoint an actuator sends).
        /// </summary>
        private static void LoadLibrary()
        {
            Channel Channel(string id, string typeId, ConnectionCode code, int? place = null) =>
                new Channel { Id = id, Type = Type(typeId, code), Col = place, Row = place == null ? (int?)null : 1 };
            CatalogProduct Actuator(string id, BusType busType, string manufacturer, params Channel[] channels)
            {
                var product = new Product { Id = id, Model = id };
                product.Channels.AddRange(channels);
                var entry = new CatalogProduct { Id = id, ProductId = id, Model = id, BusType = busType, Mounting = Mounting.DIN_Distribution, Product = product };
                entry.References.Add(new ProductReference { Id = id, Model = id, Manufacturer = manufacturer, IsTemplate = true });
                return entry;
            }
            Channel[] Outputs(int count) => Enumerable.Range(1, count).Select(i => Channel("out" + i, "switching10A", Switching)).ToArray();
            Product Power(string id, ConnectionCode code)
            {
                var product = new Product { Id = id };
                product.Channels.Add(new Channel { Id = id, Type = Type(id + "-type", code) });
                return product;
            }

            var folder = Path.Combine(Path.GetTempPath(), "panel-library-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var catalog = Path.Combine(folder, "catalog.json");
            File.WriteAllText(catalog, JsonConvert.SerializeObject(new List<CatalogProduct>
            {
                Actuator("SW2", BusType.TP, null, Outputs(2)),
                Actuator("SW8", BusType.TP, null, Outputs(8)),
                Actuator("DIM1", BusType.TP, "Other", Channel("dim1", "dimming250W", Dimming)),
                Actuator("optimus.master.switch", BusType.Optimus, null,
                    Channel("optimus.master.switch1", "switching10A", Switching, 1), Channel("optimus.master.blind1", "shutter230V", Moving, 1),
                    Channel("optimus.ext1.switch1", "switching10A", Switching, 2), Channel("optimus.ext2.switch1", "switching10A", Switching, 3)),
                Actuator("optimus.extension.switch", BusType.OptimusExtension, null),
                Actuator("METER", BusType.Modbus, null),
            }));
            var loads = Path.Combine(folder, "loads");
            Directory.CreateDirectory(loads);
            File.WriteAllText(Path.Combine(loads, "loads.json"), JsonConvert.SerializeObject(new List<Product>
            {
                Power("light", Switching), Power("dimmable", Dimming), Power("blind", Moving),
                new Product { Id = "socket" },
            }));
            LibraryManager.Clear();
            LibraryManager.LoadFile(catalog);
            LibraryManager.LoadGlobalLibraries(loads);
        }

        /// <summary>
        /// A channel type with one datapoint: an actuator receives it, a load takes it.
        /// </summary>
        private static ChannelType Type(string id, ConnectionCode code)
        {
            var type = new ChannelType { Id = id };
            type.Datapoints.Add(new Datapoint { Id = id + "-dp", IsOutput = false, MainCC = code });
            return type;
        }
    }
}
