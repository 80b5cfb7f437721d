/*
 * Holds a building's floors and ties together XML loading and saving, floor management, drawing
 * onto a canvas, and tag lookups across rooms. Reading clears the building, then rebuilds the
 * floors from `floor` elements and restores floor template images from `templatefile` elements.
 * After reading, the building's click and select events are attached to the loaded floors, rooms,
 * walls and sectors. Writing emits the building element, then each floor, then the templates,
 * which is the order a later read expects. Drawing stores the canvas, margin and floor size in the
 * shared `fpDisplay` settings, and the overloads that take only a floor reuse those settings.
 */
using FloorplanEditor.Utils;
using floorplan.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Xml.Linq;

namespace Selsatia.QC.Floorplan
{
    public class fpBuilding : fpBase
    {
        #region Events
        /// <summary>
        /// Raised for a clicked room. `ReadFloorPlan` attaches the handlers that are subscribed at
        /// that moment to the loaded floors or rooms, so handlers added after a load do not reach
        /// them.
        /// </summary>
        public event Action<fpRoom> OnClickRoom;
        public event Action<fpComponent> OnSelectComponent;
        /// <summary>
        /// The three sector events are attached in before, normal, after order to every sector of
        /// every wall when a plan is read from a file.
        /// </summary>
        public event Action<fpComponent> OnClickSectorBefore;
        public event Action<fpComponent> OnClickSector;
        public event Action<fpComponent> OnClickSectorAfter;
        /// <summary>
        /// Raised at the end of `Clear`, after every floor has been cleared and removed.
        /// </summary>
        public event Action ClearBuilding;
        #endregion

        #region static Members
        /// <summary>
        /// Static, so it is shared by all buildings; `WriteFloorPlan` resets it to 1 at the start
        /// of every write.
        /// </summary>
        public static int ID;
        /// <summary>
        /// Static, so a value set through `Sensitivity` applies to every building at once.
        /// </summary>
        private static bool sensitivity = true;
        /// <summary>
        /// Static and shared like `sensitivity`; the default means rooms cannot be selected until a
        /// caller changes it.
        /// </summary>
        private static SelectionMode roomSelectionMode = SelectionMode.NotSelectable;
        #endregion

        public static bool Sensitivity { get { return sensitivity; } set { sensitivity = value; } }
        public static SelectionMode RoomSelectionMode { get { return roomSelectionMode; } set { roomSelectionMode = value; } }

        #region Properties
        /// <summary>
        /// Building size used as the default size for new floors; `Init` sets it to 10 and the
        /// `building` element can override it.
        /// </summary>
        public double DimX { get; set; }
        public double DimY { get; set; }
        /// <summary>
        /// Index order matters: the drawing, info and selection methods address floors by their
        /// position in this list.
        /// </summary>
        private ObservableCollection<fpFloor> floorList;
        public ObservableCollection<fpFloor> FloorList
        {
            get
            {
                return floorList;
            }
        }
        #endregion

        #region Konstruktoren
        public fpBuilding()
        {
            floorList = new ObservableCollection<fpFloor>();
            Init();
        }
        #endregion

        #region Initialisierung
        private void Init()
        {
            DimX = 10;
            DimY = 10;
        }
        #endregion

        #region FloorPlan lesen/schreiben

