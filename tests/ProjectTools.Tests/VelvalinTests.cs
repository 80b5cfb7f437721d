using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Velvalin.Datatypes;
using Xunit;

namespace ProjectTools.Tests
{
    /// <summary>Check, Submit and Validate a small project with the Velvalin program (130's jobs).</summary>
    public class VelvalinTests
    {
        /// <summary>Runs the program on a fresh copy of Data/velvalin and returns the project folder; the guest's password is weak.</summary>
        private static string Run(string mode, string ignorePasswordPolicy, Action<string> prepare = null, string quad = null)
        {
            var dir = Path.Combine(Path.GetTempPath(), "vv-" + Path.GetRandomFileName());
            foreach (var sub in new[] { "proj/quadconfig/transfer", "quad/client/webicons", "quad/public", "quad/scripts/hsfsweb/widgets", "quad/scripts/hsfsweb/icons", "config", "run", "log" })
                Directory.CreateDirectory(Path.Combine(dir, sub));
            var bin = Path.GetDirectoryName(typeof(Browser).Assembly.Location);
            File.WriteAllText(Path.Combine(dir, "proj.hs3"), "");
            File.Copy(Path.Combine(bin, "Data/velvalin/proj/quadconfig/project.xml"), Path.Combine(dir, "proj/quadconfig/project.xml"));
            File.Copy(Path.Combine(bin, "config.exe"), Path.Combine(dir, "config/config.exe"));
            prepare?.Invoke(dir);

            var start = new ProcessStartInfo("mono", string.Join(" ", "\"" + Path.Combine(bin, "Velvalin.exe") + "\"", "400", mode,
                Path.Combine(dir, "proj.hs3"), quad ?? Path.Combine(dir, "quad"), Path.Combine(dir, "log"), "en", ignorePasswordPolicy))
            { WorkingDirectory = Path.Combine(dir, "run"), UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start)) process.WaitForExit();
            return Path.Combine(dir, "proj");
        }

        private static XElement Status(string proj) => XElement.Load(Path.Combine(proj, "quadconfig/transfer/transfer.log"));

        /// <summary>Adds a template "t1" and a plug-in class "0-2" (version files without whitespace) to the quad folder, a device on
        /// the template and the room, a plug-in instance, and <paramref name="replace"/>'s pairs to the project.</summary>
        private static Action<string> Project(params string[] replace) => dir =>
        {
            Directory.CreateDirectory(Path.Combine(dir, "quad/templates/data/t1"));
            File.WriteAllText(Path.Combine(dir, "quad/templates/data/t1/version.xml"), "<template><id>t1</id><name>Lamp</name><version>1.0</version></template>");
            File.WriteAllText(Path.Combine(dir, "quad/templates/data/t1/interface.xml"), "<template/>");
            Directory.CreateDirectory(Path.Combine(dir, "quad/plugins/data/0-2"));
            File.WriteAllText(Path.Combine(dir, "quad/plugins/data/0-2/version.xml"), "<plugin><header><id>0-2</id><name>Clock</name><version>2.0</version></header></plugin>");
            File.WriteAllText(Path.Combine(dir, "quad/plugins/data/0-2/interface.xml"), "<interface><class nsclient=\"demo.Client\"/></interface>");

            var file = Path.Combine(dir, "proj/quadconfig/project.xml");
            var text = File.ReadAllText(file)
                .Replace("</browsers>", "</browsers><devices><device id=\"30\" caption=\"Lamp\" tpl=\"t1\" usetimer=\"false\"/></devices>"
                    + "<plugins><plugin id=\"40\" parent=\"0-2\" caption=\"Clock\" usergrps=\"1\"/></plugins>")
                .Replace("visible=\"true\"/>\n</rooms>", "visible=\"true\"><roomdevice id=\"21\" deviceid=\"30\" usergrps=\"1\" caption=\"Lamp\"/></room>\n</rooms>");
            for (int i = 0; i < replace.Length; i += 2)
                text = text.Replace(replace[i], replace[i + 1]);
            File.WriteAllText(file, text);
        };

        [Fact]
        public void Validate_fails_on_a_weak_password_under_the_policy()
        {
            var status = Status(Run("Validate", "0"));
            Assert.Equal("2", status.Element("state").Value);
            Assert.Contains(status.Descendants("msg"), m => (string)m.Attribute("key") == "kfpwdinvalid" && (string)m.Attribute("type") == "2");
        }

        [Fact]
        public void Check_only_warns_when_the_policy_is_ignored()
        {
            var proj = Run("Check", "1");
            Assert.Equal("1", Status(proj).Element("state").Value);
            Assert.False(Directory.Exists(Path.Combine(proj, "hsupload")));
        }

