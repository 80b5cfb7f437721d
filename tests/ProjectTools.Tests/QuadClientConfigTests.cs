using System.IO;
using quad_client_config_editor;
using Selsatia.QC.Config.Xml;
using Xunit;

namespace ProjectTools.Tests
{
    /// <summary>Reading and saving the quad client's config.xml (124's job).</summary>
    public class QuadClientConfigTests
    {
        [Fact]
        public void Config_is_read_edited_and_saved()
        {
            var file = Path.GetTempFileName();
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(QuadClientConfigTests).Assembly.Location), "Data", "quadclient", "config.xml"), file, true);
            Selsatia.Common.L10N.CultureProxy.LoadAvailableCultures(Path.Combine(Path.GetTempPath(), "none.xml"));
            var config = new CConfig_xml("en-GB");
            config.readFile(file);

            Assert.Equal("127.0.0.1", config.homeserver_ip);
            Assert.Equal(0, config.homeserver_port); // "80a" is no number
            Assert.Equal("secret", config.login_pw);
            Assert.Equal(DisplayProfile.C9_1, config.DisplayProfileItem.DisplayProfile);
            Assert.Equal(2, config.design_key.ID); // the display profile sets the design

            config.homeserver_port = 80;
            config.login_pw = "other";
            config.saveFile();
            var again = new CConfig_xml("en-GB");
            again.readFile(file);

            Assert.Equal(80, again.homeserver_port);
            Assert.Equal("other", again.login_pw);
            Assert.Contains("password=\"b3RoZXI=\"", File.ReadAllText(file));
        }

        [Fact]
        public void Plain_password_of_a_5_1_file_stays_the_same_after_save()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<config qcVersion=\"5.1\"><login user=\"quad\" password=\"geheim42\"/></config>");
            Selsatia.Common.L10N.CultureProxy.LoadAvailableCultures(Path.Combine(Path.GetTempPath(), "none.xml"));
            var config = new CConfig_xml("en-GB");
            config.readFile(file);
            Assert.Equal("geheim42", config.login_pw);

            config.saveFile();
            var again = new CConfig_xml("en-GB");
            again.readFile(file);

            Assert.Equal("geheim42", again.login_pw);
            Assert.Contains("qcVersion=\"5.2\"", File.ReadAllText(file));
        }

        [Fact]
        public void Design_without_a_number_gets_the_default_and_a_failed_save_is_reported()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<config qcVersion=\"5.2\"><design key=\"\" border=\"1\"/><homeserver ip=\"10.0.0.2\" port=\"80\"/></config>");
            Selsatia.Common.L10N.CultureProxy.LoadAvailableCultures(Path.Combine(Path.GetTempPath(), "none.xml"));
            var config = new CConfig_xml("en-GB");
            config.readFile(file);
            File.Delete(file);

            Assert.Equal(4, config.design_key.ID); // key 1, the default, is design 4
            Assert.Equal("10.0.0.2", config.homeserver_ip);
            Assert.ThrowsAny<IOException>(() => config.saveFileAs(Path.Combine(file, "missing", "config.xml")));
        }
    }
}
