using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Cyteza.Ets.OnlineCatalog.Download.DownloadProxy;
using Cyteza.Ets.OnlineCatalog.Download.Export;
using Cyteza.Ets.OnlineCatalog.Download.Export.Reader;
using Cyteza.Ets.OnlineCatalog.Download.IndexFile;
using Ionic.Zip;
using Xunit;

namespace Catalogue.Tests
{
    public class OnlineCatalogTests
    {
        internal static string IndexJson(string sectionId, params string[] entryIds)
        {
            var entries = string.Join(",", entryIds.Select(id => "{\"Id\":\"" + id + "\",\"ApplicationIdentifier\":[0,131,0,1,1],\"Translations\":[]}"));
            var ids = string.Join(",", entryIds.Select(id => "\"" + id + "\""));
            return "{\"ManufacturerId\":131,\"ManufacturerName\":\"M\",\"DefaultLanguage\":\"en-US\",\"Version\":7,\"Entries\":[" + entries +
                   "],\"Sections\":[{\"Id\":\"" + sectionId + "\",\"Name\":\"s\",\"IndexFileEntrieIds\":[" + ids +
                   "],\"Translations\":[],\"ChildSections\":[]}],\"Markets\":[],\"IndexFileMarkets\":[]}";
        }

        private static IndexFile Index(string sectionId, params string[] entryIds)
        {
            return IndexFile.Load(new MemoryStream(Encoding.UTF8.GetBytes(IndexJson(sectionId, entryIds))));
        }

        [Fact]
        public void DownloadsIndexAndAnswersFromLocalServer()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                new Thread(() =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var context = listener.GetContext();
                        var path = context.Request.Url.AbsolutePath;
                        var body = path == "/Download/Index/131" ? IndexJson("S1", "E1", "E2") : path == "/Download/HasNewerIndexFile/131/5" ? "true" : null;
                        context.Response.StatusCode = body == null ? 404 : 200;
                        var bytes = Encoding.UTF8.GetBytes(body ?? "missing");
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                var downloader = new Downloader(new Uri("http://127.0.0.1:" + port + "/"));
                var file = new FileInfo(Path.GetTempFileName());
                downloader.DownloadIndex(131, file);
                var index = IndexFile.Load(file);

                Assert.Equal(new[] { "E1", "E2" }, index.GetAllCatalogItemIds().OrderBy(id => id));
                Assert.True(downloader.HasNewerIndexFile(131, 5));
                Assert.Throws<OnlineCatalogServerError>(() => downloader.DownloadMarketFile(file));
            }
        }

        [Fact]
        public void ProductDownloadCutOffByTheServerFails()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buffer = new byte[4096];
                    stream.Read(buffer, 0, buffer.Length);
                    var cutOff = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\na\r\n0123456789\r\n");
                    stream.Write(cutOff, 0, cutOff.Length);
                    client.Client.Shutdown(System.Net.Sockets.SocketShutdown.Send);
                    while (stream.Read(buffer, 0, buffer.Length) > 0) { }
                }
            }) { IsBackground = true }.Start();

            var downloader = new Downloader(new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"));

            Assert.Throws<OnlineCatalogServerError>(() => downloader.DownloadProduct(new[] { "E1" }, new[] { "en-US" }, new FileInfo(Path.GetTempFileName())));
            listener.Stop();
        }

        [Fact]
        public void MergeJoinsEntriesAndSectionsAndRejectsDuplicateEntries()
        {
            var merged = Index("S1", "E1").Merge(Index("S1", "E2")).Merge(Index("S2", "E3"));

            Assert.Equal(new[] { "E1", "E2", "E3" }, merged.GetAllCatalogItemIds().OrderBy(id => id));
            Assert.Equal(new[] { "S1", "S2" }, merged.Sections.Select(s => s.Id));
            Assert.Throws<ArgumentException>(() => Index("S1", "E1").Merge(Index("S3", "E1")));
        }

        [Fact]
        public void SavedIndexIsReadBackFromAnExport()
        {
            var zipPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            var indexStream = new MemoryStream();
            Index("S1", "E1").Save(indexStream);
            using (var zip = new ZipFile())
            {
                zip.AddEntry(new PathResolver().IndexFile(131), indexStream.ToArray());
                zip.Save(zipPath);
            }

            var client = new ExportClient(new ExportReader(() => new ZipFile(zipPath), new PathResolver()));

            Assert.Equal("E1", client.GetIndex(131).Entries.Single().Id);
            Assert.True(client.HasNewerIndexFile(131, 6));
            Assert.False(client.HasNewerIndexFile(131, 7));
            Assert.Null(client.GetIndex(132));
        }

        [Fact]
        public void ReaderCreatedForAnExportAnswersRepeatedReads()
        {
            var zipPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            var indexStream = new MemoryStream();
            Index("S1", "E1").Save(indexStream);
            using (var zip = new ZipFile())
            {
                zip.AddEntry(new PathResolver().IndexFile(131), indexStream.ToArray());
                zip.Save(zipPath);
            }

            var reader = new ExportClient(null).Create(zipPath);

            Assert.Equal("E1", reader.ReadIndexFile(131).Entries.Single().Id);
            Assert.Equal("E1", reader.ReadIndexFile(131).Entries.Single().Id);
        }

        [Fact]
        public void EntryAddedToASectionIsListedAfterAnEarlierRead()
        {
            var section = Index("S1", "E1").Sections.Single();
            Assert.Equal(new[] { "E1" }, section.IndexFileEntries.Select(entry => entry.Id));

            section.AddIndexFileEntry(Index("S2", "E2").Entries.Single());

            Assert.Equal(new[] { "E1", "E2" }, section.IndexFileEntries.Select(entry => entry.Id));
        }
    }
}
