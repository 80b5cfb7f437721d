/*
 * Positions and sizes a Canvas from XML coordinates and draws an optional background icon inside
 * it. Data reads left, top, width, height and the icon name from the element's attributes. It then
 * passes each child element's subtree to LoadDataAdditions, which subclasses override;
 * LoadAttributeAdditions is their hook for extra attributes. A static default Data, loaded once
 * through LoadDesignData, supplies the icon name when an area's own name is empty. An area gets
 * its Data from the constructor or from SetData, builds its visuals in run, and releases the icon
 * in clear.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using dalnetix.Data;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Panel
{   
    public class CArea : Canvas
    {
        public class Data : IData
        {
            #region Attributes

            /// <summary>
            /// These stay 0 when an attribute is missing or not an integer, because int.TryParse
            /// writes 0 when it fails.
            /// </summary>
            int left;

            int top;

            int width;

            int height;

            #endregion
            public Data() { }

            public Data(XmlReader xml)
            {
                LoadData(xml);
            }

            #region Properties

            public int Left
            {
                get
                {
                    return left;
                }
            }

            public int Top
            {
                get
                {
                    return top;
                }
            }

            public int Width
            {
                get
                {
                    return width;
                }
            }

            public int Height
            {
                get
                {
                    return height;
                }
            }

            public string IconName
            {
                get;
                internal set;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Moving to the element first lets its attributes be read even when the reader starts
            /// before it, as a fresh subtree reader does.
            /// </summary>
            public void LoadData(XmlReader xml)
            {
                xml.MoveToContent();

                // An element with no attributes also skips LoadAttributeAdditions, so subclass
                // attributes are only read together with these.
                if (xml.HasAttributes)
                {
                    int.TryParse(xml.GetAttribute("top"), out this.top);

                    int.TryParse(xml.GetAttribute("left"), out this.left);

                    int.TryParse(xml.GetAttribute("width"), out this.width);

                    int.TryParse(xml.GetAttribute("height"), out this.height);

                    this.IconName = xml.GetAttribute("ico");

                    LoadAttributeAdditions(xml);
                }

                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            string name = xml.Name;

                            // Each child gets its own subtree reader, so an override cannot read
                            // past that child; disposing the subtree leaves the outer reader at
                            // the end of that child.
                            using (XmlReader subtreeReader = xml.ReadSubtree())
                            {
                                LoadDataAdditions(subtreeReader);
                            }

                            break;
                    }
                }
            }

            protected virtual void LoadAttributeAdditions(XmlReader xml)
            {
                
            }

            protected virtual void LoadDataAdditions(XmlReader xml)
            {

            }

            #endregion
        }

        #region Attributes

        /// <summary>
        /// Shared by every CArea; it holds the fallback icon name and is set once by
        /// LoadDesignData.
        /// </summary>
        private static Data defaultData;

        private Data data;

        /// <summary>
        /// The part of this area that never changes (the background)
        /// </summary>
        private CIconVector icon;

        #endregion

        #region Constructors

        public CArea() { }

        public CArea(Data data)
        {
            this.data = data;

            SetAdditionalDataAttributes();
        }

        #endregion

        #region Properties

        /// <summary>
        /// These wrap the Canvas attached properties, so setting Left moves this area inside its
        /// parent Canvas.
        /// </summary>
        public double Left
        {
            get
            {
                return (double)GetValue(Canvas.LeftProperty);
            }
            set
            {
                SetValue(Canvas.LeftProperty, value);
            }
        }

        public double Top
        {
            get
            {
                return (double)GetValue(Canvas.TopProperty);
            }
            set
            {
                SetValue(Canvas.TopProperty, value);
            }
        }

        /// <summary>
        /// Lets subclasses change the drawn icon, as Active does, and place their own icons inside
        /// it; it is null until run creates it.
        /// </summary>
        protected CIconVector BackgroundIcon
        {
            get
            {
                return icon;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the default data if it has not been loaded yet.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            // Later calls are ignored, so the first XML read wins. This must run before any area
            // with an empty icon name gets its data, because the fallback reads defaultData.
            if (defaultData == null)
            {
                defaultData = new Data(xml);
            }
        }

        /// <summary>
        /// Expects a CArea.Data or a subclass of it. The default icon name is filled in here, so
        /// this call must come after LoadDesignData.
        /// </summary>
        public virtual void SetData(dalnetix.Data.IData data)
        {
            this.data = data as Data;
            SetAdditionalDataAttributes();
        }

        /// <summary>
        /// Applies position and size from the data, and creates the background icon only when an
        /// icon name is set, sized to the area and with this area as its parent. Errors are logged
        /// rather than thrown, so a failure can leave the area partly built.
        /// </summary>
        public virtual void run()
        {
            try
            {
                FrameworkElementExtensions.Left(this, data.Left);
                FrameworkElementExtensions.Top(this, data.Top);
                this.Width = data.Width;
                this.Height = data.Height;

                if (!string.IsNullOrEmpty(this.data.IconName))
                {
                    this.icon = CIconVector.create(data.IconName, data.Width, data.Height, this);
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        public virtual void clear()
        {
            try
            {
                if (this.icon != null)
                {
                    this.icon.clear();
                    this.icon = null;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        public void Size(Size size)
        {
            Size((int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// Resizes the area and its background icon together. The icon only exists once run has
        /// created it, so this needs an earlier run with an icon name.
        /// </summary>
        public virtual void Size(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            this.icon._width = width;
            this.icon._height = height;
            this.icon.Width = width;
            this.icon.Height = height;
        }

        /// <summary>
        /// A null or empty icon name takes the default's name; for example, an area with no "ico"
        /// attribute ends up drawing the design default's icon.
        /// </summary>
        protected void SetAdditionalDataAttributes()
        {
            if(string.IsNullOrEmpty(this.data.IconName))
            {
                this.data.IconName = defaultData.IconName;
            }
        }

        #endregion
    }
}
