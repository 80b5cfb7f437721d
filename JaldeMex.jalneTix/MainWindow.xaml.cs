/*
 * The main window: one tab per screen of the application, made for the open project. The
 * screens are listed once, in tab order, in the constructor; a screen that works on a project
 * shows only while one is open. Opening or creating a project makes every screen again for it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.AppSettings.PreferencesView;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.ProjectInformation;
using JaldeMex.Omega.UI.Design;
using JaldeMex.Omega.UI.Panels;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.UI.Diagnostics;
using JaldeMex.Omega.UI.Services.Standalone;
using System.Windows.Controls;

namespace JaldeMex.jalneTix
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// A tab of the window: its header, whether it needs an open project, and how its view is
        /// made for the project (null when none is open).
        /// </summary>
        private class Screen
        {
            public Screen(string header, bool needsProject, Func<OmegaProject, UIElement> create)
            {
                Header = header;
                NeedsProject = needsProject;
                Create = create;
            }

            public string Header { get; }
            public bool NeedsProject { get; }
            public Func<OmegaProject, UIElement> Create { get; }
        }

        private readonly List<Screen> screens;

        public MainWindow()
        {
            InitializeComponent();
            // The screens in tab order; a part's screen is added here with its header.
            screens = new List<Screen>
            {
                new Screen("Project", false, CreateProjectInformation),
                new Screen("Design", true, project => new DesignViewFactory().Create(project)),
                new Screen("Panels", true, project => new PanelsConfigurationView(project.Installation, Preferences.Instance.Infos.Spares, project.Project.ProjectType, null)),
                new Screen("Diagnostics", true, project => new DiagnosticsView()),
                new Screen("DALI", true, CreateDaliGateways),
                new Screen("Preferences", false, project => new PreferencesView()),
            };
        }

        /// <summary>
        /// Makes every screen for the project (null: only those that need none) and shows the first.
        /// </summary>
        public void ShowProject(OmegaProject project)
        {
            ScreenTabs.Items.Clear();
            foreach (var screen in screens)
            {
                if (screen.NeedsProject && project == null)
                    continue;
                ScreenTabs.Items.Add(new TabItem { Header = screen.Header, Content = screen.Create(project) });
            }
            Title = project == null ? "jalneTix" : "jalneTix - " + project.Project.ProjectName;
            ScreenTabs.SelectedIndex = 0;
        }

        /// <summary>
        /// The project's information; for no project, the form of a new one. Creating the project
        /// opens it in every screen.
        /// </summary>
        private UIElement CreateProjectInformation(OmegaProject project)
        {
            var view = new ProjectInformation(project);
            view.ViewModel.CurrentProjectChanged += (sender, e) => Dispatcher.BeginInvoke(new Action(() => ShowProject(e.Data)));
            return view;
        }

        private void NewProject_Click(object sender, RoutedEventArgs e)
        {
            ProjectManagerService.CloseProject();
            ProjectManagerService.CurrentProject = null;
            ShowProject(null);
        }

        private void SaveProject_Click(object sender, RoutedEventArgs e)
        {
            if (ProjectManagerService.CurrentProject != null)
                ProjectManagerService.SaveProject(ProjectManagerService.CurrentProject, true);
        }

        private void BusInterface_Click(object sender, RoutedEventArgs e)
        {
            (DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper).ShowInterfaceSelectionModal();
        }
    }
}
