/*
 * Builds click areas whose content is an optional icon and an optional text label, plus a second
 * variant with one more label. Data picks the "icon" and "text" child elements out of the area's
 * XML. run lets the base draw the background and overlay and hook up the click, then creates the
 * icon and text inside this area. Active, SetVisibility and the Icon and Text properties only act
 * on those parts after run has created them, and are ignored before that. CCustomClickArea2
 * repeats the pattern for a "text2" element and passes every other child element to the first
 * variant's parser.
 */
using dalnetix.Data;
using System;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;


#region Extensions

using dalnetix.UI.Extension;

#endregion

namespace dalnetix.UI.Panel
{
    public class CCustomClickArea : CBaseClickArea
    {
        /// <summary>
        /// Selects which parts SetVisibility changes: the icon, the text or both.
        /// </summary>
        public enum VisibilityMode : byte
        {
            Icon,
            Text,
            Both
        }

        public new class Data : CBaseClickArea.Data
        {
            public Data() { }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            #region Properties

            /// <summary>
            /// Null when the XML had no "icon" child, in which case run creates no icon.
            /// </summary>
            public CIconVectorData IconData
            {
                get;
                private set;
            }

            public CTextData TextData
            {
                get;
                private set;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Receives one child element's subtree. The first Read lands on that element, so
            /// "icon" or "text" is matched at its start tag and the reader is handed to that part's
            /// own parser.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            switch (xml.Name)
                            {
                                case "icon":
                                    this.IconData = new CIconVectorData(xml);
                                    // continue goes to the next Read of the while loop rather than
                                    // just leaving the switch; other element names fall through to
                                    // break and are skipped.
                                    continue;
                                case "text":
                                    this.TextData = new CTextData(xml);
                                    continue;
                            }
             
                            break;
                    }
                }
            }

            #endregion
        }

        #region Attributes

        private Data data;

        /// <summary>
        /// Separate from the base's background icon; this content icon is built from IconData in
        /// run.
        /// </summary>
        private CIconVector icon;

        private CText text;

        #endregion

        public CCustomClickArea() { }

        public CCustomClickArea(Data data)
            : base(data)
        {
            this.data = data;
        }

        #region Properties

        /// <summary>
        /// Gets and sets the content icon's name. Before run, or when the XML had no icon, it
        /// returns null and ignores sets.
        /// </summary>
        public string Icon
        {
            get
            {
                if(this.icon == null)
                {
                    return null;
                }
                else return this.icon._icon;
            }
            set
            {
                if(this.icon != null)
                {
                    this.icon._icon = value;
                }
            }
        }

        /// <summary>
        /// Same rule as Icon, applied to the text label.
        /// </summary>
        public string Text
        {
            get
            {
                if(this.text == null)
                {
                    return null;
                }
                else return this.text._text;
            }
            set
            {
                if(this.text != null)
                {
                    this.text._text = value;
                }
            }
        }

        public override bool? Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;

                // Null counts as enabled, as in the base, so only false disables the icon and
                // text.
                bool enabled = value.HasValue ? value.Value : true;

                if (this.icon != null)
                {
                    icon._enabled = enabled;
                }

                if (this.text != null)
                {
                    text._enabled = enabled;
                }
            }
        }

        #endregion

        #region Methods

        public override void SetData(IData data)
        {
            base.SetData(data);
            this.data = data as Data;
        }

        /// <summary>
        /// Only parts that exist are changed; for example, Text mode on an area with no text does
        /// nothing.
        /// </summary>
        public void SetVisibility(VisibilityMode mode, bool enable)
        {
            switch(mode)
            {
                case VisibilityMode.Both:

                    if (this.text != null)
                    {
                        this.text._visible = enable;
                    }

                    if (this.icon != null)
                    {
                        this.icon._visible = enable;
                    }

                    break;

                case VisibilityMode.Text:

                    if (this.text != null)
                    {
                        this.text._visible = enable;
                    }

                    break;

                case VisibilityMode.Icon:

                    if (this.icon != null)
                    {
                        this.icon._visible = enable;
                    }

                    break;
            }
        }

        /// <summary>
        /// The base runs first so position, size, background and click handling are ready before
        /// the icon and text are added as children of this area.
        /// </summary>
        public override void run(Action<Point> action)
        {
            base.run(action);

            try
            {
                if (data.IconData != null)
                {
                    icon = CIconVector.create(data.IconData, this);
                }

                if (data.TextData != null)
                {
                    text = CText.create(data.TextData, this);
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// This class's own parts are released first, and the finally makes sure the base still
        /// unhooks input and releases its icons.
        /// </summary>
        public override void clear()
        {
            try
            {
                if (this.icon != null)
                {
                    this.icon.clear();
                    this.icon = null;
                }

                if (this.text != null)
                {
                    this.text.clear();
                    this.text = null;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
            finally
            {
                base.clear();
            }
        }

        #endregion

    }

    /// <summary>
    /// Adds a second text label to CCustomClickArea's icon and text.
    /// </summary>
    public class CCustomClickArea2 : CCustomClickArea
    {
        public new class Data : CCustomClickArea.Data
        {
            public Data() { }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            #region Properties

            public CTextData Text2Data
            {
                get;
                private set;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Handles "text2" itself and wraps every other element in a new subtree for the parent
            /// parser, so "icon" and "text" still load; for example, an area with icon, text and
            /// text2 children sets all three.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            String subText = xml.Name;
                            if (subText == "text2")
                            {
                                // Unlike the else branch, this passes the outer reader straight to
                                // CTextData without a subtree.
                                this.Text2Data = new CTextData(xml);
                            }
                            else
                            {
                                using (XmlReader subtreeReader = xml.ReadSubtree())
                                {
                                    base.LoadDataAdditions(subtreeReader);
                                }
                            }
              
                            break;
                    }
                }
            }

            #endregion
        }

        #region Attributes

        private Data data;

        private CText text2;

        #endregion

        #region Constructors

        public CCustomClickArea2() { }

        public CCustomClickArea2(Data data)
            : base(data)
        {
            this.data = data;
        }

        #endregion

        #region Properties

        public string Text2
        {
            get
            {
                if (this.text2 == null)
                {
                    return null;
                }
                else return this.text2._text;
            }
            set
            {
                if (this.text2 != null)
                {
                    this.text2._text = value;
                }
            }
        }

        /// <summary>
        /// The base runs first and updates the background, overlay, icon and text; the second label
        /// then follows the same rule that null counts as enabled.
        /// </summary>
        public override bool? Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;

                bool enabled = value.HasValue ? value.Value : true;

                if (this.text2 != null)
                {
                    text2._enabled = enabled;
                }
            }
        }

        #endregion

        #region Methods

        public override void SetData(IData data)
        {
            base.SetData(data);
            this.data = data as Data;
        }

        /// <summary>
        /// text2 is created after the base's icon and text, so it comes after them among this
        /// area's children.
        /// </summary>
        public override void run(Action<Point> action)
        {
            base.run(action);

            try
            {
                if (data.Text2Data != null)
                {
                    text2 = CText.create(data.Text2Data, this);
                }       
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Releases text2 before the base releases the icon, text, overlay and background.
        /// </summary>
        public override void clear()
        {
            try
            {
                if (this.text2 != null)
                {
                    this.text2.clear();
                    this.text2 = null;
                }

            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
            finally
            {
                base.clear();
            }

        }

        #endregion
    }
}
