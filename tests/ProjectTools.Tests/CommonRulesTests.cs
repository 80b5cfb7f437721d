using Selsatia.Common.Core;
using Xunit;

namespace ProjectTools.Tests
{
    /// <summary>Rules the add-on manager and the editors rest on.</summary>
    public class CommonRulesTests
    {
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
    }
}
