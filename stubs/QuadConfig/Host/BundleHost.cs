// Stand-in for the configurator host, bundle part: loads the bundle plug-in (IBundlePlugin) into a project and runs
// the user's steps as the configurator's menu entries would (their texts come from the plug-in's Translate): copy
// project objects into the plug-in's library, manage the library in its dialog, purge it, write it as a bundle,
// import a bundle into the project's project.xml. The answers that follow a step act on the dialogs it opens, as a
// user at the screen would: press a button, select a list row, type a text, give a file dialog its file name. With
// /yes every dialog left is answered with its accept button (Enter); without it, it waits for the user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using de.cyteza.config_net;
using de.cyteza.config_net.data;

namespace QuadConfig.Host
{
    public static class BundleHost
    {
        public const string Usage = "usage: config.exe /bundle <plugin.dll> <project.hs3> <lang> <step> ... [/yes]\n"
            + "steps: add:<object id>[,<object id>...] | manage | purge | export:<bundle.qclib> | import:<bundle.qclib>\n"
            + "answers to a step's dialogs: press:<button> | select:<list>=<row> | type:<box>=<text> | file:<path>";

        private static readonly string[] StepVerbs = { "add:", "manage", "purge", "export:", "import:" };

        private static readonly string[] AnswerVerbs = { "press:", "select:", "type:", "file:" };

        private static Queue<string> answers = new Queue<string>();

        private static readonly HashSet<Form> accepted = new HashSet<Form>();

        /// <summary>0 when each step worked, 2 when a step failed (a bundle not written or not imported), 1 on wrong arguments.</summary>
        public static int Run(string[] args)
        {
            if (args.Length < 5 || args.Skip(4).Any(a => a != "/yes" && !IsAnswer(a) && !StepVerbs.Any(v => v.EndsWith(":") ? a.StartsWith(v) : a == v)))
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            string dll = Path.GetFullPath(args[1]);
            CHsProject project = PluginHost.Open(args[2], args[3], dll);
            IBundlePlugin bundle = PluginHost.Create<IBundlePlugin>(dll);
            if (bundle == null)
            {
                return 1;
            }
            Console.WriteLine(bundle.Init(project.GetItemsByType(), args[3]));
            bool yes = args.Contains("/yes");
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += (sender, e) => Answer(yes);
            answer.Start();
            int result = 0;
            for (int i = 4; i < args.Length; i++)
            {
                if (args[i] == "/yes" || IsAnswer(args[i]))
                {
                    continue;
                }
                answers = new Queue<string>(args.Skip(i + 1).Where(a => a != "/yes").TakeWhile(IsAnswer));
                Console.WriteLine("> " + args[i]);
                try
                {
                    if (!Step(bundle, project, args[i]))
                    {
                        result = 2;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + args[i] + ": " + e.Message);
                    result = 2;
                }
                foreach (string unused in answers)
                {
                    Console.WriteLine("  not used: " + unused);
                }
            }
            answer.Stop();
            return result;
        }

        private static bool IsAnswer(string arg)
        {
            return AnswerVerbs.Any(arg.StartsWith);
        }

        private static bool Step(IBundlePlugin bundle, CHsProject project, string step)
        {
            int colon = step.IndexOf(':');
            string verb = colon < 0 ? step : step.Substring(0, colon);
            string argument = colon < 0 ? null : step.Substring(colon + 1);
            switch (verb)
            {
                case "add":
                    Console.WriteLine(bundle.Translate("#bundle_add_object"));
                    foreach (string id in argument.Split(','))
                    {
                        CMetaObject item = project.GetItemByID(int.Parse(id), false);
                        if (item == null || !bundle.isExportAllowed(item.ItemType))
                        {
                            Console.WriteLine("  not added: " + id);
                            continue;
                        }
                        Console.WriteLine("  added " + item + " as " + bundle.AddObject(item, false, true));
                    }
                    return true;
                case "manage":
                    Console.WriteLine(bundle.Translate("#bundle_menu"));
                    bundle.Manage();
                    return true;
                case "purge":
                    Console.WriteLine(bundle.Translate("#bundle_purge"));
                    bundle.Purge();
                    return true;
                case "export":
                    Console.WriteLine(bundle.Translate("#bundle_export"));
                    File.Delete(argument);
                    bundle.WriteBundle(Path.GetFileNameWithoutExtension(argument), Path.GetFullPath(argument));
                    return File.Exists(argument);
                default:
                    Console.WriteLine(bundle.Translate("#bundle_import"));
                    bool imported = bundle.Import(project.ProjectFile, Path.GetFullPath(argument));
                    Console.WriteLine(imported ? "  imported into " + project.ProjectFile : "  not imported");
                    return imported;
            }
        }

