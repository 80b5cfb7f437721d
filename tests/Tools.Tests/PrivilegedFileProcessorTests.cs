using System.IO;
using System.Reflection;
using Selsatia.HomeServer.QuadClient.Tools.PrivilegedFileProcessor;
using Xunit;

namespace Tools.Tests
{
    public class PrivilegedFileProcessorTests
    {
        // Processor is internal and Program.Main ends the process, so the job is called as Main calls it.
        private static Program.Status Process(Program.Mode mode, string target, string source, string files)
        {
            var processor = typeof(Program).Assembly.GetType("Selsatia.HomeServer.QuadClient.Tools.PrivilegedFileProcessor.Processor");
            var method = processor.GetMethod("Process", BindingFlags.Static | BindingFlags.NonPublic);
            return (Program.Status)method.Invoke(null, new object[] { mode, target, source, files });
        }

        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Installation_CopiesTheFilesWithTheirSubfolders()
        {
            string source = NewDir(), target = NewDir();
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");

            var status = Process(Program.Mode.Installation, target, source, "a.txt" + Path.PathSeparator + Path.Combine("sub", "b.txt"));

            Assert.Equal(Program.Status.Success, status);
            Assert.Equal("a", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
        }

        [Fact]
        public void Removal_DeletesTheFileAndItsFolderOnceEmpty()
        {
            var target = NewDir();
            Directory.CreateDirectory(Path.Combine(target, "sub"));
            File.WriteAllText(Path.Combine(target, "keep.txt"), "k");
            File.WriteAllText(Path.Combine(target, "sub", "b.txt"), "b");

            var status = Process(Program.Mode.Removal, target, null, Path.Combine("sub", "b.txt"));

            Assert.Equal(Program.Status.Success, status);
            Assert.False(Directory.Exists(Path.Combine(target, "sub")));
            Assert.True(File.Exists(Path.Combine(target, "keep.txt")));
        }

        [Fact]
        public void Removal_KeepsTheTargetDirectoryWhenItsLastFileIsRemoved()
        {
            var target = NewDir();
            File.WriteAllText(Path.Combine(target, "a.txt"), "a");

            var status = Process(Program.Mode.Removal, target, null, "a.txt");

            Assert.Equal(Program.Status.Success, status);
            Assert.False(File.Exists(Path.Combine(target, "a.txt")));
            Assert.True(Directory.Exists(target));
        }

        [Fact]
        public void MissingTargetDirectory_IsReportedAndNothingIsCopied()
        {
            var source = NewDir();
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            var target = Path.Combine(source, "missing");

            Assert.Equal(Program.Status.UnknownDirectory, Process(Program.Mode.Installation, target, source, "a.txt"));
            Assert.False(Directory.Exists(target));
        }
    }
}
