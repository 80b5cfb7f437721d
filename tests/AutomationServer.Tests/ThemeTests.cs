using System.Globalization;
using BOSCommon.Data;
using BOSCommon.Node.Common;
using DorroFen;
using DorroFen.Template;
using TelvaZo.Controls;
using TelvaZo.Data;
using TelvaZo.Helpers;
using TelvaZo.Nodes;
using Xunit;

namespace AutomationServer.Tests
{
    /// <summary>025's theme nodes and controls, in the server stand-in with 023's users and on a tree built here.</summary>
    [Collection("BOSUrls")]
    public class ThemeTests
    {
        private static IEnumerable<string> Panels(NodeHost theme, string userPath, UserType type) =>
            ThemeHelper.GetTheme(theme, new ThemeNodeHostWeb(), CultureInfo.InvariantCulture, userPath, type).Nodes.Select(n => n.Path);

        [Fact]
        public void EachUserSeesTheirPanelsAndPanelsSendTheirValues()
        {
            using (var system = new SystemServer())
            {
                var theme = system.Host("Themes\\Home");
                Assert.Equal(new[] { "Themes\\Home\\Living Room", "Themes\\Home\\Cellar" }, Panels(theme, "General\\Users\\Owner", UserType.Owner));
                Assert.Equal(new[] { "Themes\\Home\\Living Room" }, Panels(theme, "General\\Users\\Guest", UserType.Guest));
                Assert.Equal(new[] { "Themes\\Home\\Living Room", "Themes\\Home\\Service" }, Panels(theme, "", UserType.Administrator));
                Assert.Same(theme.NodeObject, ThemeHelper.GetTheme(theme, new ThemeNodeHostWeb(), CultureInfo.InvariantCulture, "", UserType.Owner).ThemeObject);

                var panel = system.Node<PanelNode>("Themes\\Home\\Living Room");
                Assert.Equal("Dimmer.On = False", panel.ValueUpdates.Single().ToString());
                system.Host("Dimmer").SetValue("On", true);
                Assert.Equal(true, panel.ValueUpdates.Single().Value);

                // references follow a renamed node; a removed user leaves the panels' user lists
                system.Host("Dimmer").RenameNode("Lamp");
                Assert.Equal("Lamp.On = True", panel.ValueUpdates.Single().ToString());
                system.Host("General\\Users\\Owner").Remove();
                Assert.Empty(system.Node<PanelNode>("Themes\\Home\\Cellar").Users.Persons);
                Assert.Contains("Themes\\Home\\Cellar", Panels(theme, "General\\Users\\Guest", UserType.Guest));
            }
        }

        [Fact]
        public void FormsGetAControlPerValueAndFunctionWithTheValuesTemplate()
        {
            var root = new NodeHost("Project", new EmptyNode(), null);
            var dimmer = root.AddSubnode("Dimmer", new TestDimmer());
            var integer = root.AddSubnode("Templates", new EmptyNode()).AddSubnode("Integer", new ControlType { Type = "TelvaZo.Controls.Integer, TelvaZo" });
            integer.AddSubnode("Percent", new ControlTemplate { TemplateName = "Percent [%]", Control = new Integer { Unit = "%", MaxValue = 100 } });
            var linked = new NodeControlNode();
            linked.Controls.Add(new Integer { Unit = "lx" });
            root.AddSubnode("Dimmer Control", linked);
            root.Init();

            var form = ControlBuilder.GetForm(dimmer, null);
            Assert.Equal(new[] { typeof(TelvaZo.Controls.Boolean), typeof(Integer), typeof(TelvaZo.Controls.Double) }, form.Controls.Select(c => c.GetType()));
            Assert.Equal(new[] { "On", "Level", "Power" }, form.Controls.Cast<TelvaZo.Common.IValueControl>().Select(c => c.ObjectValue.PropertyName));
            Assert.Equal("Toggle", ((RunFunction)form.BottomMenuFrame.Controls.Single()).ObjectFunction.FunctionName);
            var level = (Integer)form.Controls[1];
            Assert.Equal(("%", 100, "Dimmer"), (level.Unit, level.MaxValue, level.ObjectValue.ObjectName));
            Assert.NotEqual("%", ((TelvaZo.Controls.Double)form.Controls[2]).Unit);

            // a node control shows a copy of the control its node control node holds
            var nodeControl = new NodeControl { CMObject = new TelvaZo.References.ThemeObjectReference { ObjectName = "Dimmer Control" } };
            nodeControl.Init(root, null);
            Assert.Equal("lx", ((Integer)nodeControl.Control).Unit);
            Assert.NotSame(linked.Controls[0], nodeControl.Control);
        }

        [Fact]
        public void TemplatesListTheNodeTypesAndControlTypesOfThePlugIns()
        {
            Assert.Contains(typeof(RenriLia.Somfy.Somfy).Assembly, AppDomain.CurrentDomain.GetAssemblies()); // the plug-ins are loaded, as in the server
            var root = new NodeHost("Project", new EmptyNode(), null);
            var devices = root.AddSubnode("Nodes", new NodeTemplates()).AddSubnode("Devices", new NodeTemplates());
            var theme = root.AddSubnode("Theme", new ThemeControls());
            root.Init();
            Assert.Contains(devices.Nodes, n => (string)n.GetSetting("Type") == "RenriLia.Somfy.Somfy, RenriLia.Somfy");
            var folder = devices.Nodes.Single(n => (string)n.GetSetting("Type") == "DorroFen.DevicesFolder, DorroFen");
            Assert.Empty(folder.Nodes);
            Assert.Equal(new[] { "Boolean", "Double", "Integer" }, theme.Nodes.Select(n => n.Name).OrderBy(n => n));
            Assert.IsType<Integer>(theme.GetNode("Integer").GetSetting("Control"));
        }
    }
}
