// Stand-in for the configurator host program (config\config.exe), which is not in the code base.
// Velvalin starts it as: config.exe "-<HS version>" "<project file>" "<quad path>" "<settings path>".
// The real host exports the project to <project dir>\<name>\quadconfig\project.xml; this stand-in
// checks that this export is there, prepares the transfer folder that Velvalin writes into and writes the home
// server's object lists into it (co.lst, archive.lst, msg.lst, ca.lst, scene.lst, seq.lst, from the .hs3 items).
// With /plugin or /bundle it is the host of a config plug-in (see Host/PluginHost.cs and Host/BundleHost.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using de.cyteza.config_net;
using de.cyteza.config_net.data;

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
            WriteLists(new CHsProject(args[1]), Path.Combine(project, "transfer"));
            Console.WriteLine("project " + project + " ready (version " + args[0].Substring(1) + ")");
            return 0;
        }

        /// <summary>The lists Velvalin translates the project's object IDs with: a line "external|internal" an object,
        /// an archive adds its column count (a column's ID is the archive's ID * 100 + its number). Each list is numbered
        /// from 1 type by type (co.lst: all bus objects, then all internal ones), each type's objects in .hs3 order.</summary>
        private static void WriteLists(CHsProject project, string transfer)
        {
            WriteList(project, Path.Combine(transfer, "co.lst"), CHsCobjectEIB.DataType, CHsCobjectInternal.DataType);
            WriteList(project, Path.Combine(transfer, "archive.lst"), CHsArchive.DataType);
            WriteList(project, Path.Combine(transfer, "msg.lst"), CHsMsgArchive.DataType);
            WriteList(project, Path.Combine(transfer, "ca.lst"), CHsCamArchive.DataType);
            WriteList(project, Path.Combine(transfer, "scene.lst"), CHsScene.DataType);
            WriteList(project, Path.Combine(transfer, "seq.lst"), CHsSequence.DataType);
        }

        private static void WriteList(CHsProject project, string file, params int[] types)
        {
            List<CMetaObject> items = types.SelectMany(t => project.GetData(t) ?? new List<CMetaObject>()).ToList();
            File.WriteAllLines(file, items.Select((item, i) => (i + 1) + "|" + item.ID
                + (item.ItemType == CHsArchive.DataType ? "|" + item.Childs.Count(c => c.ItemType == CHsArchiveItem.DataType) : string.Empty)));
            Console.WriteLine(Path.GetFileName(file) + ": " + items.Count + " objects");
        }
    }
}
