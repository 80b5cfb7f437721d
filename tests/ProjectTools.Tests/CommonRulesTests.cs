using System.IO;
using System.Linq;
using System.Net;
using Selsatia.Common.Core;
using Selsatia.Common.L10N;
using Selsatia.Common.Net;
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

        [Theory]
        [InlineData("Digest realm=\"home\", nonce=\"abc\", qop=\"auth\", algorithm=MD5-sess", "algorithm=MD5-sess")]
        [InlineData("Digest realm=\"home\", nonce=\"abc\", qop=\"auth\"", "algorithm=MD5")]
        public void Digest_answer_for_a_challenge_with_the_algorithm_last_or_absent(string challenge, string algorithm)
        {
            var headers = new WebHeaderCollection();
            headers["WWW-Authenticate"] = challenge;
            var digest = new DigestNegotiator(new NetworkCredential("quad", "secret"));

            digest.CreateDigestInformation(headers);

            Assert.Contains(algorithm + ",", digest.ComputeDigestHeader(new System.Uri("http://127.0.0.1/video.mjpg")));
        }

        [Fact]
        public void Default_culture_and_languages_of_the_loaded_culture_list()
        {
            Assert.Equal("ja-JP", CultureProxy.GetDefaultCulture("ja").Name);

            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<cultures><culture id=\"1\" lcid=\"1031\"><language code=\"de\"/><country code=\"DE\"/></culture>"
                + "<culture id=\"8\" lcid=\"2057\"><language code=\"en\"/><country code=\"GB\"/></culture></cultures>");
            CultureProxy.LoadAvailableCultures(Path.Combine(Path.GetTempPath(), "none.xml"));
            Assert.Single(CultureProxy.AvailableLanguages);

            CultureProxy.LoadAvailableCultures(file);
            File.Delete(file);

            Assert.Equal(new[] { "de", "en" }, CultureProxy.AvailableLanguages.Select(c => c.Language));
        }
    }
}