        /// <summary>
        /// Returns false only for a null or empty name. A file that is missing or cannot be parsed
        /// raises an exception from `XmlReader` and does not return false.
        /// </summary>
        public bool ReadFloorPlan(string fName)
        {
            if (!string.IsNullOrEmpty(fName))
            {
                using (XmlReader reader = XmlReader.Create(fName))
                {
                    ReadFloorPlanNode(reader);
                }

                // Events regeln
                foreach (var floor in floorList)
                {
                    // ClickRoom
                    if (OnClickRoom != null)
                    {
                        // Combining delegates copies the building's current invocation list, so
                        // the floor keeps these handlers even if the building's subscribers change
                        // later.
                        floor.OnClickRoom += OnClickRoom;
                    }

                    // Walls are reached through rooms, so a wall or sector that belongs to no room
                    // gets no handlers.
                    foreach (var room in floor.RoomList)
                    {
                        // Wall
                        foreach (var wall in room.WallList)
                        {
                            if (OnSelectComponent != null)
                            {
                                wall.OnSelectComponent += OnSelectComponent;
                            }
                            foreach (var sector in wall.SectorList)
                            {
                                // Sector Before
                                if (OnClickSectorBefore != null)
                                {
                                    sector.OnClickBefore += OnClickSectorBefore;
                                }
                                // Sector
                                if (OnClickSector != null)
                                {
                                    sector.OnClick += OnClickSector;
                                }
                                // Sector After
                                if (OnClickSectorAfter != null)
                                {
                                    sector.OnClickAfter += OnClickSectorAfter;
                                }
                            }
                        }
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Passed to every floor, whether read or appended, so that a change on any floor is
        /// forwarded through the building's single `AssignableComponentChanged` delegate.
        /// </summary>
        private void OnAssignableComponentChanged(object sender)
        {
            if (AssignableComponentChanged != null)
            {
                AssignableComponentChanged(sender);
            }
        }

        /// <summary>
        /// A public delegate field rather than an event, so callers may replace or invoke it
        /// directly. It is only called when it is non-null.
        /// </summary>
        public DelegateAssignableComponentChanged AssignableComponentChanged;

        /// <summary>
        /// These getters expose the event delegates, which outside code could otherwise not read,
        /// so the handlers can be passed on to components created later.
        /// </summary>
        public Action<fpComponent> GetOnClickSectorBefore()
        {
            return OnClickSectorBefore;
        }

        public Action<fpComponent> GetOnClickSector()
        {
            return OnClickSector;
        }

        public Action<fpComponent> GetOnClickSectorAfter()
        {
            return OnClickSectorAfter;
        }

        public Action<fpComponent> GetOnSelectComponent()
        {
            return OnSelectComponent;
        }

        public Action<fpRoom> GetOnClickRoom()
        {
            return OnClickRoom;
        }

        /// <summary>
        /// Unlike the file overload, this overload wires only the room click handler. It wires it
        /// to each room directly rather than to the floors, and it attaches no wall or sector
        /// handlers.
        /// </summary>
        public void ReadFloorPlan(XmlReader xml)
        {
            ReadFloorPlanNode(xml);

            // ClickRoom
            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    // ClickRoom
                    room.OnClick += OnClickRoom;
                }
            }
        }

        /// <summary>
        /// Replaces the whole building, because `Clear` runs first. The reader is walked element by
        /// element. Each `floor` subtree is handed to a new `fpFloor`, and the `building` and
        /// `templatefile` elements are read in place.
        /// </summary>
        public void ReadFloorPlanNode(XmlReader xml)
        {
            Clear();

            xml.MoveToContent();
            var hasAttributes = xml.HasAttributes;

            // Floors get IDs 0, 1, 2 in document order, so IDs match list positions right after a
            // read.
            int id=0;

            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    switch (xml.Name)
                    {
                        case "building":
                            Name = xml.GetAttribute("name");
                            // A missing or empty name falls back to the German default, which is
                            // also used in the template folder path below.
                            if (string.IsNullOrEmpty(Name))
                            {
                                Name = "Gebäude";
                            }
                            // The fallback of 10 matches the value `Init` sets when no attribute
                            // is present.
                            DimX = fpComponent.XmlReadDouble(xml, "dim_x", 10);
                            DimY = fpComponent.XmlReadDouble(xml, "dim_y", 10);
                            break;

                        case "floor":
                            // `ReadSubtree` limits the floor parser to this element. When the
                            // subtree reader is disposed, the outer reader sits at the floor's end
                            // tag, so the `while` loop goes on with the next sibling.
                            using (XmlReader floorNode = xml.ReadSubtree())
                            {
                                fpFloor fl = new fpFloor(this);
                                // Set before `ReadFloorPlan` so that changes raised while the
                                // floor is being read are already forwarded.
                                fl.AssignableComponentChanged = OnAssignableComponentChanged;
                                fl.ID = id++;
                                fl.ReadFloorPlan(floorNode);
                                floorList.Add(fl);
                            }

                            break;

                        // Depends on the `building` element and the matching floor having been
                        // read earlier, because it uses `Name` and looks the floor up by its name.
                        // `WriteFloorPlan` emits them in that order.
                        case "templatefile":
                            var floor = xml.GetAttribute("floor");
                            var name = xml.GetAttribute("file");
                            var fl1 = GetFloor(floor);

                            // The embedded image is extracted only when the floor's template file
                            // is not already on disk. An existing file wins over the copy stored
                            // in the XML.
                            if (!File.Exists(fl1.TemplateFile))
                            {
                                // Templates are restored under the user's application data folder,
                                // in `Selsatia\FloorPlan\<building name>\<floor name>.png`.
                                string baseDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(
                                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                        "Selsatia", "FloorPlan"));
                                string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, Name));
                                string absName = System.IO.Path.GetFullPath(System.IO.Path.Combine(path, floor + ".png"));

                                // If the building or floor name resolves to a path outside the
                                // base folder, for example through `..` segments, the template is
                                // skipped and the floor keeps its old template path.
                                if (!IsInsideFolder(baseDir, path) || !IsInsideFolder(baseDir, absName))
                                {
                                    break;
                                }

                                // Creates the building folder when it is missing; it does nothing
                                // if the folder already exists.
                                Directory.CreateDirectory(path);

                                // `TemplateFile` is updated only when the conversion reports
                                // success, so a failed save leaves the old path in place.
                                if (ImageConverter.ConvertXmlToImageAndSave(xml.GetAttribute("image"), absName))
                                {
                                    fl1.TemplateFile = absName;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Compares the paths case-insensitively, as Windows paths are. A separator is appended to
        /// the base so that a sibling folder with the same prefix does not match. With base
        /// `C:\A\FloorPlan`, the path `C:\A\FloorPlan\x.png` passes and `C:\A\FloorPlanX\x.png`
        /// fails, and so does the base folder itself.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string fullPath)
        {
            string root = baseDir.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes indented XML without a declaration. The `using` block disposes the writer, which
        /// also flushes it, so the explicit `Close` only makes the close happen earlier.
        /// </summary>
        public void WriteFloorPlan(string fName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;

            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(fName, settings))
            {
                WriteFloorPlan(writer);
                writer.Close();
            }
        }

        public override void WriteFloorPlan(XmlWriter xml)
        {
            // Resets the shared counter before any floor is written.
            ID = 1;

            xml.WriteStartElement("floorplan");
            xml.WriteAttributeString("version", "1.0");

            // Building------------------------------
            xml.WriteStartElement("building");
            xml.WriteAttributeString("name", Name);
            // Uses invariant culture so the decimal separator is always a dot. The format keeps at
            // least one and at most three decimals: 10 becomes "10.0" and 3.14159 becomes "3.142".
            xml.WriteAttributeString("dim_x", DimX.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("dim_y", DimY.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteEndElement();

            // FLOOR---------------------------------
            foreach (fpFloor floor in FloorList)
            {
                floor.WriteFloorPlan(xml);
            }

            // TEMPLATES-----------------------------
            xml.WriteStartElement("templates");
            // The `finally` block writes the closing `templates` tag even when reading or
            // converting an image throws. The exception still propagates to the caller.
            try
            {
                foreach (fpFloor floor in FloorList)
                {
                    // Floors without an existing template file are left out of `templates`, so on
                    // reading they get no image back.
                    if (File.Exists(floor.TemplateFile))
                    {
                        xml.WriteStartElement("templatefile");
                        xml.WriteAttributeString("floor", floor.Name);
                        // Stores both the file path and the encoded image. On reading, the image
                        // is used only when the stored path no longer exists.
                        xml.WriteAttributeString("file", floor.TemplateFile);

                        var base64 = ImageConverter.ConvertImageToXML(floor.TemplateFile);
                        xml.WriteAttributeString("image", base64);

                        xml.WriteEndElement();
                    }
                }
            }
            finally
            {
                xml.WriteEndElement();
            }

            xml.WriteEndElement();
        }

        public fpFloor CreateNewFloor()
        {
            // Uses the building dimensions as the size of the new floor.
            return CreateNewFloor(DimX, DimY);
        }

        public fpFloor CreateNewFloor(double dimX, double dimY)
        {
            fpFloor floor = new fpFloor(this, dimX, dimY);
            // The ID is the count before the floor is added, so it equals the floor's index only
            // while no floor has been deleted out of order.
            floor.ID = FloorList.Count;
            floor.Name = fpLanguage.new_floor;
            // `AppendFloor` both adds the floor and wires its change forwarding, so new floors
            // behave like floors that were read.
            AppendFloor(floor);
            return floor;
        }

        #endregion

        #region Floor

        /// <summary>
        /// Clears each floor's own content before dropping the floors from the list, then notifies
        /// `ClearBuilding` subscribers.
        /// </summary>
        public void Clear()
        {
            foreach (var floor in floorList)
            {
                floor.Clear();
            }
            floorList.Clear();

            if (ClearBuilding != null)
            {
                ClearBuilding();
            }
        }

        /// <summary>
        /// Add floors through this method rather than through `FloorList.Add`, so that the floor's
        /// changes are forwarded to the building.
        /// </summary>
        public void AppendFloor(fpFloor floor)
        {
            floorList.Add(floor);
            floor.AssignableComponentChanged = OnAssignableComponentChanged;
        }

        /// <summary>
        /// Always returns a floor that still exists. The first remaining floor is returned, or,
        /// once the last floor is gone, a newly created and appended floor. A null argument skips
        /// the removal and just returns that floor.
        /// </summary>
        public fpFloor DeleteFloor(fpFloor floor)
        {
            if (floor != null)
            {
                floor.Clear();
                floorList.Remove(floor);
            }

            if (FloorList.Count > 0)
            {
                return FloorList[0];
            }

            // there is no floor
            return CreateNewFloor();
        }
        #endregion

        #region Zeichnen

        /// <summary>
        /// Stores the display state in the shared `fpDisplay` before drawing, and the overloads
        /// that take only a floor rely on it. Centered drawing, or drawing with a background, uses
        /// the floor's own computed offset. Otherwise the floor is drawn at `fpDisplay.Origin`.
        /// That origin is returned in both cases.
        /// </summary>
        public Point? Draw(FloorCanvas display, double margin, fpFloor floor, bool centerMode = true, bool showWithBackground=false)
        {
            fpDisplay.Display = display;
            fpDisplay.Dimension = new Size(display.Width, display.Height);
            fpDisplay.Margin = margin;
            fpDisplay.FloorSize = new Size(floor.DimX, floor.DimY);

            display.Children.Clear();

            // Centered drawing applies only outside editor mode, while `showWithBackground` forces
            // this path in any mode.
            if (showWithBackground || (centerMode && !fpSettings.FloorPlanEditorMode))
            {
                if (floor.ShowWithBackgroudImage)
                {
                    Utils.ZoomBorder border = new Utils.ZoomBorder();
                    border.Resize(display);
                    border.SetValue(Canvas.LeftProperty, 0.0);
                    double lu= 0.0;
                    if (!fpSettings.FloorPlanEditorMode)
                    {
                        // The border sits 40 units above the display's top, clamped at 0: a top of
                        // 30 gives -10, which becomes 0, and a top of 100 gives 60.
                        lu = (double)display.GetValue(Canvas.TopProperty) - 40.0;
                        if (lu < 0)
                        {
                            lu = 0;
                        }
                    }
                    border.SetValue(Canvas.TopProperty, lu);
                   
                    border.Background = Brushes.Transparent;

                    display.Children.Add(border);

                    var img = new System.Windows.Controls.Image();
                    img.ClipToBounds = true;
                    // Clipping to the display size keeps the zoomed or shifted image inside the
                    // canvas area.
                    var geometry = new RectangleGeometry(new Rect(0, 0, display.Width, display.Height));
                    border.Clip = geometry;
                    border.Initialize(img);
                    border.Children.Add(img);
                    // `ImageFile` must be an absolute path or URI, because the `Uri` is built with
                    // `UriKind.Absolute` and throws otherwise.
                    img.Source = new BitmapImage(new Uri(floor.ImageFile, UriKind.Absolute));

                    // The template zoom and offsets are scaled from a 680 by 320 reference area to
                    // the actual display. A 1360 by 640 display gives xf = yf = 2, so a stored
                    // zoom of 1.5 becomes 3 and an X offset of 10 becomes 20.
                    double xf = display.Width / 680;
                    double yf = display.Height / 320;

                    border.Zoom = floor.TemplateZoom*xf;
                    border.OffsetX = floor.TemplateOffsetX*xf;
                    border.OffsetY = floor.TemplateOffsetY*yf;
                }

                // ZentrierungsPunkte berechnen
                floor.PreCalculate(floor.CalculateOffset(), fpDisplay.Scale);
                floor.Draw(fpDisplay.Display, floor.CalculateOffset(), fpDisplay.Scale);
            }
            else
            {
                floor.Draw(fpDisplay.Display, fpDisplay.Origin, fpDisplay.Scale);
            }
            return fpDisplay.Origin;
        }

        /// <summary>
        /// Returns null for an index past the end. A negative index is not checked and fails when
        /// indexing the list.
        /// </summary>
        public Point? Draw(FloorCanvas display, double margin, int floorNo)
        {
            if (floorNo < floorList.Count)
            {
                display.Children.Clear();
                var floor = floorList[floorNo];
                return Draw(display, margin, floor, true);
            }
            return null;
        }

        /// <summary>
        /// The background is requested only when the floor uses an image. Drawing it also needs the
        /// floor's `ShowWithBackgroudImage` flag.
        /// </summary>
        public Point? DrawWithBackground(FloorCanvas display, double margin, int floorNo)
        {
            if (floorNo<floorList.Count)
            {
                display.Children.Clear();
                var floor = floorList[floorNo];
                if (floor.UseImage)
                {
                    return Draw(display, margin, floor, true, true);
                }
                else
                {
                    return Draw(display, margin, floor, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Redraws using the display state stored by the last canvas `Draw` call. Returns false
        /// when no display has been set yet or the floor is null.
        /// </summary>
        public bool Draw(fpFloor floor, bool centerMode=true)
        {
            if (fpDisplay.Display != null && floor!=null)
            {
                fpDisplay.Display.Children.Clear();

                if (centerMode && !fpSettings.FloorPlanEditorMode)
                {
                    // ZentrierungsPunkte berechnen
                    floor.Draw(fpDisplay.Display, floor.CalculateOffset(), fpDisplay.Scale);
                }
                else
                {
                    floor.Draw(fpDisplay.Display, fpDisplay.Origin, fpDisplay.Scale);
                }
                return true;
            }
            return false;
        }
    
        /// <summary>
        /// Always adds a transparent overlay named "info" to the current display, even when
        /// `floorNo` is out of range and the returned list is empty. Each room gets a 40 by 40 dark
        /// blue canvas at its center area. Those canvases are returned so callers can fill them.
        /// </summary>
        public List<Canvas> ShowInfo(int floorNo, bool centerMode = true)
        {
            List<Canvas> rooms = new List<Canvas>();

            FloorCanvas canv = new FloorCanvas();
            canv.Width = fpDisplay.Display.Width;
            canv.Height = fpDisplay.Display.Height;
            canv.SetValue(Canvas.LeftProperty, 0.0);
            canv.SetValue(Canvas.TopProperty, 0.0);
            canv.Background = Brushes.Transparent;
            canv.Opacity = 1;
            canv.Name = "info";
            fpDisplay.Display.Children.Add(canv);

            if (FloorList.Count > floorNo)
            {
                foreach (var room in floorList[floorNo].RoomList)
                {
                    var inRect = room.GetCenterAreas(40, 40);
                    Canvas info = new Canvas();
                    info.Width = 40;
                    info.Height = 40;
                    info.SetValue(Canvas.LeftProperty, inRect.Left);
                    info.SetValue(Canvas.TopProperty, inRect.Top);
                    info.Background = Brushes.DarkBlue;
                    info.Opacity = 1;
                    canv.Children.Add(info);
                    rooms.Add(info);
                }
            }
            return rooms;
        }

        /// <summary>
        /// Removes only the first overlay named "info". The method returns right after removing it,
        /// because changing `Children` while enumerating it would throw.
        /// </summary>
        public void HideInfo()
        {
            foreach (var canv in fpDisplay.Display.Children)
            {
                if (canv is FloorCanvas && ((canv as FloorCanvas).Name == "info"))
                {
                    var info = (canv as FloorCanvas);
                    info.Children.Clear();
                    fpDisplay.Display.Children.Remove(info);
                    info = null;
                    return;
                }
            }
        }

        private void onMouseUp(object sender, MouseButtonEventArgs e)
        {
            // deselect room
            if (RoomSelectionMode == SelectionMode.SelectOnMouseDown)
            {
                foreach (fpFloor fl in FloorList)
                {
                    fl.UnselectRooms();
                }
            }
        }

        /// <summary>
        /// `border` is a percentage margin on each side. For a 500 by 300 canvas with border 10,
        /// the margins are 50 and 30. A 20 by 10 floor then gives scaleX = 400/20 = 20 and scaleY =
        /// 240/10 = 24. The smaller value, 20, is used so the whole floor fits.
        /// </summary>
        public void DrawX(Canvas display, int border, int floorNo)
        {
            if (floorNo < floorList.Count)
            {
                var floor = floorList[floorNo];
                double scaleX = (display.Width - 2 * (display.Width * border / 100)) / floor.DimX;
                double scaleY = (display.Height - 2 * (display.Height * border / 100)) / floor.DimY;

                double scale = scaleX;
                Point p = new Point(display.Width * border / 100, display.Height * border / 100);

                if (scaleY < scaleX)
                {
                    scale = scaleY;
                }
                floor.Draw(display, p, scale);
            }
        }
        #endregion

        #region Tags

        /// <summary>
        /// Merges the non-zero tags of windows, blends, doors and lights in that order. The first
        /// occurrence of a tag is kept, so the result holds each tag once, even though the
        /// single-type lists can repeat tags.
        /// </summary>
        public List<int> GetTagList()
        {
            List<int> list = new List<int>();

            // Windows
            foreach (var tag in GetWindowTagList())
            {
                if (!list.Contains(tag))
                {
                    list.Add(tag);
                }
            }

            // Blends
            foreach (var tag in GetBlendTagList())
            {
                if (!list.Contains(tag))
                {
                    list.Add(tag);
                }
            }

            // Door
            foreach (var tag in GetDoorTagList())
            {
                if (!list.Contains(tag))
                {
                    list.Add(tag);
                }
            }

            // Lights
            foreach (var tag in GetLightTagList())
            {
                if (!list.Contains(tag))
                {
                    list.Add(tag);
                }
            }

            return list;
        }

        /// <summary>
        /// True when every floor has at least one room, and also when there are no floors at all.
        /// </summary>
        public bool CheckFloorComplete()
        {
            foreach (var floor in FloorList)
            {
                if (floor.RoomList.Count == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds windows among each room's `SectorList`. A tag of 0 matches every untagged window,
        /// because the tag lists leave 0 out.
        /// </summary>
        public List<fpWindow> FindWindows(int tag)
        {
            List<fpWindow> list = new List<fpWindow>();
            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpSector sector in room.SectorList)
                    {
                        if (sector is fpWindow)
                        {
                            fpWindow ws = (fpWindow)sector;
                            if (ws.Tag == tag)
                            {
                                list.Add(ws);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Matches doors in each room's `SectorList` in the same way as `FindWindows`.
        /// </summary>
        public List<fpDoor> FindDoors(int tag)
        {
            List<fpDoor> list = new List<fpDoor>();

            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpSector sector in room.SectorList)
                    {
                        if (sector is fpDoor)
                        {
                            fpDoor ws = (fpDoor)sector;
                            if (ws.Tag == tag)
                            {
                                list.Add(ws);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Collects one entry per tagged window, including repeats. A tag of 0 counts as untagged
        /// and is skipped.
        /// </summary>
        public List<int> GetWindowTagList()
        {
            List<int> list = new List<int>();

            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpSector sector in room.SectorList)
                    {
                        if (sector is fpWindow)
                        {
                            fpWindow ws = (fpWindow)sector;
                            if (ws.Tag != 0)
                            {
                                list.Add(ws.Tag);
                            }
                        }
                    }
                }
            }
            return list;
        }

        public List<int> GetDoorTagList()
        {
            List<int> list = new List<int>();

            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpSector sector in room.SectorList)
                    {
                        if (sector is fpDoor)
                        {
                            fpDoor ws = (fpDoor)sector;
                            if (ws.Tag != 0)
                            {
                                list.Add(ws.Tag);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Lights and blends are searched in each room's `ComponentList`, not in the sector list.
        /// </summary>
        public List<fpLight> FindLight(int tag)
        {
            List<fpLight> list = new List<fpLight>();
            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpComponent comp in room.ComponentList)
                    {
                        if (comp is fpLight)
                        {
                            fpLight ws = (fpLight)comp;
                            if (ws.Tag == tag)
                            {
                                list.Add(ws);
                            }
                        }
                    }
                }
            }
            return list;
        }

        public List<int> GetLightTagList()
        {
            List<int> list = new List<int>();

            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpComponent comp in room.ComponentList)
                    {
                        if (comp is fpLight)
                        {
                            fpLight ws = (fpLight)comp;
                            if (ws.Tag != 0)
                            {
                                list.Add(ws.Tag);
                            }
                        }
                    }
                }
            }
            return list;
        }

        public List<int> GetBlendTagList()
        {
            List<int> list = new List<int>();

            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpComponent comp in room.ComponentList)
                    {
                        if (comp is fpBlend)
                        {
                            fpBlend wt = (fpBlend)comp;
                            if (wt.Tag != 0)
                            {
                                list.Add(wt.Tag);
                            }
                        }
                    }
                }
            }
            return list;
        }

        public List<fpBlend> FindBlend(int tag)
        {
            List<fpBlend> list = new List<fpBlend>();
            foreach (var floor in floorList)
            {
                foreach (var room in floor.RoomList)
                {
                    foreach (fpComponent comp in room.ComponentList)
                    {
                        if (comp is fpBlend)
                        {
                            fpBlend ws = (fpBlend)comp;
                            if (ws.Tag == tag)
                            {
                                list.Add(ws);
                            }
                        }
                    }
                }
            }
            return list;
        }

        private void ClickRoom(fpRoom room)
        {
            // forward
            if (OnClickRoom != null)
            {
                OnClickRoom(room);
            }
        }

        /// <summary>
        /// Selects every room whose ID equals `roomID` and deselects all the others, across all
        /// floors. An ID that matches no room clears the selection.
        /// </summary>
        public void SelectRoom(int roomID)
        {
            foreach (var floor in FloorList)
            {

                foreach (var room in floor.RoomList)
                {
                    room.Selected = (room.ID == roomID);
                }
            }
        }

        /// <summary>
        /// Returns the first room with the ID, searching floors in list order, or null when no room
        /// has it.
        /// </summary>
        public fpRoom GetRoom(int id)
        {
            foreach (var floor in FloorList)
            {
                foreach (var room in floor.RoomList)
                {
                    if (room.ID == id)
                    {
                        return room;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first floor with the exact, case-sensitive name, or null. Floors that share
        /// a name cannot be told apart.
        /// </summary>
        public fpFloor GetFloor(string name)
        {
            foreach (var floor in FloorList)
            {
                if (floor.Name == name)
                {
                    return floor;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 both for the first floor and for a floor that is not in the list.
        /// </summary>
        public int GetFloorNo(fpFloor floor)
        {
            for (int i = 0; i < FloorList.Count; i++)
            {
                if (FloorList[i] == floor)
                {
                    return i;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Unlike `SelectFloor(int)`, this method checks both bounds and returns null instead of
        /// throwing.
        /// </summary>
        public fpFloor GetFloor(int floorNo)
        {
            if (floorNo < 0)
            {
                return null;
            }
            if (floorNo >= FloorList.Count)
            {
                return null;
            }
            return FloorList[floorNo];
        }

        public fpFloor GetSelectedFloor()
        {
            foreach (var floor in FloorList)
            {
                if (floor.Selected)
                {
                    return floor;
                }
            }
            return null;
        }

        /// <summary>
        /// Die neue ausgewählte Etage wird returniert
        /// </summary>
        /// <param name="fNo"></param>
        /// <returns></returns>
        public fpFloor SelectFloor(int fNo)
        {
            // Only the upper bound is checked here. An index past the end returns null and leaves
            // the current selection unchanged.
            if (fNo > FloorList.Count - 1)
            {
                return null;
            }
            foreach (var floor in FloorList)
            {
                floor.Selected = false;
            }
            FloorList[fNo].Selected = true;
            return FloorList[fNo];
        }

        /// <summary>
        /// Die neue ausgewählte Etage wird returniert
        /// </summary>
        /// <returns></returns>
        public fpFloor SelectFloor()
        {
            // suche nach aktuell ausgewählter Etage
            bool setNew = false;
            // `wasFound` separates the case with no selection from the case where the selected
            // floor was the last one.
            bool wasFound = false;

            // Moves the selection one floor forward. With floors 0, 1 and 2 and floor 1 selected,
            // floor 1 is cleared and floor 2 is selected and returned. If floor 2 was selected, it
            // is cleared, the loop ends, and null is returned with no floor selected.
            foreach (var floor in FloorList)
            {
                if (setNew)
                {
                    // if we have to set new one
                    floor.Selected = true;
                    return floor;
                }
                else if (floor.Selected)
                {
                    wasFound = true;
                    setNew = true;
                    floor.Selected = false;
                }
            }

            // if there was no selection, take the first floor
            if (!wasFound && FloorList.Count > 0)
            {
                var floor = FloorList[0];
                floor.Selected = true;
                return floor;
            }
            return null;
        }

        /// <summary>
        /// Identifies this element as the building type for the shared base class.
        /// </summary>
        protected override ElementType GetElementTye()
        {
            return ElementType.Building;
        }
        #endregion
    }
}
