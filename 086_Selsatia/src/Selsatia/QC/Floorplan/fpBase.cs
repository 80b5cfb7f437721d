using floorplan.Resources;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace Selsatia.QC.Floorplan
{
    /// <summary>
    /// Base class for all Floorplan components
    /// </summary>
    public class fpBase
    {
        public NameChangedEventHandler OnNameChanged = null;

        #region "Properties and Variables"

        /// <summary>
        /// The child components that belong to this component
        /// </summary>
        public List<fpComponent> ComponentList;

        /// <summary>
        /// The display on which the component will draw
        /// </summary>
        internal Canvas myDisplay;

        /// <summary>
        /// A collection of points that form the shape of the component
        /// </summary>
        public PointCollection myPointCollection;

        /// <summary>
        /// The offset from the origin of the component, helper property to easily move components
        /// </summary>
        public Point Offset { get; set; }

        /// <summary>
        /// The type of the element
        /// </summary>
        public ElementType ElementType
        {
            get { return GetElementTye(); }
        }

        /// <summary>
        /// Indicates if the element can hold a tag / be assigned
        /// </summary>
        public bool IsAssignableElement
        {
            get
            {
                switch (ElementType)
                {
                    case ElementType.Window:
                    case ElementType.RoofWindow:
                    case ElementType.Blinds:
                    case ElementType.Door:
                    case ElementType.Light:
                    case ElementType.Heating:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The Tag / address of the component
        /// </summary>
        public int Tag { get; set; }

        /// <summary>
        /// Indicates if the elements has a valid tag / address
        /// </summary>
        public bool HasTag
        {
            get { return Tag > 0; }
        }

        /// <summary>
        /// The Name of the Tag / Address of the component
        /// </summary>
        public string TagName
        {
            get
            {
                if (HasTag) return Tag.ToString();
                else return "-";
            }
        }

        /// <summary>
        /// Link to the homeserver device this element is connected to
        /// </summary>
        public HS_Link HSLink { get; set; }

        /// <summary>
        /// The public origin / starting point of the component.
        /// Defines the first x,y pair of the point collection for place alignment
        /// </summary>
        public Point origin;

        private string name;
        private int id;
        private bool? taggedDefault = null;

        /// <summary>
        /// Indicates if the component can be assigned / tagged
        /// </summary>
        public bool CanBeTagged
        {
            get { return GetCanBeTagged(); }
        }

        /// <summary>
        /// Indicates if the tag is linked to other elements by default
        /// </summary>
        public bool TaggedDefault
        {
            get { return GetTaggedDefault(); }
            set
            {
                taggedDefault = value;
            }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Base Constructor for all floorplan components
        /// </summary>
        public fpBase()
        {
            Tag = 0;
            myPointCollection = new PointCollection();
            ComponentList = new List<fpComponent>();
            setOrigin(0, 0);
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// The id of the component.
        /// </summary>
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                }
            }
        }

        /// <summary>
        /// The name of the component.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    if (OnNameChanged != null)
                    {
                        OnNameChanged(this);
                    }
                }
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Set the origin by two double numbers x and y.
        /// </summary>
        /// <param name="x">x-value of the origin.</param>
        /// <param name="y">y-value of the origin.</param>
        public void setOrigin(double x, double y)
        {
            this.origin.X = x;
            this.origin.Y = y;
        }

        /// <summary>
        /// Calculates the Point Collection abd Minimum Point of the component
        /// </summary>
        /// <param name="scale"></param>
        /// <returns></returns>
        public virtual Point calculatePoints(double scale)
        {
            double maxX = 0;
            double maxY = 0;

            double minX = double.MaxValue;
            double minY = double.MaxValue;

            Vector pos = new Vector(origin.X, origin.Y);
            minX = origin.X;
            minY = origin.Y;

            double anglesum = 0;

            myPointCollection.Clear();
            myPointCollection.Add(new Point(pos.X, pos.Y));
            foreach (fpComponent var in ComponentList)
            {
                if (var is fpWall)
                {
                    double angle = anglesum + var.AngleRelative;

                    double x = Math.Sin(floorplan.ConvertDegreesToRadians(angle)) * var.Length * scale;
                    double y = Math.Cos(floorplan.ConvertDegreesToRadians(angle)) * var.Length * scale;

                    anglesum = angle;

                    var.PositionX = pos.X;
                    var.PositionY = pos.Y;
                    var.Angle = angle;

                    pos = Vector.Add(pos, new Vector(x, y));

                    if (maxX < pos.X)
                        maxX = pos.X;
                    if (maxY < pos.Y)
                        maxY = pos.Y;

                    Point MyPoint = new Point(pos.X, pos.Y);

                    (var as fpWall).Line.X1 = var.PositionX;
                    (var as fpWall).Line.Y1 = var.PositionY;
                    (var as fpWall).Line.X2 = MyPoint.X;
                    (var as fpWall).Line.Y2 = MyPoint.Y;

                    if (var.PositionX < minX)
                        minX = var.PositionX;
                    if (MyPoint.X < minX)
                        minX = MyPoint.X;
                    if (var.PositionY < minY)
                        minY = var.PositionY;
                    if (MyPoint.Y < minY)
                        minY = MyPoint.Y;

                    myPointCollection.Add(MyPoint);
                }

            }
            return new Point(minX, minY);
        }

        /// <summary>
        /// Returns the Bounds of the component from the Pont array
        /// </summary>
        /// <returns></returns>
        public virtual Rect GetBounds()
        {
            Point LowerLeft = new Point(double.MaxValue, double.MaxValue);
            Point UpperRight = new Point(double.MinValue, double.MinValue);
            foreach (Point p in myPointCollection)
            {
                if (p.X < LowerLeft.X)
                    LowerLeft.X = p.X;
                if (p.Y < LowerLeft.Y)
                    LowerLeft.Y = p.Y;
                if (p.X > UpperRight.X)
                    UpperRight.X = p.X;
                if (p.Y > UpperRight.Y)
                    UpperRight.Y = p.Y;
            }
            return new Rect(LowerLeft, UpperRight);
        }

        /// <summary>
        /// Write the component for the Floorplan XML
        /// </summary>
        /// <param name="xml"></param>
        public virtual void WriteFloorPlan(XmlWriter xml)
        {
        }

        /// <summary>
        /// Reads the Floorplan component from the Floorplan XML file
        /// </summary>
        /// <param name="xml"></param>
        public virtual void ReadFloorPlan(XmlReader xml)
        {
            xml.MoveToContent();
            if (xml.HasAttributes == true)
            {
                Name = xml.GetAttribute("name");
            }
        }

        #region "protected methods"

        protected virtual ElementType GetElementTye()
        {
            return ElementType.None;
        }

        #endregion

        #region "private methods"

        private bool GetCanBeTagged()
        {
            switch (ElementType)
            {
                case ElementType.Window:
                case ElementType.Blinds:
                case ElementType.Door:
                case ElementType.Light:
                    return true;

                default:
                    return false;
            }
        }

        private bool GetTaggedDefault()
        {
            if (taggedDefault.HasValue == false)
            {
                switch (ElementType)
                {
                    case ElementType.Window:
                    case ElementType.Blinds:
                    case ElementType.Light:
                        return true;

                    default:
                        return false;
                }
            }
            else if (taggedDefault == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the component class as an XML String
        /// </summary>
        /// <returns></returns>
        public virtual string ToXmlString()
        {
            XmlDocument xDoc = new XmlDocument();
            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(sw);
            xtw.Formatting = System.Xml.Formatting.Indented;
            xtw.Indentation = 4;

            WriteFloorPlan(xtw);

            xDoc.WriteTo(xtw);

            return sw.ToString();
        }
        #endregion
        #endregion
    }
}
