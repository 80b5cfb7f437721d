/*
 * EXAMPLE HOST of the engineering program's add-ins (the program itself is not in the code base).
 *
 *   EtsAddInHost <project.xml> [<add-in.dll>]
 *
 * Opens the project file (the object-model stand-in's format) and runs the add-in class of the dll
 * marked [AddIn] (default: the remote configuration add-in, Omega.Core.Configuration.Ets.App.dll)
 * through the pipeline: host view (055's host-side adapter) -> contract -> add-in view (044's
 * add-in-side adapter) -> add-in. It initializes the add-in on the project, tells it the project is
 * open, shows the add-in's configuration dialog and then its user interface in a window (WPF, so
 * Windows only); closing the window closes the project and disposes of the add-in.
 */
using System;
using System.AddIn;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Cyteza.Ets.Sdk.AddIns.AddInSideAdapters;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using Cyteza.Ets.Sdk.AddIns.HostSideAdapters;
using Cyteza.Ets.Sdk.AddIns.HostViews;

namespace EtsAddInHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: EtsAddInHost <project.xml> [<add-in.dll>]");
                return 1;
            }
            string addInPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Omega.Core.Configuration.Ets.App.dll");
            var project = Cyteza.Ets.ObjectModel.ProjectFile.Open(new Cyteza.Ets.ObjectModel.Root(), args[0]);
            var notification = new HostNotification();
            IEts4AddInHostView addIn = Activate(CreateAddIn(Assembly.LoadFrom(addInPath)));
            Initialize(addIn, project, notification);
            Console.WriteLine($"add-in {addIn.AppId} opened on project {project.Name}");

            var application = new Application();
            bool changed = addIn.ShowConfigurationDialog(addIn.Configuration, addIn.UserConfiguration);
            Console.WriteLine("configuration dialog: " + (changed ? "changed" : "unchanged"));
            var window = new Window { Title = addIn.AppId, Content = addIn.GetAddInUI(), Width = 480, Height = 320 };
            window.Closed += (sender, e) =>
            {
                addIn.OnProjectClosing(project, false);
                ((IDisposable)addIn).Dispose();
            };
            return application.Run(window);
        }

        /// <summary>Creates the add-in class of the assembly (the one marked [AddIn]).</summary>
        public static IEts4AddIn CreateAddIn(Assembly assembly)
        {
            Type type = assembly.GetTypes().First(t => t.GetCustomAttributes(typeof(AddInAttribute), false).Length > 0 && typeof(IEts4AddIn).IsAssignableFrom(t));
            return (IEts4AddIn)Activator.CreateInstance(type);
        }

        /// <summary>The add-in as the host sees it: through the add-in-side adapter, the contract and the host-side adapter.</summary>
        public static IEts4AddInHostView Activate(IEts4AddIn addIn)
        {
            return new AddinContractToViewHostSideAdapter(new AddInViewToContractAddInSideAdapter(addIn));
        }

        /// <summary>Initializes the add-in on the open project and tells it the project is open.</summary>
        public static void Initialize(IEts4AddInHostView addIn, Cyteza.Ets.ObjectModel.Project.Project project, HostNotification notification)
        {
            addIn.Initialize(new InitializationContext(project, addIn.AppId, notification), new HostContext(), notification);
            addIn.OnProjectOpened(project);
        }
    }
}
