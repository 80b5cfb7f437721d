/*
 * Starts the application: registers the services, loads the shared styles and converters, opens
 * the last project (none on a first start) and shows the main window. An exception no screen
 * handles goes to the crash handler, which reports it and keeps the application running.
 */
using System.Windows;
using System.Windows.Threading;
using JaldeMex.Omega.Common.Controls.Themes;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Services.Standalone;

namespace JaldeMex.jalneTix
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            CompositionRoot.RegisterServices();
            ThemesHelper.InitializeResources();

            var window = new MainWindow();
            MainWindow = window;
            window.Show();
            // The screens that need no project show first, so the window is usable even when the
            // last project cannot be opened (the crash handler then reports it).
            window.ShowProject(null);
            window.ShowProject(ProjectManagerService.OpenLastProject());
        }

        protected override void OnExit(ExitEventArgs e)
        {
            ProjectManagerService.CloseProject();
            DIHelper.DisposeServiceProvider();
            base.OnExit(e);
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            CytezaLiteCrashExceptionHandler.Standalone_HandleException(e.Exception);
            e.Handled = true;
        }
    }
}
