using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiagnosticLibrary;
using DiagnosticLibrary.AssemblyInfo;
using DiagnosticLibrary.Language;
using Ionic.Zip;
using Xunit;

namespace Catalogue.Tests
{
    public class DiagnosticExportTests
    {
        private static string Read(ZipFile zip, string entry)
        {
            using (var reader = new StreamReader(zip[entry].OpenReader()))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void ExportZipsLogsLicencesWithoutSignatureSystemInfoAndAssemblies()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var log = Path.Combine(folder, "ets.log");
            var licence = Path.Combine(folder, "ets.lic");
            File.WriteAllText(log, "log line");
            File.WriteAllText(licence, "<License SIGN=\"ab12\" Owner=\"me\" />");
            var export = new DiagnosticExport
            {
                LogFileList = new List<FileInfo> { new FileInfo(log) },
                LicenseList = new List<FileInfo> { new FileInfo(licence) },
                SystemInfoList = LanguageTools.GetGetManufacturerLanguagesFromDatabase(new Cyteza.Ets.UI.Application("de-DE")),
                ActiveModuleList = AssemblyTools.GetListOfAssemblies().ToList()
            };
            var zipPath = Path.Combine(folder, "export.zip");

            export.Export(zipPath);

            using (var zip = ZipFile.Read(zipPath))
            {
                Assert.Equal("log line", Read(zip, "Logfiles/ets.log"));
                Assert.Equal("<License SIGN=\"XXXX\" Owner=\"me\" />", Read(zip, "Licenses/ets.lic"));
                Assert.StartsWith("SystemInfo_ManufacturerLanguages => ", Read(zip, "SystemInformation.txt"));
                Assert.Contains("DiagnosticLibrary, ", Read(zip, "ActiveModules.txt"));
            }
            Assert.Equal("<License SIGN=\"ab12\" Owner=\"me\" />", File.ReadAllText(licence));
        }
    }
}