        /// <summary>Acts on the open dialog with the step's next answer, or with /yes presses its accept button once.</summary>
        private static void Answer(bool yes)
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (dialog == null || (answers.Count == 0 && (!yes || accepted.Contains(dialog))))
            {
                return;
            }
            string answer = answers.Count > 0 ? answers.Dequeue() : "press:";
            if (answer == "press:")
            {
                accepted.Add(dialog);
            }
            FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Console.WriteLine("dialog \"" + dialog.Text + "\"" + (message == null ? string.Empty : " (" + message.GetValue(dialog) + ")") + ": " + answer);
            foreach (ListView view in Controls<ListView>(dialog).Where(v => v.Name != string.Empty))
            {
                foreach (ListViewItem row in view.Items)
                {
                    Console.WriteLine("  " + view.Name + " " + (row.Index + 1) + ". " + string.Join(" | ", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(view.Columns.Count).Select(s => s.Text)));
                }
            }
            foreach (ListBox list in Controls<ListBox>(dialog).Where(l => l.Name != string.Empty))
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    Console.WriteLine("  " + list.Name + " " + (i + 1) + ". " + list.Items[i]);
                }
            }
            int colon = answer.IndexOf(':');
            string name = answer.Substring(colon + 1).Split('=')[0];
            string value = answer.Length > colon + 1 + name.Length ? answer.Substring(colon + 2 + name.Length) : string.Empty;
            Control control = Controls<Control>(dialog).FirstOrDefault(c => c.Name == name || (c is Button && c.Text == name));
            switch (answer.Substring(0, colon))
            {
                case "press":
                    Press(dialog, name == string.Empty ? dialog.AcceptButton as Button : control as Button);
                    break;
                case "select":
                    if (control != null && control.Parent is TabPage)
                    {
                        ((TabControl)control.Parent.Parent).SelectedTab = (TabPage)control.Parent;
                    }
                    if (control is ListView)
                    {
                        ((ListView)control).Items[int.Parse(value) - 1].Selected = true;
                    }
                    else if (control is ListBox)
                    {
                        ((ListBox)control).SelectedIndex = int.Parse(value) - 1;
                    }
                    else
                    {
                        Console.WriteLine("  no list " + name);
                    }
                    break;
                case "type":
                    if (control != null)
                    {
                        control.Text = value;
                    }
                    else
                    {
                        Console.WriteLine("  no box " + name);
                    }
                    break;
                case "file":
                    // A file dialog (Mono's own form): the path goes into its file name box, then its accept button (Save, Open).
                    ComboBox file = Controls<ComboBox>(dialog).FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));
                    if (file != null)
                    {
                        file.Text = Path.GetFullPath(answer.Substring(colon + 1));
                    }
                    Press(dialog, dialog.AcceptButton as Button);
                    break;
            }
        }

        /// <summary>Clicks the button as the mouse would (Click and MouseClick), after the timer's tick has returned.</summary>
        private static void Press(Form dialog, Button button)
        {
            if (button == null)
            {
                Console.WriteLine("  no such button");
                return;
            }
            MethodInfo mouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            dialog.BeginInvoke(new Action(() =>
            {
                button.PerformClick();
                mouseClick.Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            }));
        }

        private static IEnumerable<T> Controls<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T)
                {
                    yield return (T)control;
                }
                foreach (T inner in Controls<T>(control))
                {
                    yield return inner;
                }
            }
        }
    }
}
