using System.IO;
using System.Linq;
using de.cyteza.config_lib;
using de.cyteza.config_lib.Addons;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace ProjectTools.Tests
{
    /// <summary>List, import and delete plug-in packages and containers through the add-on manager (028's jobs).</summary>
    public class AddonManagerTests
    {
        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "pt-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A plug-in package (.hsp) made by hand: version and interface files plus two .NET 4 assemblies.
        /// The ids are satellite plug-ins, whose assemblies the manager does not load in a second domain
        /// (the test host's domain base is not the test folder).</summary>
        private static string MakePluginPackage(string dir, string id)
        {
            var src = Path.Combine(dir, "pkg-" + id);
            Directory.CreateDirectory(src);
            File.WriteAllText(Path.Combine(src, "version.xml"),
                "<plugin><header><id>" + id + "</id><version>1.2.3</version><name>Demo</name><manufacturer>Try</manufacturer></header></plugin>");
            File.WriteAllText(Path.Combine(src, "interface.xml"), "<interface><class nsconfig=\"demo.Config\" max_instance_count=\"2\"/></interface>");
            var assembly = typeof(AddonManager).Assembly.Location;
            File.Copy(assembly, Path.Combine(src, "plugin_config.dll"));
            File.Copy(assembly, Path.Combine(src, id + "_client.dll"));
            var package = Path.Combine(dir, id + ".hsp");
            new FastZip().CreateZip(package, src, false, null);
            return package;
        }

        [Fact]
        public void Init_lists_plugins_and_skips_a_folder_without_version_file()
        {
            var dir = NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "data", "12-34"));
            Directory.CreateDirectory(Path.Combine(dir, "data", "99-broken"));
            File.WriteAllText(Path.Combine(dir, "data", "12-34", "version.xml"),
                "<plugin><header><id>12-34</id><version>1.2</version><name>Demo</name></header></plugin>");
            File.WriteAllText(Path.Combine(dir, "data", "12-34", "interface.xml"), "<interface><class nsconfig=\"demo.Config\" max_instance_count=\"3\"/></interface>");

            AddonManager.PlugIns.Init(dir, AddonType.PlugIn);

            var plugin = Assert.IsType<PluginPackage>(Assert.Single(AddonManager.PlugIns.Items));
            Assert.Equal("12-34", plugin.InternalID);
            Assert.Equal(3, plugin.MaxInstance);
        }

        [Fact]
        public void Import_installs_a_plugin_package_and_delete_removes_it()
        {
            var dir = NewDir();
            var root = Path.Combine(dir, "plugins");
            AddonManager.PlugIns.Init(root, AddonType.PlugIn);

            var addon = AddonManager.PlugIns.ImportPackage(MakePluginPackage(dir, "1-9"), out bool[] state);

            Assert.Equal(new[] { false, false, false }, state);
            Assert.True(File.Exists(Path.Combine(root, "data", "1-9", "plugin_config.dll")));
            Assert.True(File.Exists(Path.Combine(root, "src", "1-9.hsp")));
            Assert.Contains(addon, AddonManager.PlugIns.Items);

            Directory.CreateDirectory(Path.Combine(dir, "scripts", "widgets", "1-9"));
            addon.Remove();
            Assert.False(Directory.Exists(Path.Combine(root, "data", "1-9")));
        }

        [Fact]
        public void Import_of_a_missing_package_gives_an_unknown_proxy()
        {
            AddonManager.PlugIns.Init(NewDir(), AddonType.PlugIn);

            var addon = AddonManager.PlugIns.ImportPackage(Path.Combine(NewDir(), "none.hsp"), out bool[] state);

            Assert.IsType<AddonProxy>(addon);
            Assert.True(state[2]);
        }

        [Fact]
        public void Import_container_imports_the_packages_inside()
        {
            var dir = NewDir();
            var root = Path.Combine(dir, "plugins");
            AddonManager.PlugIns.Init(root, AddonType.PlugIn);
            var inner = Path.Combine(dir, "inner");
            Directory.CreateDirectory(inner);
            File.Move(MakePluginPackage(dir, "0-6"), Path.Combine(inner, "0-6.hsp"));
            var container = Path.Combine(dir, "bundle.hsc");
            new FastZip().CreateZip(container, inner, false, null);

            var result = AddonManager.Containers.ImportContainer(container);

            Assert.Equal("0-6", Assert.Single(result.Keys).InternalID);
            Assert.True(Directory.Exists(Path.Combine(root, "data", "0-6")));
        }
        [Fact]
        public void Import_container_skips_packages_without_version_file()
        {
            var dir = NewDir();
            AddonManager.PlugIns.Init(Path.Combine(dir, "plugins"), AddonType.PlugIn);
            var inner = Path.Combine(dir, "inner");
            var bad = Path.Combine(dir, "bad");
            var tpl = Path.Combine(dir, "tpl");
            foreach (var folder in new[] { inner, bad, tpl }) Directory.CreateDirectory(folder);
            File.Move(MakePluginPackage(dir, "0-6"), Path.Combine(inner, "0-6.hsp"));
            File.WriteAllText(Path.Combine(bad, "readme.txt"), "no version file");
            new FastZip().CreateZip(Path.Combine(inner, "bad.hsp"), bad, false, null);
            new FastZip().CreateZip(Path.Combine(tpl, "bad.hsm"), bad, false, null);
            new FastZip().CreateZip(Path.Combine(inner, "bad.hst"), tpl, false, null);
            var container = Path.Combine(dir, "bundle.hsc");
            new FastZip().CreateZip(container, inner, false, null);

            var result = AddonManager.Containers.ImportContainer(container);

            Assert.Equal("0-6", Assert.Single(result.Keys).InternalID);
        }

        [Fact]
        public void Remove_deletes_a_plugin_that_has_no_widgets_folder()
        {
            var dir = NewDir();
            var data = Path.Combine(dir, "data", "12-34");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "version.xml"), "<plugin><header><id>12-34</id><version>1.2</version><name>Demo</name></header></plugin>");
            File.WriteAllText(Path.Combine(data, "interface.xml"), "<interface/>");
            AddonManager.PlugIns.Init(dir, AddonType.PlugIn);

            Assert.Single(AddonManager.PlugIns.Items).Remove();

            Assert.False(Directory.Exists(data));
        }

        [Fact]
        public void Import_template_with_its_symbol_package_then_list_and_remove_the_symbols()
        {
            var dir = NewDir();
            var client = Path.Combine(dir, "client");
            Directory.CreateDirectory(Path.Combine(client, "webicons"));
            Directory.CreateDirectory(Path.Combine(client, "design_1"));
            var icons = Path.Combine(client, "design_1", "icons.zip");
            new FastZip().CreateZip(icons, Path.Combine(client, "webicons"), false, null);
            CConfig.ClientPath = client;
            AddonManager.Symbols.Init(client, AddonType.Symbols);
            AddonManager.Templates.Init(Path.Combine(dir, "templates"), AddonType.Template);

            var symbols = Path.Combine(dir, "sym");
            Directory.CreateDirectory(Path.Combine(symbols, "design_1"));
            File.WriteAllText(Path.Combine(symbols, "version.xml"), "<qcm><header><id>4-8</id><version>1.0</version><name>Icons</name><scope>Template</scope></header></qcm>");
            File.WriteAllText(Path.Combine(symbols, "config_lang.xml"), "<language/>");
            File.WriteAllText(Path.Combine(symbols, "design_1", "4-8.png"), "png");
            var tpl = Path.Combine(dir, "tpl");
            Directory.CreateDirectory(tpl);
            new FastZip().CreateZip(Path.Combine(tpl, "4-8.hsm"), symbols, true, null);
            File.WriteAllText(Path.Combine(tpl, "version.xml"), "<template><header><id>3-7</id><version>1.0</version><name>Lamp</name></header></template>");
            File.WriteAllText(Path.Combine(tpl, "interface.xml"), "<interface><template has_timer=\"true\"/><slot id=\"s1\" type=\"co\"/></interface>");
            var package = Path.Combine(dir, "3-7.hst");
            new FastZip().CreateZip(package, tpl, false, null);

            var result = AddonManager.Templates.ImportTemplate(package, out bool[] state);

            var template = Assert.IsType<CDeviceTemplate>(result.Keys.Single(a => a.InternalID == "3-7"));
            Assert.True(template.HasTimer);
            Assert.Single(template.Slots);
            Assert.True(File.Exists(Path.Combine(dir, "templates", "data", "3-7", "interface.xml")));
            using (var zip = new ZipFile(icons)) Assert.NotNull(zip.GetEntry("4-8.png"));

            AddonManager.Symbols.Init(client, AddonType.Symbols);
            Assert.IsType<SymbolsPackage>(Assert.Single(AddonManager.Symbols.Items)).Remove();
            using (var zip = new ZipFile(icons)) Assert.Null(zip.GetEntry("4-8.png"));
            Assert.False(Directory.Exists(Path.Combine(client, "data", "4-8")));
        }
    }
}
