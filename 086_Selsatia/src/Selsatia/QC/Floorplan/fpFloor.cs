/*
 * Holds one storey as a list of rooms and connects each room's click and assignable-component
 * callbacks to this floor, both when rooms are read from XML and when they are appended, so room
 * events reach OnClickRoom and AssignableComponentChanged. ReadFloorPlan and WriteFloorPlan use
 * the same layout: floor attributes, then a metadata element with template offsets, border and a
 * base64 image, then one element per room. Drawing first needs each room's pixel points, which
 * CalculateOffset or PreCalculate produce through calculatePoints. All rooms are then drawn before
 * any room elements. The window list is rebuilt from room sectors on every access, and the
 * SelectNext methods move a single flag through rooms, windows or shades.
 */
using FloorplanEditor.Utils;
using floorplan.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace Selsatia.QC.Floorplan
{
	/// <summary>
	/// Owns its rooms through roomList, which RoomList exposes directly, so rooms added through
	/// that property skip the callback wiring that AppendRoom does.
	/// </summary>
	public class fpFloor : fpBase
	{
		/// <summary>
		/// Raised with this floor after each room added by ReadFloorPlan or AppendRoom and after
		/// Clear; DeleteRoom does not raise it.
		/// </summary>
		public DelegateRoomListChanged OnRoomListChanged;
		/// <summary>
		/// Invoked by OnAssignableComponentChanged, which every room added by this floor calls.
		/// </summary>
		public DelegateAssignableComponentChanged AssignableComponentChanged;
		public List<fpRoom> RoomList { get { return roomList; } }
		public fpBuilding Building { get; set; }

		/// <summary>
		/// Holds a list of all the window instances in the floor
		/// </summary>
		public List<fpWindow> WindowList { get { return GetWindowList(); } }

		public bool Selected { get { return selected; } set { selected = value; } }
		/// <summary>
		/// Reading returns the first room with Selected set, or null; setting clears the flag on
		/// every room first, so at most one room stays marked.
		/// </summary>
		public fpRoom SelectedRoom { get => GetSelectedRoom(); set {
                foreach (var r in roomList) r.Selected = false;
                value.Selected = true;
            }
        }
        public event Action<fpRoom> OnClickRoom;

        #region private members

        /// <summary>
        /// Floor extent in unscaled units; GetBorder multiplies it by fpDisplay.Scale to get
        /// pixels.
        /// </summary>
        private double dimX;
        private double dimY;
        private List<fpRoom> roomList;
        private bool selected;
        /// <summary>
        /// Reused by GetBorder, which overwrites all four fields on every call.
        /// </summary>
        private Rect border;
        #endregion

        #region constructors
        /// <summary>
        /// Template zoom starts at 1 and both offsets at 0, the same defaults ReadFloorPlan uses
        /// when metadata leaves them out.
        /// </summary>
        public fpFloor(fpBuilding building)
        {
            Building = building;

            roomList = new List<fpRoom>();
            TemplateOffsetX = 0;
            TemplateOffsetY = 0;
            TemplateZoom = 1;
        }
        public fpFloor(fpBuilding building, double dX, double dY)
		{
            Building = building;
            roomList = new List<fpRoom>();
			dimX = dX;
			dimY = dY;
            TemplateOffsetX = 0;
            TemplateOffsetY = 0;
            TemplateZoom = 1;
        }

		#endregion

		#region public properties
		public double DimX
		{
			set { dimX = value; }
			get { return dimX; }
		}

		public double DimY
		{
			set { dimY = value; }
			get { return dimY; }
		}

		public Rect Border { get { return GetBorder(); } }

        #region Exclusiv Methods for floorplan Editor
        #region DrawImageAsBackground
        /// <summary>
        /// Path to the image
        /// </summary>
        public string TemplateFile { get; set; }
        /// <summary>
        /// Path to an exported image of the actual floor
        /// </summary>
        public string ImageFile { get; set; }
        /// <summary>
        /// The exported image is shown only when ReadFloorPlan stored an image path, UseImage is
        /// set and the global edit mode is off.
        /// </summary>
        public bool ShowWithBackgroudImage { get { return !string.IsNullOrEmpty(ImageFile) && UseImage && !fpSettings.EditMode; } }
        public double TemplateZoom { get; set; }
        public double TemplateOffsetX { get; set; }
        public double TemplateOffsetY { get; set; }
        /// <summary>
        /// Border values loaded from metadata; WriteFloorPlan writes the Border rectangle computed
        /// from the current display instead.
        /// </summary>
        public double Border_X { get; set; }
        public double Border_Y { get; set; }
        public double Border_dX { get; set; }
        public double Border_dY { get; set; }
        public bool UseImage { get; set; }
        #endregion
        #endregion //floorplan Editor

        #endregion

        #region xml service methods

        /// <summary>
        /// Takes the floor attributes from the current element, then scans every following node:
        /// metadata sets the template settings and keeps the image string, and each room element is
        /// read from its own subtree. Returns true only when an image attribute was found, even if
        /// saving the image failed.
        /// </summary>
        public bool ReadFloorPlan(XmlReader xml)
		{
            string base64Img = "";
			// MoveToContent skips the declaration and whitespace, so the attributes below come
			// from the floor element itself.
			xml.MoveToContent();
			if (xml.HasAttributes)
			{

				Name = xml.GetAttribute("name");

				dimX = fpComponent.XmlReadDouble(xml, "dim_x", 0);
				dimY = fpComponent.XmlReadDouble(xml, "dim_y", 0);
                UseImage = fpComponent.XmlReadBoolean(xml, "use_image", false);
			}

			// Reads until the reader is exhausted, so every later metadata or room element outside
			// a room subtree is applied to this floor.
			while (xml.Read())
			{
				switch (xml.NodeType)
				{
					case XmlNodeType.Element:
						switch(xml.Name)
						{
                            case "metadata":
                                TemplateFile = xml.GetAttribute("templatefile");
                                TemplateZoom = fpComponent.XmlReadDouble(xml, "zoom", 1);
                                TemplateOffsetX = fpComponent.XmlReadDouble(xml, "offset_x", 0);
                                TemplateOffsetY = fpComponent.XmlReadDouble(xml, "offset_y", 0);
                                Border_X = fpComponent.XmlReadDouble(xml, "border_x", 0);
                                Border_Y = fpComponent.XmlReadDouble(xml, "border_y", 0);
                                Border_dX = fpComponent.XmlReadDouble(xml, "border_dx", 0);
                                Border_dY = fpComponent.XmlReadDouble(xml, "border_dy", 0);
                                base64Img = xml.GetAttribute("image");
                                break;
							case "room":
								// ReadSubtree gives the room only its own element; disposing it
								// leaves the outer reader on the room's end tag, so the loop goes
								// on with the next sibling.
								using (var subtree = xml.ReadSubtree())
								{
									var room = new fpRoom(this);
                                    // The callback is wired before the room reads its content, so
                                    // component changes raised while loading are already
                                    // forwarded.
                                    room.AssignableComponentChanged = OnAssignableComponentChanged;
									room.ReadFloorPlan(subtree);
                                    room.OnClick += this.ClickRoom;
                                    roomList.Add(room);
                                    if (OnRoomListChanged != null) OnRoomListChanged(this);
                                }
								break;
						}
						break;
				}
			}

            if (!string.IsNullOrEmpty(base64Img))
            {
                // The image goes to ApplicationData\Selsatia\FloorPlan\<building>\<floor>.png.
                // Full paths are compared, so a building or floor name that resolves outside these
                // folders is rejected: a building named ".." resolves to ApplicationData\Selsatia,
                // which lacks the base prefix, so nothing is written and ImageFile keeps its old
                // value.
                string baseFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Selsatia", "FloorPlan"));
                string folderPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, Building.Name));
                string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(folderPath, this.Name + ".png"));
                if (IsInsideFolder(folderPath, baseFolder) && IsInsideFolder(filePath, folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                    if (ImageConverter.ConvertXmlToImageAndSave(base64Img, filePath))
                        ImageFile = filePath;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a separator before comparing, so a sibling such as FloorPlanX does not match
        /// FloorPlan. Case is ignored, and a path equal to the folder itself does not match.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string prefix = folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? folder : folder + System.IO.Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes the floor element with its metadata and rooms in the layout ReadFloorPlan
        /// expects; use_image is written as bool.ToString, which gives True or False.
        /// </summary>
        public void WriteFloorPlan(XmlWriter xml)
		{
			xml.WriteStartElement("floor");
			xml.WriteAttributeString("name", Name);
			xml.WriteAttributeString("dim_x", dimX.ToString(CultureInfo.InvariantCulture));
			xml.WriteAttributeString("dim_y", dimY.ToString(CultureInfo.InvariantCulture));
            xml.WriteAttributeString("use_image", UseImage.ToString());

            xml.WriteStartElement("metadata");
            xml.WriteAttributeString("templatefile", TemplateFile);
            // Numbers use invariant culture and at most three decimals, so a zoom of 1.23456 is
            // written as 1.235 and 2 as 2.0.
            xml.WriteAttributeString("zoom", TemplateZoom.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("offset_x", TemplateOffsetX.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("offset_y", TemplateOffsetY.ToString("0.0##", CultureInfo.InvariantCulture));
            // Border and image are written only when the template file exists; without them
            // ReadFloorPlan finds no image attribute and returns false.
            if (UseImage && File.Exists(TemplateFile))
            {
            // Border is recomputed on each access from fpDisplay.Origin and Scale, so these values
            // are in pixels of the current display.
            xml.WriteAttributeString("border_x", Border.X.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("border_y", Border.Y.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("border_dx", Border.Width.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("border_dy", Border.Height.ToString("0.0##", CultureInfo.InvariantCulture));
            string xmlData = ImageConverter.ConvertImageToXML(TemplateFile);
                xml.WriteAttributeString("image", xmlData);
            }
            xml.WriteEndElement();

			// Create rooms
			foreach (var room in RoomList)
			{
				room.WriteFloorPlan(xml);
			}

			xml.WriteEndElement();
		}

        #endregion
        /// <summary>
        /// Each room is cleared before the list is emptied, then listeners are told the list
        /// changed.
        /// </summary>
        public void Clear()
        {
            foreach (var room in RoomList)
            {
                room.Clear();
            }
            RoomList.Clear();
            if (OnRoomListChanged != null) OnRoomListChanged(this);
        }

        /// <summary>
        /// Only the rooms are scaled; DimX, DimY and the template settings keep their values.
        /// </summary>
        public void scale(double s)
		{
			foreach (var room in roomList)
			{
				room.scale(s);
			}
		}
		
		/// <summary>
		/// Connects the room's click and assignable-component callbacks to this floor before adding
		/// it and raising OnRoomListChanged.
		/// </summary>
		public void AppendRoom(fpRoom room)
		{
            room.OnClick += this.ClickRoom;
            OnRoomListChanged = OnRoomListChanged; 
            room.AssignableComponentChanged = OnAssignableComponentChanged;
            roomList.Add(room);
            if (OnRoomListChanged != null) OnRoomListChanged(this);
        }
        private void OnAssignableComponentChanged(object sender)
        {
            if (AssignableComponentChanged != null)
                AssignableComponentChanged(sender);
        }

        /// <summary>
        /// Stops at the first assignable component in any room; a floor with no rooms or no
        /// components gives false.
        /// </summary>
        public bool HasAssignableComponents
        {
            get
            {
                foreach (var r in RoomList)
                    foreach (var c in r.ComponentList)
                        if (c.IsAssignableElement)
                            return true;
                return false;
            }
        }

        #region new methods

        /// <summary>
        /// The room is built with the values 4 and 3, named from the language resource and wired
        /// through AppendRoom.
        /// </summary>
        public fpRoom CreateNewRoom()
        {
            var room = new fpRoom(this, 4, 3);
            room.Floor = this;
            room.Name = fpLanguage.new_room;
            AppendRoom(room);
            return room;
        }

        /// <summary>
        /// Returns false if the room is not in the list; no event is raised and the room keeps its
        /// callbacks to this floor.
        /// </summary>
        public bool DeleteRoom(fpRoom room)
        {
            return RoomList.Remove(room);
        }
        #endregion

        /// <summary>
        /// Two passes: all room outlines first, then all room elements, so elements drawn later
        /// stay on top of every room.
        /// </summary>
        public void Draw(Canvas display, Point offset, double scale)
        {
            foreach (var room in roomList)
            {
                room.draw(display, offset, scale, false);
            }
            //Elements must be drawed after the rooms, otherwise the otherlayers are drawd on top of the new layer
            foreach (var room in roomList)
            {
                room.DrawElements(display, scale);
            }
        }

 

        /// <summary>
        /// Passes the same offset and scale to every room so their points line up.
        /// </summary>
        public void PreCalculate(Point offset, double scale)
        {
            foreach (var room in roomList)
            {
                room.PreCalculate(offset, scale);
            }
        }

        /// <summary>
        /// Uses the centring offset from CalculateOffset, which also recalculates all points at the
        /// current scale.
        /// </summary>
        public void PreCalculate()
        {
            PreCalculate(CalculateOffset(), fpDisplay.Scale);
        }

        /// <summary>
        /// Only for test purposes
        /// draws the complete floor with actually running offset calculation
        /// </summary>
        public void Draw()
        {
            // In editor mode the floor is drawn at the fixed display origin; otherwise it is
            // centred on the canvas.
            if (fpSettings.FloorPlanEditorMode)
                Draw(fpDisplay.Display, fpDisplay.Origin, fpDisplay.Scale);
            else
                Draw(fpDisplay.Display, CalculateOffset(), fpDisplay.Scale);
        }
        /// <summary>
        /// Only for test purposes
        /// draws the complete floor with actually running offset calculation
        /// </summary>
        public void Draw(fpRoom room, bool editMode)
        {
            // Picks the offset the same way as Draw().
            Point offset;
            if (fpSettings.FloorPlanEditorMode)
                offset = fpDisplay.Origin;
            else
                offset = CalculateOffset();

            foreach (var r in roomList)
            {
                if (r != room)
                    r.draw(fpDisplay.Display, offset, fpDisplay.Scale, false);
                room.draw(fpDisplay.Display, offset, fpDisplay.Scale, false);
            }
            //Elements must be drawed after the rooms, otherwise the otherlayers are drawd on top of the new layer
            foreach (var r in roomList)
            {
                r.DrawElements(fpDisplay.Display, fpDisplay.Scale);
            }
        }

        /// <summary>
        /// Centres the floor's bounding box on the canvas. calculatePoints runs first so GetBounds
        /// reflects the current scale. Example: canvas width 800, bounds width 400, top-left X of 2
        /// and scale 50 give x = 400 - 200 - 100 = 100.
        /// </summary>
        internal Point CalculateOffset()
        {
            calculatePoints(fpDisplay.Scale);
            Rect markRect = GetBounds();
            Point topLeftAsMetric = GetTopLeft_Metric();

            double x = (fpDisplay.Display.Width / 2) - (markRect.Size.Width / 2) - (topLeftAsMetric.X * fpDisplay.Scale);
            double y = (fpDisplay.Display.Height / 2) - (markRect.Size.Height / 2) - (topLeftAsMetric.Y * fpDisplay.Scale);
            return new Point(x, y);
        }

        /// <summary>
        /// Forwards a room click to OnClickRoom subscribers, if any.
        /// </summary>
        public void ClickRoom(fpRoom room)
        {
            if (OnClickRoom != null)
            {
                OnClickRoom(room);
            }
        }

		protected override ElementType GetElementTye()
		{
			return ElementType.Floor;
		}

		public void UnSelectAll(fpBase selectedElement)
		{
			foreach (var r in RoomList)
			{
				r.UnSelectAll(selectedElement);
			}
		}
		public void Deactivate()
		{
			foreach(var r in RoomList)
			{
				r.DeactivateAll();
			}
		}

		public void Deactivate(ElementType type)
		{
			foreach (var r in RoomList)
			{
				r.DeactivateAll(type);
			}
		}

		/// <summary>
		/// Pixel rectangle at the display origin with the floor's extent scaled, e.g. DimX 10 at
		/// scale 50 gives width 500.
		/// </summary>
		private Rect GetBorder()
		{
			border.X = fpDisplay.Origin.X;
			border.Y = fpDisplay.Origin.Y;
			border.Width = this.DimX * fpDisplay.Scale;
			border.Height = this.DimY * fpDisplay.Scale;
			return border;
		}

		public override string ToString()
		{
			return Name;
		}
		/// <summary>
		/// Returns the point of the nearest corner or null
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Point? IsNearToCorner(Point point)
		{
			
			// Returns the first match in room order, not a comparison across rooms.
			Point? corner = null;
			foreach (var r in RoomList)
			{
				corner = r.IsNearToCorner(point);
				if (corner.HasValue)
				{
					return corner;
				}
			}
			return null;
		}

		public void UnselectRooms()
		{
			foreach (var r in RoomList)
			{
				r.Selected = false;
			}
		}

		/// <summary>
		/// Returns the selected room
		/// </summary>
		private fpRoom GetSelectedRoom()
		{
			foreach (var r in RoomList)
			{
				if (r.Selected)
					return r;
			}
			return null;
		}

		/// <summary>
		/// Returns a list of all windows in the floor
		/// </summary>
		/// <returns></returns>
		private List<fpWindow> GetWindowList()
		{
			// A new list is built on every call, so changing it does not change any room.
			List<fpWindow> windows = new List<fpWindow>();
			foreach (var r in roomList)
			{
				foreach(var s in r.SectorList)
				{
					if(s is fpWindow)
					{
						windows.Add(s as fpWindow);
					}
				}
			}
			return windows;
		}
		/// <summary>
		/// Selects the next room in the Floor Room List
		/// </summary>
		public fpRoom SelectNextRoom()
		{
			// Clears the selected room and selects the one after it. With rooms A, B, C and B
			// selected, C is selected and returned. With C selected, nothing stays selected and
			// null is returned. With none selected, A is selected.
			bool available = false;
			bool applyNextSelection = false;
			foreach(var r in RoomList)
			{
				if (applyNextSelection)
				{
					r.Selected = true;
					return r;
				}
				if (r.Selected)
				{
					available = true;
					applyNextSelection = true;
					r.Selected = false;
				}
			}
			if(!available && RoomList.Count > 0)
			{
				fpRoom r = RoomList[0];
				r.Selected = true;
				return r;
			}
			return null;
		}

		/// <summary>
		/// Same cycling as SelectNextRoom, using each window's Active flag; WindowList is rebuilt
		/// for the loop and again for Count and the first element.
		/// </summary>
		public fpWindow SelectNextWindow()
		{
			bool available = false;
			bool applyNextSelection = false;
			foreach (var w in WindowList)
			{
				if (applyNextSelection)
				{
					w.Active = true;
					return w;
				}
				if (w.Active)
				{
					available = true;
					applyNextSelection = true;
					w.Active = false;
				}
			}
			if (!available && WindowList.Count > 0)
			{
				fpWindow w = WindowList[0];
				w.Active = true;
				return w;
			}
			return null;
		}

		public void UnSelectWindows()
		{
			foreach (var w in WindowList)
			{
				w.Active = false;
			}
		}

		/// <summary>
		/// Returns the first component of the given type in room order that is TaggedDefault and
		/// still has Tag 0, or null; no selection flags are changed.
		/// </summary>
		public fpBase SelectNextComponentWithoutTag(ElementType type)
		{
			List<fpBase> comps = new List<fpBase>();
			foreach (var r in RoomList)
			{
				foreach (var c in r.ComponentList)
				{
					if(c.ElementType == type && c.TaggedDefault && c.Tag == 0)
					{
						comps.Add(c);
					}
				}
			}

			if(comps.Count > 0)
			{
				return comps[0];
			}
			return null;
		}

		/// <summary>
		/// Returns the first room whose ID is still 0, in list order, or null when every room has
		/// one.
		/// </summary>
		public fpRoom SelectNextRoomWithoutAssignment()
		{
            foreach (var r in RoomList)
			{
				if(r.ID == 0)
				{
					return r;
				}
			}
            return null;
		}

		/// <summary>
		/// For every taggable fpComponent: clears Selected, sets Active only when it already has a
		/// tag and is not of the given type, then refreshes its colour. Active is never cleared
		/// here.
		/// </summary>
		public void SetTaggedComponetActive(ElementType type)
		{
            foreach (var r in RoomList)
            {
                foreach (var c in r.ComponentList)
                {
                    if (c is fpComponent && c.CanBeTagged)
                    {
                        var comp = c;
                        comp.Selected = false;
                        if (comp.ElementType != type && comp.Tag != 0)
                        {
                            comp.Active = true;
                        }
                        comp.UpdateColorState();
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to each room; the floor holds no highlight state of its own.
        /// </summary>
        public void ClearHighLight()
        {
            foreach (var r in RoomList)
            {
                r.ClearHighlight();
            }
        }

		/// <summary>
		/// Same cycling as SelectNextRoom, using each window's BlendActive flag.
		/// </summary>
		public fpWindow SelectNextBlend()
		{
            bool available = false;
            bool applyNextSelection = false;
            foreach (var w in WindowList)
            {
                if (applyNextSelection)
                {
                    w.BlendActive = true;
                    return w;
                }
                if (w.BlendActive)
                {
                    available = true;
                    applyNextSelection = true;
                    w.BlendActive = false;
                }
            }
            if (!available && WindowList.Count > 0)
            {
                fpWindow w = WindowList[0];
                w.BlendActive = true;
                return w;
            }
            return null;
        }

        /// <summary>
        /// Union of all room bounds: the variables named max track the smallest left and top, and
        /// those named min track the largest right and bottom. Rooms (0,0,100,50) and (80,20,40,60)
        /// give Rect(0,0,120,80). With no rooms the result is an empty rect at 0,0.
        /// </summary>
        public override Rect GetBounds()
        {
            Point max = new Point(double.MaxValue, double.MaxValue);
            Point min = new Point(Double.MinValue, Double.MinValue);
            if (roomList.Count == 0)
            {
                max.X = 0;
                max.Y = 0;
                min.X = 0;
                min.Y = 0;
            }
            foreach (var r in roomList)
            {
                Rect rRect = r.GetBounds();
                if (rRect.X < max.X) max.X = rRect.X;
                if (rRect.Y < max.Y) max.Y = rRect.Y;

                if (rRect.X + rRect.Width > min.X) min.X = rRect.X + rRect.Width;
                if (rRect.Y + rRect.Height > min.Y) min.Y = rRect.Y + rRect.Height;
            }
            return new Rect(max, min);
        }

        /// <summary>
        /// Return the size of this floor
        /// </summary>
        /// <returns></returns>
        public Rect GetDimension()
        {
            // Divides the pixel bounds by the display scale, so bounds from 100 to 300 at scale 50
            // become 2 to 6.
            Rect rectPx = GetBounds();
            Point min = new Point(rectPx.X / fpDisplay.Scale, rectPx.Y / fpDisplay.Scale);
            Point max = new Point((rectPx.X + rectPx.Width) / fpDisplay.Scale, (rectPx.Y + rectPx.Height) / fpDisplay.Scale);
            return new Rect(min, max);
        }

        public override Point calculatePoints(double scale)
        {
            // For each room, setOrigin gets the room's scaled position plus its offset before the
            // room computes its own points.
            Point size = base.calculatePoints(scale);
            foreach (var room in roomList)
            {

                setOrigin(room.PosX * scale + room.Offset.X, room.PosY * scale + room.Offset.Y);
                room.calculatePoints(scale);
            }
            return size;
        }

        /// <summary>
        /// Pixel bounds divided by the display scale, in the same units as room positions.
        /// </summary>
        public Size GetSizeOfFloor_Metric()
        {
            Rect markRect = GetBounds();
            return new Size(markRect.Width / fpDisplay.Scale, markRect.Height / fpDisplay.Scale);
        }

        /// <summary>
        /// For each room, subtracts from PosX the gap between the room's origin and its bounds'
        /// left edge, converted back from pixels. Example: PosX 3, origin.X 200, bounds X 150,
        /// scale 50 gives dx 1 and a candidate of 2; the smallest candidate wins, and Y works the
        /// same way.
        /// </summary>
        public Point GetTopLeft_Metric()
        {
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            
            foreach(var r in RoomList)
            {
                var elem = r.GetBounds();
                var dx = (r.origin.X - elem.X) / fpDisplay.Scale;
                var dy = (r.origin.Y - elem.Y) / fpDisplay.Scale;
                if (r.PosX - dx < minX)
                    minX = r.PosX - dx;
                if (r.PosY - dy < minY)
                    minY = r.PosY - dy;
            }
            return new Point(minX, minY);
        }
    }
}
