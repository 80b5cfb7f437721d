/*
 * Runs the WPF window that edits a building floor plan. It reads the plan file into an fpBuilding,
 * draws its floors on canvases stacked in mainGrid, mirrors the building in a tree view, and
 * routes clicks, tree selections and drag-and-drop through the FloorPlanViewModel held in vm.
 * Every file read goes through LoadFloorPlanViewer, which builds a fresh fpBuilding, rewires its
 * click events, redraws, rebuilds the tree and reselects an item. A FileSystemWatcher reloads the
 * plan when the file changes on disk, and the savedByUser counter lets saves made from this window
 * skip that reload. Edit mode lazily adds a grid canvas and an EditCanvas over the preview, a
 * ZoomBorder underlay shows a per-floor template image, and drags from the object and room trees
 * assign tags or room links to the selected component.
 */
using Selsatia.QC.Floorplan;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using System.Reflection;
using Selsatia.Common.Core;

using Microsoft.Win32;
using FloorplanEditor.Utils;
using FloorplanEditor.Views;
using System.Windows.Documents;
using System.Threading;
using Utils;
using Selsatia.QC.Floorplan;
using System.Windows.Threading;
using Path = System.IO.Path;


namespace FloorplanEditor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Version information of the executing assembly; SetFloorPlanProject puts its Version into
        /// the window title after AppName.
        /// </summary>
        internal static readonly ProjectInfo ProjectInfo = new ProjectInfo(Assembly.GetExecutingAssembly());
        private const string AppName = "Grundriss-Editor";


        public Binding editor_visibility;
        public string FloorplanFile { get; set; }
        /// <summary>
        /// View model taken from the XAML DataContext in the constructor; the tree, drop and button
        /// handlers read and write the selection through it, so it must be set before any of them
        /// runs.
        /// </summary>
        public FloorPlanViewModel vm { get; set; }

        /// <summary>
        /// Building currently shown; LoadFloorPlanViewer detaches this window's handlers from it
        /// and replaces it with a new instance on each load.
        /// </summary>
        private fpBuilding myBuilding;

        /// <summary>
        /// Margin passed to every fpBuilding.Draw and DrawWithBackground call made from this
        /// window.
        /// </summary>
        private double myMargin = 10;
        /// <summary>
        /// Grid origin; btnEdit_Click overwrites both offsets with fpDisplay.Scale when it first
        /// creates the grid, so these starting values hold only until then.
        /// </summary>
        private double offset_X = 50;
        private double offset_Y = 50;
        /// <summary>
        /// Room that was selected when edit mode was entered, or the last room AppendRoom created;
        /// btnEdit_Click restores it as the floor's selection when edit mode is left.
        /// </summary>
        private fpRoom lastSelectedRoom;


        /// <summary>
        /// Set to UpdateFloorPlan by Init and invoked on the UI thread by onFileChanged with the
        /// changed file's full path.
        /// </summary>
        private event FileChangeDelegate FileChanged;
        private FileSystemWatcher fileWatcher;
        /// <summary>
        /// Last fpBase passed to SelectTreeItem while the tree had a root item; LoadFloorPlanViewer
        /// hands it back to SelectTreeItem after rebuilding the tree, and the tree search compares
        /// tags by reference.
        /// </summary>
        private fpBase lastSelected;
        /// <summary>
        /// Number of upcoming file-change notifications to skip; btnWrite_Click sets it to 2 and
        /// UpdateFloorPlan counts it down by one per notification, reloading only while it is zero.
        /// </summary>
        private int savedByUser;
        /// <summary>
        /// Window most recently clicked on the canvas, stored by onClickSector.
        /// </summary>
        private fpWindow selected_window;

        /// <summary>
        /// Tree item styles looked up once by LoadResouces; FillTree, FillTreeRooms,
        /// FillTreeCObjects and FillTree_QC_Objects assign them by node type.
        /// </summary>
        private Style tvStyleBuilding;
        private Style tvStyleFloor;
        private Style tvStyleRoom;
        private Style tvStyleWall;
        private Style tvStyleWindow;
        private Style tvStyleBlinds;
        private Style tvStyleDoor;
        private Style tvStyleSection;
        private Style tvStyleDownLight;
        private Style tvStyleLightState;
        private Style tvStyleLightBand;
        private Style tvStyleWallInside;
        private Style tvStyleOutsideArea;
        private Style tvStyleCObject;
        private Style tvStyleCObjectInternal;
        private Style tvStyleFolder;
        private Style tabControlStyle;

        /// <summary>
        /// Grid overlay canvas and its fpGrid; both stay null until the first btnEdit_Click, so the
        /// grid buttons and RemoveBounds need edit mode to have been entered once.
        /// </summary>
        private Canvas gridCanvas;
        /// <summary>
        /// Main drawing surface built in the constructor; the quadrant canvases of the multi-floor
        /// preview are added to it as children.
        /// </summary>
        private FloorCanvas floorCanvas;
        private EditCanvas editCanvas;
        private fpGrid myGrid;
        /// <summary>
        /// Rectangle that RemoveBounds takes off editCanvas when it is a child there.
        /// </summary>
        private Rectangle bounds;

        public MainWindow()
        {

            // Maps the app language code to a UI culture; any code other than en, fr or it,
            // including null or empty, falls to the default case and selects de.
            switch (App.LanguageCode)
            {
                case "en":
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
                    break;
                case "fr":
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("fr");
                    break;
                case "it":
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("it");
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("de");
                    break;
            }

            // The formatting culture follows the UI culture, so number output such as the position
            // labels uses that language's decimal separator, e.g. 1,5 under de and 1.5 under en.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;


            // InitializeComponent must come before LoadResouces and CreateCanvas, because they use
            // resources and the named elements preview and mainGrid that the XAML creates.
            InitializeComponent();
            LoadResouces();

            // The floor canvas takes the grid cell of preview and is added to mainGrid after it,
            // so it renders above preview and receives the drops and mouse input wired here.
            floorCanvas = CreateCanvas(preview);
            floorCanvas.Visibility = Visibility.Visible;
            floorCanvas.Drop += Drop_Canvas;
            floorCanvas.DragOver += DragOver_Canvas;
            floorCanvas.DragEnter += DragEnter_Canvas;
            floorCanvas.AllowDrop = true;

            // Wheel and left-button events on the floor canvas are forwarded to the ZoomBorder
            // underlay when one exists.
            floorCanvas.MouseWheel += floorCanvas_MouseWheel;

            floorCanvas.MouseLeftButtonDown += floorCanvas_MouseLeftButtonDown;
            floorCanvas.MouseLeftButtonUp += floorCanvas_MouseLeftButtonUp;
            floorCanvas.MouseMove += floorCanvas_MouseMove;

            mainGrid.Children.Add(floorCanvas);
            floorCanvas.ClipToBounds = true;
            // Static editor flag for the fp types, set before any building is loaded or drawn.
            fpSettings.FloorPlanEditorMode = true;


            // The as cast yields null if the DataContext is another type, and the next line then
            // throws; the callbacks and project paths are set on vm before SetFloorPlanProject,
            // because loading assigns vm.Building, vm.SelectedFloor and vm.SelectedComponent.
            vm = DataContext as FloorPlanViewModel;
            vm.OnSelectionChanged = onSelectionChanged;
            vm.EditMode = false;
            vm.FloorCanvas = floorCanvas;
            vm.OnFloorChanged = FloorChanged;
            vm.HS3Project = App.HS3File;
            vm.QCProject = App.ProjectFile;


            // The info list starts with the project paths and language code given to App;
            // FillInfoBox later replaces them with the details of a clicked room.
            if (!string.IsNullOrEmpty(App.HS3File))
            {
                info.Items.Add(App.HS3File);
            }
            if (!string.IsNullOrEmpty(App.ProjectFile))
            {
                info.Items.Add(App.ProjectFile);
            }

            if (!string.IsNullOrEmpty(App.LanguageCode))
            {
                info.Items.Add(App.LanguageCode);
            }

            // Hooked before loading, so the tree selection made by LoadFloorPlanViewer already
            // runs SetSelection.
            treeView.SelectedItemChanged += TreeSelectionChanged;

            // Settings and the colour scheme are set before SetFloorPlanProject draws the building
            // for the first time.
            fpSettings.instance.LoadSettings("floorplan.settings.xml");
            fpSettings.instance.ColorScheme = fpSettings.instance.EditorColors;

            // Loads or creates the plan, then calls Init, which starts the file watcher.
            SetFloorPlanProject(App.FloorplanFile);

            tabControl.Style = tabControlStyle;
            tabControlTools.Style = tabControlStyle;

            // FillTree_QC_Objects reads vm.HS3Prj and vm.QCPrj, so it runs after the HS3Project
            // and QCProject assignments above.
            vm.AssignMode = AssignMode.None;
            FillTree_QC_Objects();

        }


        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {



        }

        private void preview_Loaded(object sender, RoutedEventArgs e)
        {



        }



        private delegate void testDelegate(string fName);


        /// <summary>
        /// FindResource throws when a key is missing; the as cast leaves a field null when the
        /// resource found is not a Style.
        /// </summary>
        private void LoadResouces()
        {
            tvStyleBuilding = (this.FindResource("TreeViewItem_Building") as Style);
            tvStyleFloor = (this.FindResource("TreeViewItem_Floor") as Style);
            tvStyleRoom = (this.FindResource("TreeViewItem_Room") as Style);
            tvStyleWall = (this.FindResource("TreeViewItem_Wall") as Style);
            tvStyleWindow = (this.FindResource("TreeViewItem_Window") as Style);
            tvStyleBlinds = (this.FindResource("TreeViewItem_Blind") as Style);
            tvStyleDoor = (this.FindResource("TreeViewItem_Door") as Style);
            tvStyleSection = (this.FindResource("TreeViewItem_Section") as Style);

            tvStyleDownLight = (this.FindResource("TreeViewItem_Lamp") as Style);
            tvStyleLightState = (this.FindResource("TreeViewItem_LampStatus") as Style);
            tvStyleLightBand = (this.FindResource("TreeViewItem_LampBand") as Style);


            tvStyleWallInside = (this.FindResource("TreeViewItem_WallInside") as Style);
            tvStyleOutsideArea = (this.FindResource("TreeViewItem_OutsideArea") as Style);
            tvStyleFolder = (this.FindResource("TreeViewItem_Folder") as Style);

            tvStyleCObject = (this.FindResource("TreeViewItem_KObject") as Style);
            tvStyleCObjectInternal = (this.FindResource("TreeViewItem_HSKObject") as Style);

            tabControlStyle = (this.FindResource("FloorplanTabControlStyle") as Style);

        }



        /// <summary>
        /// Points the window at a plan file. A null or empty path skips loading and leaves
        /// FloorplanFile unchanged; a path to a missing file first gets a 10 by 10 building with
        /// one new floor written to it. Any exception replaces the title with the exception text.
        /// Init runs in every case, so an empty FloorplanFile then falls through to
        /// CreateNewFloorPlan there.
        /// </summary>
        private void SetFloorPlanProject(string file)
        {
            try
            {
                if (!string.IsNullOrEmpty(file))
                {
                    FloorplanFile = file;
                    // Title shows AppName, the assembly version and the plan path in brackets.
                    Title = AppName + " " + ProjectInfo.Version + "   [" + FloorplanFile + "]";
                    if (!File.Exists(FloorplanFile))
                    {
                        fpBuilding newBuilding = new fpBuilding() { DimX = 10, DimY = 10 };
                        newBuilding.CreateNewFloor();
                        newBuilding.WriteFloorPlan(FloorplanFile);
                    }
                    // Floor 0 is requested, but LoadFloorPlanViewer keeps the position of the
                    // currently selected floor when a building is already loaded.
                    LoadFloorPlanViewer(FloorplanFile, 0);
                }
            }
            catch (Exception ex)
            {
                Title = ex.ToString();
            }

            Init();
        }

        /// <summary>
        /// Fallback plan floorplan.xml in the user's Personal folder: an existing file there is
        /// loaded as it is, otherwise a 10 by 10 building with one floor holding one new room is
        /// written and loaded. The path is returned so Init can store it.
        /// </summary>
        private string CreateNewFloorPlan()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "floorplan.xml");

            if (File.Exists(file))
            {
                LoadFloorPlanViewer(file, 0);
                return file;
            }

            myBuilding = new fpBuilding();
            myBuilding.DimX = 10;
            myBuilding.DimY = 10;

            myBuilding.CreateNewFloor().CreateNewRoom();
            myBuilding.WriteFloorPlan(file);
            LoadFloorPlanViewer(file, 0);
            return file;
        }

        private void Init()
        {
            // FileChanged is assigned and any earlier watcher disposed before the new one is made,
            // so repeated calls through SetFloorPlanProject leave one watcher raising events.
            FileChanged = UpdateFloorPlan;
            if (fileWatcher != null) fileWatcher.Dispose();
            fileWatcher = new FileSystemWatcher();
            fileWatcher.Changed += (onFileChanged);

            if (string.IsNullOrEmpty(FloorplanFile))
            {
                FloorplanFile = CreateNewFloorPlan();
            }

            // The watcher covers exactly the plan file, including one that CreateNewFloorPlan just
            // chose.
            SetFileWatcher(FloorplanFile);
        }

        private void SetFileWatcher(string file)
        {
            // Path takes the directory and Filter the file name, and raising is enabled only after
            // both are set; e.g. C:\plans\house.xml watches C:\plans for house.xml.
            fileWatcher.Path = Path.GetDirectoryName(file);
            fileWatcher.Filter = Path.GetFileName(file);
            fileWatcher.EnableRaisingEvents = true;
        }

        private void onFileChanged(object sender, FileSystemEventArgs args)
        {
            // FileSystemWatcher raises Changed on a worker thread; Dispatcher.Invoke runs
            // FileChanged synchronously on the UI thread with the changed file's full path, so the
            // watcher thread waits until the reload ends.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, FileChanged, args.FullPath);
        }

        private void UpdateFloorPlan(string file)
        {
            // Example: after btnWrite_Click sets savedByUser to 2, the first two notifications
            // only count it down to 1 and then 0, and a third one, such as an edit made outside
            // the window, reloads the plan.
            if (savedByUser == 0)
            {
                // Events are switched off for the reload, including the 500 ms pause, which blocks
                // the UI thread, and switched back on after it.
                fileWatcher.EnableRaisingEvents = false;
                if (fpDisplay.Display != null) fpDisplay.Display.Children.Clear();
                Thread.Sleep(500);
                LoadFloorPlanViewer(file, 0);
                fileWatcher.EnableRaisingEvents = true;
            }
            if (savedByUser > 0)
            {
                savedByUser--;
            }
        }

        /// <summary>
        /// Handler for the building's ClearBuilding event; the null check covers a display that
        /// does not exist yet.
        /// </summary>
        private void onClearBuidling()
        {
            if (fpDisplay.Display != null)
            {
                fpDisplay.Display.Children.Clear();
            }

        }


        /// <summary>
        /// Rebuilds the window from a file. The floor index is floorNo unless a building is loaded
        /// and vm has a selected floor; then that floor's position in the old building is reused,
        /// e.g. a selected second floor gives index 1 after a reload. IndexOf yields -1 for a floor
        /// not in the old list, and the range check below then falls back to the first floor for
        /// vm.SelectedFloor.
        /// </summary>
        private void LoadFloorPlanViewer(string fileName, int floorNo)
        {
            int index = floorNo;

            if (myBuilding != null)
            {

                if (vm.SelectedFloor != null)
                {
                    index = myBuilding.FloorList.IndexOf(vm.SelectedFloor);
                }

                // Handlers are detached from the outgoing building before it is replaced, so it no
                // longer calls into this window.
                myBuilding.OnClickRoom -= onClickRoom;
                myBuilding.OnSelectComponent -= onSelect;
                myBuilding.OnClickSectorBefore -= onClickSectorBefore;
                myBuilding.OnClickSector -= onClickSector;
                myBuilding.OnClickSectorAfter -= onClickSectorAfter;
                myBuilding.ClearBuilding -= onClearBuidling;
            }
            // Each load gets a new building with all six handlers attached before ReadFloorPlan
            // and Draw run.
            myBuilding = new fpBuilding();
            myBuilding.OnClickRoom += onClickRoom;
            myBuilding.OnSelectComponent += onSelect;
            myBuilding.OnClickSectorBefore += onClickSectorBefore;
            myBuilding.OnClickSector += onClickSector;
            myBuilding.OnClickSectorAfter += onClickSectorAfter;
            myBuilding.ClearBuilding += onClearBuidling;


            myBuilding.ReadFloorPlan(fileName);

            // vm.Building is replaced before ClearFloors and Draw, so the view model holds the new
            // building while it is drawn.
            vm.Building = myBuilding;

            // Empties the floor canvas and hides the quadrant canvases left from a multi-floor
            // preview.
            ClearFloors();

            double dx = myBuilding.Draw(floorCanvas, myMargin, index).Value.X;

            myBuilding.SelectFloor(index);
            if (myBuilding.FloorList.Count > 0)
            {
                // An index outside the list falls back to the first floor, e.g. index 3 on a
                // two-floor plan selects FloorList[0]; with no floors vm.SelectedFloor is left as
                // it was.
                vm.SelectedFloor = index >= 0 && index < myBuilding.FloorList.Count ? myBuilding.FloorList[index] : myBuilding.FloorList[0];
            }

            FillTree();

            // The selected component is the first floor, or the building itself when it has no
            // floors, whatever index was drawn above.
            if (myBuilding.FloorList.Count > 0)
            {
                vm.SelectedComponent = myBuilding.FloorList[0];
            }
            else
            {
                vm.SelectedComponent = myBuilding;
            }


            // The item remembered from the last SelectTreeItem call is preferred; otherwise the
            // component chosen just above is selected.
            if (lastSelected != null)
            {
                SelectTreeItem(lastSelected);
            }
            else
            {
                SelectTreeItem(vm.SelectedComponent);
            }
        }

        /// <summary>
        /// A room clicked on the canvas is selected in the tree and its walls, windows, blends and
        /// lights are listed in the info box.
        /// </summary>
        private void onClickRoom(fpRoom room)
        {
            SelectTreeItem(room);
            FillInfoBox(room);
        }

        /// <summary>
        /// Canvas component selection updates vm first and then marks the matching tree item.
        /// </summary>
        void onSelect(fpComponent component)
        {
            vm.SelectedComponent = component;
            SelectTreeItem(component);
        }

        /// <summary>
        /// Replaces the info list with the room name, then for each wall the wall itself, its
        /// windows and roof windows and the blends of each fpWindow, and finally the room's lights;
        /// doors and other sectors are not listed.
        /// </summary>
        private void FillInfoBox(fpRoom room)
        {
            info.Items.Clear();
            info.Items.Add(room.Name + ":");
            foreach (fpWall wall in room.WallList)
            {
                info.Items.Add(wall);

                foreach (fpSector sec in wall.SectorList)
                {
                    if (sec is fpRoofWindow || sec is fpWindow)
                    {
                        info.Items.Add(sec);
                        if (sec is fpWindow)
                        {
                            foreach (fpBlend bld in (sec as fpWindow).BlendList)
                            {
                                info.Items.Add(bld);
                            }
                        }
                    }
                }
            }
            foreach (fpLight lgt in room.LightList)
            {
                info.Items.Add(lgt);
            }
        }

        void onClickSectorBefore(fpComponent sector)
        {

        }

        void onClickSector(fpComponent sector)
        {
            // A clicked window is remembered in selected_window; any clicked sector is selected in
            // the tree.
            if (sector is fpWindow)
            {
                selected_window = sector as fpWindow;
            }

            SelectTreeItem(sector);

        }

        void onClickSectorAfter(fpComponent sector)
        {

        }

        /// <summary>
        /// Saves to two paths: FloorplanFile, the one shown, and App.FloorplanFile, the one given
        /// at start. An existing App.FloorplanFile is first copied to a .bak next to it, e.g.
        /// plan.xml to plan.bak, overwriting an older backup. The building is written to
        /// FloorplanFile and, when that differs from a non-empty App.FloorplanFile, copied over it.
        /// Exceptions replace the window title with their text.
        /// </summary>
        private void SaveFloorplan()
        {
            try
            {
                if (File.Exists(App.FloorplanFile))
                {
                    File.Copy(App.FloorplanFile, Path.ChangeExtension(App.FloorplanFile, "bak"), true);
                }

                vm.Building.WriteFloorPlan(FloorplanFile);

                if (File.Exists(FloorplanFile))
                {
                    if (!string.IsNullOrEmpty(App.FloorplanFile) && FloorplanFile != App.FloorplanFile)
                    {
                        File.Copy(FloorplanFile, App.FloorplanFile, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Title = ex.ToString();
            }
        }

        /// <summary>
        /// The counter is set before writing, so up to two watcher notifications caused by this
        /// save do not reload the plan.
        /// </summary>
        private void btnWrite_Click(object sender, RoutedEventArgs e)
        {
            savedByUser = 2;
            SaveFloorplan();
        }

        /// <summary>
        /// Writes the building to the chosen path, then SetFloorPlanProject reloads from it and
        /// moves the watcher there; cancelling changes nothing. The current FloorplanFile is
        /// offered as the default name.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Grundriss-Definition (.xml)|*.xml";
            dlg.InitialDirectory = @"c:\test\";
            dlg.FileName = FloorplanFile;

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                FloorplanFile = dlg.FileName;
                myBuilding.WriteFloorPlan(dlg.FileName);
                SetFloorPlanProject(dlg.FileName);
            }
        }

        /// <summary>
        /// Opens a chosen plan through SetFloorPlanProject, which reloads the building and moves
        /// the watcher; cancelling changes nothing.
        /// </summary>
        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Grundriss-Definition (.xml)|*.xml";
            dlg.InitialDirectory = @"c:\";

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                FloorplanFile = dlg.FileName;
                SetFloorPlanProject(dlg.FileName);
            }
        }

        /// <summary>
        /// Only vm.HS3Project is set from the chosen file.
        /// </summary>
        private void btnHS3_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".hs3";

            dlg.Filter = "HS-Projekt (.hs3)|*.hs3";

            dlg.InitialDirectory = @"c:\test\";
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                vm.HS3Project = dlg.FileName;
            }
        }

        #region Template

        /// <summary>
        /// Makes a hidden 680 by 320 FloorCanvas at 0,0 in the same Grid row and column as master;
        /// callers add it to a parent and set visibility. The transparent background, unlike a null
        /// one, lets the canvas receive mouse and drag events across its whole area.
        /// </summary>
        FloorCanvas CreateCanvas(Canvas master)
        {
            FloorCanvas canvasQ1 = new FloorCanvas()
            {
                Width = 680,
                Height = 320
            };

            canvasQ1.SetValue(Canvas.LeftProperty, 0.0);
            canvasQ1.SetValue(Canvas.TopProperty, 0.0);

            canvasQ1.Opacity = 1;
            canvasQ1.Visibility = Visibility.Hidden;

            canvasQ1.Background = Brushes.Transparent;
            Grid.SetRow(canvasQ1, Grid.GetRow(master));
            Grid.SetColumn(canvasQ1, Grid.GetColumn(master));
            return canvasQ1;
        }

        /// <summary>
        /// Template underlay and its image, built once by CreateZoomImage; the template buttons and
        /// checkboxes use zoomCanvas directly, so it must exist before they are used.
        /// </summary>
        private ZoomBorder zoomCanvas;
        private Image image;

        /// <summary>
        /// Builds the template underlay on the first call only; later calls do nothing. The
        /// ZoomBorder takes the parent's size and grid cell, is added to the parent, hosts the
        /// single image, and is registered as fpDisplay.Underlay and vm.Underlay with the display's
        /// outline assigned; it starts hidden with a move cursor.
        /// </summary>
        void CreateZoomImage(Canvas parentCanvas)
        {
            if (zoomCanvas == null)
            {
                zoomCanvas = new ZoomBorder
                {
                    Background = Brushes.Gray
                };

                zoomCanvas.Width = parentCanvas.Width;
                zoomCanvas.Height = parentCanvas.Height;
                Grid.SetRow(zoomCanvas, Grid.GetRow(parentCanvas));
                Grid.SetColumn(zoomCanvas, Grid.GetColumn(parentCanvas));
                parentCanvas.Children.Add(zoomCanvas);

                if (image == null)
                {
                    image = new Image();
                    image.ClipToBounds = true;
                }

                // Clipping to the parent's size keeps a zoomed or shifted image inside the preview
                // area.
                RectangleGeometry rectangleGeometry = new RectangleGeometry(new Rect(0, 0, parentCanvas.Width, parentCanvas.Height));
                zoomCanvas.Clip = rectangleGeometry;

                zoomCanvas.Initialize(image);
                zoomCanvas.Children.Add(image);

                fpDisplay.Underlay = zoomCanvas;
                fpDisplay.Underlay.AssignOutLine(fpDisplay.Display.Outline);
                vm.Underlay = zoomCanvas;
                vm.Underlay.Cursor = System.Windows.Input.Cursors.SizeAll;
                vm.Underlay.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The dialog opens in the plan's folder. The chosen path is stored on the floor view
        /// model, the bitmap is loaded from it as an absolute URI and the zoom is reset, then the
        /// drawing is hidden and the underlay shown.
        /// </summary>
        private void btnLoadTemplate_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fdlg = new OpenFileDialog();
            fdlg.Filter = "Image files (*.png;*.jpeg;*.jpg)|*.png;*.jpeg;*.jpg|All files (*.*)|*.*";
            fdlg.InitialDirectory = Path.GetDirectoryName(FloorplanFile);
            bool? res = fdlg.ShowDialog();
            if (res == true)
            {
                CreateZoomImage(preview);


                vm.FloorVM.TemplateFile = fdlg.FileName;
                image.Source = new BitmapImage(new Uri(vm.FloorVM.TemplateFile, UriKind.Absolute));
                (vm.Underlay as ZoomBorder).Reset();

                vm.ShowDisplay = false;
                vm.ShowUnderlay = true;
            }
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Templates are enabled when the edit toggle is unchecked and disabled when it is
            // checked.
            vm.FloorVM.EnableTemplate = !btnEdit.IsChecked.Value;

            // Grid created on the first click only: with scale 1 both offsets equal
            // fpDisplay.Scale and the spacing is 0.25, e.g. a display scale of 40 gives an origin
            // of 40,40.
            if (gridCanvas == null)
            {
                gridCanvas = CreateCanvas(preview);

                mainGrid.Children.Add(gridCanvas);

                myGrid = new fpGrid(gridCanvas);

                double scale = 1;
                double sc = 0.25;

                offset_X = scale * fpDisplay.Scale;
                offset_Y = scale * fpDisplay.Scale;
                myGrid.SetGrid(fpDisplay.Scale, sc, new Point(offset_X, offset_Y));
            }

            // Edit canvas created on the first click only, in preview's cell over the grid; a
            // completed room goes to AppendRoom through onRoomComplete, wall definition updates
            // the wall info text, and pointer positions go to the X and Y labels.
            if (editCanvas == null)
            {
                editCanvas = new EditCanvas(myBuilding, preview, myGrid);
                Grid.SetRow(editCanvas, Grid.GetRow(preview));
                Grid.SetColumn(editCanvas, Grid.GetColumn(preview));
                editCanvas.RoomCreator.RoomComplete += onRoomComplete;
                editCanvas.RoomCreator.DefineWall += onMoveWall;
                editCanvas.onPositionInfo = displayPositionInfo;
                mainGrid.Children.Add(editCanvas);

                vm.EditCanvas = editCanvas;
                vm.EditCanvasHasBackground = false;
            }
            // EditMode is toggled first, so the EditorVisibility read by the next two lines
            // already reflects the new mode.
            vm.EditMode = !vm.EditMode;

            editCanvas.Visibility = vm.EditorVisibility;
            myGrid.Visibility = vm.EditorVisibility;

            // Entering edit mode remembers the floor's selected room and unselects all rooms;
            // leaving restores that room, or the last room AppendRoom created, as the floor's
            // selection and vm's component.
            if (vm.EditMode)
            {
                lastSelectedRoom = vm.SelectedFloor.SelectedRoom;
                vm.SelectedFloor.UnselectRooms();
            }
            else
            {
                if (lastSelectedRoom != null)
                {
                    vm.SelectedFloor.SelectedRoom = lastSelectedRoom;
                    vm.SelectedComponent = lastSelectedRoom;

                }
            }
            // fpSettings.EditMode follows gridCanvas visibility, not vm.EditMode directly; edit
            // mode dims preview to half opacity and draws the floor with false, leaving clears the
            // edit canvas, restores full opacity and draws with true, and both refresh the
            // dimension lines.
            fpSettings.EditMode = gridCanvas.Visibility == Visibility.Visible;

            if (fpSettings.EditMode)
            {
                preview.Opacity = 0.5;
                myBuilding.Draw(vm.SelectedFloor, false);
                vm.ReDrawDimension();
                // Assigns DimX its own value so the property setter runs again with an unchanged
                // value.
                vm.FloorVM.DimX = vm.FloorVM.DimX;

            }
            else
            {
                editCanvas.Clear();
                preview.Opacity = 1;
                myBuilding.Draw(vm.SelectedFloor, true);
                vm.ReDrawDimension();
            }
        }

        /// <summary>
        /// The coordinates are formatted with the current culture set in the constructor.
        /// </summary>
        private void displayPositionInfo(Object sender, Point p)
        {
            lblPositionX.Content = "X = " + p.X.ToString() + " m";
            lblPositionY.Content = "Y = " + p.Y.ToString() + " m";
        }

        /// <summary>
        /// Fired by the room creator when a room is finished; the room itself is taken from the
        /// creator by AppendRoom.
        /// </summary>
        private void onRoomComplete(fpRoom room)
        {
            AppendRoom();
        }

        private void onMoveWall(fpWall wall)
        {
            // Wall length and relative angle are the first and second format arguments for the
            // localised info_wall text.
            vm.CreateWallInfo = string.Format(vm.GetResourceString("info_wall"), wall.Length, wall.AngleRelative);
        }

        /// <summary>
        /// Parses a tree node name of the form type;id. The type is matched case-insensitively,
        /// e.g. CQuadRoom;12 gives a Room with ID 12; an ID that does not parse becomes 0, and an
        /// unknown type returns null. A value without a semicolon throws when the second part is
        /// read.
        /// </summary>
        private MetaObject ParseMetaObject(string value)
        {
            MetaObject meta = new MetaObject();
            string[] splitted = value.Split(';');
            string sType = splitted[0];
            string sID = splitted[1];
            int ID = 0;
            switch (sType.ToUpper())
            {
                case "CQUADROOM":
                    meta.Type = MetaObjectType.Room;
                    int.TryParse(sID, out ID);
                    meta.ID = ID;
                    break;
                case "CHSCOBJECTEIB":
                    meta.Type = MetaObjectType.CObjectCYTEZA;
                    int.TryParse(sID, out ID);
                    meta.ID = ID;
                    break;
                case "CHSCOBJECTINTERNAL":
                    meta.Type = MetaObjectType.CObjectInternal;
                    int.TryParse(sID, out ID);
                    meta.ID = ID;
                    break;


                default:
                    meta.Type = MetaObjectType.None;
                    return null;
            }

            return meta;

        }

        #endregion


        private void textBoxDrop(object sender, DragEventArgs e)
        {

        }


        private void DragOver_Canvas(object sender, DragEventArgs e)
        {
            // Accepts file drops, HS_CObject and HS_Room payloads, and Windows Forms tree nodes
            // whose name parses to a type fitting the current assign mode: rooms in Room mode,
            // both object types in CObject mode. Everything else shows no drop effect, and the
            // event is always marked handled.
            e.Effects = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy | DragDropEffects.Move;

            }
            else if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                System.Windows.Forms.TreeNode node = (System.Windows.Forms.TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));

                MetaObject meta = ParseMetaObject(node.Name);
                if (meta != null && ((meta.Type == MetaObjectType.Room && vm.AssignMode == AssignMode.Room) ||
                    (meta.Type == MetaObjectType.CObjectCYTEZA && vm.AssignMode == AssignMode.CObject) ||
                     (meta.Type == MetaObjectType.CObjectInternal && vm.AssignMode == AssignMode.CObject)))
                {
                    e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else if (e.Data.GetDataPresent(typeof(HS_CObject)) || e.Data.GetDataPresent(typeof(HS_Room)))
            {
                e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;

        }

        private void DragEnter_Canvas(object sender, DragEventArgs e)
        {

            // Entry is refused unless an HS_Room or HS_CObject is carried; DragOver_Canvas then
            // decides the effect again on each move.
            if (!e.Data.GetDataPresent(typeof(HS_Room)) && !e.Data.GetDataPresent(typeof(HS_CObject)))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }

        }


        private void Drop_Canvas(object sender, DragEventArgs e)
        {
            // The first dropped file replaces the shown building; FloorplanFile and the watcher
            // stay as they were.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string file = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
                LoadFloorPlanViewer(file, 0);
            }
            // A tree node that parses to a room sets the selected room's ID, links it to the
            // matching HS3 room when that project is loaded and sets the room link when a QC
            // project is loaded, then redraws the floor; object nodes with a positive ID become
            // vm.Tag. In an assign mode the next unassigned room or untagged component is then
            // selected.
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                System.Windows.Forms.TreeNode node = (System.Windows.Forms.TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));

                MetaObject meta = ParseMetaObject(node.Name);
                if (meta != null)
                {
                    // The node name and text are echoed into textBox before the drop is applied.
                    textBox.Text = node.Name + ": " + node.Text;

                    e.Effects = DragDropEffects.Move;
                    if (meta.Type == MetaObjectType.Room)
                    {
                        if (vm.SelectedRoom != null)
                        {
                            vm.SelectedRoom.ID = meta.ID;
                            if (vm.HS3Prj != null)
                            {
                                vm.SelectedRoom.HSLink = vm.HS3Prj.RoomByID(meta.ID);
                            }
                            if (vm.QCPrj != null)
                            {
                                vm.RoomVM.LinkID = meta.ID;

                            }

                            vm.SelectedFloor.Draw();
                            if (vm.AssignMode == AssignMode.Room)
                            {
                                SelectNextRoomForAssigning();
                            }

                        }
                    }
                    else
                    {
                        // IDs of 0 or below, including those that failed to parse, are not
                        // applied.
                        if (meta.ID > 0)
                        {
                            vm.Tag = meta.ID;
                            if (vm.AssignMode == AssignMode.CObject)
                            {
                                SelectNextElementForTagging();
                            }
                        }
                    }

                }
                else
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }
            }
            else if (e.Data.GetDataPresent(typeof(HS_CObject)) || e.Data.GetDataPresent(typeof(HS_Room)))
            {
                // HS_CObject and HS_Room payloads from the object tree go through Drop_Link, then
                // the assign mode moves the selection on.
                Drop_Link(sender, e);
                if (vm.AssignMode == AssignMode.CObject) { SelectNextElementForTagging(); }
                if (vm.AssignMode == AssignMode.Room) { SelectNextRoomForAssigning(); }
            }



        }


        private void info_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, as when the list is cleared, is ignored. Sectors become vm's
            // component, and windows are highlighted; blends are highlighted only inside this
            // branch, that is when the blend is also an fpSector. Lights become the selected
            // component.
            object selected = (sender as ListBox).SelectedItem;
            if (selected == null) return;
            if (selected is fpSector)
            {
                fpSector sector = selected as fpSector;
                vm.SelectedComponent = sector;
                if (selected is fpWindow)
                {
                    (selected as fpWindow).Highlight = true;
                }

                if (selected is fpBlend)
                {
                    (selected as fpBlend).Highlight = true;
                }
                return;
            }
            if (selected is fpLight)
            {
                fpLight light = selected as fpLight;
                vm.SelectedComponent = light;
            }
        }

        #region Lamp room

        private void btn0_light_Click(object sender, RoutedEventArgs e)
        {
            // The four angle buttons set vm.Angle to 0, 90, 180 or 270.
            vm.Angle = 0;
        }

        private void btn90_light_Click(object sender, RoutedEventArgs e)
        {
            vm.Angle = 90;
        }

        private void btn180_light_Click(object sender, RoutedEventArgs e)
        {
            vm.Angle = 180;
        }
        private void btn270_light_Click(object sender, RoutedEventArgs e)
        {
            vm.Angle = 270;
        }




        private void btnLeft_light_Click(object sender, RoutedEventArgs e)
        {
            // Each click moves by 0.1; left and right change PosX.
            vm.PosX = vm.PosX - 0.1;
        }

        private void btnRight_light_Click(object sender, RoutedEventArgs e)
        {
            vm.PosX = vm.PosX + 0.1;
        }

        private void btnUp_light_Click(object sender, RoutedEventArgs e)
        {
            // Up lowers PosY and down raises it, 0.1 per click.
            vm.PosY = vm.PosY - 0.1;
        }

        private void btnDown_light_Click(object sender, RoutedEventArgs e)
        {
            vm.PosY = vm.PosY + 0.1;
        }

        #endregion



        private void cbxTemplateVisibility_Checked(object sender, RoutedEventArgs e)
        {
            // Needs the underlay from CreateZoomImage; the unchecked handler hides it again.
            zoomCanvas.Visibility = Visibility.Visible;
        }

        private void cbxTemplateVisibility_Unchecked(object sender, RoutedEventArgs e)
        {
            zoomCanvas.Visibility = Visibility.Hidden;
        }


        /// <summary>
        /// Takes the last room finished on the edit canvas, adds it to the selected floor, redraws
        /// the building and its dimensions, clears the edit canvas, rebuilds the tree and selects
        /// the new room. It is also remembered so that leaving edit mode keeps it selected. Nothing
        /// happens before the edit canvas exists.
        /// </summary>
        private void AppendRoom()
        {

            if (editCanvas != null)
            {
                fpRoom room = editCanvas.RoomCreator.AppendLastRoomToFloor(vm.SelectedFloor);

                double dx = myBuilding.Draw(floorCanvas, myMargin, vm.SelectedFloor, true, false).Value.X;

                vm.ReDrawDimension();

                editCanvas.Clear();

                FillTree();
                SelectTreeItem(room);
                lastSelectedRoom = room;

            }
        }

        private void RemoveBounds()
        {
            // Removes the bounds rectangle only when it is a child of editCanvas, so repeated
            // calls do nothing; editCanvas itself must exist.
            if (editCanvas.Children.IndexOf(bounds) >= 0)
            {
                editCanvas.Children.Remove(bounds);
            }
        }

        #region Grid

        /// <summary>
        /// The grid buttons set the spacing to 0.1, 0.25, 0.5 or 1, anchored at the top-left of the
        /// selected floor's bounds; they need myGrid from edit mode and a selected floor.
        /// </summary>
        private void btnGrid_01_Click(object sender, RoutedEventArgs e)
        {
            if (vm != null)
            {
                double sc = 1.0 / 10;
                myGrid.SetGrid(fpDisplay.Scale, sc, vm.SelectedFloor.GetBounds().TopLeft);
            }
        }

        private void btnGrid_025_Click(object sender, RoutedEventArgs e)
        {
            if (vm != null)
            {
                double sc = 1.0 / 4;
                myGrid.SetGrid(fpDisplay.Scale, sc, vm.SelectedFloor.GetBounds().TopLeft);
            }
        }

        private void btnGrid_05_Click(object sender, RoutedEventArgs e)
        {
            if (vm != null)
            {
                double sc = 1.0 / 2;
                myGrid.SetGrid(fpDisplay.Scale, sc, vm.SelectedFloor.GetBounds().TopLeft);
            }
        }

        /// <summary>
        /// The spacing of 1 first removes the bounds rectangle and anchors the grid at
        /// fpDisplay.Origin instead of the floor bounds.
        /// </summary>
        private void btnGrid_1_Click(object sender, RoutedEventArgs e)
        {
            RemoveBounds();
            if (vm != null)
            {
                double sc = 1.0 / 1;
                myGrid.SetGrid(fpDisplay.Scale, sc, fpDisplay.Origin);
            }
        }

        /// <summary>
        /// Returns the horizontal fit, display width minus margin per unit of dimX, e.g. (680 - 10)
        /// / 10 = 67.
        /// </summary>
        private double CalculateScale(Canvas display, double margin, double dimX, double dimY)
        {
            double sx = (display.Width - margin) / dimX;
            double sy = (display.Height - margin) / dimY;
            return sx;
        }
        #endregion
        #region 2,4 floors

        /// <summary>
        /// Quadrant canvases shared by the two- and four-floor previews: Q1 left or top-left, Q2
        /// right or top-right, Q3 bottom-left, Q4 bottom-right. Each is created once with a dark
        /// gray background and added to floorCanvas only if it is not already a child.
        /// </summary>
        FloorCanvas CanvasQ1;
        /// <summary>
        /// Left half at full height: CanvasQ1 keeps the 0,0 position from CreateCanvas, is emptied
        /// and shows floor floorNo.
        /// </summary>
        void ShowQ2_1(int floorNo)
        {
            if (CanvasQ1 == null)
            {
                CanvasQ1 = CreateCanvas(preview);
                CanvasQ1.Background = Brushes.DarkGray;
            }
            if (floorCanvas.Children.Contains(CanvasQ1) == false)
                floorCanvas.Children.Add(CanvasQ1);
            CanvasQ1.Width = (preview.Width / 2);
            CanvasQ1.Height = preview.Height;
            CanvasQ1.Visibility = Visibility.Visible;

            CanvasQ1.Children.Clear();

            vm.Building.DrawWithBackground(CanvasQ1, myMargin, floorNo);
        }

        FloorCanvas CanvasQ2;
        /// <summary>
        /// Right half: half the preview width placed at half the preview width, e.g. a 680 wide
        /// preview gives a 340 wide canvas at left 340.
        /// </summary>
        void ShowQ2_2(int floorNo)
        {
            if (CanvasQ2 == null)
            {
                CanvasQ2 = CreateCanvas(preview);
                CanvasQ2.Background = Brushes.DarkGray;
            }
            if (floorCanvas.Children.Contains(CanvasQ2) == false)
                floorCanvas.Children.Add(CanvasQ2);

            CanvasQ2.Width = preview.Width / 2;
            CanvasQ2.Height = preview.Height;
            CanvasQ2.SetValue(Canvas.LeftProperty, preview.Width / 2);
            CanvasQ2.Visibility = Visibility.Visible;

            CanvasQ2.Children.Clear();

            vm.Building.DrawWithBackground(CanvasQ2, myMargin, floorNo);
        }

        FloorCanvas CanvasQ3;
        /// <summary>
        /// Top-left quarter using CanvasQ1, whose left and top stay 0; floorNo is drawn without a
        /// range check, which ShowPreview's floor count covers for index 0.
        /// </summary>
        void ShowQ4_1(int floorNo)
        {
            if (CanvasQ1 == null)
            {
                CanvasQ1 = CreateCanvas(preview);
                CanvasQ1.Background = Brushes.DarkGray;
            }
            if (floorCanvas.Children.Contains(CanvasQ1) == false)
                floorCanvas.Children.Add(CanvasQ1);
            CanvasQ1.Width = preview.Width / 2;
            CanvasQ1.Visibility = Visibility.Visible;
            CanvasQ1.Height = preview.Height / 2;

            CanvasQ1.Children.Clear();

            vm.Building.DrawWithBackground(CanvasQ1, myMargin, floorNo);
        }


        FloorCanvas CanvasQ4;
        /// <summary>
        /// Top-right quarter using CanvasQ2; the floor is drawn only when FloorList has an index
        /// floorNo, e.g. floor 1 needs at least two floors.
        /// </summary>
        void ShowQ4_2(int floorNo)
        {
            if (CanvasQ2 == null)
            {
                CanvasQ2 = CreateCanvas(preview);
                CanvasQ2.Background = Brushes.DarkGray;
            }
            if (floorCanvas.Children.Contains(CanvasQ2) == false)
                floorCanvas.Children.Add(CanvasQ2);
            CanvasQ2.Width = preview.Width / 2;
            CanvasQ2.SetValue(Canvas.LeftProperty, preview.Width / 2);
            CanvasQ2.Visibility = Visibility.Visible;
            CanvasQ2.Height = preview.Height / 2;
            CanvasQ2.Children.Clear();
            if (vm.Building.FloorList.Count - 1 >= floorNo)
            {
                vm.Building.DrawWithBackground(CanvasQ2, myMargin, floorNo);
            }
        }

        /// <summary>
        /// Bottom-left quarter, offset down by half the preview height; with three floors index 2
        /// exists and is drawn.
        /// </summary>
        void ShowQ4_3(int floorNo)
        {
            if (CanvasQ3 == null)
            {
                CanvasQ3 = CreateCanvas(preview);
                CanvasQ3.Background = Brushes.DarkGray;
            }
            if (floorCanvas.Children.Contains(CanvasQ3) == false)
                floorCanvas.Children.Add(CanvasQ3);
            CanvasQ3.Width = preview.Width / 2;
            CanvasQ3.SetValue(Canvas.TopProperty, preview.Height / 2);
            CanvasQ3.Visibility = Visibility.Visible;
            CanvasQ3.Height = preview.Height / 2;
            CanvasQ3.Children.Clear();
            if (vm.Building.FloorList.Count - 1 >= floorNo)
            {
                vm.Building.DrawWithBackground(CanvasQ3, myMargin, floorNo);
            }
        }

        /// <summary>
        /// Bottom-right quarter, offset right and down by half the preview size; with three floors
        /// index 3 does not exist, so this quarter stays empty but visible.
        /// </summary>
        void ShowQ4_4(int floorNo)
        {
            if (CanvasQ4 == null)
            {
                CanvasQ4 = CreateCanvas(preview);
                CanvasQ4.Background = Brushes.DarkGray;
            }
            if (floorCanvas.Children.Contains(CanvasQ4) == false)
                floorCanvas.Children.Add(CanvasQ4);

            CanvasQ4.Width = preview.Width / 2;
            CanvasQ4.SetValue(Canvas.LeftProperty, preview.Width / 2);
            CanvasQ4.SetValue(Canvas.TopProperty, preview.Height / 2);
            CanvasQ4.Visibility = Visibility.Visible;
            CanvasQ4.Height = preview.Height / 2;
            CanvasQ4.Children.Clear();
            if (vm.Building.FloorList.Count - 1 >= floorNo)
            {
                vm.Building.DrawWithBackground(CanvasQ4, myMargin, floorNo);
            }
        }

        #endregion



        /// <summary>
        /// Applies one tree item's selection. A building item selects the building and shows the
        /// multi-floor preview. Otherwise, while the preview quadrants hold drawings, they are
        /// cleared and the floor owning the tagged item is drawn alone. Floors and rooms then
        /// become vm's selection; other components become vm's component and get Selected set to
        /// value.
        /// </summary>
        private void SetSelection(TreeViewItem item, bool value)
        {
            if (item == null) return;

            if (item.Tag is fpBuilding)
            {
                fpBuilding b = item.Tag as fpBuilding;
                vm.SelectedComponent = b;
                ShowPreview();
            }
            else if (CanvasQ1?.Children.Count > 0)
            {
                floorCanvas.Children.Clear();

                ClearCanvas(CanvasQ1);
                ClearCanvas(CanvasQ2);
                ClearCanvas(CanvasQ3);
                ClearCanvas(CanvasQ4);

                if (item.Tag is fpComponent)
                {
                    fpComponent bc = item.Tag as fpComponent;
                    if (bc is fpSector)
                    {

                        vm.Building.Draw(floorCanvas, myMargin, (bc as fpSector).Wall.Room.Floor, true, false);
                    }
                    else
                    {
                        vm.Building.Draw(floorCanvas, myMargin, bc.Room.Floor, true, false);
                    }
                }
                else if (item.Tag is fpRoom)
                {
                    vm.Building.Draw(floorCanvas, myMargin, (item.Tag as fpRoom).Floor, true, false);
                }
                else
                {
                    vm.Building.Draw(floorCanvas, myMargin, vm.SelectedFloor, true, false);
                }
            }
            if (item.Tag is fpFloor)
            {
                vm.SelectedFloor = item.Tag as fpFloor;
                vm.SelectedComponent = vm.SelectedFloor;
            }
            else if (item.Tag is fpRoom)
            {
                fpRoom room = item.Tag as fpRoom;
                vm.SelectedComponent = room;
                room.Floor.SelectedRoom = room;
            }
            else
            {
                if (item.Tag is fpComponent)
                {
                    vm.SelectedComponent = item.Tag as fpComponent;
                    (item.Tag as fpComponent).Selected = value;
                }
            }
        }



        /// <summary>
        /// Floor changes from vm reload the template underlay for the newly selected floor.
        /// </summary>
        void FloorChanged(Object sender, fpFloor floor)
        {
            UpdateTemplateFile();
        }

        private void UpdateTemplateFile()
        {

            // File.Exists is false for null or empty paths, so a floor without a template hides
            // the underlay. Otherwise the underlay is created on first need, the image loaded, and
            // the floor's stored zoom and offsets applied.
            if (File.Exists(vm.SelectedFloor.TemplateFile))
            {
                if (image == null)
                {
                    CreateZoomImage(preview);
                }

                image.Source = new BitmapImage(new Uri(vm.FloorVM.TemplateFile, UriKind.Absolute));
                (vm.Underlay as ZoomBorder).Zoom = vm.SelectedFloor.TemplateZoom;
                (vm.Underlay as ZoomBorder).OffsetX = vm.SelectedFloor.TemplateOffsetX;
                (vm.Underlay as ZoomBorder).OffsetY = vm.SelectedFloor.TemplateOffsetY;
                vm.ShowUnderlay = true;
            }
            else
            {
                vm.ShowUnderlay = false;

            }
        }

        private void TreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            // The old item is handled before the new one, so the new selection's values in vm are
            // the ones that remain. The tools tab returns to the first page on every change.
            if (e.NewValue is TreeViewItem)
            {
                SetSelection(e.OldValue as TreeViewItem, false);
                SetSelection((TreeViewItem)e.NewValue, true);
            }

            tabControlTools.SelectedIndex = 0;
        }

        /// <summary>
        /// Selection changes reported by vm refresh the matching tree header.
        /// </summary>
        void onSelectionChanged(fpBase component)
        {
            RenameTreeItem(component);
        }


        #region Tree

        /// <summary>
        /// Recursively adds sub-folders first, each followed by its own contents, then this
        /// folder's cytezaObjs objects using the given style.
        /// </summary>
        void FillTreeCObjects(TreeViewItem root, GroupFolder folder, Style coStyle)
        {
            foreach (GroupFolder sub in folder.SubList)
            {
                TreeViewItem item = new TreeViewItem() { Header = sub.Name, Tag = sub };
                item.Style = tvStyleFolder;
                root.Items.Add(item);
                FillTreeCObjects(item, sub, coStyle);
            }

            foreach (HS_CObject cytezaObj in folder.cytezaObjs)
            {
                TreeViewItem itemHSKObject = new TreeViewItem() { Header = cytezaObj.Name, Tag = cytezaObj };
                itemHSKObject.Style = coStyle;
                root.Items.Add(itemHSKObject);
            }
        }

        /// <summary>
        /// Adds each floor under root, then its nested floors recursively, then its rooms as
        /// children of the floor item.
        /// </summary>
        void FillTreeRooms(TreeViewItem root, List<HS_Floor> floors)
        {
            foreach (HS_Floor floor in floors)
            {
                TreeViewItem item = new TreeViewItem() { Header = floor.Name, Tag = floor };
                item.Style = tvStyleFloor;
                root.Items.Add(item);
                FillTreeRooms(item, floor.Floors);
                foreach (HS_Room room in floor.Rooms)
                {
                    TreeViewItem itemRoom = new TreeViewItem() { Header = room.Name, Tag = room };
                    itemRoom.Style = tvStyleRoom;
                    item.Items.Add(itemRoom);
                }
            }
        }

        void FillTree_QC_Objects()
        {



            // Rebuilds both object trees. The two object roots and the room root are added even
            // when no project is loaded, and then stay empty.
            treeViewKO.Items.Clear();


            TreeViewItem itemCObjects = new TreeViewItem() { Header = vm.GetResourceString("ui_tree_co") };
            itemCObjects.Style = tvStyleFolder;
            if (vm.HS3Prj != null)
            {

                FillTreeCObjects(itemCObjects, vm.HS3Prj.CytezaObjects, tvStyleCObject);
            }
            treeViewKO.Items.Add(itemCObjects);


            TreeViewItem itemCInternals = new TreeViewItem() { Header = vm.GetResourceString("ui_tree_internal") };
            itemCInternals.Style = tvStyleFolder;
            if (vm.HS3Prj != null)
            {
                FillTreeCObjects(itemCInternals, vm.HS3Prj.InternalObjects, tvStyleCObjectInternal);
            }
            treeViewKO.Items.Add(itemCInternals);

            treeViewRooms.Items.Clear();
            TreeViewItem itemRooms = new TreeViewItem() { Header = vm.GetResourceString("ui_tree_rooms") };
            itemRooms.Style = tvStyleBuilding;
            if (vm.QCPrj != null)
            {
                FillTreeRooms(itemRooms, vm.QCPrj.FloorList);
            }
            treeViewRooms.Items.Add(itemRooms);



        }

        /// <summary>
        /// Rebuilds the plan tree from scratch as building, floors, rooms, then per room its walls
        /// with their sectors and its lights. Windows and roof windows take the window style and
        /// fpWindow items list their blends; doors and other sectors take their own styles. Lights
        /// of types not listed in the switch keep the default style. The building is the only root
        /// item, which SelectTreeItem and RenameTreeItem rely on.
        /// </summary>
        void FillTree()
        {
            treeView.Items.Clear();

            TreeViewItem buildingItem = new TreeViewItem() { Header = vm.Building.Name, Tag = vm.Building };
            buildingItem.Style = tvStyleBuilding;

            foreach (fpFloor f in myBuilding.FloorList)
            {
                TreeViewItem floorItem = new TreeViewItem() { Header = f.Name, Tag = f };
                floorItem.Style = tvStyleFloor;
                foreach (fpRoom r in f.RoomList)
                {
                    TreeViewItem roomItem = new TreeViewItem() { Header = r.Name, Tag = r };
                    roomItem.Style = tvStyleRoom;

                    foreach (fpWall w in r.WallList)
                    {
                        TreeViewItem wallItem = new TreeViewItem() { Header = w.ToString(), Tag = w };
                        wallItem.Style = tvStyleWall;

                        roomItem.Items.Add(wallItem);

                        foreach (fpSector sec in w.SectorList)
                        {
                            if (sec is fpRoofWindow || sec is fpWindow)
                            {
                                TreeViewItem sectorItem = new TreeViewItem() { Header = sec.ToString(), Tag = sec };
                                sectorItem.Style = tvStyleWindow;
                                wallItem.Items.Add(sectorItem);
                                if (sec is fpWindow)
                                {
                                    foreach (fpBlend bld in (sec as fpWindow).BlendList)
                                    {
                                        TreeViewItem blendItem = new TreeViewItem() { Header = bld.ToString(), Tag = bld };
                                        blendItem.Style = tvStyleBlinds;
                                        sectorItem.Items.Add(blendItem);
                                    }
                                }
                            }
                            else
                            {
                                if (sec is fpDoor)
                                {
                                    TreeViewItem sectorItem = new TreeViewItem() { Header = sec.ToString(), Tag = sec };
                                    sectorItem.Style = tvStyleDoor;
                                    wallItem.Items.Add(sectorItem);
                                }
                                else
                                {
                                    TreeViewItem sectorItem = new TreeViewItem() { Header = sec.ToString(), Tag = sec };
                                    sectorItem.Style = tvStyleSection;
                                    wallItem.Items.Add(sectorItem);
                                }
                            }
                        }
                    }


                    foreach (fpLight l in r.LightList)
                    {
                        TreeViewItem lightItem = new TreeViewItem() { Header = l.ToString(), Tag = l };
                        switch (l.Type)
                        {
                            case LightType.State: lightItem.Style = tvStyleLightState; break;
                            case LightType.Downlight: lightItem.Style = tvStyleDownLight; break;
                            case LightType.Lightband: lightItem.Style = tvStyleLightBand; break;

                        }
                        roomItem.Items.Add(lightItem);
                    }
                    floorItem.Items.Add(roomItem);
                }
                buildingItem.Items.Add(floorItem);
            }
            treeView.Items.Add(buildingItem);

        }

        /// <summary>
        /// Depth-first search that compares tags by reference. A match is selected and expanded,
        /// ancestors of a match are expanded and other children collapsed, and the search keeps
        /// going after a match, so every branch is visited.
        /// </summary>
        bool Select(TreeViewItem item, object select)
        {
            if (item == null)
                return false;
            if (item.Tag == select)
            {
                item.IsSelected = true;
                item.IsExpanded = true;
                return true;
            }
            else
            {
                bool found = false;
                foreach (TreeViewItem childItem in item.Items)
                {
                    if (Select(childItem, select))
                    {
                        item.IsExpanded = true;
                        found = true;

                    }
                    else
                    {
                        childItem.IsExpanded = false;
                    }
                }

                return found;
            }
        }

        /// <summary>
        /// Searches from the first root item; lastSelected is set to the item asked for even when
        /// no tree item carries it. Focus goes to the tree so the selection shows as active.
        /// </summary>
        void SelectTreeItem(fpBase itm)
        {
            TreeViewItem item = treeView.Items[0] as TreeViewItem;
            if (item != null)
            {
                Select(item, itm);
                lastSelected = itm;
            }
            else
            {
                lastSelected = null;
            }
            treeView.Focus();
        }


        /// <summary>
        /// Depth-first search that stops at the first reference match; a building header shows its
        /// Name, any other its ToString result.
        /// </summary>
        bool Rename(TreeViewItem item, object select)
        {
            if (item == null)
                return false;
            if (item.Tag == select)
            {
                if (select is fpBuilding)
                {
                    item.Header = (select as fpBuilding).Name;
                }
                else
                {
                    item.Header = select.ToString();
                }
                return true;
            }
            else
            {
                bool found = false;
                foreach (TreeViewItem childItem in item.Items)
                {
                    if (Rename(childItem, select))
                    {

                        return true;

                    }
                }

                return found;
            }
        }



        /// <summary>
        /// Like SelectTreeItem, the search starts at the first root item only.
        /// </summary>
        void RenameTreeItem(fpBase itm)
        {
            TreeViewItem item = treeView.Items[0] as TreeViewItem;
            if (item != null)
            {
                Rename(item, itm);
            }

        }

        private void treeItem_Selected(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        private void AppendWindowClick(object sender, RoutedEventArgs e)
        {
            // Adds a window through vm, redraws the selected floor and its dimensions, then
            // rebuilds the tree before selecting the new window, since the tree cannot find an
            // item added after it was built. The door, sector and blend handlers below follow the
            // same order.
            fpWindow win = vm.ApppendWindow();
            myBuilding.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
            FillTree();
            SelectTreeItem(win);
            vm.SelectedComponent = win;
        }

        private void AppendDoorClick(object sender, RoutedEventArgs e)
        {
            fpDoor door = vm.AppendDoor();
            myBuilding.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
            FillTree();
            SelectTreeItem(door);
            vm.SelectedComponent = door;
        }

        private void AppendSectorClick(object sender, RoutedEventArgs e)
        {
            fpSector sector = vm.AppendSector();
            myBuilding.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
            FillTree();
            SelectTreeItem(sector);
            vm.SelectedComponent = sector;
        }

        private void AppendLightClick(object sender, RoutedEventArgs e)
        {
            if (vm.SelectedRoom != null)
            {
                // A new light goes at 0.5, 0.5 with angle 0 in the selected room; only the room's
                // lights are redrawn, and nothing happens without a selected room.
                fpLight light = vm.SelectedRoom.AppendLight(0.5, 0.5, 0);

                vm.SelectedRoom.DrawLights();
                vm.SelectedComponent = light;
                FillTree();
                SelectTreeItem(light);
            }
        }

        private void AppendBlendClick(object sender, RoutedEventArgs e)
        {
            fpBlend blend = vm.AppendBlend();
            myBuilding.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
            FillTree();
            SelectTreeItem(blend);
            vm.SelectedComponent = blend;

        }

        /// <summary>
        /// Rebuilds the tree and then selects the component, in that order.
        /// </summary>
        void UpdateTree(fpBase component)
        {
            FillTree();
            SelectTreeItem(component);
        }

        /// <summary>
        /// New floors are named New and become both the selected floor and the selected component.
        /// </summary>
        fpFloor AppendFloor()
        {
            fpFloor floor = vm.CreateFloor("New");

            vm.SelectedFloor = floor;
            vm.SelectedComponent = floor;
            return floor;
        }

        private void AppendFloorClick(object sender, RoutedEventArgs e)
        {
            // The single-floor view is restored and the display cleared before the floor is added.
            // The selection then goes to the new floor, back to the previous one and again to the
            // new one, each time rebuilding the tree, so the new floor ends selected. The building
            // is then drawn with dimension lines on.
            this.Show1Floor();
            fpDisplay.Display.Children.Clear();

            fpFloor currentFloor = vm.SelectedFloor;

            fpFloor newFloor = AppendFloor();
            vm.SelectedFloor = newFloor;
            vm.SelectedComponent = newFloor;
            UpdateTree(newFloor);

            vm.SelectedFloor = currentFloor;
            vm.SelectedComponent = currentFloor;
            UpdateTree(currentFloor);

            vm.SelectedFloor = newFloor;
            vm.SelectedComponent = newFloor;
            UpdateTree(newFloor);


            myBuilding.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
            fpDisplay.Display.ShowDimension = true;
            vm.ShowDimension = true;
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // Asks with a localised yes/no dialog before replacing the building.
            MessageBoxResult res = MessageBox.Show(vm.GetResourceString("dialog_new_text"), vm.GetResourceString("dialog_new_caption"), MessageBoxButton.YesNo);
            if (res == MessageBoxResult.Yes)
            {
                CreateNewBuiding();
            }
        }

        /// <summary>
        /// Clears the building, resets it to 10 by 10 with a localised name, adds one floor whose
        /// size is copied into the floor view model, draws it with dimensions shown, tells the user
        /// about the dimensions and selects the building in the tree.
        /// </summary>
        void CreateNewBuiding()
        {
            myBuilding.Clear();
            vm.BuildingVM.DimX = 10;
            vm.BuildingVM.DimY = 10;
            vm.BuildingVM.Name = vm.GetResourceString("new_building_name");

            fpFloor newFloor = AppendFloor();

            UpdateTree(newFloor);
            vm.FloorVM.DimX = newFloor.DimX;
            vm.FloorVM.DimY = newFloor.DimY;

            myBuilding.Draw(vm.SelectedFloor, true);

            fpDisplay.Display.ShowDimension = true;
            vm.ShowDimension = true;

            MessageBox.Show(vm.GetResourceString("dialog_dimensions_text"), vm.GetResourceString("dialog_dimensions_caption"), MessageBoxButton.OK);
            SelectTreeItem(myBuilding);
        }



        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // vm.Delete returns the item to select afterwards; when the selected component is then
            // a room, its floor is precalculated before the redraw and tree rebuild.
            fpBase itm = vm.Delete();
            if (vm.SelectedComponent.ElementType == ElementType.Room)
            {
                (vm.SelectedComponent as fpRoom).Floor.PreCalculate();
            }
            myBuilding.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
            FillTree();
            SelectTreeItem(itm);
        }

        private void btnBW_Click(object sender, RoutedEventArgs e)
        {
            // The comparison is by brush reference: only the exact Day resource switches to Night
            // with the dark editor colours; any other background, including the starting one when
            // it is not that resource, switches to Day with the white scheme.
            if (preview.Background == Application.Current.Resources["FloorplanBG_Day"] as SolidColorBrush)
            {
                preview.Background = (Application.Current.Resources["FloorplanBG_Night"] as SolidColorBrush);
                fpSettings.instance.ColorScheme = fpSettings.instance.EditorColors;
            }
            else
            {
                preview.Background = (Application.Current.Resources["FloorplanBG_Day"] as SolidColorBrush);
                fpSettings.instance.ColorScheme = fpSettings.instance.EditorColors_White;
            }

            vm.Building.Draw(vm.SelectedFloor, true);
            vm.ReDrawDimension();
        }

        private void btnOkay_Click(object sender, RoutedEventArgs e)
        {
            tabControlTools.SelectedIndex = 0;
        }

        /// <summary>
        /// Checked moves the tools to the template page and lets the mouse move the underlay while
        /// component editing is disabled; unchecked reverses all three.
        /// </summary>
        private void btnEditTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (btnEditTemplate.IsChecked.Value)
            {
                tabControlTools.SelectedIndex = 1;
            }
            else
            {
                tabControlTools.SelectedIndex = 0;
            }
            (vm.Underlay as ZoomBorder).EnableMouse = btnEditTemplate.IsChecked.Value;
            vm.ComponentsEnabled = !btnEditTemplate.IsChecked.Value;
        }

        private void OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Opens the link's absolute URI through the shell and marks the navigation handled so
            // the hosting control does not follow it.
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }

        private void button7_Click(object sender, RoutedEventArgs e)
        {
            // The reset, zoom and offset buttons act on zoomCanvas directly; offsets change by 1
            // per click.
            zoomCanvas.Reset();
        }

        private void btnZoomMinus_Click(object sender, RoutedEventArgs e)
        {
            zoomCanvas.ZoomOut();
        }

        private void btnZoomPlus_Click(object sender, RoutedEventArgs e)
        {
            zoomCanvas.ZoomIn();
        }
        private void btnOffsetXMinus_Click(object sender, RoutedEventArgs e)
        {
            zoomCanvas.OffsetX = zoomCanvas.OffsetX - 1;
        }
        private void btnOffsetXPlus_Click(object sender, RoutedEventArgs e)
        {
            zoomCanvas.OffsetX = zoomCanvas.OffsetX + 1;
        }
        private void btnOffsetYMinus_Click(object sender, RoutedEventArgs e)
        {
            zoomCanvas.OffsetY = zoomCanvas.OffsetY - 1;
        }

        private void btnOffsetYPlus_Click(object sender, RoutedEventArgs e)
        {
            zoomCanvas.OffsetY = zoomCanvas.OffsetY + 1;
        }

        private void btnDeleteTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Clears the floor's template path and the image, then shows the drawing instead of
            // the underlay.
            vm.FloorVM.TemplateFile = "";
            image.Source = null;
            vm.ShowUnderlay = false;
            vm.ShowDisplay = true;
        }

        private void floorCanvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {

            if (fpDisplay.Underlay != null)
            {
                (fpDisplay.Underlay as ZoomBorder).child_MouseWheel(sender, e);
            }

        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A building with no floors, or whose first floor has no rooms, is replaced by
            // CreateNewBuiding once the window is loaded.
            if (myBuilding.FloorList.Count == 0 || (myBuilding.FloorList.Count > 0 && myBuilding.FloorList[0].RoomList.Count == 0))
            {
                CreateNewBuiding();
            }


        }

        private void treeViewKO_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the left button starts a move drag of the selected item's HS_CObject
            // or HS_Room; DoDragDrop blocks until the drop ends. Other tags start nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                TreeViewItem item = (sender as TreeView).SelectedItem as TreeViewItem;
                if (item != null)
                {
                    if (item.Tag is HS_CObject)
                    {
                        HS_CObject hsObject = item.Tag as HS_CObject;
                        if (hsObject != null)
                        {
                            DataObject dragData = new DataObject(hsObject);
                            DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move);
                        }
                    }
                    else
                    {
                        if (item.Tag is HS_Room)
                        {
                            DataObject dragData = new DataObject(item.Tag as HS_Room);
                            DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move);
                        }
                    }
                }
            }
        }

        private void treeViewKO_DragOver(object sender, DragEventArgs e)
        {
            // Only sets the effect for HS payloads and leaves the event unhandled.
            if (e.Data.GetDataPresent(typeof(HS_CObject)) || e.Data.GetDataPresent(typeof(HS_Room)))
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        private void DragEnter_CObject(object sender, DragEventArgs e)
        {

            // Object targets refuse entry to anything but HS_CObject; DragOver_CObject then keeps
            // the effect at none for other data.
            if (!e.Data.GetDataPresent(typeof(HS_CObject)))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }

        }

        private void DragOver_CObject(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(HS_CObject)))
            {
                e.Effects = DragDropEffects.Copy | DragDropEffects.Move;

            }
            e.Handled = true;
        }

        private void DragEnter_Room(object sender, DragEventArgs e)
        {

            // Room targets accept only HS_Room, the same way as the object targets above.
            if (!e.Data.GetDataPresent(typeof(HS_Room)))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }

        }

        private void DragOver_Room(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(HS_Room)))
            {
                e.Effects = DragDropEffects.Copy | DragDropEffects.Move;

            }
            e.Handled = true;
        }



        private void Drop_Link(object sender, DragEventArgs e)
        {
            // An object drop copies its TagID to vm.Tag; a room drop sets the room link to the
            // room's ID.
            if (e.Data.GetDataPresent(typeof(HS_CObject)))
            {
                vm.Tag = (e.Data.GetData(typeof(HS_CObject)) as HS_CObject).TagID;
            }
            else if (e.Data.GetDataPresent(typeof(HS_Room)))
            {
                int id = (e.Data.GetData(typeof(HS_Room)) as HS_Room).ID;
                vm.RoomVM.LinkID = id;


            }
        }


        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The header of the selected tab is shown in treeHeader; SelectedItem must be a
            // TabItem for this cast to work.
            treeHeader.Content = (((sender as TabControl).SelectedItem) as TabItem).Header;
        }

        private void btnEditTemplate_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the template help text while the edit template toggle is checked and clears it
            // when unchecked.
            if (btnEditTemplate.IsChecked.Value)
            {
                vm.HelpTextID = HelpTextID.DefineTemplate;
            }

        }

        private void btnEditTemplate_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!btnEditTemplate.IsChecked.Value)
            {
                vm.HelpTextID = HelpTextID.None;
            }
        }

        private void btnLink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the localised link through the shell; any failure to start it is ignored.
            try
            {
                System.Diagnostics.Process.Start(vm.GetResourceString("video_link"));
            }
            catch (Exception ) {

            }
        }

        private void floorCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Left-button and move events on the floor canvas go to the underlay when one exists,
            // like the wheel handler.
            if (fpDisplay.Underlay != null)
            {
                (fpDisplay.Underlay as ZoomBorder).child_MouseLeftButtonDown(sender, e);
            }
        }

        private void floorCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (fpDisplay.Underlay != null)
            {
                (fpDisplay.Underlay as ZoomBorder).child_MouseLeftButtonUp(sender, e);
            }
        }

        private void floorCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (fpDisplay.Underlay != null)
            {
                (fpDisplay.Underlay as ZoomBorder).child_MouseMove(sender, e);
            }
        }

        private void rbAssignTag_Checked(object sender, RoutedEventArgs e)
        {
            // vm is null while InitializeComponent raises Checked for radio buttons, as it is
            // assigned afterwards. Tag mode unselects rooms and moves to the first untagged
            // component.
            if (vm != null)
            {
                vm.AssignMode = AssignMode.CObject;
                vm.SelectedFloor.UnselectRooms();
                SelectNextElementForTagging();
            }
        }



        private void rbAssignRoom_Checked(object sender, RoutedEventArgs e)
        {
            if (vm != null)
            {
                // Room mode clears the floor's active state, redraws and selects the first room
                // without an assignment.
                vm.AssignMode = AssignMode.Room;
                vm.ClearActiveState(vm.SelectedFloor);
                vm.SelectedFloor.Draw();
                SelectNextRoomForAssigning();
            }
        }


        private void rbAssignOff_Checked(object sender, RoutedEventArgs e)
        {
            if (vm != null)
            {
                // Leaving assign mode redraws the floor and then clears its active state.
                vm.AssignMode = AssignMode.None;
                vm.SelectedFloor.Draw();
                vm.ClearActiveState(vm.SelectedFloor);
            }
        }

        private void SelectNextElementForTagging()
        {

            // Looks for the next untagged component in the order windows, doors, sectors, lights
            // and takes the first one found. With none left, everything on the floor is
            // unselected; either way tagged components are then shown.
            fpBase comp = vm.SelectedFloor.SelectNextComponentWithoutTag(ElementType.Window);
            if (comp == null) comp = vm.SelectedFloor.SelectNextComponentWithoutTag(ElementType.Door);
            if (comp == null) comp = vm.SelectedFloor.SelectNextComponentWithoutTag(ElementType.Sector);
            if (comp == null) comp = vm.SelectedFloor.SelectNextComponentWithoutTag(ElementType.Light);
            if (comp != null)
            {
                (comp as fpComponent).Selected = true;
                SelectTreeItem(comp);
                vm.SelectedComponent = comp;
            }
            else
            {
                vm.SelectedFloor.UnSelectAll(null);
            }
            vm.ShowTaggedComponents(vm.SelectedFloor);
        }

        private void SelectNextRoomForAssigning()
        {
            // With no unassigned room left, the floor's rooms are unselected.
            fpRoom nextRoom = vm.SelectedFloor.SelectNextRoomWithoutAssignment();
            if (nextRoom != null)
            {
                SelectTreeItem(nextRoom);
            }
            else
            {
                vm.SelectedFloor.UnselectRooms();
            }
        }

        private void cbxTag_Unchecked(object sender, RoutedEventArgs e)
        {
            if (vm.SelectedComponent != null)
            {
                // Unchecking clears the default tag flag and resets vm.Tag to 0, then in tag mode
                // moves on to the next untagged component.
                if (vm.SelectedComponent.TaggedDefault)
                {
                    vm.SelectedComponent.TaggedDefault = false;
                    vm.Tag = 0;
                    if (vm.AssignMode == AssignMode.CObject) SelectNextElementForTagging();
                }
            }
        }

        private void cbxTag_Checked(object sender, RoutedEventArgs e)
        {
            if (vm.SelectedComponent != null)
            {
                if (!vm.SelectedComponent.TaggedDefault)
                {
                    vm.SelectedComponent.TaggedDefault = true;
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saving on close is yes or no only, so closing is never cancelled; this save does not
            // set savedByUser.
            MessageBoxResult res = MessageBox.Show(vm.GetResourceString("dialog_save_text"), vm.GetResourceString("dialog_save_caption"), MessageBoxButton.YesNo);
            if (res == MessageBoxResult.Yes)
            {
                this.SaveFloorplan();
            }
        }


        /// <summary>
        /// Tolerates null canvases that were never created, and collapses emptied canvases so they
        /// take no layout space.
        /// </summary>
        void ClearCanvas(Canvas c)
        {
            if (c != null)
            {
                c.Children.Clear();
                c.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Empties the main floor canvas and all quadrant canvases.
        /// </summary>
        void ClearFloors()
        {
            floorCanvas.Children.Clear();

            ClearCanvas(CanvasQ1);
            ClearCanvas(CanvasQ2);
            ClearCanvas(CanvasQ3);
            ClearCanvas(CanvasQ4);
        }

        /// <summary>
        /// Draws only the selected floor after clearing every canvas.
        /// </summary>
        void Show1Floor()
        {
            this.ClearFloors();
            vm.Building.Draw(floorCanvas, myMargin, vm.SelectedFloor, true, false);
        }

        /// <summary>
        /// Shows floors 0 and 1 side by side after clearing the canvases.
        /// </summary>
        void Show2Floors()
        {
            floorCanvas.Children.Clear();

            this.ClearCanvas(CanvasQ1);
            this.ClearCanvas(CanvasQ2);
            this.ClearCanvas(CanvasQ3);
            this.ClearCanvas(CanvasQ4);
            {
                ShowQ2_1(0);
                ShowQ2_2(1);
            }
        }

        /// <summary>
        /// Shows floors 0 to 3 in quarters; ShowQ4_2 to ShowQ4_4 skip indexes the building does not
        /// have.
        /// </summary>
        void Show4Floors()
        {
            floorCanvas.Children.Clear();

            this.ClearCanvas(CanvasQ1);
            this.ClearCanvas(CanvasQ2);
            this.ClearCanvas(CanvasQ3);
            this.ClearCanvas(CanvasQ4);
            {
                ShowQ4_1(0);
                ShowQ4_2(1);
                ShowQ4_3(2);
                ShowQ4_4(3);
            }
        }

        /// <summary>
        /// Chooses the layout by floor count: more than two floors uses quarters, e.g. three floors
        /// leave the bottom-right quarter empty, two floors use halves and one or none the single
        /// view. The template underlay is hidden first.
        /// </summary>
        private void ShowPreview()
        {
            vm.ShowUnderlay = false;
            if (vm.Building.FloorList.Count > 2)
            {
                this.Show4Floors();
                return;
            }
            if (vm.Building.FloorList.Count > 1)
            {
                this.Show2Floors();
                return;
            }
            this.Show1Floor();
        }
    }
}
