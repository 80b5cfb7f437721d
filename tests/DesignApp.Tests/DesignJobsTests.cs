using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.UI.Design.Bom;
using JaldeMex.Omega.UI.Design.Bom.Report;
using JaldeMex.Omega.UI.Design.Controls.GroupAddressesEditor;
using JaldeMex.Omega.UI.Design.Geometry;
using JaldeMex.Omega.UI.Design.Scene;
using JaldeMex.Omega.UI.Design.Solution;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.ParameterTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using Xunit;
using Point = System.Windows.Point;
using DIHelper = JaldeMex.Omega.Infrastructure.DIHelper;
using IConfigSettings = JaldeMex.Omega.Configuration.IConfigSettings;

namespace DesignApp.Tests
{
    /// <summary>
    /// The design screen's jobs through the design model, as the screen's view models call it:
    /// products placed on a floor, functions linked, scenes, the group address export of the bill
    /// of materials, and a solution saved and put on a floor again; and through the first commit's
    /// view models that Mono loads: the project's group address editor that a link opens, and the
    /// scene form behind New scene. (The project form, the design screen's, parameter panels' and
    /// bill of materials' view models reach WPF types or ProjectManagerService, which Mono cannot load.)
    /// </summary>
    public class DesignJobsTests
    {
        private readonly Installation installation;
        private readonly Domain floor;
        private readonly Domain room;
        private readonly Line line;
        private readonly string databasePath;

        public DesignJobsTests()
        {
            TestEnvironment.Init();
            LoadLibrary();
            databasePath = Path.Combine(Path.GetTempPath(), "design-" + Guid.NewGuid().ToString("N") + ".odb");
            installation = DatabaseFactory.OpenCurrentDatabase(databasePath);
            var building = InstallationDesigner.CreateBuilding(installation, "Building", null);
            floor = DomainDesigner.CreateChild(building, "Ground floor", null);
            room = DomainDesigner.CreateChild(floor, "Room 1", DomainType.Zone);
            line = InstallationDesigner.CreateLine(installation, 0);
        }

        [Fact]
        public void ProductsPlacedOnAFloorAreThereWhenTheProjectIsOpenedAgain()
        {
            var button = Place("PB", room, 100, 50);
            Place("ACT", floor, 300, 80);
            installation.Save();

            var reopened = DatabaseFactory.OpenCurrentDatabase(databasePath);
            var reopenedRoom = reopened.GetAllDomains().Single(d => d.Name == "Room 1");
            var device = reopenedRoom.GetBusDevices().Single();
            Assert.Equal(button.Id, device.Id);
            Assert.Equal(reopenedRoom, device.Domain);
            Assert.Equal(DomainType.Floor, reopenedRoom.Parent.DomainType);
            Assert.Equal(100, device.GetMap(reopenedRoom).X);
            Assert.Equal("0.0.1", Strings.IaToString(device.PhysicalDevice));
            Assert.Equal(2, reopened.GetBusDevices().Select(d => d.PhysicalDevice.Ia).Distinct().Count());
            Assert.Equal("sw", device.Functions.Single().Channel.Id);
        }

        [Fact]
        public void LinkedFunctionsShareAGroupAddressPerDatapointType()
        {
            var sensor = Place("PB", room, 100, 50).Functions.Single();
            var actuator = Place("ACT", room, 200, 50).Functions.Single();
            var otherSensor = Place("PB", room, 300, 50).Functions.Single();
            Assert.True(LinkDesigner.IsLinkable(sensor, actuator, true));
            Assert.False(LinkDesigner.IsLinkable(sensor, otherSensor, true));

            var link = LinkDesigner.CreateLink(floor, "Lights");
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(sensor));
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(actuator), true);

            var addresses = installation.GetGroupAddresses(false).Where(a => a.LinkId == link.Id).ToList();
            Assert.Equal(new[] { sensor.Id, actuator.Id }, addresses.Select(a => a.FunctionId).OrderBy(i => i));
            Assert.Equal("1/0/1", Strings.GaToString(addresses.Select(a => a.Address).Distinct().Single()));
            Assert.True(actuator.IsLinked);

