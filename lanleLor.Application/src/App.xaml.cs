using System.Reflection;
using System.Windows;
using Autofac;
using lanleLor.Configuration;
using lanleLor.GUI;
using lanleLor.Update;

namespace lanleLor.Application
{
    /// <summary>
    /// Starts the device tool: builds the container with the core modules and the extensions
    /// found beside the program, finishes a just-installed update, shows the main window and loads
    /// the extensions.
    /// </summary>
    public partial class App
    {
        private IContainer _container;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var programPath = Assembly.GetExecutingAssembly().Location;
            _container = Bootstrapper.BuildContainer(new SettingsManager(), Bootstrapper.FindExtensionAssemblies(programPath), FeatureModules.All);
            _container.Resolve<UpdateUtils>().UpdateFilesOnNewVersion();

            var mainViewModel = _container.Resolve<MainViewModel>();
            MainWindow = new MainWindow { DataContext = mainViewModel };
            MainWindow.Show();
            mainViewModel.Start();
            _ = mainViewModel.RefreshInterfacesAsync();
            _ = mainViewModel.UpdateManager.Initialize();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _container?.Dispose();
            base.OnExit(e);
        }
    }
}
