using System.Text;
using System.Windows.Forms;
using Label = Selsatia.Common.Core.Attribute.Label;
using de.cyteza.config_lib.Addons;
using de.cyteza.config_lib.Addons.Symbol;
using de.cyteza.config_lib.Core.Attribute;
using de.cyteza.config_lib.Core.Extension;
using Selsatia.Common.Core;
using Selsatia.Common.Core.Attribute;
using Selsatia.Common.Core.Extension;
using Xunit;

namespace ProjectTools.Tests
{
    /// <summary>Rules the add-on manager and the editors rest on.</summary>
    public class CommonRulesTests
    {
        [Fact]
        public void Enum_attributes_are_read_from_the_member()
        {
            Assert.True(SymbolScope.Menu.Get<Flag>().AsBoolean);
            Assert.False(SymbolScope.Template.Get<Flag>().AsBoolean);
            Assert.Equal("tpl", SymbolScope.Template.AsString<Label>());
            Assert.Equal("#qplugin.tpl", AddonType.PlugIn.AsString<Localization>());
            Assert.Equal("Badge", SymbolScope.Badge.AsString<Label>());
        }

        [Theory]
        [InlineData("short1A!", PasswordStrength.Fair)]
        [InlineData("longenough", PasswordStrength.Weak)]
        [InlineData("Abc1!", PasswordStrength.Invalid)]
        [InlineData("Admin1!xyz", PasswordStrength.Invalid)]
        [InlineData("Abcdefgh12345678!", PasswordStrength.Strong)]
        public void Password_strength(string password, PasswordStrength expected)
        {
            Assert.Equal(expected, new PasswordValidator().Validate(password, "admin"));
        }

        [Fact]
        public void Base64_and_hash_helpers()
        {
            Assert.Equal("secret", Encoding.UTF8.FromBase64(Encoding.UTF8.ToBase64("secret")));
            Assert.Null(Encoding.UTF8.FromBase64(null));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".ComputeHashAsHexString<System.Security.Cryptography.MD5CryptoServiceProvider>(Encoding.ASCII));
            Assert.False(((int[])null).IsNotNullOrEmpty());
            Assert.True(new[] { 1 }.IsNotEmpty());
        }

        [Fact]
        public void Sort_icon_moves_to_the_sorted_column()
        {
            var list = new ListView();
            list.Columns.Add("Name");
            list.Columns.Add("ID");

            list.SetSortIcon(1, SortOrder.Ascending);
            list.SetSortIcon(0, SortOrder.Descending);

            Assert.Equal("Name \u25BC", list.Columns[0].Text);
            Assert.Equal("ID", list.Columns[1].Text);
        }
    }
}
