/*
 * Hosts the floor design workspace: the constructor takes the project, installation and services
 * from the OmegaProject, builds a DesignViewModel as DataContext, and routes canvas interactions
 * (zone clicks, channel and multifloor drags, product mouse events, zone resizing and moving) to
 * handlers on this control. Loading happens in two stages: OnLoaded subscribes to aggregator
 * messages and opens the toaster window, while Workspace_Loaded loads floor contents, restores the
 * saved side panel, display and scroll offset, then raises WorkspaceLoaded or, on a
 * ProductLoadException, shows an error and raises WorkspaceLoadFailed. The show-names flag is
 * stored as a project blob, and every scroll writes the offset back into the selected
 * FloorViewModel. PerformScreenshots refreshes the view, captures every floor and then hides
 * physical addresses on all products. The bill-of-materials button opens the bill of materials
 * and, from it, the report package.
 */
namespace JaldeMex.Omega.UI.Design
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using JaldeMex.Omega.Common.Controls;
    using JaldeMex.Omega.Common.Controls.Adorners;
    using JaldeMex.Omega.Common.Controls.Toaster;
    using JaldeMex.Omega.Common.Toolkit;
    using JaldeMex.Omega.Configuration;
    using JaldeMex.Omega.Services;
    using JaldeMex.Omega.Services.Events;
    using JaldeMex.Omega.Services.ProjectManagement;
    using JaldeMex.Omega.Services.ProjectManagement.UiState;
    using JaldeMex.Omega.UI.Design.Controls;
    using JaldeMex.Omega.UI.Design.Controls.LinkAutoConnect;
    using JaldeMex.Omega.UI.Design.Domains;
    using JaldeMex.Omega.UI.Design.OmegaProduct;
    using JaldeMex.Omega.UI.Design.Parameters;
    using JaldeMex.Omega.UI.Design.Resources;
    using Welsaria.Omega.Core.Model;
    using Line = System.Windows.Shapes.Line;

    /// <summary>
    /// The area where a user describes their project.
    /// </summary>
    public partial class DesignView : UserControl, IDragDropAdornerSupport
    {
        /// <summary>
        /// Default canvas dimensions exposed to other code; 1920 by 1440 is a 4:3 ratio.
        /// </summary>
        public const int DefaultCanvasWidth = 1920;
        public const int DefaultCanvasHeight = 1440;
        public const int minZoneSurface = 1000;

        /// <summary>
        /// Taken once from the OmegaProject in the constructor and never reassigned afterwards.
        /// </summary>
        private readonly ProjectMetadata projectMetadata;
        private readonly OmegaProject omegaProject;
        private readonly Project project;
        private readonly Installation omegaProjectInstallation;
        private readonly ProjectTypeEnum projectType;

        // The incremental zoom factor
        private const double multiplicativeZoomIncrement = 1.26;

        private Point endPoint;
        private Line newLine;
        private AdornerLayer adornerLayer;
        private DragDropAdorner adorner;
        private Point? lastDragPoint;
        private ProductChannelControl selectedConnector;
        /// <summary>
        /// Subscription tokens are taken in OnLoaded and kept only so OnUnloaded can hand them back
        /// to EventAggregator.UnSubscribe.
        /// </summary>
        private Subscription<UpdateThirdPartyCatalogEventMessage> updateThirdPartyCatalogToken;
        private Subscription<UpdateSelectedItemEventMessage> updateSelectedItemToken;
        private readonly HelpProvider _sceneHelpProvider;
        private readonly HelpProvider _catalogHelpProvider;

        private IConfigSettings configSettings;
        private ILinkHelper linkHelper;
        private IChannelHelper channelHelper;
        private ITreeHelper treeHelper;
        private IDialogService dialogService;
        /// <summary>
        /// Set only at the end of a successful Workspace_Loaded, so later Loaded events only
        /// re-register offset saving; after a ProductLoadException it stays false and the next Loaded tries the full
        /// load again.
        /// </summary>
        private bool workspaceLoaded;

        /// <summary>
        /// Set to true when zoom is changed while rolling the mouse button.
        /// Prevents the canvas from scrolling with the mouse.
        /// </summary>
        private bool isZoomChangeCausedByMousewheel;
        private TranslateTransform previewRectangleTranslateTransform;
        private TranslateTransform previewPolygonTranslateTransform;
        private TranslateTransform previewRectangleMultiProductTranslateTransform;
        private TranslateTransform productImageTranslateTransform;
        private bool productImageFilled;
        private bool previewRectangleImageFilled;
        private bool previewPolygonImageFilled;
        private bool previewRectangleMultiProductFilled;
        private double previewRectangleMultiProductWidth;
        private double previewRectangleMultiProductHeight;
        private Thickness previewRectangleMultiProductBorder;
        private double previewRectangleWidth;
        private double previewRectangleHeight;
        private PointCollection previewPolygonPoints;
        private Point? mouseDownPosition;

        private double[] maxXmaxYmultiMove;
        private bool multiDragStarted;
        private bool singleDragStarted;
        private ChannelViewModel firstMember;
        private ChannelViewModel secondMember;
        private Shape hitConnector;
        private LinkViewModel nodeBeingDraggedVM;
        private UserControl nodeBeingDraggedControl;
        private Point nodeBeingDraggedOriginalPosition;
        private FloorViewModel firstFloor;
        private Point rootPointFirstFloor;
        private Point rootPointSecondFloor;
        private bool mouseDown = false;
        private Point mouseDownPos;

        /// <summary>
        /// Falls back to 400 when designViewModel is null, which is the case while
        /// InitializeComponent runs, because the constructor creates the view model only after that
        /// call.
        /// </summary>
        public double FloorPlanWidth
        {
            get
            {
                if (designViewModel == null)
                {
                    return 400;
                }
                FloorViewModel floor = designViewModel.SelectedFloor;
                // Unless IsOldZoomVersion returns true, the plan's pixel width is used rather than
                // its Width.
                if (!IsOldZoomVersion())
                {
                    return floor.Plan.PixelWidth;
                }
                else
                {
                    return floor.Plan.Width;
                }
            }
        }

        /// <summary>
        /// Vertical counterpart of FloorPlanWidth, with the same 400 fallback and the same choice
        /// between PixelHeight and Height.
        /// </summary>
        public double FloorPlanHeight
        {
            get
            {
                if (designViewModel == null)
                {
                    return 400;
                }
                FloorViewModel floor = designViewModel.SelectedFloor;
                if (!IsOldZoomVersion())
                {
                    return floor.Plan.PixelHeight;
                }
                else
                {
                    return floor.Plan.Height;
                }
            }
        }

        public event EventHandler WorkspaceLoaded;

        public event EventHandler WorkspaceLoadFailed;

        /// <summary>
        /// Static get/set pair for DesignOptionsProperty, so the options can be read from or
        /// written to any DependencyObject, not only this view.
        /// </summary>
        public static DesignOptions GetDesignOptions(DependencyObject obj)
        {
            return (DesignOptions)obj.GetValue(DesignOptionsProperty);
        }

        public static void SetDesignOptions(DependencyObject obj, DesignOptions value)
        {
            obj.SetValue(DesignOptionsProperty, value);
        }

        public DesignOptions DesignOptions
        {
            get { return GetDesignOptions(this); }
            // Private setter: only the constructor assigns a DesignOptions instance.
            private set { SetDesignOptions(this, value); }
        }
        internal DesignView(OmegaProject omegaProject, IDesignZoneHelper designZoneHelper, ILinkHelper linkHelper, Scene.ISceneHelper sceneHelper,  IChannelHelper channelHelper)
        {
            this.omegaProject = omegaProject;
            this.projectMetadata = omegaProject.ProjectMetadata;
            this.omegaProjectInstallation = omegaProject.Installation;
            this.project = omegaProject.Project;
            this.projectType = omegaProject.Project.ProjectType;
            this.configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.designZoneHelper = designZoneHelper;
            this.linkHelper = linkHelper;
            this.channelHelper = channelHelper;
            this.treeHelper = new TreeHelper();
            
            // Assigned before InitializeComponent, so anything the XAML reads through
            // DesignOptions during initialization finds an instance.
            this.DesignOptions = new DesignOptions();

            // SceneMode is static and shared by every ProductChannelControl, so each new view
            // starts outside scene mode; Refresh enters scene mode only when both this flag and
            // DesignOptions.SceneMode are true.
            ProductChannelControl.SceneMode = false;

            InitializeComponent();

            // Restores the stored show-names flag; it is false when the blob holds no true value.
            this.DesignOptions.ShowNames = this.GetShowNamesState();

            DesignOptions.ZoomChanged += OnZoomChanged;
            DesignOptions.ShowNamesChanged += OnShowNamesChanged;            
            // Hooked before DataContext is assigned below, so OnDataContextChanged runs during
            // construction and copies the selected floor's zoom and offset into the view.
            DataContextChanged += OnDataContextChanged;

            designViewModel = new DesignViewModel(omegaProject, designZoneHelper, linkHelper, sceneHelper);            
            // Stays true until Workspace_Loaded finishes loading; if a product fails to load it is
            // never cleared.
            designViewModel.IsFloorLoading = true;
            designViewModel.View = this;
            // The project's floor count mirrors the view model and is kept in sync by
            // Floors_CollectionChanged.
            this.project.Floors = designViewModel.Floors.Count;

            DataContext = designViewModel;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            DesignCanvas.Drop += Canvas_Drop;

            // Configure default drag visuals for product list items.
            this.AddHandler(FrameworkElement.QueryContinueDragEvent, DragHandlerProvider.GetHandlerForSupport(this));
            // Routed events raised by zone, channel, product, link and selection controls are
            // caught on DesignCanvas; multifloor drag events share the ordinary channel drag
            // handlers.
            DesignCanvas.AddHandler(ZoneInteractiveControl.ZoneClickedEvent, new RoutedEventHandler(HandleZoneClicked));
            DesignCanvas.AddHandler(ProductChannelControl.DragStartedEvent, new RoutedEventHandler(HandleChannelDragStarted));
            DesignCanvas.AddHandler(ProductChannelControl.DragDeltaEvent, new RoutedEventHandler(HandleChannelDragDelta));
            DesignCanvas.AddHandler(ProductChannelControl.DragCompletedEvent, new RoutedEventHandler(HandleChannelDragCompleted));
            DesignCanvas.AddHandler(ProductChannelControl.MouseUpEvent, new RoutedEventHandler(HandleChannelClickToSeeParams));
            DesignCanvas.AddHandler(LinkCanvas.LinkInvalidationSuggestedEvent, new RoutedEventHandler(HandleLinkInvalidationSuggested));
            DesignCanvas.AddHandler(ProductInteractiveControl.ProductMouseDownEvent, new RoutedEventHandler(HandleProductMouseDown));
            DesignCanvas.AddHandler(ProductInteractiveControl.ProductMouseMoveEvent, new RoutedEventHandler(HandleProductMouseMove));
            DesignCanvas.AddHandler(ProductInteractiveControl.ProductMouseUpEvent, new RoutedEventHandler(HandleProductMouseUp));
            DesignCanvas.AddHandler(LinkControl.LinkClickedEvent, new RoutedEventHandler(HandleLineClicked));
            DesignCanvas.AddHandler(LinkNodeControl.LinkClickedEvent, new RoutedEventHandler(HandleNodeClicked));
            DesignCanvas.AddHandler(ZoneRectControl.ZoneResizedEvent, new RoutedEventHandler(HandleZoneRectResized));
            DesignCanvas.AddHandler(ZonePolyControl.ZoneReshapedEvent, new RoutedEventHandler(HandleZonePolyReshaped));
            DesignCanvas.AddHandler(ZoneInteractiveControl.ZoneMovedEvent, new RoutedEventHandler(HandleZoneMoved));
            DesignCanvas.AddHandler(ZoneInteractiveControl.ZoneMoveEvent, new RoutedEventHandler(HandleZoneMove));
            DesignCanvas.AddHandler(SelectionResizeControl.SelectionResizeEvent, new RoutedEventHandler(HandleSelectionResize));
            DesignCanvas.AddHandler(SelectionResizeControl.SelectionMovedEvent, new RoutedEventHandler(HandleSelectionMoved));
            DesignCanvas.AddHandler(MultifloorChannelControl.MultifloorDragStartedEvent, new RoutedEventHandler(HandleChannelDragStarted));
            DesignCanvas.AddHandler(MultifloorChannelControl.MultifloorDragDeltaEvent, new RoutedEventHandler(HandleChannelDragDelta));
            DesignCanvas.AddHandler(MultifloorChannelControl.MultifloorDragCompletedEvent, new RoutedEventHandler(HandleChannelDragCompleted));

            // Preview (tunnelling) events on the Workspace run before child controls see the
            // mouse, so wheel zoom and button-down handling come first.
            Workspace.PreviewMouseWheel += Workspace_OnPreviewMouseWheel;
            Workspace.PreviewMouseLeftButtonDown += Workspace_OnMouseLeftButtonDown;

            // To drag the map with the right button
            Workspace.PreviewMouseRightButtonDown += Workspace_OnMouseRightButtonDown;

            // Workspace_Loaded does the heavy floor loading, and Workspace_Unloaded removes the
            // scroll-offset handler it registers.
            Workspace.Loaded += Workspace_Loaded;
            Workspace.Unloaded += Workspace_Unloaded;
            Workspace.SizeChanged += Workspace_Resize;
            BuildingComboBox.SelectionChanged += BuildingComboBox_OnSelectionChanged;
            designViewModel.Floors.CollectionChanged += Floors_CollectionChanged;
            // Needed so Keyboard.Focus in OnLoaded can give this control focus and key presses
            // reach the Design.KeyDown handler.
            Focusable = true;
            designViewModel.NotifyToast += DesignViewModel_NotifyToast;
            Design.KeyDown += Workspace_OnKeyDown;

            designViewModel.SceneCatalog.PropertyChanged += SceneCatalog_PropertyChanged;
            
            // Adds the single CatalogView that ExpandCatalogView later looks for among
            // ProductCatalog's children.
            ProductCatalog.Children.Add(new Catalog.CatalogView(omegaProject.Installation));
         
            designViewModel.ShowNames(DesignOptions.ShowNames);
            SearchBox.OnSearch += SearchBox_OnSearch;

            // Both providers use the same help title text but different content callbacks, one for
            // scenes and one for the catalog.
            this._sceneHelpProvider = new HelpProvider(ProvideSceneHelp, Resources_Design.txtHelp);
            this._catalogHelpProvider = new HelpProvider(ProvideDesignHelp, Resources_Design.txtHelp);
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the view and clears the handlers held by
        /// DragHandlerProvider, from which the constructor obtained one through
        /// GetHandlerForSupport(this).
        /// </summary>
        ~DesignView()
        {
            DragHandlerProvider.ClearHandlers();
        }

        public void Refresh()
        {
            // Ongoing interaction is aborted first, so floor products and links are reloaded from
            // a clean interaction state.
            AbortEverything();
            using (new WaitCursor())
            {
                designViewModel.LoadFloorProductsAndLinks();
            }
            // Scene mode is restored only when both the options and the shared static flag ask for
            // it; otherwise the parameters button is unchecked and its content cleared, so no
            // stale parameters panel remains.
            if (DesignOptions.SceneMode && ProductChannelControl.SceneMode)
            {
                designViewModel.SwitchToSceneMode();
                ParametersMenuButton.IsChecked = true;
            }
            else
            {
                ParametersMenuButton.IsChecked = false;
                ParametersContent.Content = null;
            }
        }

        private void SearchBox_OnSearch(object sender, RoutedEventArgs e)
        {
            // Marked handled so the search does not bubble further, and the keyword goes to the
            // view model's product search.
            e.Handled = true;
            designViewModel.SearchProducts(((SearchEventArgs)e).Keyword);
        }

        /// <summary>
        /// Opens the loads expander of every CatalogView hosted in ProductCatalog and ignores any
        /// other children.
        /// </summary>
        private void ExpandCatalogView()
        {
            foreach (object child in this.ProductCatalog.Children)
            {
                Catalog.CatalogView catalogView = child as Catalog.CatalogView;
                if (catalogView != null)
                {
                    catalogView.ExpanderLoads.IsExpanded = true;
                }
            }
        }
        
        /// <summary>
        /// Apply the side panel state saved in the project.
        /// </summary>
        /// <param name="openSidePanel">Side panel to open</param>
        private void ApplySidePanelState(SidePanelEnum openSidePanel)
        {
            // NONE and any unknown value leave the panels exactly as they are.
            switch (openSidePanel)
            {
                case SidePanelEnum.CATALOG:
                {
                    designViewModel.SetCatalogPanelOpen();
                    CatalogMenuButton.IsChecked = true;
                    ExpandCatalogView();
                }
                break;

                case SidePanelEnum.SCENES:
                {
                    designViewModel.SetScenePanelOpen();
                    ScenesMenuButton.IsChecked = true;
                }
                break;

                case SidePanelEnum.NONE:
                default:
                    break;
            }
        }

        private void Workspace_Loaded(object sender, RoutedEventArgs e)
        {
            // Guards against repeated Loaded events, for example when the workspace is re-added to
            // the visual tree.
            if (workspaceLoaded)
            {
                Workspace.ScrollChanged -= SetFloorOffset;
                Workspace.ScrollChanged += SetFloorOffset;
                return;
            }
            logger.Info("DesignView.Workspace_Loaded()");
            try
            {
                // Order matters: products and links are loaded before the panel, display and
                // offset are applied, and WorkspaceLoaded is raised only once everything has been
                // restored.
                using (new WaitCursor())
                {
                    designViewModel.LoadFloorProductsAndLinks();
                    ApplySidePanelState(project.CurrentOpenSidePanel);
                    ApplyDisplay();
                    ApplyWorkspaceOffset();
                    designViewModel.IsFloorLoading = false;

                    // Register offset saving
                    Workspace.ScrollChanged += SetFloorOffset;
                    this.designViewModel.SelectFilterFromBlob();
                    this.workspaceLoaded = true;
                    this.WorkspaceLoaded?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Omega.UI.Design.OmegaProduct.ProductLoadException ex)
            {
                string message = string.Format(Resources_Design.errMsgUnableToLoadTheDevice, ex.ProductName);
                this.dialogService.ShowDialog(message, true, Resources_Design.errorModalTitle, DialogServiceButtons.OK, DialogServiceIcon.ERROR);
                WorkspaceLoadFailed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores the flag per installation under the show-names blob id, the same key
        /// GetShowNamesState reads.
        /// </summary>
        private void SetShowNamesState(bool value)
        {
            ProjectManagerService.SaveBlob(this.omegaProjectInstallation, BlobIdentifiers.GetShowNamesBlobId(), value);
        }

        private bool GetShowNamesState()
        {
            // The pattern yields true only for a stored bool true, so null or any other stored
            // value counts as false.
            return ProjectManagerService.GetBlob<bool>(this.omegaProjectInstallation, BlobIdentifiers.GetShowNamesBlobId()) is bool showNames && showNames;
        }

        private void Workspace_Unloaded(object sender, RoutedEventArgs e)
        {
            // Deregister offset saving
            Workspace.ScrollChanged -= SetFloorOffset;
        }

        /// <summary>
        /// Stores offsets relative to the canvas by removing the canvas margin; for example, a
        /// HorizontalOffset of 250 with a left margin of 100 saves 150.
        /// </summary>
        private void SetFloorOffset(object sender, ScrollChangedEventArgs e)
        {
            // Skipped before the workspace is loaded and when no floor is selected.
            if (Workspace.IsLoaded && designViewModel.SelectedFloor != null)
            {
                designViewModel.SelectedFloor.HorizontalOffset = Workspace.HorizontalOffset - designViewModel.DesignCanvasMargin.Left;
                designViewModel.SelectedFloor.VerticalOffset = Workspace.VerticalOffset - designViewModel.DesignCanvasMargin.Top;
            }
        }

        private void Floors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On any change that leaves at least one floor, whether an add or a remove, the
            // catalog button is checked and the catalog expanded.
            if (designViewModel.Floors.Any())
            {
                CatalogMenuButton.IsChecked = true;
                ExpandCatalogView();
            }
            this.project.Floors = designViewModel.Floors.Count;
        }

        /// <summary>
        /// Forwards view model notifications to the toaster window created in OnLoaded.
        /// </summary>
        private void DesignViewModel_NotifyToast(object sender, NotificationToasterEventArgs e)
        {
            toasterWindow.NewToast(e.Criticity, e.Message, e.Title);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaches from the old view model and empties the parameters panel before attaching
            // to the new one, so the panel never shows data from a previous context.
            DesignViewModel oldVM = e.OldValue as DesignViewModel;
            if (oldVM != null) oldVM.OnEmptyAndCloseParametersPanel -= FloorViewModel_OnEmptyAndCloseParametersPanel;

            FloorViewModel_OnEmptyAndCloseParametersPanel();

            DesignViewModel newVM = e.NewValue as DesignViewModel;
            if (newVM != null) newVM.OnEmptyAndCloseParametersPanel += FloorViewModel_OnEmptyAndCloseParametersPanel;

            // With a selected floor, its zoom is pushed through DesignOptions.Zoom and reaches the
            // ZoomChanged handler; without one, ApplyZoom is called directly, and the saved offset
            // is applied in both cases.
            if (newVM != null)
            {
                // Set DesignViewModel.Zoom from selected FloorViewModel
                if (newVM.SelectedFloor != null)
                {
                    DesignOptions.Zoom = newVM.SelectedFloor.Zoom;
                }
                else
                {
                    ApplyZoom();
                }

                ApplyWorkspaceOffset();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            updateThirdPartyCatalogToken = EventAggregator.Instance.Subscribe<UpdateThirdPartyCatalogEventMessage>(this.designViewModel.UpdateThirdPartyDeviceCatalog);
            updateSelectedItemToken = EventAggregator.Instance.Subscribe<UpdateSelectedItemEventMessage>(this.UpdateSelectedItem);
            // The adorner layer is looked up here rather than in the constructor because
            // AdornerLayer.GetAdornerLayer only finds one once ContainerGrid is in a visual tree.
            adornerLayer = AdornerLayer.GetAdornerLayer(ContainerGrid);

            // Add an initial floor
            if (projectMetadata.IsNewProject && designViewModel.Floors.Count == 0)
            {
                designViewModel.AddNewFloor.Execute(null);       
            }
            
            this.toasterWindow = new ToasterWindow();
            toasterWindow.Show();
            Keyboard.Focus(this);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            EventAggregator.Instance.UnSubscribe(updateThirdPartyCatalogToken);
            EventAggregator.Instance.UnSubscribe(updateSelectedItemToken);
            this.designViewModel.SceneCatalog.PropertyChanged -= SceneCatalog_PropertyChanged;
            this.designViewModel.OnEmptyAndCloseParametersPanel -= FloorViewModel_OnEmptyAndCloseParametersPanel;
            designViewModel.NotifySceneParamChanged -= DesignViewModel_NotifySceneParamChanged;

            // In solution mode a pending selection resize is validated before the view model is
            // disposed, while it is still usable.
            if (this.DesignOptions.SolutionMode)
            {
                this.ValidateSelectionResize();
            }

            // Dispose comes last, after every handler and subscription pointing at the view model
            // has been removed.
            toasterWindow.Close();
            toasterWindow = null;
            designViewModel.Dispose();
        }

        /// <summary>
        /// Shows the bill of materials (its own buttons export the group addresses); when it was
        /// closed by its Reports button, writes the report package in a new temporary folder,
        /// which the helper zips where the user chooses.
        /// </summary>
        private void BomButton_Click(object sender, RoutedEventArgs e)
        {
            var bomView = new Bom.DesignBomView(this.omegaProject, false);
            this.dialogService.ShowDialog(bomView, true, Resources_Design.btnBom, DialogServiceButtons.Close);
            if (bomView.BomReportFlagPlan)
            {
                string tempFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Report_" + Guid.NewGuid().ToString("N"));
                System.IO.Directory.CreateDirectory(tempFolder);
                using (new WaitCursor())
                {
                    (DIHelper.GetRequiredService<Bom.Report.IReportCreatorHelper>() as Bom.Report.IReportCreatorHelper).CreateReportZip(this.omegaProject, tempFolder);
                }
            }
        }

        // For screenshot campaign
        public void PerformScreenshots(string reportFolder)
        {
            Refresh();  // Refresh so that, if there is a scene in parameters, its simulator is fresh and new results appear

            // Screenshots are taken after the refresh, and physical addresses are hidden only
            // after all floors have been captured.
            ScreenshotAllFloors(reportFolder);
            HidePhysicalAddresses();
        }

        /// <summary>
        /// Selects each floor in turn and hides addresses on products at floor, zone and sub-zone
        /// level, two levels deep; the last floor stays selected afterwards.
        /// </summary>
        private void HidePhysicalAddresses()
        {
            foreach (FloorViewModel floor in designViewModel.Floors)
            {
                designViewModel.SelectedFloor = floor;
                ShowProducts(floor.Products, false);
                foreach (ZoneViewModel zone in floor.Zones)
                {
                    ShowProducts(zone.Products, false);
                    foreach (ZoneViewModel subZone in zone.SubZones)
                    {
                        ShowProducts(subZone.Products, false);
                    }
                }
            }
        }
    }
}
