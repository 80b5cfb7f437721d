using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Ionic.Zip;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Updates;
using lanleLor.Extensibility;
using lanleLor.Update;
using lanleLor.Update.UpdateDownloaders;
using lanleLor.Utils.Files;
using Xunit;

[assembly: AssemblyFileVersion("1.9.57.0")]

namespace DeviceTool.Tests
{
    public class UpdateTests
    {
        private static string NewDirectory()
        {
            var dir = Path.Combine(Path.GetTempPath(), "devicetool-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string ToolDirectory =>
            Path.GetDirectoryName(new Uri(typeof(UpdateGenerator).Assembly.CodeBase).LocalPath);

        [Fact]
        public void Generator_describes_the_application_and_its_cultures_and_the_parser_reads_it_back()
        {
            var source = NewDirectory();
            File.Copy(Assembly.GetExecutingAssembly().Location, Path.Combine(source, "Application.exe"));
            Directory.CreateDirectory(Path.Combine(source, "de-DE"));
            File.WriteAllText(Path.Combine(source, "de-DE", "Application.resources.dll"), "x");
            var generator = new UpdateGenerator(new AssemblyClassificator(),
                new LocalAssemblyProvider(new AssemblyFilter(), new PathUtils()));

            generator.Generate(source, BrandingMode.lanleLor, "TestUpdateDescription.xml");

            using (var stream = File.OpenRead(Path.Combine(ToolDirectory, "TestUpdateDescription.xml")))
            {
                var description = UpdateDescriptionParser.ParseUpdateDescription(stream);
                var application = description.CoreAssembliesDescriptions.Single();
                Assert.Equal("Application.exe", application.File);
                Assert.Equal(new Version(1, 9, 57, 0), application.Version);
                Assert.Equal("de-DE", application.Cultures.Single().Name);
                Assert.Empty(description.PluginAssembliesDescriptions);
            }
        }

        [Fact]
        public void Generator_fails_on_a_folder_without_the_application()
        {
            var generator = new UpdateGenerator(new AssemblyClassificator(),
                new LocalAssemblyProvider(new AssemblyFilter(), new PathUtils()));

            Assert.Throws<FileNotFoundException>(() => generator.Generate(NewDirectory(), BrandingMode.lanleLor, "Unused.xml"));
        }

        private class JraExtension : ExtensionBase
        {
            public JraExtension() : base(null, null) { }
            public override void Load() { }
            protected override void UnloadExtension(Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator) { }
        }

        private class JraPluginDescription : IPluginDescription
        {
            public string GetPluginDescription(BrandingMode mode) => "Jra for " + mode;
        }

        [Fact]
        public void Generator_describes_the_extensions_beside_the_application_as_plugins()
        {
            var source = NewDirectory();
            File.Copy(Assembly.GetExecutingAssembly().Location, Path.Combine(source, "Application.exe"));
            File.Copy(Assembly.GetExecutingAssembly().Location, Path.Combine(source, "Extension.Jra.dll"));
            var generator = new UpdateGenerator(new AssemblyClassificator(),
                new LocalAssemblyProvider(new AssemblyFilter(), new PathUtils()));

            generator.Generate(source, BrandingMode.lanleLor, "PluginUpdateDescription.xml");

            using (var stream = File.OpenRead(Path.Combine(ToolDirectory, "PluginUpdateDescription.xml")))
            {
                var plugin = UpdateDescriptionParser.ParseUpdateDescription(stream).PluginAssembliesDescriptions.Single();
                Assert.Equal("Extension.Jra.dll", plugin.File);
                Assert.Equal("Jra for lanleLor", plugin.Metadata.Info);
            }
        }

        [Fact]
        public void Parser_takes_external_assemblies_as_core_and_plugins_apart()
        {
            const string xml = "<Update><Assemblies>" +
                               "<CoreAssembly File=\"Application.exe\" Version=\"2.0.0.0\"><Metadata Info=\"app\" /><Cultures /></CoreAssembly>" +
                               "<ExternalAssembly File=\"Autofac.dll\" Version=\"8.1.0.0\"><Cultures /></ExternalAssembly>" +
                               "<PluginAssembly File=\"Extension.Jra.dll\" Version=\"1.2.0.0\"><Cultures /></PluginAssembly>" +
                               "</Assemblies></Update>";

            var description = UpdateDescriptionParser.ParseUpdateDescription(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)));

            Assert.Equal(new[] { "Application.exe", "Autofac.dll" }, description.CoreAssembliesDescriptions.Select(a => a.File));
            Assert.IsType<ExternalAssemblyDescription>(description.CoreAssembliesDescriptions[1]);
            Assert.Equal("app", description.CoreAssembliesDescriptions[0].Metadata.Info);
            Assert.Null(description.CoreAssembliesDescriptions[1].Metadata);
            Assert.Equal("Extension.Jra.dll", description.PluginAssembliesDescriptions.Single().File);
            Assert.Throws<ArgumentException>(() => UpdateDescriptionParser.ParseUpdateDescription(
                new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<Update><Assemblies><CoreAssembly File=\"a.dll\" Version=\"x\" /></Assemblies></Update>"))));
        }

        [Fact]
        public void Checksum_validation_accepts_only_the_matching_md5()
        {
            var dir = NewDirectory();
            var zipPath = Path.Combine(dir, "lanleLor.zip");
            CreateZip(zipPath);
            var validator = new UpdateValidator(null, new FileSystem());

            using (var zip = new ZipFile(zipPath))
            {
                Assert.True(validator.ValidateChecksum(zip, Md5(zipPath) + "\r\n"));
                Assert.False(validator.ValidateChecksum(zip, "00-11"));
                Assert.False(validator.ValidateChecksum(zip, " "));
            }
        }

        [Fact]
        public void Update_manager_finds_downloads_verifies_and_extracts_a_newer_version()
        {
            var server = NewDirectory();
            CreateZip(Path.Combine(server, "lanleLor.zip"));
            File.WriteAllText(Path.Combine(server, "lanleLor.md5"), Md5(Path.Combine(server, "lanleLor.zip")));
            using (var output = File.Create(Path.Combine(server, "UpdateDescription.xml")))
                UpdateDescriptionParser.DumpUpdateDescription(new IAssemblyDescription[]
                {
                    new AssemblyDescription { File = "Application.exe", Version = new Version(1, 9, 57, 0), Metadata = new Metadata() }
                }, null, null, output);

            var port = FreePort();
            using (var listener = Serve(server, port))
            {
                var configuration = new UpdateConfiguration(null, NewDirectory())
                {
                    SourceLocation = $"http://127.0.0.1:{port}/upd",
                    UpdateDescriptionFileName = "UpdateDescription.xml",
                    UpdateTempDirectoryName = "UpdateTemp",
                    UpdaterFolderName = "Updater"
                };
                var manager = new UpdateManager(configuration, c => new HttpBasedUpdateDownloader(c),
                    new LocalAssemblyProvider(new AssemblyFilter(), new PathUtils()), new UpdateUtils(null, configuration, null),
                    new StandaloneUpdateRunner(new ProcessRunner()), null, new UpdateValidator(null, new FileSystem()));

                manager.Initialize().Wait();
                Assert.True(SpinWait.SpinUntil(() => manager.State == UpdateManagerState.FoundUpdatesToDownload, 10000), manager.State.ToString());
                Assert.Equal(new Version(1, 9, 57, 0), manager.NewVersion);

                manager.GoToNextStateCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => manager.State == UpdateManagerState.Extracted, 10000), manager.State.ToString());
                Assert.Equal("new version", File.ReadAllText(Path.Combine(configuration.UpdateTempDirectoryAbsolutePath, "Tool.Version.txt")));
            }
        }

        [Fact]
        public void Update_manager_does_not_extract_a_package_whose_checksum_fails()
        {
            var server = NewDirectory();
            CreateZip(Path.Combine(server, "lanleLor.zip"));
            File.WriteAllText(Path.Combine(server, "lanleLor.md5"), "00-11");
            using (var output = File.Create(Path.Combine(server, "UpdateDescription.xml")))
                UpdateDescriptionParser.DumpUpdateDescription(new IAssemblyDescription[]
                {
                    new AssemblyDescription { File = "Application.exe", Version = new Version(1, 9, 57, 0), Metadata = new Metadata() }
                }, null, null, output);

            var port = FreePort();
            using (Serve(server, port))
            {
                var configuration = new UpdateConfiguration(null, NewDirectory())
                {
                    SourceLocation = $"http://127.0.0.1:{port}/upd",
                    UpdateDescriptionFileName = "UpdateDescription.xml",
                    UpdateTempDirectoryName = "UpdateTemp",
                    UpdaterFolderName = "Updater"
                };
                var manager = new UpdateManager(configuration, c => new HttpBasedUpdateDownloader(c),
                    new LocalAssemblyProvider(new AssemblyFilter(), new PathUtils()), new UpdateUtils(null, configuration, null),
                    new StandaloneUpdateRunner(new ProcessRunner()), null, new UpdateValidator(null, new FileSystem()));
                manager.Initialize().Wait();
                Assert.True(SpinWait.SpinUntil(() => manager.State == UpdateManagerState.FoundUpdatesToDownload, 10000), manager.State.ToString());
                Assert.False(manager.IsUpToDate);

                var states = new System.Collections.Concurrent.ConcurrentQueue<UpdateManagerState>();
                manager.PropertyChanged += (s, e) => { if (e.PropertyName == "State") states.Enqueue(manager.State); };
                manager.GoToNextStateCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => states.Contains(UpdateManagerState.Initial) && manager.State == UpdateManagerState.FoundUpdatesToDownload, 10000), string.Join(",", states));
                Assert.DoesNotContain(UpdateManagerState.Extracting, states);
                Assert.False(File.Exists(Path.Combine(configuration.UpdateTempDirectoryAbsolutePath, "Tool.Version.txt")));
            }
        }

        private static void CreateZip(string path)
        {
            using (var zip = new ZipFile())
            {
                zip.AddEntry("Tool.Version.txt", "new version");
                zip.Save(path);
            }
        }

        private static string Md5(string path)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path)));
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The update server: files of the folder under /upd/ on 127.0.0.1.</summary>
        private static HttpListener Serve(string folder, int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/upd/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    var file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                    var content = File.Exists(file) ? File.ReadAllBytes(file) : null;
                    context.Response.StatusCode = content == null ? 404 : 200;
                    if (content != null)
                        context.Response.OutputStream.Write(content, 0, content.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
