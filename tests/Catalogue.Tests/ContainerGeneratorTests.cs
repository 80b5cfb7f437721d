using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Autofac;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using Ionic.Zip;
using OfficeOpenXml;
using Xunit;

namespace Catalogue.Tests
{
    public class ContainerGeneratorTests
    {
        private class NoProgress : IProgress
        {
            public void NextStep(string message, params object[] args)
            {
            }
        }

        /// <summary>Writes a workbook with every sheet and header of the layout and one product row.</summary>
        private static string Workbook(string folder, string name, string commentLanguage, Action<ExcelPackage> edit = null)
        {
            var path = Path.Combine(folder, name);
            using (var package = new ExcelPackage())
            {
                foreach (var sheet in Excel.Sheets.AllSheets)
                {
                    WriteHeaders(package.Workbook.Worksheets.Add(sheet.Name), sheet.Columns);
                }
                package.Workbook.Worksheets["KNXPROD"].Cells[2, 1].Value = "product.knxprod";
                var products = package.Workbook.Worksheets["Products"];
                products.Cells[3, 1].Value = "P1";
                products.Cells[3, 2].Value = "NewProduct";
                products.Cells[3, 5].Value = "A comment";
                products.Cells[3, 6].Value = commentLanguage;
                var markets = package.Workbook.Worksheets["Market languages"];
                markets.Cells[2, 1].Value = "DE";
                markets.Cells[2, 2].Value = "de-DE";
                edit?.Invoke(package);
                package.SaveAs(new FileInfo(path));
            }
            return path;
        }

        private static void WriteHeaders(ExcelWorksheet worksheet, IEnumerable<Column> columns)
        {
            foreach (var column in columns.Where(c => c.Name != null))
            {
                worksheet.Cells[column.Cell.Row, column.Cell.Col].Value = column.Name;
                WriteHeaders(worksheet, column.Columns);
            }
        }

        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        private static Dictionary<string, IEnumerable<ValidationResultEntry>> Generate(params string[] files)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<IoCModule>();
            builder.RegisterType<NoProgress>().As<IProgress>();
            var errors = new Dictionary<string, IEnumerable<ValidationResultEntry>>();
            using (var container = builder.Build())
            {
                container.Resolve<Generator>().Generate(files, errors);
            }
            return errors;
        }

        [Fact]
        public void GeneratesContainerFromSheetAndReportsRuleViolation()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(Path.Combine(folder, "product.knxprod"), "product");
            var good = Workbook(folder, "good.xlsx", "en-US");
            var bad = Workbook(folder, "bad.xlsx", "english");
            var xml = Path.Combine(folder, "described.xml");
            File.WriteAllText(xml, "<BulkUpload><ProductFiles><ProductFile Location='product.knxprod' /></ProductFiles><Products><Product Identifier='P2' LifeType='EndOfLife' /></Products></BulkUpload>");

            var builder = new ContainerBuilder();
            builder.RegisterModule<IoCModule>();
            builder.RegisterType<NoProgress>().As<IProgress>();
            var errors = new Dictionary<string, IEnumerable<ValidationResultEntry>>();
            using (var container = builder.Build())
            {
                container.Resolve<Generator>().Generate(new[] { good, bad, xml }, errors);
            }

            using (var zip = ZipFile.Read(Path.ChangeExtension(good, "zip")))
            {
                Assert.Equal(new[] { ".json", "products/product.knxprod" }, zip.EntryFileNames.OrderBy(n => n, StringComparer.Ordinal));
            }
            Assert.True(File.Exists(Path.ChangeExtension(xml, "zip")));
            Assert.Equal(new[] { bad }, errors.Keys);
            Assert.Contains(errors[bad], e => e.Message.Contains("\"english\" is not a valid language code."));
            Assert.False(File.Exists(Path.ChangeExtension(bad, "zip")));
        }

        [Fact]
        public void ValidateReportsEveryMissingSheet()
        {
            var reporter = new MemoryValidationResultReporter();
            using (var stream = new MemoryStream())
            {
                using (var package = new ExcelPackage())
                {
                    package.Workbook.Worksheets.Add("Other");
                    package.SaveAs(stream);
                }

                Assert.Throws<ValidationException>(() => new ExcelSheetDescriptor(reporter).Validate(stream));
            }

            Assert.Equal(Excel.Sheets.AllSheets.Select(sheet => "Missing Excel sheet '" + sheet.Name + "'"), reporter.Entries.Select(e => e.Message));
        }

        [Fact]
        public void ToJsonReportsRepeatedExtraAndTechnicalInfoIds()
        {
            var book = Workbook(NewFolder(), "repeated.xlsx", "en-US", package =>
            {
                foreach (var sheet in new Sheet[] { Excel.Sheets.ExtraInfos, Excel.Sheets.TechnicalInfos })
                {
                    package.Workbook.Worksheets[sheet.Name].Cells[sheet.DataRowStart, 1].Value = "I1";
                    package.Workbook.Worksheets[sheet.Name].Cells[sheet.DataRowStart + 1, 1].Value = "I1";
                }
            });
            var reporter = new MemoryValidationResultReporter();

            using (var stream = File.OpenRead(book))
            {
                new ExcelSheetDescriptor(reporter).ToJson(stream);
            }

            Assert.Contains(reporter.Entries, e => e.Message == "ExtraInfo with duplicate ID found (ID='I1')");
            Assert.Contains(reporter.Entries, e => e.Message == "TechnicalInfo with duplicate ID found (ID='I1')");
        }

        [Fact]
        public void GeneratesFromAPathRelativeToTheCurrentFolder()
        {
            var folder = NewFolder();
            var sub = Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName;
            File.WriteAllText(Path.Combine(sub, "product.knxprod"), "product");
            File.WriteAllText(Path.Combine(sub, "described.xml"), "<BulkUpload><ProductFiles><ProductFile Location='product.knxprod' /></ProductFiles></BulkUpload>");
            var current = Directory.GetCurrentDirectory();
            Dictionary<string, IEnumerable<ValidationResultEntry>> errors;
            try
            {
                Directory.SetCurrentDirectory(folder);
                errors = Generate(Path.Combine("sub", "described.xml"));
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }

            Assert.Empty(errors);
            Assert.True(File.Exists(Path.Combine(sub, "described.zip")));
        }

        [Fact]
        public void PacksSameNamedPicturesFromDifferentFoldersApart()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var xml = Path.Combine(NewFolder(), "pictures.xml");
            File.WriteAllText(xml, "<BulkUpload><Products><Product Identifier='P1' Picture='" + server + "a/pic.jpg' /><Product Identifier='P2' Picture='" + server + "b/pic.jpg' /></Products></BulkUpload>");
            Dictionary<string, IEnumerable<ValidationResultEntry>> errors;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(server);
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var context = listener.GetContext();
                            context.Response.ContentType = "image/jpeg";
                            var bytes = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath);
                            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                        // The listener is closed once the container is written.
                    }
                }) { IsBackground = true }.Start();

                errors = Generate(xml);
            }

            Assert.Empty(errors);
            using (var zip = ZipFile.Read(Path.ChangeExtension(xml, "zip")))
            {
                var pictures = zip.Entries.Where(entry => entry.FileName.EndsWith(".jpg")).Select(entry =>
                {
                    using (var stream = new MemoryStream())
                    {
                        entry.Extract(stream);
                        return Encoding.UTF8.GetString(stream.ToArray());
                    }
                });
                Assert.Equal(new[] { "/a/pic.jpg", "/b/pic.jpg" }, pictures.OrderBy(p => p, StringComparer.Ordinal));
            }
        }
    }
}
