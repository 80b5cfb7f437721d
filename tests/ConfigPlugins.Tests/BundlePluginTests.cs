using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using de.cyteza.bundle_plugin;
using de.cyteza.config_net;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace ConfigPlugins.Tests
{
    /// <summary>The bundle plug-in (036): a room with its device and a plug-in instance, exported to a zip and imported into a project.</summary>
    public class BundlePluginTests
    {
        [Fact]
        public void Exported_bundle_is_imported_under_new_ids()
        {
            var source = new Configurator();
            source.Plugin("plugin_ajax.dll", "5", "StartURL=http://example.org/page");
            var bundle = Path.Combine(source.Dir, "lib.qclib");
            Assert.Equal(0, source.Bundle("add:20,5", "export:" + bundle));

            var target = new Configurator();
            Assert.Equal(0, target.Bundle("import:" + bundle, "/yes"));
            var project = XElement.Load(Path.Combine(target.Dir, "proj", "quadconfig", "project.xml"));
            var room = project.Element("rooms").Elements("room").Last();
            Assert.Equal("Kitchen", (string)room.Attribute("caption"));
            Assert.True((int)room.Attribute("id") > 100);
            var device = project.Element("devices").Elements("device").Last();
            Assert.Equal((string)device.Attribute("id"), (string)room.Element("roomdevice").Attribute("deviceid"));
            Assert.StartsWith("Ground floor\\Kitchen light|101|", (string)device.Attribute("tpl_switch"));
            var plugin = project.Element("plugins").Elements("plugin").Last();
            Assert.Contains("http://example.org/page", File.ReadAllText(Path.Combine(target.Plugins, "0-9_" + (string)plugin.Attribute("id") + ".xml")));
        }

        [Fact]
        public void Imported_usergroup_replaces_the_project_group_of_its_id()
        {
            var source = new Configurator();
            var bundle = Path.Combine(source.Dir, "lib.qclib");
            Assert.Equal(0, source.Bundle("add:20", "export:" + bundle));
            var unpacked = Path.Combine(source.Dir, "unpacked");
            new FastZip().ExtractZip(bundle, unpacked, null);
            var bundleXml = XElement.Load(Path.Combine(unpacked, "bundle.xml"));
            bundleXml.Add(new XElement("usergrps", new XElement("usergrp", new XAttribute("id", "1"), new XAttribute("caption", "Family"))));
            bundleXml.Save(Path.Combine(unpacked, "bundle.xml"));
            new FastZip().CreateZip(bundle, unpacked, false, null);

            var target = new Configurator();
            var file = Path.Combine(target.Dir, "proj", "quadconfig", "project.xml");
            var project = XElement.Load(file);
            project.Add(new XElement("usergrps", new XElement("usergrp", new XAttribute("id", "1"), new XAttribute("caption", "Everyone"))));
            project.Save(file);
            Assert.Equal(0, target.Bundle("import:" + bundle, "/yes"));
            var usergrp = Assert.Single(XElement.Load(file).Element("usergrps").Elements("usergrp"));
            Assert.Equal(("1", "Family"), ((string)usergrp.Attribute("id"), (string)usergrp.Attribute("caption")));
        }

        [Fact]
        public void Room_with_a_device_link_without_destination_is_exported()
        {
            var c = new Configurator();
            var file = Path.Combine(c.Dir, "proj", "quadconfig", "project.xml");
            var project = XElement.Load(file);
            project.Element("rooms").Element("room").Add(new XElement("roomdevice", new XAttribute("id", "22"), new XAttribute("caption", "Lost light"), new XAttribute("deviceid", "99")));
            project.Add(new XElement("functions", new XElement("functiondevice", new XAttribute("id", "60"), new XAttribute("deviceid", "40"))));
            project.Save(file);
            Assert.Equal(0, c.Bundle("add:20", "export:" + Path.Combine(c.Dir, "lib.qclib")));
        }

        [Fact]
        public void Import_dialog_links_references_by_object_path()
        {
            var c = new Configurator();
            CHsProject.Project = new CHsProject(c.Hs3);
            var doc = new XmlDocument();
            doc.LoadXml("<device tpl_switch=\"Ground floor\\Kitchen light|7|#Object-Type:#CHsCobjectEIB\"/>");
            var attribute = doc.DocumentElement.Attributes[0];
            using (var form = new ImportForm(new Dictionary<string, List<XmlAttribute>> { { attribute.Value, new List<XmlAttribute> { attribute } } }))
            {
                typeof(ImportForm).GetMethod("auto_match_button_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal("101", attribute.Value);
        }
    }
}
