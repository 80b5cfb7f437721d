/*
 * Stores a floor-plan element's length, angle and position in plan units, and Calculate turns that
 * position into canvas pixels by scaling with fpDisplay.Scale and offsetting by the owning room's
 * origin. The Length, Angle and position setters recalculate before they notify listeners through
 * PropertyChanged, and the position setters also redraw. UpdateColorState picks one colour from
 * the hover, active, selected and unassigned flags, and derived classes render it by overriding
 * ChangeColorState, Draw and the XML read and write methods. The protected mouse handlers have WPF
 * handler signatures. They raise the before, click and after events and select the component only
 * in editor mode. Static helpers read XML attributes and fall back to a default value.
 */
namespace Selsatia.QC.Floorplan
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Xml;

    public class fpComponent : fpBase
    {
        #region Member Variables
        // State of element
        protected bool active = false;

        /// <summary>
        /// Plan-unit values; changing length or angle through its property reruns Calculate before
        /// any listener hears of the change.
        /// </summary>
        private double length;
        /// <summary>
        /// Canvas pixel coordinates that only Calculate writes; they keep their last values while
        /// Room is null.
        /// </summary>
        private double positionLeft;
        private double positionTop;
        private double angle;

        // Angle R
        public double AngleRelative;

        //moving mem vars
        private Point startMousePoint;

        private double positionX;
        private double positionY;
        private bool selected;

        // Animations
        private bool hoverState;

        #endregion Member Variables

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Receives the new length after Calculate has run, so PositionLeft and PositionTop are
        /// already current when a handler reads them.
        /// </summary>
        public event Action<double> OnLengthChanged;

        public event Action<fpComponent> OnClickBefore;

        public event Action<fpComponent> OnClick;

        public event Action<fpComponent> OnClickAfter;

        public event Action<fpComponent> OnSelectComponent;

        #endregion Events

        #region Public Atributes

        public fpRoom Room { get; set; }

        public double Length
        {
            get
            {
                return this.length;
            }

            set
            {
                // Assigning an equal value does nothing, so a length of 0 given at construction
                // raises no events.
                if (this.length != value)
                {
                    this.length = value;
                    this.Calculate();
                    this.OnPropertyChanged("Length");
                    if (this.OnLengthChanged != null)
                    {
                        this.OnLengthChanged(this.length);
                    }
                }
            }
        }

        public double Angle
        {
            get
            {
                return this.angle;
            }

            set
            {
                if (this.angle != value)
                {
                    this.angle = value;
                    this.Calculate();
                    this.OnPropertyChanged("Angle");
                }
            }
        }

        public int ID { get; set; }

        public Point MousePoint { get; set; }

        public Vector MouseVector { get; set; }

        public bool MouseMoving { get; set; }

        public double PositionX
        {
            get
            {
                return this.positionX;
            }

            set
            {
                // Because the default is 0, a constructor call with posX 0 skips Calculate, Draw
                // and the notification entirely.
                if (this.positionX != value)
                {
                    this.positionX = value;
                    this.Calculate();
                    // Unlike Length and Angle, a position change also redraws, and Draw sees the
                    // pixel values Calculate has just produced.
                    this.Draw();
                    this.OnPropertyChanged("PositionX");
                }
            }
        }

        public double PositionY
        {
            get
            {
                return this.positionY;
            }

            set
            {
                if (this.positionY != value)
                {
                    this.positionY = value;
                    this.Calculate();
                    this.Draw();
                    this.OnPropertyChanged("PositionY");
                }
            }
        }

        public double PositionLeft => this.GetPositionLeft();

        public double PositionTop => this.GetPositionTop();

        private double GetPositionLeft() => this.positionLeft;

        private double GetPositionTop()
        {
            return this.positionTop;
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                // There is no equality check here, so assigning the same value again still reruns
                // SetSelected and, when true, the selection notification.
                this.selected = value;
                this.SetSelected(value);

                if ((value) && (this.OnSelectComponent != null))
                {
                    // The && binds tighter than ||, so every non-wall passes, while a wall passes
                    // only when its room is already selected.
                    if (this.ElementType != ElementType.Wall || this.ElementType == ElementType.Wall && this.Room.Selected)
                    {
                        this.OnSelectComponent(this );
                    }
                }
            }
        }

        protected virtual void SetSelected(bool value)
        {
            // Deselecting also goes through this, with false telling the child to drop the
            // highlight.
            this.ChangeColorState(value, fpSettings.instance.ColorScheme.Component.Selected);

            // The floor's selected room is set to this room only on select.
            if (value && this.Room != null && this.Room.Floor != null)
            {
                this.Room.Floor.SelectedRoom = this.Room;
            }
        }

        public bool HoverState
        {
            get
            {
                return this.hoverState;
            }

            set
            {
                // The colour is recomputed only when the hover flag actually flips, so repeated
                // mouse-enter events cost nothing.
                if (this.hoverState != value)
                {
                    this.hoverState = value;
                    this.UpdateColorState();
                }
            }
        }

        #endregion Public Atributes

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="len">Längsrichtung
        /// <param name="angle">Winkel
        public fpComponent(double len, double angle )
        {
            // Room is not set yet during construction, so Calculate leaves the pixel position at 0
            // until the room is assigned and something recalculates.
            this.Length = len;
            this.Angle = angle;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="posX">PositionX
        /// <param name="posY">PositionY
        /// <param name="len">Längsrichtung
        /// <param name="angle">Winkel
        public fpComponent(double posX, double posY, double len, double angle )
        {
            // Length and angle are set first, so by the time the position setters call Draw, those
            // values are already in place.
            this.Length = len;
            this.Angle = angle;
            this.PositionX = posX;
            this.PositionY = posY;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// With Room origin (100, 50), Scale 2 and position (10, 5), the offset is (20, 10), so
        /// PositionLeft is 120 and PositionTop is 60.
        /// </summary>
        public virtual void Calculate()
        {
            // Position abzeichnen
            if (this.Room != null)
            {
                // Pixel in x und y
                Vector vO = new Vector(this.Room.origin.X, this.Room.origin.Y);

                //Offset Vector aus Punkt X und Y
                double x = (this.PositionX * fpDisplay.Scale);
                double y = (this.PositionY * fpDisplay.Scale);

                Vector vOff = Vector.Add(vO, new Vector(x, y));

                this.positionLeft = vOff.X;
                this.positionTop = vOff.Y;
            }
        }

        /// <summary>
        /// Exactly one colour wins. The order is hover, then active, then manual selection, then
        /// unassigned (only in assign mode), and otherwise the normal state.
        /// </summary>
        public virtual void UpdateColorState()
        {
            // Caution, ordered by priority
            if (this.HoverState)
            {
                // Mouse Hover has the highst priority
                this.ChangeColorState(this.HoverState, fpSettings.instance.ColorScheme.Component.Hover);
                return;
            }

            if (this.Active)
            {
                // Active
                this.ChangeColorState(true, this.GetActiveColor());
                return;
            }

            // Manually selected?
            if (this.Selected)
            {

                this.ChangeColorState(true, fpSettings.instance.ColorScheme.Component.Selected);
                return;
            }
            if (this.UnAssigned && fpSettings.AssignMode)
            {
                // Selected due to unassignes state, only when in AssignMode
                this.ChangeColorState(true, this.GetUnAssignedColor());
                return;
            }

            // normal Color
            this.ChangeColorState(false, fpSettings.instance.ColorScheme.Component.Hover);
        }

        /// <summary>
        /// Chance Highlighted and Color State
        /// </summary>
        /// <param name="highlighted"></param>
        /// <param name="color"></param>
        protected virtual void ChangeColorState(bool highlighted, Brush color)
        {
            // Do nothing here, implement in childs
        }

        /// <summary>
        /// Get the current color for the active state
        /// </summary>
        /// <returns></returns>
        protected virtual Brush GetActiveColor()
        {
            // Element types without a case here, such as Wall, fall back to red.
            switch (this.ElementType)
            {
                case ElementType.Window: return fpSettings.instance.ColorScheme.Window.Active;
                case ElementType.Blinds: return fpSettings.instance.ColorScheme.Blinds.Active;
                case ElementType.Sector: return fpSettings.instance.ColorScheme.Sector.Active;
                case ElementType.Door: return fpSettings.instance.ColorScheme.Door.Active;
                case ElementType.Light: return fpSettings.instance.ColorScheme.Light.Active;
                default: return Brushes.Red;
            }
        }

        /// <summary>
        /// Get the current color for the unAssigned state
        /// </summary>
        /// <returns></returns>
        protected virtual Brush GetUnAssignedColor()
        {
            switch (this.ElementType)
            {
                case ElementType.Window: return fpSettings.instance.ColorScheme.Window.UnAssigned;
                case ElementType.Blinds: return fpSettings.instance.ColorScheme.Blinds.UnAssigned;
                case ElementType.Sector: return fpSettings.instance.ColorScheme.Sector.UnAssigned;
                case ElementType.Door: return fpSettings.instance.ColorScheme.Door.UnAssigned;
                case ElementType.Light: return fpSettings.instance.ColorScheme.Light.UnAssigned;
                default: return Brushes.Red;
            }
        }

        /// <summary>
        /// TryParse sets d to 0 on failure, so defValue is returned explicitly instead of d. A
        /// missing attribute gives null from GetAttribute and also yields defValue. Invariant
        /// culture means "1.5" parses to 1.5, while "1,5" falls back to the default.
        /// </summary>
        public static double XmlReadDouble(XmlReader xml, string attribute, double defValue = 0)
        {
            double d = defValue;
            string atr = xml.GetAttribute(attribute);

            if (!string.IsNullOrEmpty(atr) && Double.TryParse(atr, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }

            return defValue;
        }

        public static bool XmlReadBoolean(XmlReader xml, string attribute, bool defValue)
        {
            bool d = defValue;
            string atr = xml.GetAttribute(attribute);

            if (!string.IsNullOrEmpty(atr))
            {

                // Boolean.TryParse accepts "true" or "false" in any letter case and surrounding
                // whitespace, but "1" or "yes" yield defValue.
                if (Boolean.TryParse(atr, out d))
                {
                    return d;
                }
            }

            return defValue;
        }

        public static int XmlReadInteger(XmlReader xml, string attribute, int defValue = 0)
        {
            int i = defValue;
            string atr = xml.GetAttribute(attribute);

            // Unlike XmlReadDouble, this parse uses the current culture and integer style, so "12"
            // gives 12 while "12.0" gives defValue.
            if (!string.IsNullOrEmpty(atr) && Int32.TryParse(atr, out i))
            {
                return i;
            }

            return defValue;
        }

        /// <summary>
        /// For example, 180 gives Math.PI and 90 gives Math.PI / 2.
        /// </summary>
        public static double ConvertDegreesToRadians(double degrees)
        {
            return (Math.PI / 180) * degrees;
        }
        #endregion Methods

        #region Properties

        public bool Active
        {
            get
            {
                return this.active;
            }

            set
            {
                // The setter always delegates to the virtual SetActive so a child can restyle. The
                // base version only stores the flag and does not call UpdateColorState.
                this.SetActive(value);
            }
        }

        /// <summary>
        /// True only when the element can be tagged, uses the default tagging and still has Tag 0;
        /// UpdateColorState uses it only in assign mode.
        /// </summary>
        public bool UnAssigned => (this.CanBeTagged && this.TaggedDefault && this.Tag == 0);

        protected virtual void SetActive(bool value)
        {
            this.active = value;
        }

        #endregion Properties

        #region Virtuals

        public virtual void Clear()
        {
            // Delete repeating elements
        }

        public virtual void Draw()
        {
            // Handle the drawing of all elements in canvas
        }

        public virtual void WriteFloorPlan(XmlWriter xml)
        {
            // Write the definitions of an element
        }

        public virtual void ReadFloorPlan(XmlReader xml)
        {
            // Read definitions of an element
            base.ReadFloorPlan(xml);
        }

        /// <summary>
        /// Returns masterLine shifted by an offset of size distance whose direction depends on
        /// angle in degrees, reusing oLine or a new Line when it is null. The offset moves linearly
        /// between the points (-d, 0), (0, d), (d, 0) and (0, -d) as angle passes 0, 90, 180 and
        /// 270.
        /// </summary>
        protected Line CalculateOutsideLine(Line oLine, Line masterLine, double angle, double distance)
        {
            double x = 0;
            double y = 0;
            double p = 1;

            if (oLine == null) oLine = new Line();

            // With distance 10 and angle 45, p is 0.5, so y is 5 and x is -5. At 90 the next
            // branch starts with p 0, giving x 0 and y 10.
            if (angle >= 0 && angle < 90)
            {
                // X increases to dist
                p = angle / 90;
                y = p * distance;
                x = (-1 + p) * distance;
            }
            else if (angle >= 90 && angle < 180)
            {
                // Y increases to dist, X gets 0
                p = (angle - 90) / 90;
                y = (1 - p) * distance;
                x = p * distance;
            }
            else if (angle >= 180 && angle < 270)
            {
                // X increases to dist, Y gets 0
                p = (angle - 180) / 90;
                y = -1 * p * distance;
                x = (1 - p) * distance;
            }
            else
            {
                // Y increases to dist
                p = (angle - 270) / 90;
                y = (-1 + p) * distance;
                x = -1 * p * distance;
            }

            oLine.X1 = masterLine.X1 + x;
            oLine.X2 = masterLine.X2 + x;
            oLine.Y1 = masterLine.Y1 + y;
            oLine.Y2 = masterLine.Y2 + y;

            return oLine;
        }

        #endregion Virtuals

        #region Mouse events

        protected virtual void onClick()
        {
            // Click events reach subscribers only in editor mode; outside it they are dropped.
            if (fpSettings.FloorPlanEditorMode && this.OnClick != null)
            {
                this.OnClick(this);
            }
        }

        protected virtual void onClickBefore()
        {
            if (fpSettings.FloorPlanEditorMode && this.OnClickBefore != null)
            {
                this.OnClickBefore(this);
            }
        }

        protected virtual void onClickAfter()
        {
            if (fpSettings.FloorPlanEditorMode && this.OnClickAfter != null)
            {
                this.OnClickAfter(this);
            }
        }

        protected void onMouseEnter(object sender, MouseEventArgs e)
        {
            if (fpSettings.FloorPlanEditorMode)
            {
                this.HoverState = true;
            }
        }

        protected void onMouseLeave(object sender, MouseEventArgs e)
        {
            if (fpSettings.FloorPlanEditorMode)
            {
                this.HoverState = false;
            }
        }

        /// <summary>
        /// The order is fixed: OnClickBefore, then OnClick, then selection, then OnClickAfter. A
        /// subscriber to OnClickAfter therefore sees the component already selected.
        /// </summary>
        protected void onMouseLeftButtonDown(object Sender, MouseButtonEventArgs e)
        {
            this.onClickBefore();
            this.onClick();

            if (fpSettings.FloorPlanEditorMode)
            {
                // SetSelected already applies the colour, and the lines below apply it again and
                // may raise OnSelectComponent once.
                this.selected = true;
                this.SetSelected(true);
                this.ChangeColorState(true, fpSettings.instance.ColorScheme.Component.Selected);

                if (this.OnSelectComponent != null)
                {
                    if (this.ElementType != ElementType.Wall || this.ElementType == ElementType.Wall && this.Room.Selected)
                    {
                        this.OnSelectComponent(this );
                    }
                }
            }

            this.onClickAfter();
        }
        #endregion Mouse events

        #region PropertyChanged

        /// <summary>
        /// Called by the setters only after the value is stored and Calculate has run.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override string ToString()
        {
            // Shows the component by fpBase's Name wherever it is turned into text.
            return this.Name;
        }
        #endregion PropertyChanged

    }
}
