/*
 * The main window: one tab per screen of the application, made for the open project. The
 * screens are listed once, in tab order, in the constructor; a screen that works on a project
 * shows only while one is open. A screen's view is made when its tab is selected and dropped when
 * the tab is left, as the views expect: they release their view models and services when
 * unloaded. Opening, creating or saving a project shows the screens again for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
        private OmegaProject shownProject;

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
            shownProject = project;
            foreach (var screen in screens)
            {
                if (screen.NeedsProject && project == null)
                    continue;
                ScreenTabs.Items.Add(new TabItem { Header = screen.Header, Tag = screen });
            }
            Title = project == null ? "jalneTix" : "jalneTix - " + project.Project.ProjectName;
            ScreenTabs.SelectedIndex = 0;
        }

        /// <summary>
        /// Drops the view of the tab that is left and makes the view of the selected one.
        /// </summary>
        private void ScreenTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selectors inside a screen raise the same routed event.
            if (e.OriginalSource != ScreenTabs)
                return;
            foreach (TabItem left in e.RemovedItems)
                left.Content = null;
            foreach (TabItem selected in e.AddedItems)
                selected.Content = ((Screen)selected.Tag).Create(shownProject);
        }

        /// <summary>
        /// The project's information; for no project, the form of a new one. Creating the project
        /// opens it in every screen.
        /// </summary>
        private UIElement CreateProjectInformation(OmegaProject project)
        {
            var view = new ProjectInformation(project);
            view.ViewModel.CurrentProjectChanged += (sender, e) => Dispatcher.BeginInvoke(new Action(() => ShowProject(e.Data)));
            // Saving an open project closes it to rename its files: it is opened again under its
            // new name.
            view.ViewModel.OnCloseEditingView = created =>
            {
                if (!created && project != null)
                    Dispatcher.BeginInvoke(new Action(() => OpenProject(ProjectManagerService.GetAllProjects().FirstOrDefault(p => p.Id == project.ProjectMetadata.Id))));
            };
            return view;
        }

        /// <summary>
        /// Lists the stored projects under Project/Open, newest first.
        /// </summary>
        private void ProjectMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The Open submenu's own opening bubbles here too.
            if (e.OriginalSource != sender)
                return;
            OpenMenu.Items.Clear();
            foreach (var metadata in ProjectManagerService.GetAllProjects())
            {
                var item = new MenuItem { Header = metadata.Name };
                item.Click += (s, a) => OpenProject(metadata);
                OpenMenu.Items.Add(item);
            }
            OpenMenu.IsEnabled = OpenMenu.Items.Count > 0;
        }

        /// <summary>
        /// Opens the project with its catalog, as the start opens the last one, and shows it.
        /// </summary>
        private void OpenProject(ProjectMetadata metadata)
        {
            if (metadata == null)
                return;
            var project = ProjectManagerService.OpenProjectAndInitCatalog(metadata);
            if (project != null)
                ShowProject(project);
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