            // A forced address stands beside the computed one; taking a member out leaves no address.
            LinkDesigner.CreateForcedGroupAddress(link, actuator, "sw-in", Strings.StringToGa("2/1/7"));
            Assert.DoesNotContain(installation.GetGroupAddresses(false, false, false, false), a => a.IsForced);
            LinkDesigner.DeleteMember(link, link.GetMember(sensor));
            Assert.All(installation.GetGroupAddresses(false).Where(a => a.LinkId == link.Id), a => Assert.True(a.IsForced));
        }

        [Fact]
        public void ScenesAreNumberedAndKeepTheValuesOfTheirActuators()
        {
            var actuator = Place("ACT", room, 200, 50);
            var first = NewScene("Evening");
            var second = NewScene("Night");
            Assert.Equal(new[] { 1, 2 }, new[] { first.Number, second.Number });

            var function = actuator.Functions.Single();
            Assert.True(SceneDesigner.CreateEngine(first).IsValidSceneFunction(function));
            Assert.False(SceneDesigner.CreateEngine(first).IsValidSceneFunction(Place("PB", room, 1, 1).Functions.Single()));
            LinkDesigner.AddConnectionMember(first.Link, new BusLinkMember(function), true);
            SceneDesigner.SetActuatorValue(first, function, 1, "1");
            SceneDesigner.SetActuatorValue(first, function, 1, "0");
            Assert.Equal("0", first.GetValue(function, 1).Value);
            Assert.True(actuator.BusState.HasFlag(BusDeviceBusState.ApplySceneProgramming));

            SceneDesigner.DeleteScene(installation, first);
            Assert.Equal(1, CytezaSceneEngine.GetUnusedSceneNumber(installation));
        }

        [Fact]
        public void TheGroupAddressExportNamesEachAddressAfterItsLink()
        {
            var sensor = Place("PB", room, 100, 50).Functions.Single();
            var actuator = Place("ACT", room, 200, 50).Functions.Single();
            var link = LinkDesigner.CreateLink(floor, "Lights");
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(sensor));
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(actuator), true);

            var names = new ReportCreatorHelper().GetGroupAddressNames(installation);
            var export = GroupAddressExportFile.For(installation, names);
            Assert.Equal("Lights - SW (Switch)", export.Single().Name);
            Assert.Contains("\"Lights - SW (Switch)\",\"1/0/1\",\"\",\"\",\"\",\"DPT-1\"", GroupAddressExportFile.ToEtsCsv(export));
        }

        [Fact]
        public void ASavedSolutionIsPutOnAFloorWithItsLink()
        {
            var sensor = Place("PB", room, 100, 50);
            var actuator = Place("ACT", room, 160, 90);
            var link = LinkDesigner.CreateLink(floor, "Lights");
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(sensor.Functions.Single()));
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(actuator.Functions.Single()), true);
            LinkDesigner.SetMap(link, floor, 130, 70);

            var saved = JsonConvert.SerializeObject(new { MinX = 100, MinY = 50, BusDevices = new[] { new SDevice(sensor), new SDevice(actuator) } });
            var items = JsonConvert.DeserializeObject<SProducts>(saved);
            var imported = SolutionImporter.Import(floor, items, 500, 300, line);

            Assert.Equal(0, imported.Missing);
            Assert.Equal(new[] { 500.0, 560.0 }, imported.Devices.Select(d => d.GetMap(floor).X));
            var copy = imported.Links.Single();
            Assert.Equal(new[] { 530.0, 320.0 }, new[] { copy.GetMap(floor).X, copy.GetMap(floor).Y });
            Assert.Equal(imported.Devices.Cast<BusDevice>().Select(d => d.Functions.Single()), copy.GetFunctions());
            Assert.Equal("1/0/2", Strings.GaToString(installation.GetGroupAddresses(false).First(a => a.LinkId == copy.Id).Address));
        }

        [Fact]
        public void TheGroupAddressEditorOfALinkListsItsAddressesByNameAndForcesATickedOne()
        {
            var sensor = Place("PB", floor, 0, 0).Functions.Single();
            var actuator = Place("ACT", floor, 0, 0).Functions.Single();
            var link = LinkDesigner.CreateLink(floor, "Lights");
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(sensor));
            LinkDesigner.AddConnectionMember(link, new BusLinkMember(actuator), true);

            var editor = new GroupAddressesEditorViewModel();

            Assert.Equal(new[] { "1/0/1", "1/0/1" }, editor.GroupAddresses.Select(a => a.Address));
            Assert.All(editor.GroupAddresses, a => Assert.Equal("Lights - SW (Switch)", a.AddressName));
            Assert.Contains(editor.GroupAddresses, a => a.DatapointName.EndsWith("sw-in (sw-in)"));
            // A row's tick reaches the project only when the grid ends the edit.
            var row = editor.GroupAddresses.Single(a => a.GroupAddress.FunctionId == actuator.Id);
            row.BeginEdit();
            row.IsForced = true;
            Assert.DoesNotContain(installation.GetGroupAddresses(false), a => a.IsForced);
            row.EndEdit();
            Assert.Equal(actuator.Id, installation.GetGroupAddresses(false).Single(a => a.IsForced).FunctionId);
        }

        [Fact]
        public void TheSceneFormNeedsANameAndHandsItsCategoriesOnOk()
        {
            var form = new SceneInformationViewModel();
            bool closed = false;
            form.CloseDialog = () => closed = true;

            Assert.NotNull(form["Name"]);
            Assert.False(form.IsValid);
            form.Name = "Evening";
            form.IsLighting = true;
            form.IsHeating = true;
            Assert.Null(form["Name"]);
            Assert.True(form.IsValid);
            form.Ok.Execute(null);

            Assert.True(closed);
            Assert.Equal(DialogButtonResult.OK, form.ButtonResult);
            Assert.Equal(new[] { "Heating", "Lighting" }, form.Categories);
            // A group of functions offers fewer templates than a scene.
            int sceneTemplates = form.Templates.Count;
            form.LinkType = LinkType.Group;
            Assert.True(form.Templates.Count < sceneTemplates);
        }

        [Fact]
        public void AShiftSnappedZoneEdgeDrawnExactlyLeftOrRightStaysHorizontal()
        {
            var origin = new Point(100, 50);
            Assert.Equal(new Point(160, 50), GeometryHelper.StraigthLineForPolygon(origin, new Point(160, 50)));
            Assert.Equal(new Point(40, 50), GeometryHelper.StraigthLineForPolygon(origin, new Point(40, 50)));
        }

        [Fact]
        public void ASolutionSavedUnderAUserNameWithAnUnderscoreIsFoundByItsIdAndDeleted()
        {
            var folder = Path.Combine(((IConfigSettings)DIHelper.GetRequiredService<IConfigSettings>()).SoftwareDocumentFolderPath, "Solutions");
            Directory.CreateDirectory(folder);
            var id = Guid.NewGuid().ToString("N");
            var file = Path.Combine(folder, "john_doe20260101120000_" + id + ".json");
            File.WriteAllText(file, "{}");

            Assert.True(new JSONfileHelper().DeleteFile(id));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ATickedCheckBoxParameterIsStillTickedWhenItsRowsAreBuiltAgain()
        {
            var type = new ParameterType { Type = ParameterTypeType.List, ListParameter = new ListParameter() };
            type.ListParameter.Items.Add(new ListItem { Value = "0" });
            type.ListParameter.Items.Add(new ListItem { Value = "1" });
            var device = Place("ACT", room, 0, 0);
            device.Parameters.Add(new BusParameter(new ParameterDefinition { Id = "led", Type = type, DefaultValue = "0" }, device));
            var helper = new ProductParameterHelper();
            var processor = new ActivationProcessor(device);
            var rows = new ObservableCollection<ProductParameters>();
            helper.FillParams(device.GetParameters(), rows, processor, false, false);
            var row = rows.First(r => r.InputParam is CheckInput);

            ((CheckInput)row.InputParam).IsChecked = true;
            Assert.True(helper.SelectedParamUpdated(row, false, processor, device));

            var again = new ObservableCollection<ProductParameters>();
            helper.FillParams(device.GetParameters(), again, new ActivationProcessor(device), false, false);
            Assert.True(((CheckInput)again.First(r => r.InputParam is CheckInput).InputParam).IsChecked);
        }

        private BusDevice Place(string productId, Domain domain, double x, double y)
        {
            var device = new DeviceHelper().CreateDevice(domain, LibraryManager.Find(productId), productId, line, 4, SModeDeviceDesigner.GetFreeAddress(line));
            device.SetMap(floor, x, y);
            return device;
        }

        private Scene NewScene(string name)
        {
            var scene = SceneDesigner.CreateScene(installation, name);
            SceneDesigner.ApplyCytezaEngine(scene);
            ((CytezaSceneEngine)SceneDesigner.CreateEngine(scene)).SetNumber(CytezaSceneEngine.GetUnusedSceneNumber(installation));
            return scene;
        }

        /// <summary>
        /// A push button (switch sensor) and a switch actuator, written as a library file and
        /// loaded as the application loads its catalog.
        /// </summary>
        private static void LoadLibrary()
        {
            var switching = new ConnectionCode { Id = "SW", Text = "Switch", Abbrev = "SW", Size = 1, DPT = "1.001" };
            CatalogProduct Product(string id, string channelId, string datapointId, bool isOutput, SceneValueType sceneType)
            {
                var type = new ChannelType { Id = channelId + "-type", SceneType = sceneType };
                type.Datapoints.Add(new Datapoint { Id = datapointId, IsOutput = isOutput, MainCC = switching });
                var product = new Product { Id = id, Model = id };
                product.Channels.Add(new Channel { Id = channelId, Type = type });
                return new CatalogProduct { Id = id, ProductId = id, Model = id, BusType = BusType.TP, Product = product };
            }
            var file = Path.Combine(Path.GetTempPath(), "catalog-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, JsonConvert.SerializeObject(new List<CatalogProduct>
            {
                Product("PB", "sw", "sw-out", true, SceneValueType.None),
                Product("ACT", "out1", "sw-in", false, SceneValueType.OnOffType),
            }));
            LibraryManager.Clear();
            LibraryManager.LoadFile(file);
        }
    }
}
