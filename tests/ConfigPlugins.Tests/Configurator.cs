using System.Diagnostics;
using System.IO;
using System.Xml.Linq;

namespace ConfigPlugins.Tests
{
    /// <summary>Runs the configurator stand-in (config.exe /plugin, /bundle) on a fresh copy of Data/project.</summary>
    internal sealed class Configurator
    {
        public static readonly string Bin = Path.GetDirectoryName(typeof(Configurator).Assembly.Location);

        public Configurator()
        {
            Dir = Path.Combine(Path.GetTempPath(), "cp-" + Path.GetRandomFileName());
            Copy(Path.Combine(Bin, "Data", "project"), Dir);
        }

        public string Dir { get; private set; }

        public string Hs3
        {
            get { return Path.Combine(Dir, "proj.hs3"); }
        }

        public string Plugins
        {
            get { return Path.Combine(Dir, "proj", "quadconfig", "plugins"); }
        }

        public string Output { get; private set; }

        /// <summary>config.exe /plugin &lt;dll&gt; &lt;project&gt; &lt;instance&gt; en steps...; returns the exit code.</summary>
        public int Plugin(string dll, string instance, params string[] steps)
        {
            return Run("/plugin \"" + Path.Combine(Bin, dll) + "\" \"" + Hs3 + "\" " + instance + " en " + Quote(steps));
        }

        /// <summary>config.exe /bundle &lt;dll&gt; &lt;project&gt; en steps...; returns the exit code.</summary>
        public int Bundle(params string[] steps)
        {
            return Run("/bundle \"" + Path.Combine(Bin, "de.cyteza.bundle_plugin.dll") + "\" \"" + Hs3 + "\" en " + Quote(steps));
        }

        public XElement Links()
        {
            return XElement.Load(Path.Combine(Plugins, "links.xml"));
        }

        private int Run(string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "config.exe") + "\" " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Dir };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["HOME"] = Dir;
            using (var process = Process.Start(start))
            {
                Output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static string Quote(string[] values)
        {
            return values.Length == 0 ? string.Empty : "\"" + string.Join("\" \"", values) + "\"";
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