        [Fact]
        public void Submit_writes_the_client_project()
        {
            // a widget folder without language files
            var proj = Run("Submit", "1", dir => Directory.CreateDirectory(Path.Combine(dir, "quad/scripts/hsfsweb/widgets/w1")));

            Assert.Equal("1", Status(proj).Element("state").Value);
            Assert.True(File.Exists(Path.Combine(proj, "hsupload/quad/hsfsweb.zip")));
            var project = XElement.Load(Path.Combine(proj, "hsupload/quad/client/project.xml"));
            Assert.Equal("http://example.org", (string)project.Element("browsers").Element("browser").Attribute("url0"));
            Assert.Equal("Kitchen", (string)project.Element("rooms").Element("room").Attribute("txt"));
            Assert.True(File.Exists(Path.Combine(proj, "hsupload/quad/client/project.json")));
            Assert.True(File.Exists(Path.Combine(proj, "hsupload/quad/public/gds/api_1.json")));
            Assert.True(File.Exists(Path.Combine(proj, "hsupload/quad/client/design_0/icons.zip")));
        }

        [Fact]
        public void Submit_reads_versions_from_a_relative_quad_path_and_version_files_without_whitespace()
        {
            var proj = Run("Submit", "1", Project(), "../quad");

            Assert.Equal("1", Status(proj).Element("state").Value);
            var template = XElement.Load(Path.Combine(proj, "hsupload/quad/client/project.xml")).Element("info").Element("template");
            Assert.Equal("Lamp", (string)template.Attribute("name"));
            Assert.Equal("1.0", (string)template.Attribute("version"));
            var plugins = JObject.Parse(File.ReadAllText(Path.Combine(proj, "hsupload/quad/client/quad_plugin.json")));
            Assert.Equal("2.0", (string)plugins["plugins"]["classes"][0]["version"]);
        }

        [Fact]
        public void Submit_takes_missing_optional_attributes_as_their_defaults()
        {
            var proj = Run("Submit", "1", Project(" rsy=\"false\" rsu=\"false\" rno=\"false\"", "", " sb=\"false\"", "", " usetimer=\"false\"", ""));

            Assert.Equal("1", Status(proj).Element("state").Value);
            var rooms = XElement.Load(Path.Combine(proj, "hsupload/quad/client/project.xml")).Element("rooms");
            Assert.Equal("1", (string)rooms.Element("floor").Attribute("visibleinqc"));
            Assert.Equal("1", (string)rooms.Element("room").Attribute("visibleinqc"));
            Assert.Equal("1", (string)rooms.Element("room").Attribute("visibleinandroid"));
            Assert.Contains("\"guest\"", File.ReadAllText(Path.Combine(proj, "hsupload/quad/system/user_stamm.txt")));
        }

        [Fact]
        public void Submit_reports_unknown_objects_and_devices_without_aborting()
        {
            var project = Project(
                "deviceid=\"30\" usergrps=\"1\"", "deviceid=\"30\" coVisible=\"8\" usergrps=\"1\"",
                "</devices>", "</devices><functions><function id=\"5\" caption=\"Lights\"><functiondevice id=\"6\" deviceid=\"99\" coVisible=\"7\" caption=\"Lamp\" usergrps=\"1\"/></function></functions>");
            var proj = Run("Submit", "1", dir =>
            {
                project(dir);
                // the plug-in names an add-in whose configuration file is missing
                File.WriteAllText(Path.Combine(dir, "quad/plugins/data/0-2/interface.xml"), "<interface><class nsclient=\"demo.Client\" addinId=\"0-3\"/></interface>");
                Directory.CreateDirectory(Path.Combine(dir, "proj/quadconfig/plugins"));
                File.WriteAllText(Path.Combine(dir, "proj/quadconfig/plugins/0-2_40.xml"), "<config/>");
            });

            var msgs = Status(proj).Descendants("msg").ToList();
            Assert.DoesNotContain(msgs, m => (string)m.Attribute("key") == "kfapperror");
            Assert.Contains(msgs, m => (string)m.Attribute("key") == "kffundevnf");
            Assert.Contains(msgs, m => (string)m.Attribute("key") == "kfkotrans" && (string)m.Attribute("itemtype") == "6");
            Assert.Contains(msgs, m => (string)m.Attribute("key") == "kfkotrans" && (string)m.Attribute("itemtype") == "12");
            Assert.True(File.Exists(Path.Combine(proj, "hsupload/quad/plugins/project/0-2_40.xml")));
            Assert.True(File.Exists(Path.Combine(proj, "hsupload/quad/public/gds/api_1.json")));
        }

        [Theory]
        [InlineData("12", 13)]
        [InlineData("sc_offset_up", 13)]
        public void Action_commands_map_to_client_operations(string command, int op)
        {
            var cmd = new ActionCmd();
            cmd.SetCommand(command);
            Assert.Equal(op, cmd.Op);
        }

        [Fact]
        public void Version_identifier_splits_into_developer_and_package()
        {
            var info = new VersionInfo(AddonType.Addon, "12-34", "Demo", "1.0");
            Assert.Equal(12, info.DeveloperID);
            Assert.Equal(34, info.ID);
        }
    }
}
