using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Core;
using Cyteza.Updater;
using Xunit;

namespace Catalogue.Tests
{
    public class UpdaterTests
    {
        private static readonly string Server = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        static UpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(Server, "files"));
            WriteSigned(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppConfiguration.xml"),
                "<configuration><appUpdater><UpdaterConfiguration><application applicationId='ETS6'>" +
                "<client baseDir='" + Path.Combine(Server, "base") + "' />" +
                "<server xmlServerPath='" + Server + "' xmlFileDir='MainManifest.xml' />" +
                "</application></UpdaterConfiguration></appUpdater></configuration>");
        }

        /// <summary>Writes the XML with an enveloped signature made with a fresh key.</summary>
        private static void WriteSigned(string path, string xml, string tamper = null)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(xml);
            var signedXml = new SignedXml(document) { SigningKey = new RSACryptoServiceProvider(1024) };
            var reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new RSAKeyValue((RSA)signedXml.SigningKey));
            signedXml.ComputeSignature();
            document.DocumentElement.AppendChild(signedXml.GetXml());
            var text = document.OuterXml;
            File.WriteAllText(path, tamper == null ? text : text.Replace(tamper, tamper + "x"));
        }

        private static string MainManifest(string id, string includedId)
        {
            return "<mainManifest manifestId='" + id + "'><application applicationId='ETS6' />" +
                   "<includedManifests><manifest manifestId='" + includedId + "' location='m1.xml' /></includedManifests></mainManifest>";
        }

        [Fact]
        public void ResumePendingUpdatesCopiesFilesAndCommitsManifests()
        {
            var patchId = Guid.NewGuid().ToString();
            var fileName = patchId + ".txt";
            File.WriteAllText(Path.Combine(Server, "files", fileName), "new");
            WriteSigned(Path.Combine(Server, "MainManifest.xml"), MainManifest(patchId, "m-" + patchId));
            WriteSigned(Path.Combine(Server, "m1.xml"), "<manifest manifestId='m-" + patchId + "'><files base='" + Path.Combine(Server, "files") + "'><file source='" + fileName + "' /></files></manifest>");
            var mainUri = new Uri(Path.Combine(Server, "MainManifest.xml"));
            Assert.Equal(2, new ManifestManager().GetManifests(mainUri, "ETS6").Length);

            ApplicationUpdaterManager.GetUpdater(patchId).ResumePendingUpdates();

            var updated = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            Assert.Equal("new", File.ReadAllText(updated));
            File.Delete(updated);
            Assert.Empty(new ManifestManager().GetManifests(mainUri, "ETS6"));
        }

        [Fact]
        public void ResumePendingUpdatesFailsWhenAManifestCannotBeRecordedAsApplied()
        {
            var patchId = Guid.NewGuid().ToString();
            var fileName = patchId + ".txt";
            File.WriteAllText(Path.Combine(Server, "files", fileName), "new");
            WriteSigned(Path.Combine(Server, "MainManifest.xml"), MainManifest(patchId, "m-" + patchId));
            WriteSigned(Path.Combine(Server, "m1.xml"), "<manifest manifestId='m-" + patchId + "'><files base='" + Path.Combine(Server, "files") + "'><file source='" + fileName + "' /></files></manifest>");
            Directory.CreateDirectory(Path.Combine(Server, "base", "applications", "ETS6", "m-" + patchId + ".appliedmanifest"));

            Assert.Throws<UnauthorizedAccessException>(() => ApplicationUpdaterManager.GetUpdater(patchId).ResumePendingUpdates());

            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
        }

        [Fact]
        public void ManifestsFailingSchemaOrSignatureAreRejected()
        {
            var path = Path.Combine(Server, "Rejected.xml");
            var uri = new Uri(path);

            WriteSigned(path, "<mainManifest><application applicationId='ETS6' /></mainManifest>");
            Assert.Equal(UpdateState.XMLFileSchemaNotValid, Assert.Throws<ApplicationUpdaterException>(() => new ManifestManager().GetManifests(uri, "ETS6")).State);

            WriteSigned(path, MainManifest("p2", "m2"), tamper: "m2");
            Assert.Equal(UpdateState.SignatureOfFileNotValid, Assert.Throws<ApplicationUpdaterException>(() => new ManifestManager().GetManifests(uri, "ETS6")).State);
        }
    }
}
