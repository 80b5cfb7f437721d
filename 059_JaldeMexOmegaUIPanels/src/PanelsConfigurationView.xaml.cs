/*
 * Hosts the panel configuration tabs for one installation and prepares the data they share. The
 * constructor makes sure there is a default building, then reads its floors and the installation's
 * panels once, and hands the same lists to each tab view. Each tab view is built fresh when its
 * tab is selected. The previous tab's view is disposed when the user switches away, with the swap
 * run through a short-lived background thread so a wait cursor shows meanwhile. The help button
 * chooses a help provider from the selected tab's position, and errors during a tab change are
 * reported through the handler passed to the constructor.
 */
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Panels.Actuators;
using JaldeMex.Omega.UI.Panels.Controllers;
using JaldeMex.Omega.UI.Panels.Domains;
using JaldeMex.Omega.UI.Panels.Help;
using JaldeMex.Omega.UI.Panels.CytezaTopology;
using JaldeMex.Omega.UI.Panels.ModbusTopology;
using Welsaria.Omega.Core.Design;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels
{

    /// <summary>
    /// Main window of the Installation 
    /// </summary>
    public partial class PanelsConfigurationView : UserControl
    {
        /// <summary>
        /// Null when no installation was given. The same instance is passed to every tab view built
        /// in SetNewTabContent.
        /// </summary>
        private readonly Welsaria.Omega.Core.Model.Installation installation;
        /// <summary>
        /// Built once in the constructor and shared by the actuator and CYTEZA topology views, so it
        /// is not refreshed when tabs change.
        /// </summary>
        private IList<OmegaFloor> floors;
        private ObservableCollection<Domains.Panel> panels;
        private readonly Welsaria.Omega.Core.Model.Domain defaultBuilding;
        private readonly int preferenceSpares;
        private readonly ProjectTypeEnum projectType;
        /// <summary>
        /// Holds the subnavigation index of the tab whose content was last built. The selection
        /// handler compares it with the view model's index to skip a rebuild.
        /// </summary>
        private int subnavigationTabDeselectedIndex;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        public PanelsConfigurationViewModel ViewModel { get; }
        private readonly HelpProvider _actuatorHelpProvider;
        private readonly HelpProvider _controllerHelpProvider;
        private readonly HelpProvider _topologyHelpProvider;
        /// <summary>
        /// Attached integer that tags each TabItem in the XAML with its logical tab number (0 to
        /// 3), defaulting to 0. SetNewTabContent switches on this tag rather than on the tab's
        /// position, so the mapping still holds after the Modbus tab is removed.
        /// </summary>
        public static readonly DependencyProperty SubnavigationTabIndexProperty =
            DependencyProperty.RegisterAttached("SubnavigationTabIndexProperty", typeof(int), typeof(PanelsConfigurationView), new PropertyMetadata(0));

        public static int GetSubnavigationTabIndex(DependencyObject d)
        {
            return (int)d.GetValue(SubnavigationTabIndexProperty);
        }
        public static void SetSubnavigationTabIndex(DependencyObject d, int value)
        {
            d.SetValue(SubnavigationTabIndexProperty, value);
        }
        /// <summary>
        /// Holds only the handler given to the constructor. It is raised after a tab change fails
        /// and its exception has been logged and handled.
        /// </summary>
        private event EventHandler<EventArgs> TabChangeExceptionEvent;
        /// <summary>
        /// Set by TransitionToControllerTabRequested and cleared once the controller view has been
        /// built and asked to add a controller.
        /// </summary>
        private bool addControllerRequested = false;

        /// <summary>
        /// Main Window constructor.
        /// </summary>
        public PanelsConfigurationView(Welsaria.Omega.Core.Model.Installation installation, int preferenceSpares, ProjectTypeEnum projectType, EventHandler<EventArgs> tabChangedException)
        {
            this.installation = installation;
            this.preferenceSpares = preferenceSpares;
            this.projectType = projectType;
			TabChangeExceptionEvent = tabChangedException;
            // InitInstallation must run first: InitFloorList reads defaultBuilding, and both lists
            // must exist before any tab content is built.
            defaultBuilding = InitInstallation();
            InitFloorList();
            InitPanelList();
            ViewModel = new PanelsConfigurationViewModel();
            // DataContext is set before InitializeComponent, so the view model is already in place
            // while the XAML is loaded.
            this.DataContext = this.ViewModel;
            InitializeComponent();
            _actuatorHelpProvider = new HelpProvider(ProvideActuatorsHelp, Panels.Resources.Resources_Panel.txtHelp);
            _controllerHelpProvider = new HelpProvider(ProvideControllerHelp, Panels.Resources.Resources_Panel.txtHelp);
            _topologyHelpProvider = new HelpProvider(ProvideTopologyHelp, Panels.Resources.Resources_Panel.txtHelp);

			// When this resource text is not empty, every tab whose header text matches it is
			// removed; the Modbus tab's header is bound to this same resource. The index only
			// advances when nothing was removed, so the next item, which has moved into the freed
			// slot, is still checked.
			var modbusTopologyTabHeader = Panels.Resources.Resources_Panel.txtModbusTopology;
            if (!string.IsNullOrEmpty(modbusTopologyTabHeader))
            {
                int i = 0;
                while(i < SubTabPanel.Items.Count)
                {
                    var tabItemObj = SubTabPanel.Items.GetItemAt(i);
                    var tabItem = tabItemObj as TabItem;
                    if (tabItem != null && tabItem.HasHeader && tabItem.Header.ToString() == modbusTopologyTabHeader)
                    {
						SubTabPanel.Items.Remove(tabItemObj);
						continue;
                    }
                    i++;
                }
			}
        }

        /// <summary>
        /// Selects the tab at position 1, the Controllers tab. The raised flag makes the selection
        /// handler run the new controller view's add command once it has built that view.
        /// </summary>
        public void TransitionToControllerTabRequested()
        {
            addControllerRequested = true;
            SubTabPanel.SelectedIndex = 1;          
        }

        /// <summary>
        /// Method used to control TabItem changes in subnavigation tab control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private async void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only this view's own TabControl is handled. SelectionChanged events that bubble
                // up from nested selectors are ignored.
                if (!(e.Source is TabControl tabControl) || tabControl.Name != SubTabPanel.Name)
                    return;

                // A real switch from one tab to another has both removed and added items. The
                // first selection has only added items and takes the plain path at the bottom.
                if (e.RemovedItems.Count > 0 && e.AddedItems.Count > 0)
                {
                    // Stops without rebuilding when the stored index equals the view model's
                    // index, or when the view model points at tab number 4.
                    if (subnavigationTabDeselectedIndex == ViewModel.SubnavigationTabSelectedIndex || ViewModel.SubnavigationTabSelectedIndex == 4)
                        return;

                    using (new WaitCursor())
                    {
                        var tcs = new TaskCompletionSource<object>();
                        // The STA thread, which runs with the culture from the user's language
                        // preference, waits 50 ms and then runs the whole swap back on the UI
                        // thread through Dispatcher.Invoke. Awaiting the task keeps the WaitCursor
                        // in place until the swap finishes or fails.
                        var thread = new Thread(() =>
                        {
                            try
                            {
                                Thread.Sleep(50);
                                Dispatcher.Invoke(() =>
                                {
                                    // The old content is captured before Content is cleared, then
                                    // detached, disposed and told to release its events, in that
                                    // order.
                                    foreach (TabItem tabItem in e.RemovedItems)
                                    {
                                        var disposable = tabItem.Content as IDisposable;
                                        var releaseEvents = tabItem.Content as IReleaseEvents;
                                        tabItem.Content = null;
                                        disposable?.Dispose();
                                        releaseEvents?.ReleaseEvents();
                                    }

                                    SetNewTabContent(e.AddedItems);
                                    if (addControllerRequested)
                                    {
                                        var addedTabItem = SubTabPanel.SelectedItem as TabItem;
                                        if (addedTabItem != null)
                                        {
                                            var controllerView = addedTabItem.Content as ControllerView;
                                            if (controllerView != null)
                                            {
                                                var controllerViewModel = controllerView.DataContext as ControllerViewModel;
                                                if (controllerViewModel != null)
                                                {
                                                    // The add command runs only if it can execute. The
                                                    // flag is cleared either way, so a request never
                                                    // carries over to a later tab change.
                                                    if (controllerViewModel.AddControllerCommand.CanExecute(null))
                                                        controllerViewModel.AddControllerCommand.Execute(null);
                                                }

                                            }
                                        }

                                        addControllerRequested = false;
                                    }
                                });

                                tcs.SetResult(null);
                            }
                            catch (Exception ex)
                            {
                                // An exception thrown inside Dispatcher.Invoke reaches this catch.
                                // It is logged here and passed to the task, so the await rethrows
                                // it into the outer catch, which logs it again.
                                Logger.Error(ex, "Tab change error");
                                tcs.SetException(ex);
                            }
                        })
                        {
                            IsBackground = true
                        };
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.CurrentCulture = new CultureInfo(Preferences.Instance.Infos.Language);
                        thread.CurrentUICulture = new CultureInfo(Preferences.Instance.Infos.Language);
                        thread.Start();
                        await tcs.Task;
                    }
                }
                else if (e.AddedItems.Count > 0)
                {
                    SetNewTabContent(e.AddedItems);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Error while changing tab in PanelsConfigurationView.");
				ExceptionHandler.HandleException(exception);
				TabChangeExceptionEvent?.Invoke(this, new EventArgs());
            }
		}
        /// <summary>
        /// Builds a new view for each added tab from its attached index and records that index in
        /// both the field and the view model. A tab tagged 4 stops the loop without building
        /// anything, and any unknown index leaves the tab empty.
        /// </summary>
        private void SetNewTabContent(IList addedItems)
        {
            foreach (TabItem tabItem in addedItems)
            {
                if (GetSubnavigationTabIndex(tabItem) == 4)
                    return;

                subnavigationTabDeselectedIndex = GetSubnavigationTabIndex(tabItem);
                ViewModel.SubnavigationTabSelectedIndex = subnavigationTabDeselectedIndex;
                switch (ViewModel.SubnavigationTabSelectedIndex)
                {
                    case 0:
                        tabItem.Content = new ActuatorsConfigurationView(installation, defaultBuilding, floors, panels, preferenceSpares);
                        break;
                    case 1:
                        tabItem.Content = new ControllerView(installation, projectType);
                        break;
                    case 2:                        
                        tabItem.Content = new CytezaTopologyView(installation, floors, panels);
                        break;
                    case 3:                        
                        tabItem.Content = new ModbusTopologyView(installation);
                        break;
                    default:
                        tabItem.Content = null;
                        break;
                }
            }
        }

        #region Initialize Presentation and DataBase InstallationDesigner
        /// <summary>
        ///  This method start a new installation
        /// </summary>
        /// <returns>It returns the first building of the installation</returns>
        private Welsaria.Omega.Core.Model.Domain InitInstallation()
        {
            // With three buildings where one has the default name, the other two are deleted. With
            // two buildings and none of them named as the default, both are deleted and a new
            // default building is created and saved. A single building is kept whatever its name.
            // ToList takes a snapshot so deleting does not change the collection being looped
            // over.
            if (installation != null)
            {
                if (installation.GetBuildings().Count > 1)
                {
                    Console.WriteLine("Clear building DataBase");
                    foreach (Welsaria.Omega.Core.Model.Domain domain in installation.GetBuildings().ToList())
                    {
                        if (domain.Name != Panels.Resources.Resources_Panel.defaultBuildingName)
                            InstallationDesigner.DeleteBuilding(installation, domain);
                    }
                }

                if (installation.GetBuildings().Count == 0)
                {
                    Console.WriteLine("Create default building on DataBase");
                    InstallationDesigner.CreateBuilding(installation, Panels.Resources.Resources_Panel.defaultBuildingName);
                    installation.Save();
                }
                return installation.GetBuildings().First();

            }

            return null;
        }

        /// <summary>
        /// This method initialize floor list
        /// </summary>
        private void InitFloorList()
        {
            // The walk is skipped when the building has no direct children. Otherwise every domain
            // returned by GetAllChildren whose type is Floor is wrapped in an OmegaFloor.
            floors = new List<OmegaFloor>();


            if (defaultBuilding != null && defaultBuilding.GetChildren().Count != 0)
            {
                foreach (var domain in Welsaria.Omega.Core.Design.DomainDesigner.GetAllChildren(defaultBuilding))
                {
                    if (domain.DomainType == Welsaria.Omega.Core.Model.DomainType.Floor)
                    {
                        var floor = new OmegaFloor(domain);
                        floors.Add(floor);
                    }
                }
            }
        }

        /// <summary>
        /// This method initialize panel list
        /// </summary>
        private void InitPanelList()
        {
            panels = new ObservableCollection<Domains.Panel>();
            if (installation == null)
                return;

            // Panels are numbered from 1 in the order GetPanels(0) returns them, so the third
            // panel gets Number 3. Each panel is created with a null second argument.
            foreach (Welsaria.Omega.Core.Model.Domain domain in installation.GetPanels(0))
            {
                var panel = new Domains.Panel(domain, null)
                {
                    Number = panels.Count + 1
                };
                panels.Add(panel);
            }
        }
        #endregion

        #region Help
        /// <summary>
        /// Method that invoke Help window 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            HelpProvider helpProvider;
            // This switch uses the tab's position, not its attached index. Position 3 and anything
            // beyond it has no help provider, so the click does nothing there.
            switch (SubTabPanel.SelectedIndex)
            {
                case 0:
                    helpProvider = _actuatorHelpProvider;
                    break;
                case 1:
                    helpProvider = _controllerHelpProvider;
                    break;
                case 2:
                    helpProvider = _topologyHelpProvider;
                    break;
                default:
                    helpProvider = null;
                    break;
            }
            helpProvider?.Show();
        }
		private object ProvideActuatorsHelp()
		{
			return new ActuatorsHelp();
		}
		private object ProvideControllerHelp()
		{
			return new ControllerHelp();
		}
		private object ProvideTopologyHelp()
		{
			return new TopologyHelp();
		}
		#endregion
	}

    /// <summary>
    /// Holds the selected subnavigation index. It raises PropertyChanged on every set, even when
    /// the value does not change.
    /// </summary>
    public class PanelsConfigurationViewModel : NotifyPropertyChangedBase
	{
        private int subnavigationTabSelectedIndex;
        public int SubnavigationTabSelectedIndex
        {
            get { return subnavigationTabSelectedIndex; }
            set { subnavigationTabSelectedIndex = value; OnPropertyChanged();}
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
