using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.UI.Design.Controls.GroupAddressesEditor;
using JaldeMex.Omega.UI.Design.Scene;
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
    /// The design screen's jobs through the first commit's view models that Mono loads: the
    /// project's group address editor that a link opens, and the scene form behind New scene.
    /// (The project form, the design screen's, parameter panels' and bill of materials' view
    /// models reach WPF types or ProjectManagerService, which Mono cannot load.)
    /// </summary>
    public class DesignScreenJobsTests
    {
        private readonly Installation installation;
        private readonly Domain floor;
        private readonly Line line;

        public DesignScreenJobsTests()
        {
            TestEnvironment.Init();
            LoadLibrary();
            installation = DatabaseFactory.OpenCurrentDatabase(Path.Combine(Path.GetTempPath(), "screen-" + Guid.NewGuid().ToString("N") + ".odb"));
            floor = DomainDesigner.CreateChild(InstallationDesigner.CreateBuilding(installation, "Building", null), "Ground floor", null);
            line = InstallationDesigner.CreateLine(installation, 0);
        }

        [Fact]
        public void TheGroupAddressEditorOfALinkListsItsAddressesByNameAndForcesATickedOne()
        {
            var sensor = Place("PB").Functions.Single();
            var actuator = Place("ACT").Functions.Single();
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

        private BusDevice Place(string productId)
        {
            return new DeviceHelper().CreateDevice(floor, LibraryManager.Find(productId), productId, line, 4, SModeDeviceDesigner.GetFreeAddress(line));
        }

        /// <summary>
        /// A push button (switch sensor) and a switch actuator, loaded as the application loads
        /// its catalog.
        /// </summary>
        private static void LoadLibrary()
        {
            var switching = new ConnectionCode { Id = "SW", Text = "Switch", Abbrev = "SW", Size = 1, DPT = "1.001" };
            CatalogProduct Product(string id, string channelId, string datapointId, bool isOutput)
            {
                var type = new ChannelType { Id = channelId + "-type" };
                type.Datapoints.Add(new Datapoint { Id = datapointId, IsOutput = isOutput, MainCC = switching });
                var product = new Product { Id = id, Model = id };
                product.Channels.Add(new Channel { Id = channelId, Type = type });
                return new CatalogProduct { Id = id, ProductId = id, Model = id, BusType = BusType.TP, Product = product };
            }
            var file = Path.Combine(Path.GetTempPath(), "catalog-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, JsonConvert.SerializeObject(new List<CatalogProduct> { Product("PB", "sw", "sw-out", true), Product("ACT", "out1", "sw-in", false) }));
            LibraryManager.Clear();
            LibraryManager.LoadFile(file);
        }
    }
}
