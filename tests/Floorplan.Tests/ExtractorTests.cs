using System;
using System.IO;
using System.Xml;
using HomeServerEts4XmlExtractorApp;
using Ionic.Zip;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Floorplan.Tests
{
    /// <summary>
    /// Runs the extractor's Main on a project archive zipped from Data/SampleProject.
    /// </summary>
    public class ExtractorTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "extractor-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string archive;

        public ExtractorTests()
        {
            Directory.CreateDirectory(dir);
            archive = Path.Combine(dir, "sample.knxproj");
            using (var zip = new ZipFile())
            {
                zip.AddDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SampleProject"));
                zip.Save(archive);
            }
            File.WriteAllText(F("bad.knxproj"), "not an archive");
            Error.LastEncounteredError = ErrorCode.Ok;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string F(string name) => Path.Combine(dir, name);

        private static XmlDocument Load(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        private XmlDocument Convert()
        {
            Assert.Equal(0, HomeServerEts4XmlExtractor.Main(new[] { "C", archive, F("out.hsxml2"), F("result.xml"), "P-0001" }));
            return Load(F("out.hsxml2"));
        }

        [Fact]
        public void List_WritesEachProjectOfTheArchive()
        {
            Assert.Equal(0, HomeServerEts4XmlExtractor.Main(new[] { "L", archive, F("list.xml") }));

            var info = Load(F("list.xml")).SelectSingleNode("result/projectList/projectInfo[@id='P-0001']");
            Assert.Equal("Sample House", info.Attributes["name"].Value);
            Assert.Equal("three-level", info.Attributes["ga-structure"].Value);
            Assert.Equal("false", info.Attributes["passwordProtected"].Value);
        }

        [Fact]
        public void List_ReportsAPasswordProtectedProjectByItsZipComment()
        {
            using (var zip = ZipFile.Read(archive))
            {
                var inner = new MemoryStream();
                using (var locked = new ZipFile { Password = "secret", Comment = "Locked House" })
                {
                    locked.AddEntry("project.xml", "<x/>");
                    locked.Save(inner);
                }
                zip.AddEntry("P-0002.zip", inner.ToArray());
                zip.Save();
            }

            HomeServerEts4XmlExtractor.Main(new[] { "L", archive, F("list.xml") });

            var info = Load(F("list.xml")).SelectSingleNode("result/projectList/projectInfo[@id='P-0002']");
            Assert.Equal("Locked House", info.Attributes["name"].Value);
            Assert.Equal("true", info.Attributes["passwordProtected"].Value);
        }

        [Fact]
        public void List_StillWritesTheOtherProjectsWhenOneCannotBeRead()
        {
            using (var zip = ZipFile.Read(archive))
            {
                zip.AddEntry("P-0003/project.xml", "not xml");
                zip.Save();
            }

            HomeServerEts4XmlExtractor.Main(new[] { "L", archive, F("list.xml") });

            var list = Load(F("list.xml")).SelectSingleNode("result/projectList");
            Assert.Equal("Sample House", list.SelectSingleNode("projectInfo[@id='P-0001']/@name").Value);
            Assert.Equal("15", list.SelectSingleNode("projectInfo[returnCode/@errorCode!='0']/returnCode/@errorCode").Value);
        }

        [Fact]
        public void Convert_ReportsAnInstallationFileWithoutSchemaVersion()
        {
            using (var zip = ZipFile.Read(archive))
            {
                zip.UpdateEntry("P-0001/0.xml", "<CYTEZA><Project Id=\"P-0001\" /></CYTEZA>");
                zip.Save();
            }

            Assert.Equal(12, HomeServerEts4XmlExtractor.Main(new[] { "C", archive, F("out.hsxml2"), F("result.xml"), "P-0001" }));
        }

        [Fact]
        public void Convert_WritesDevicesWithTheirGroupAddressAssociations()
        {
            var doc = Convert();

            var dev = doc.SelectSingleNode("project/devices/dev");
            Assert.Equal("1.1.5", dev.Attributes["addr"].Value);
            Assert.Equal("Sample Maker", dev.Attributes["manufacturer"].Value);
            Assert.Equal("SA-1", dev.Attributes["ordernumber"].Value);
            var assoc = dev.SelectSingleNode("communication-objects/co/associations/assoc");
            Assert.Equal("2049", assoc.Attributes["addr"].Value);
            Assert.Equal("true", assoc.Attributes["send"].Value);
            Assert.Equal("0", Load(F("result.xml")).SelectSingleNode("result/returnCode/@errorCode").Value);
        }

        [Fact]
        public void Convert_RefValuesOverrideTheComObjectAndSizesAreConverted()
        {
            var co = Convert().SelectSingleNode("project/devices/dev/communication-objects/co");

            Assert.Equal("Light on/off", co.Attributes["description"].Value); // Text of the ComObjectRef
            Assert.Equal("true", co.Attributes["read-flag"].Value);          // ReadFlag of the ref wins over Disabled
            Assert.Equal("Switch", co.Attributes["name"].Value);             // Name comes from the ComObject
            Assert.Equal("1", co.Attributes["sizeinbit"].Value);             // "1 Bit"
            Assert.Equal("0", co.Attributes["objectlength"].Value);
        }

        [Fact]
        public void Convert_KeepsTheRangeTreeAndMarksUnlinkedAddressesUnused()
        {
            var ranges = Convert().SelectSingleNode("project/group-addresses/range[@name='Lights']/range[@name='Kitchen']");

            Assert.Null(ranges.SelectSingleNode("ga[@addr='2049']/@unused"));
            Assert.Equal("true", ranges.SelectSingleNode("ga[@addr='2050']/@unused").Value);
        }

        [Theory]
        [InlineData(new[] { "L", "{dir}/missing.knxproj", "{result}" }, 1)]                 // no such archive
        [InlineData(new[] { "L", "{archive}" }, 10)]                                        // result file left out
        [InlineData(new[] { "L", "{dir}/bad.knxproj", "{result}" }, 15)] // not an archive: unknown error
        [InlineData(new[] { "G", "{archive}", "{result}", "P-0001", "/log" }, 10)]         // password left out: the log switch is none
        public void Mistakes_EndWithTheirErrorCode(string[] args, int code)
        {
            for (int i = 0; i < args.Length; i++)
                args[i] = args[i].Replace("{archive}", archive).Replace("{out}", F("out.hsxml2"))
                                 .Replace("{result}", F("result.xml")).Replace("{dir}", dir);

            Assert.Equal(code, HomeServerEts4XmlExtractor.Main(args));
        }

        [Fact]
        public void UnknownProjectId_ReportsTheMissingInstallationFile()
        {
            Assert.Equal(11, HomeServerEts4XmlExtractor.Main(new[] { "C", archive, F("out.hsxml2"), F("result.xml"), "P-0009" }));

            var code = Load(F("result.xml")).SelectSingleNode("result/returnCode");
            Assert.Equal("11", code.Attributes["errorCode"].Value);
            Assert.Equal("The installation file (0.xml) is missing.", code.Attributes["errorText"].Value);
        }

        [Fact]
        public void LogSwitch_WritesTheLogToTheConsole()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                HomeServerEts4XmlExtractor.Main(new[] { "L", archive, F("list.xml"), "/log" });
            }
            finally
            {
                Console.SetOut(console);
                Logger.ExtendenLog = false;
            }

            Assert.Contains("Logging is on.", output.ToString());
        }
    }
}
