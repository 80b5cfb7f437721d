using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using Selsatia.QC.Floorplan;

namespace FloorplanEditor.Views
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the bindings of MainWindow.xaml.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Name and size of the building being edited.
    /// </summary>
    public class BuildingViewModel : ViewModelBase
    {
        private readonly fpBuilding building;

        public BuildingViewModel(fpBuilding building)
        {
            this.building = building;
        }

        public string Name
        {
            get { return building.Name; }
            set { building.Name = value; OnPropertyChanged(); }
        }

        public double DimX
        {
            get { return building.DimX; }
            set { building.DimX = value; OnPropertyChanged(); }
        }

        public double DimY
        {
            get { return building.DimY; }
            set { building.DimY = value; OnPropertyChanged(); }
        }
    }

    /// <summary>
    /// Size and template image of the selected floor; a new size redraws the floor.
    /// </summary>
    public class FloorViewModel : ViewModelBase
    {
        private readonly FloorPlanViewModel owner;
        private readonly fpFloor floor;

        public FloorViewModel(FloorPlanViewModel owner, fpFloor floor)
        {
            this.owner = owner;
            this.floor = floor;
        }

        public double DimX
        {
            get { return floor.DimX; }
            set { floor.DimX = value; Resize(); OnPropertyChanged(); }
        }

        public double DimY
        {
            get { return floor.DimY; }
            set { floor.DimY = value; Resize(); OnPropertyChanged(); }
        }

        public bool EnableTemplate
        {
            get { return floor.UseImage; }
            set { floor.UseImage = value; OnPropertyChanged(); }
        }

        public string TemplateFile
        {
            get { return floor.TemplateFile; }
            set { floor.TemplateFile = value; OnPropertyChanged(); }
        }

        private void Resize()
        {
            fpDisplay.FloorSize = new Size(floor.DimX, floor.DimY);
            owner.Building?.Draw(floor, true);
            owner.ReDrawDimension();
        }
    }

    /// <summary>
    /// Link of the selected room to a room of the project (its ID).
    /// </summary>
    public class RoomViewModel : ViewModelBase
    {
        private readonly FloorPlanViewModel owner;
        private readonly fpRoom room;

        public RoomViewModel(FloorPlanViewModel owner, fpRoom room)
        {
            this.owner = owner;
            this.room = room;
        }

        public int LinkID
        {
            get { return room.ID; }
            set
            {
                room.ID = value;
                if (owner.HS3Prj != null)
                {
                    room.HSLink = owner.HS3Prj.RoomByID(value);
                }
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// State of the floor plan editor: the building read from the floor-plan file, the selected floor,
    /// room and element, the project objects rooms and elements are assigned to, and the edit actions.
    /// </summary>
    public class FloorPlanViewModel : ViewModelBase
    {
        private static readonly ResourceManager Strings =
            new ResourceManager("FloorplanEditor.Resources.Strings", typeof(FloorPlanViewModel).Assembly);

        private fpBuilding building;
        private fpFloor selectedFloor;
        private fpBase selectedComponent;
        private AssignMode assignMode;
        private bool editMode;
        private bool showDisplay = true;
        private bool showUnderlay;
        private bool showDimension;
        private bool componentsEnabled = true;
        private string hs3Project;
        private string qcProject;
        private string createWallInfo;
        private HelpTextID helpTextID;

        public NameChangedEventHandler OnSelectionChanged;
        public FloorChangedEventHandler OnFloorChanged;

        public FloorCanvas FloorCanvas { get; set; }
        public EditCanvas EditCanvas { get; set; }
        public bool EditCanvasHasBackground { get; set; }
        public FloorCanvas Underlay { get; set; }

        public HSProjectParser HS3Prj { get; private set; }
        public QCProjectParser QCPrj { get; private set; }

        public BuildingViewModel BuildingVM { get; private set; }
        public FloorViewModel FloorVM { get; private set; }
        public RoomViewModel RoomVM { get; private set; }

        public fpBuilding Building
        {
            get { return building; }
            set
            {
                building = value;
                BuildingVM = value == null ? null : new BuildingViewModel(value);
                OnPropertyChanged();
                OnPropertyChanged(nameof(BuildingVM));
            }
        }

        public fpFloor SelectedFloor
        {
            get { return selectedFloor; }
            set
            {
                selectedFloor = value;
                FloorVM = value == null ? null : new FloorViewModel(this, value);
                OnPropertyChanged();
                OnPropertyChanged(nameof(FloorVM));
                if (value != null)
                {
                    OnFloorChanged?.Invoke(this, value);
                }
            }
        }

        public fpRoom SelectedRoom
        {
            get
            {
                if (selectedComponent is fpRoom)
                    return (fpRoom)selectedComponent;
                if (selectedComponent is fpComponent)
                    return ((fpComponent)selectedComponent).Room ?? (selectedComponent as fpSector)?.Wall?.Room;
                return selectedFloor?.SelectedRoom;
            }
        }

        public fpBase SelectedComponent
        {
            get { return selectedComponent; }
            set
            {
                if (selectedComponent != null)
                    selectedComponent.OnNameChanged -= NameChanged;
                selectedComponent = value;
                if (value != null)
                    value.OnNameChanged += NameChanged;
                fpRoom room = SelectedRoom;
                RoomVM = room == null ? null : new RoomViewModel(this, room);
                OnPropertyChanged();
                OnPropertyChanged(nameof(RoomVM));
                OnPropertyChanged(nameof(Tag));
                OnPropertyChanged(nameof(PosX));
                OnPropertyChanged(nameof(PosY));
                OnPropertyChanged(nameof(Angle));
            }
        }

        /// <summary>
        /// Tag (communication object id) of the selected element.
        /// </summary>
        public int Tag
        {
            get { return selectedComponent?.Tag ?? 0; }
            set
            {
                if (selectedComponent == null)
                    return;
                selectedComponent.Tag = value;
                (selectedComponent as fpComponent)?.UpdateColorState();
                OnSelectionChanged?.Invoke(selectedComponent);
                OnPropertyChanged();
            }
        }

        private fpLight SelectedLight => selectedComponent as fpLight;

        public double PosX
        {
            get { return SelectedLight?.PositionX ?? 0; }
            set { if (SelectedLight != null) { SelectedLight.PositionX = value; RedrawLight(); } OnPropertyChanged(); }
        }

        public double PosY
        {
            get { return SelectedLight?.PositionY ?? 0; }
            set { if (SelectedLight != null) { SelectedLight.PositionY = value; RedrawLight(); } OnPropertyChanged(); }
        }

        public double Angle
        {
            get { return SelectedLight?.Angle ?? 0; }
            set { if (SelectedLight != null) { SelectedLight.Angle = value; RedrawLight(); } OnPropertyChanged(); }
        }

        public AssignMode AssignMode
        {
            get { return assignMode; }
            set
            {
                assignMode = value;
                fpSettings.AssignMode = value == AssignMode.CObject;
                fpSettings.RoomAssignMode = value == AssignMode.Room;
                OnPropertyChanged();
            }
        }

        public bool EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                if (EditCanvas != null)
                    EditCanvas.RoomCreator.Enabled = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(EditorVisibility));
            }
        }

        public Visibility EditorVisibility => editMode ? Visibility.Visible : Visibility.Hidden;

        public bool ShowDisplay
        {
            get { return showDisplay; }
            set
            {
                showDisplay = value;
                if (fpDisplay.Display != null)
                    fpDisplay.Display.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                OnPropertyChanged();
            }
        }

        public bool ShowUnderlay
        {
            get { return showUnderlay; }
            set
            {
                showUnderlay = value;
                if (Underlay != null)
                    Underlay.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                OnPropertyChanged();
            }
        }

        public bool ShowDimension
        {
            get { return showDimension; }
            set
            {
                showDimension = value;
                if (fpDisplay.Display != null)
                    fpDisplay.Display.ShowDimension = value;
                OnPropertyChanged();
            }
        }

        public bool ComponentsEnabled
        {
            get { return componentsEnabled; }
            set
            {
                componentsEnabled = value;
                if (fpDisplay.Display != null)
                    fpDisplay.Display.IsHitTestVisible = value;
                OnPropertyChanged();
            }
        }

        public string HS3Project
        {
            get { return hs3Project; }
            set { hs3Project = value; HS3Prj = string.IsNullOrEmpty(value) ? null : new HSProjectParser(value); OnPropertyChanged(); }
        }

        public string QCProject
        {
            get { return qcProject; }
            set { qcProject = value; QCPrj = string.IsNullOrEmpty(value) ? null : new QCProjectParser(value); OnPropertyChanged(); }
        }

        public string CreateWallInfo
        {
            get { return createWallInfo; }
            set { createWallInfo = value; OnPropertyChanged(); }
        }

        public HelpTextID HelpTextID
        {
            get { return helpTextID; }
            set { helpTextID = value; OnPropertyChanged(); OnPropertyChanged(nameof(HelpText)); }
        }

        public string HelpText => helpTextID == HelpTextID.None ? string.Empty : GetResourceString("help_" + helpTextID);

        public string GetResourceString(string key)
        {
            return Strings.GetString(key) ?? key;
        }

        public fpFloor CreateFloor(string name)
        {
            fpFloor floor = building.CreateNewFloor();
            floor.Name = name;
            return floor;
        }

        private fpWall SelectedWall => selectedComponent as fpWall ?? (selectedComponent as fpSector)?.Wall;

        public fpWindow ApppendWindow()
        {
            return SelectedWall?.AppendWindow();
        }

        public fpDoor AppendDoor()
        {
            return SelectedWall?.AppendDoor();
        }

        public fpSector AppendSector()
        {
            return SelectedWall?.AppendSector();
        }

        public fpBlend AppendBlend()
        {
            fpWindow window = selectedComponent as fpWindow ?? (selectedComponent as fpBlend)?.Window;
            return window?.AppendBlend();
        }

        /// <summary>
        /// Removes the selected element from its owner, selects the owner and returns it.
        /// </summary>
        public fpBase Delete()
        {
            fpBase owner = null;
            switch (selectedComponent)
            {
                case fpBlend blend:
                    blend.Window.RemoveBlind(blend);
                    owner = blend.Window;
                    break;
                case fpSector sector:
                    sector.Wall.DeleteElement(sector);
                    owner = sector.Wall;
                    break;
                case fpLight light:
                    light.Clear();
                    light.Room.LightList.Remove(light);
                    light.Room.ComponentList.Remove(light);
                    owner = light.Room;
                    break;
                case fpRoom room:
                    room.Floor.DeleteRoom(room);
                    owner = room.Floor;
                    break;
                case fpFloor floor:
                    if (building.FloorList.Count > 1)
                    {
                        building.DeleteFloor(floor);
                        SelectedFloor = building.FloorList[0];
                        owner = SelectedFloor;
                    }
                    break;
            }
            if (owner != null)
                SelectedComponent = owner;
            return owner ?? selectedComponent;
        }

        public void ReDrawDimension()
        {
            if (fpDisplay.Display != null && selectedFloor != null)
            {
                fpDisplay.Display.DrawOutLine(selectedFloor.Border, fpSettings.Brush_RoomCreator_Edit);
                fpDisplay.Display.ShowDimension = showDimension;
            }
        }

        public void ClearActiveState(fpFloor floor)
        {
            floor.Deactivate();
            floor.ClearHighLight();
        }

        public void ShowTaggedComponents(fpFloor floor)
        {
            floor.SetTaggedComponetActive(selectedComponent?.ElementType ?? ElementType.None);
        }

        private void RedrawLight()
        {
            SelectedLight.Calculate();
            SelectedLight.Draw();
        }

        private void NameChanged(fpBase element)
        {
            OnSelectionChanged?.Invoke(element);
        }
    }
}
