using System.IO;
using System.Windows.Input;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.AppPreferences.AppSettings;
using Xunit;

namespace Omega.Tests
{
    public class PreferencesTests
    {
        public PreferencesTests()
        {
            TestEnvironment.Init();
        }

        [Fact]
        public void Preferences_AreStoredAndReadBack()
        {
            var infos = Preferences.Instance.Infos;
            infos.Language = Language.German.ToCulture();
            infos.Catalog = Region.GetRegionByCode("CH").AsRegionCode.ToString();
            infos.GroupAddressScheme = GroupAddressSchemeEnum.Structured;
            infos.CompanyName = "Tester";
            TeacherMode.Instance.IsTeacher = true;
            Preferences.Instance.Save();

            Preferences.Dispose();
            var reloaded = Preferences.Instance.Infos;
            Assert.Equal("de-DE", reloaded.Language);
            Assert.Equal("CH", reloaded.Catalog);
            Assert.Equal(GroupAddressSchemeEnum.Structured, reloaded.GroupAddressScheme);
            Assert.Equal("Tester", reloaded.CompanyName);
            Assert.True(reloaded.ShowTeacherMode);
            Assert.Single(Preferences.Instance.JsonUsers);
        }

        [Fact]
        public void UnreadablePreferencesFile_GivesDefaultsAndIsRewritten()
        {
            Preferences.Instance.Infos.CompanyName = "Tester";
            Preferences.Instance.Save();
            var settings = (IConfigSettings)DIHelper.GetRequiredService<IConfigSettings>();
            string file = Path.Combine(settings.UserDataFolder, settings.PreferencesFileName);
            File.WriteAllText(file, "plain text");

            Preferences.Dispose();
            Assert.NotEqual("Tester", Preferences.Instance.Infos.CompanyName);
            Assert.NotEqual("plain text", File.ReadAllText(file));
        }

        [Fact]
        public void TeacherMode_IsUnlockedByTypingTest()
        {
            var mode = TeacherMode.Instance;
            Assert.False(mode.IsCompletedBy(Key.T) || mode.IsCompletedBy(Key.X) || mode.IsCompletedBy(Key.E));
            Assert.False(mode.IsCompletedBy(Key.T) || mode.IsCompletedBy(Key.T) || mode.IsCompletedBy(Key.E) || mode.IsCompletedBy(Key.S));
            Assert.True(mode.IsCompletedBy(Key.T));
        }

        [Fact]
        public void AdminCode_NeedsItsFirstKey()
        {
            var code = new KonamiCode();
            Assert.False(code.IsCompletedBy(Key.U) || code.IsCompletedBy(Key.G));
            Assert.False(code.IsCompletedBy(Key.P) || code.IsCompletedBy(Key.U));
            Assert.True(code.IsCompletedBy(Key.G));
        }

        [Fact]
        public void NewUsersCatalog_FollowsTheirCulture()
        {
            Assert.Equal(RegionCode.FI, Region.GetRegionFromCulture("fi-FI").AsRegionCode);
            Assert.Equal(RegionCode.BR, Region.GetRegionFromCulture("pt-BR").AsRegionCode);
        }
    }
}
