using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ConfigPlugins.Tests
{
    /// <summary>Each config plug-in configured, saved, loaded back and its links listed, through the configurator stand-in.</summary>
    public class ConfigPluginTests
    {
        private static bool HasLink(Configurator c, string instance, string id, string type)
        {
            return c.Links().Elements("link").Any(l => (string)l.Attribute("plugin_id") == instance && (string)l.Attribute("id") == id && (string)l.Attribute("type") == type);
        }

        [Fact]
        public void Camera_keeps_its_settings_and_button_link()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("hs_config_camera.dll", "1", "add", "Caption=Door", "UrlJpeg=http://cam.local/snap.jpg",
                "AuthenticationType=#authenticationType.Basic", "User=admin", "Password=secret", "drop:104=101", "caption=Open", "cmd=#0-2_cmd_set"));
            Assert.Contains("<entry node=\"datapoint\" id=\"button1Tag\" type=\"Float\">101</entry>", c.Output);
            Assert.True(HasLink(c, "1", "101", "11001"));

            // Loaded back, the camera's button rows carry its ID: a drop on the second button's row is taken.
            Assert.Equal(0, c.Plugin("hs_config_camera.dll", "1", "child:1", "drop:114=102", "caption#2=Close", "cmd#2=#0-2_cmd_set"));
            Assert.Contains("(User) = admin", c.Output);
            Assert.Contains("1.0.button = Open", c.Output);
            Assert.True(HasLink(c, "1", "102", "11002"));
        }

        [Theory]
        [InlineData("UrlJpeg=", "#0-2.url.missing")]
        [InlineData("CodecName=#0-2.video.codec.MJPEG|UrlMjpg=no url", "#0-2_cam_wrong_url")]
        [InlineData("AuthenticationType=#authenticationType.Digest|User=admin", "#0-2_cam_incomplete_account")]
        public void Camera_validation(string steps, string error)
        {
            var c = new Configurator();
            Assert.Equal(2, c.Plugin("hs_config_camera.dll", "1", new[] { "add", "Caption=Door", "UrlJpeg=http://cam.local/snap.jpg" }.Concat(steps.Split('|')).ToArray()));
            Assert.Contains("[Door]: " + error, c.Output);
        }

        [Fact]
        public void Chart_line_keeps_its_archive_and_value_links()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("diagramm_config.dll", "2", "axis_count=1", "add", "caption=Power", "drop:10=101", "drop:5=501"));
            Assert.True(HasLink(c, "2", "501", "16201"));

            Assert.Equal(0, c.Plugin("diagramm_config.dll", "2", "child:1"));
            Assert.Contains("(archiv_hour) = kWh", c.Output);
            Assert.Contains("(aktWert) = Kitchen light", c.Output);
        }

        [Fact]
        public void Chart_line_without_a_colour_is_still_transferred()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("diagramm_config.dll", "2", "add", "caption=Power", "drop:10=101"));
            var data = Path.Combine(c.Plugins, "0-3_2.xml");
            File.WriteAllText(data, File.ReadAllText(data).Replace(" color=\"1\"", ""));

            Assert.Equal(0, c.Plugin("diagramm_config.dll", "2"));
            Assert.Contains("<entry node=\"datapoint\" id=\"tag\" type=\"float\">101</entry>", c.Output);
            Assert.Contains("<entry node=\"config\" id=\"title\" type=\"string\">Power</entry>", c.Output);
        }

        [Fact]
        public void Chart_refuses_a_range_without_width_and_a_fourth_line()
        {
            var c = new Configurator();
            Assert.Equal(2, c.Plugin("diagramm_config.dll", "2", "yAxis1_minmax_enabled=true", "yAxis1_min=10", "yAxis1_max=10", "add", "add", "add", "add"));
            Assert.Contains("#0-3_error_minmax", c.Output);
            Assert.Contains("no more children", c.Output);
        }

        [Fact]
        public void Message_archive_is_created_by_dropping_an_archive_on_the_list()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("meldungsarchive_config.dll", "3", "Reload=500", "list:9", "Name=Alarms", "list:7"));
            Assert.Contains("refused", c.Output);
            Assert.True(HasLink(c, "3", "9", "16300"));

            c.Plugin("meldungsarchive_config.dll", "3");
            Assert.Contains("1. [1] Alarms", c.Output);
            Assert.Contains("(Reload) = 500", c.Output);
        }

        [Fact]
        public void Camera_archive_is_created_by_dropping_a_camera_archive_on_the_list()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("kameraarchive_config.dll", "4", "list:7", "caption=Door", "list:9"));
            Assert.True(HasLink(c, "4", "7", "16100"));

            c.Plugin("kameraarchive_config.dll", "4", "child:1");
            Assert.Contains("(archiv) = Door camera archive", c.Output);
        }

        [Fact]
        public void Web_page_keeps_url_and_refresh()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("plugin_ajax.dll", "5", "StartURL=http://example.org/page", "Interval=30 min"));
            Assert.Contains("refresh=\"30\"", File.ReadAllText(Path.Combine(c.Plugins, "0-9_5.xml")));

            c.Plugin("plugin_ajax.dll", "5");
            Assert.Contains("(Interval) = 30 min", c.Output);
        }

        [Theory]
        [InlineData("StartURL=no url", "Error: #uri.invalid")]
        [InlineData("StartURL=http://hs/opt/hsav-selsatia/view?u=a&pw=a%b&c=1", "Warning: #0-9_ajax_password_illegal")]
        public void Web_page_validation(string step, string error)
        {
            var c = new Configurator();
            Assert.Equal(2, c.Plugin("plugin_ajax.dll", "5", step));
            Assert.Contains(error, c.Output);
        }

        [Fact]
        public void Feed_channels_keep_their_order()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("hs_config_feedReader.dll", "6", "add", "Caption=News", "Url=http://example.org/rss", "Interval=15 min",
                "add", "Caption=Radio", "Url=http://example.org/radio", "up:2"));

            c.Plugin("hs_config_feedReader.dll", "6", "child:2");
            Assert.Contains("1. [2] Radio", c.Output);
            Assert.Contains("(Interval) = 15 min", c.Output);
        }

        [Fact]
        public void Feed_channel_needs_a_url()
        {
            var c = new Configurator();
            Assert.Equal(2, c.Plugin("hs_config_feedReader.dll", "6", "add", "Caption=News", "Url=no url"));
            Assert.Contains("#1-13_feed_wrong_url", c.Output);
        }

        /// <summary>The floor plan itself is WPF (086) and does not load under Mono; saving copies the plan file into the data.</summary>
        [Fact]
        public void Floor_plan_file_is_saved_with_the_visualisation()
        {
            var c = new Configurator();
            var plan = Path.Combine(c.Dir, "plan.xml");
            Directory.CreateDirectory(c.Plugins);
            File.WriteAllText(plan, "<building name=\"Home\" dim_x=\"10\" dim_y=\"8\"/>");
            File.WriteAllText(Path.Combine(c.Plugins, "1-22_7.xml"), new XElement("project", new XAttribute("sourcefile", plan)).ToString());

            c.Plugin("hs_config_visu.dll", "7");
            var saved = XElement.Load(Path.Combine(c.Plugins, "1-22_7.xml"));
            Assert.Equal("Home", (string)saved.Element("building").Attribute("name"));
        }

        [Fact]
        public void Player_links_its_objects_and_needs_the_config_changed_object_for_sonos()
        {
            var c = new Configurator();
            Assert.Equal(2, c.Plugin("hs_config_universalplayer.dll", "8", "child:1", "Name=Living", "drop:250001004=101", "Room=20"));
            Assert.Contains("#1-25.configChangedError", c.Output);

            Assert.Equal(0, c.Plugin("hs_config_universalplayer.dll", "8", "ConfigChanged=102", "child:1"));
            Assert.Contains("(Power) = Kitchen light", c.Output);
            Assert.Contains("(Room) = Kitchen", c.Output);
            Assert.True(HasLink(c, "8", "20", "999006"));
            Assert.True(HasLink(c, "8", "102", "11002"));
        }

        [Fact]
        public void Player_in_connection_mode_keeps_its_room_and_sonos_default_when_loaded()
        {
            var c = new Configurator();
            var data = Path.Combine(c.Plugins, "1-25_8.xml");
            Directory.CreateDirectory(c.Plugins);
            File.WriteAllText(data, "<project coConfigChanged=\"102\"><items><item name=\"Living\" useConnection=\"True\" connection=\"1\" roomid=\"20\"/></items></project>");

            Assert.Equal(0, c.Plugin("hs_config_universalplayer.dll", "8", "child:1"));
            Assert.Contains("(Room) = Kitchen", c.Output);
            Assert.Contains("sonosPlayer=\"True\"", File.ReadAllText(data));
        }

        [Fact]
        public void Weather_station_keeps_its_second_value_when_a_station_is_added()
        {
            var c = new Configurator();
            Assert.Equal(2, c.Plugin("plugin_Weatherstation.dll", "9", "add", "Name=Outdoor", "ValueCount=1", "drop:11001001=101", "drop:11002001=102", "add"));
            var outdoor = XElement.Load(Path.Combine(c.Plugins, "0-18_9.xml")).Elements("station_item").First();
            Assert.Equal(new[] { "101", "102" }, outdoor.Elements("value").Select(v => (string)v.Attribute("dpt")));
            Assert.True(HasLink(c, "9", "102", "11002"));
        }

        [Fact]
        public void Weather_value_loses_its_object_when_the_object_is_removed()
        {
            var c = new Configurator();
            Assert.Equal(0, c.Plugin("plugin_Weatherstation.dll", "9", "add", "Name=Outside", "drop:11001001=102", "Unit=C"));
            Assert.Contains("dpt=\"102\"", File.ReadAllText(Path.Combine(c.Plugins, "0-18_9.xml")));

            Assert.Equal(2, c.Plugin("plugin_Weatherstation.dll", "9", "removed:102"));
            Assert.Contains("#item.missingTag", c.Output);
        }
    }
}
