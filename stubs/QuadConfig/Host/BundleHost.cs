// Stand-in for the configurator host, bundle part: loads the bundle plug-in (IBundlePlugin) into a project, copies
// project objects into its library and writes the bundle, or imports a bundle into the project's project.xml.
// The import shows the plug-in's reference dialog; with /yes the host answers each dialog with its OK button, as a
// user at the screen would.
using System;
using System.Linq;
using System.Windows.Forms;
using de.cyteza.config_net;
using de.cyteza.config_net.data;

namespace QuadConfig.Host
{
    public static class BundleHost
    {
        public const string Usage = "usage: config.exe /bundle <plugin.dll> <project.hs3> <lang> export <bundle.qclib> <object id>[,<object id>...]\n"
            + "       config.exe /bundle <plugin.dll> <project.hs3> <lang> import <bundle.qclib> [/yes]";

        /// <summary>0 when the bundle was written or imported, 2 when not, 1 on wrong arguments.</summary>
        public static int Run(string[] args)
        {
            if (args.Length < 6 || (args[4] != "export" && args[4] != "import") || (args[4] == "export" && args.Length < 7))
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            string dll = System.IO.Path.GetFullPath(args[1]);
            CHsProject project = PluginHost.Open(args[2], args[3], dll);
            IBundlePlugin bundle = PluginHost.Create<IBundlePlugin>(dll);
            Console.WriteLine(bundle.Init(project.GetItemsByType(), args[3]));
            string file = System.IO.Path.GetFullPath(args[5]);
            if (args[4] == "export")
            {
                foreach (string id in args[6].Split(','))
                {
                    CMetaObject item = project.GetItemByID(int.Parse(id), false);
                    if (item == null || !bundle.isExportAllowed(item.ItemType))
                    {
                        Console.WriteLine("not exported: " + id);
                        continue;
                    }
                    Console.WriteLine("added " + item + " as " + bundle.AddObject(item, false, true));
                }
                bundle.WriteBundle(System.IO.Path.GetFileNameWithoutExtension(file), file);
                return System.IO.File.Exists(file) ? 0 : 2;
            }
            Timer confirm = new Timer { Interval = 200 };
            confirm.Tick += (sender, e) => ConfirmDialogs();
            if (args.Contains("/yes"))
            {
                confirm.Start();
            }
            bool imported = bundle.Import(project.ProjectFile, file);
            confirm.Stop();
            Console.WriteLine(imported ? "imported into " + project.ProjectFile : "not imported");
            return imported ? 0 : 2;
        }

        /// <summary>Presses the OK button of each open modal dialog.</summary>
        private static void ConfirmDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                Button ok = Buttons(form).FirstOrDefault(b => b.DialogResult == DialogResult.OK);
                if (ok != null)
                {
                    Console.WriteLine("dialog \"" + form.Text + "\": " + ok.Text);
                    ok.PerformClick();
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button)
                {
                    yield return (Button)control;
                }
                foreach (Button inner in Buttons(control))
                {
                    yield return inner;
                }
            }
        }
    }
}
