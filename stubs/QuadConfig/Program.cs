// Stand-in for the configurator host program (config\config.exe), which is not in the code base.
// Velvalin starts it as: config.exe "-<HS version>" "<project file>" "<quad path>" "<settings path>".
// The real host exports the project to <project dir>\<name>\quadconfig\project.xml; this stand-in
// only checks that this export is there and prepares the transfer folder that Velvalin writes into.
// With /plugin or /bundle it is the host of a config plug-in (see Host/PluginHost.cs and Host/BundleHost.cs).
using System;
using System.IO;

namespace QuadConfig
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/plugin")
            {
                return Host.PluginHost.Run(args);
            }
            if (args.Length > 0 && args[0] == "/bundle")
            {
                return Host.BundleHost.Run(args);
            }
            if (args.Length < 2 || !args[0].StartsWith("-") || !File.Exists(args[1]))
            {
                Console.Error.WriteLine("usage: config.exe -<version> <project file> [<quad path>] [<settings path>]");
                Console.Error.WriteLine(Host.PluginHost.Usage);
                Console.Error.WriteLine(Host.BundleHost.Usage);
                return 1;
            }
            string project = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[1])), Path.GetFileNameWithoutExtension(args[1]), "quadconfig");
            if (!File.Exists(Path.Combine(project, "project.xml")))
            {
                Console.Error.WriteLine("no exported project: " + Path.Combine(project, "project.xml"));
                return 2;
            }
            Directory.CreateDirectory(Path.Combine(project, "transfer"));
            Console.WriteLine("project " + project + " ready (version " + args[0].Substring(1) + ")");
            return 0;
        }
    }
}
