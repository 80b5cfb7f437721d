/*
 * Base class for popups drawn as a WPF canvas over a display panel. Run must come first: it keeps
 * the panel, centres the popup on it from shared static layout data, and builds the background,
 * title and Okay/Cancel click areas. Show fills the title, stores the result callback, adds the
 * popup to the panel, marks the owner, optionally locks ancestor controls and fades in. Hide fades
 * out, and OnHide undoes those steps once the shared storyboard completes. Key-up codes equal to
 * PopupResult.OK or Cancel end in OnOk or OnCancel, which pass the result to the callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using Selsatia.Common.L10N;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public abstract class CPopup : Canvas, IPopupBase, ILocalizable
    {
        /// <summary>
        /// Layout shared by every popup of this class, loaded once.
        /// </summary>
        protected static Data data;

        private Panel display;
        /// <summary>
        /// One storyboard serves both fading in and fading out.
        /// </summary>
        private Storyboard storyboard;

        private CIconVector backgroundIcon;
        private CText title;
        private CPopupClickArea clickOkay;
        private CPopupClickArea clickCancel;

        private Action<PopupResult> onFinish;

        private AncestryModality modality;
        private IMarkableCanvas owner;

        private double topOffset;

        private short fadingDuration;

        private bool isLocking;

        /// <summary>
        /// Defaults: locking on, parent modality and a 250 fade duration.
        /// </summary>
        protected CPopup()
        {
            this.isLocking = true;
            this.modality = AncestryModality.Parent;
            this.fadingDuration = 250;
            this.storyboard = new Storyboard();
        }

        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }
        }

        #region CPopup Properties

        protected double Left
        {
            get
            {
                return (double)GetValue(LeftProperty);
            }
            set
            {
                SetValue(LeftProperty, value);
            }
        }

        protected double Top
        {
            get
            {
                return (double)GetValue(TopProperty);
            }
            set
            {
                SetValue(TopProperty, value);
            }
        }

        protected virtual double Offset
        {
            get
            {
                if (display == null)
                {
                    return 0;
                }

                // Adds the panel's top offset when the panel is at least as tall as the popup and
                // subtracts it otherwise; Run halves the sum.
                return display.Height >= data.Height ? topOffset : -topOffset;
            }
        }

        protected CIconVector BackgroundIcon
        {
            get
            {
                return this.backgroundIcon;
            }
            set
            {
                this.backgroundIcon = value;
            }
        }

        protected CText Title
        {
            get
            {
                return title;
            }
            private set
            {
                title = value;
            }
        }

        protected CPopupClickArea ClickOkay
        {
            get
            {
                return clickOkay;
            }
            private set
            {
                clickOkay = value;
            }
        }

        protected CPopupClickArea ClickCancel
        {
            get
            {
                return clickCancel;
            }
            private set
            {
                clickCancel = value;
            }
        }

        protected Action<PopupResult> OnFinish
        {
            get
            {
                return onFinish;
            }
            private set
            {
                onFinish = value;
            }
        }

        public AncestryModality Modality
        {
            get
            {
                return modality;
            }
            set
            {
                modality = value;
            }
        }

        protected IMarkableCanvas Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        public short FadingDuration
        {
            get
            {
                return fadingDuration;
            }
            set
            {
                this.fadingDuration = value;
            }
        }

        public bool IsLocking
        {
            get
            {
                return this.isLocking;
            }
            set
            {
                this.isLocking = value;
            }
        }

        #endregion

        protected bool SecondButton
        {
            get;
            set;
        }


        #region Public Functions: IPopupBase

        public virtual void Run(Panel display)
        {
            try
            {
                this.display = display;
                IPopupVisualParent visualParent = display as IPopupVisualParent;
                if (visualParent != null)
                {
                    topOffset = visualParent.TopOffset;
                }

                // Example: a panel of 800×480, a popup of 250×200 and an offset of 40 give Left
                // (800 - 250) / 2 = 275 and Top (480 + 40 - 200) / 2 = 160.
                this.Left = (this.display.Width - data.Width) / 2.0;
                this.Top = ((this.display.Height + Offset) - data.Height) / 2.0;

                this.Width = data.Width;
                this.Height = data.Height;
                // A fully transparent brush rather than none, so the canvas still takes WPF hit
                // tests.
                this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                this.backgroundIcon = CIconVector.create(data.BackgroundIconName, data.Width, data.Height, this);

                this.title = CText.create(data.TitleData, this);
                // Okay is keyed with PopupResult.OK so onKeyUp maps it to OnOk; Cancel is created
                // only when SecondButton is true, so subclasses set it in their constructors
                // before Run.
                this.clickOkay = CPopupClickArea.create(this, data.ClickOkayData, this, (int)PopupResult.OK);
                if (SecondButton)
                {
                    this.clickCancel = CPopupClickArea.create(this, data.ClickCancelData, this, (int)PopupResult.Cancel);
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public virtual void Show(string title, Action<PopupResult> onFinish)
        {
            try
            {
                // Needs the title created by Run.
                this.title._text = title;
                this.onFinish = onFinish;

                if (display != null)
                {
                    // Adding only when absent lets Show be called again while the popup is open.
                    if (!display.Children.Contains(this))
                    {
                        display.Children.Add(this);
                    }

                    Highlight(true);
                    if (isLocking)
                    {
                        // The modality enum is passed as a byte level, GrandParent being 2.
                        this.DisableParentChildrenAndSiblings((byte)modality);
                    }
                    this.Enable();

                    this.FadeIn(storyboard, fadingDuration);
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public virtual void Show(string title, Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            this.owner = owner;
            Show(title, onFinish);
        }

        public virtual void Hide()
        {
            // Cleanup waits for the fade-out; OnHide is attached here and detached in its own
            // finally, so later fade-ins on the same storyboard don't run it.
            storyboard.Completed += OnHide;
            this.FadeOut(storyboard, fadingDuration);
        }

        public virtual void Localize()
        {
        }

        /// <summary>
        /// Sets the text of the title.
        /// </summary>
        /// <param name="title">String of title.</param>
        public void SetTitle(string title)
        {
            if (this.title != null)
            {
                this.title._text = title;
            }
        }

        #endregion

        private void OnHide(object sender, EventArgs args)
        {
            try
            {
                // The callback is dropped first, so Okay or Cancel during teardown report nothing.
                onFinish = null;

                this.Disable();
                if (display != null)
                {
                    if (isLocking)
                    {
                        this.EnableParentChildrenAndSiblings((byte)modality);
                    }
                    // Runs before owner is cleared below, because unmarking needs the owner.
                    Highlight(false);

                    if (display.Children.Contains(this))
                    {
                        display.Children.Remove(this);
                    }
                }

                owner = null;
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
            finally
            {
                storyboard.Completed -= OnHide;
                // Hidden runs even when the cleanup above threw.
                Hidden();
            }
        }

        protected virtual void Hidden()
        {
        }

        public virtual void onKeyDown(int key, bool isPrimary)
        {
        }

        public virtual void onKeyUp(int key, bool isPrimary)
        {
            if (isPrimary)
            {
                switch (key)
                {
                    case (int)PopupResult.OK:
                        OnOk();

                        break;

                    case (int)PopupResult.Cancel:
                        OnCancel();

                        break;

                    default:
                        break;
                }
            }
        }

        protected virtual void OnOk()
        {
            if (onFinish != null)
            {
                onFinish(PopupResult.OK);
            }
        }

        protected virtual void OnCancel()
        {
            if (onFinish != null)
            {
                onFinish(PopupResult.Cancel);
            }
        }

        private void Highlight(bool enable)
        {
            const bool status = true; // enabling of highlight

            if (owner != null)
            {
                // true marks the owner and false unmarks it; nothing happens without an owner.
                if (enable == status)
                {
                    owner.Mark();
                }
                else
                {
                    owner.Unmark();
                }
            }
        }

        #region Nested Types

        /// <summary>
        /// Cast to byte and used as a level, from None 0 to GreatGreatGrandParent 4.
        /// </summary>
        public enum AncestryModality : byte
        {
            None,
            Parent,
            GrandParent,
            GreatGrandParent,
            GreatGreatGrandParent
        }

        /// <summary>
        /// The aliases share values: Confirmed, Accept and Okay are 1, while Rejected and Esc are
        /// 2; the codes also serve as click area keys.
        /// </summary>
        public enum PopupResult : byte
        {
            None,
            OK,
            Cancel,
            Confirmed = OK,
            Rejected = Cancel,
            Accept = OK,
            Okay = OK,
            Esc = Cancel
        }

        protected class Data
        {
            /// <summary>
            /// Defaults used when the design data has no attributes or a value does not parse.
            /// </summary>
            private int left = 50;
            private int top = 50;
            private int width = 250;
            private int height = 200;

            public Data(XmlReader xml)
            {
                LoadData(xml);
            }

            public CTextData TitleData
            {
                get;
                private set;
            }

            public CPopupClickAreaData ClickOkayData
            {
                get;
                private set;
            }

            public CPopupClickAreaData ClickCancelData
            {
                get;
                private set;
            }

            public string BackgroundIconName
            {
                get;
                private set;
            }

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

            protected void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                // Without attributes the defaults stand and no background icon name is set.
                if (xml.HasAttributes)
                {
                    // TryParse writes 0 into the field on failure, so each missing or bad
                    // attribute is set back to its default.
                    if (!int.TryParse(xml.GetAttribute("top"), out this.top))
                    {
                        this.top = 50;
                    }
                    if (!int.TryParse(xml.GetAttribute("left"), out this.left))
                    {
                        this.left = 50;
                    }
                    if (!int.TryParse(xml.GetAttribute("width"), out this.width))
                    {
                        this.width = 250;
                    }
                    if (!int.TryParse(xml.GetAttribute("height"), out this.height))
                    {
                        this.height = 200;
                    }

                    BackgroundIconName = xml.GetAttribute("ico");
                }

                while (xml.Read())
                {
                    XmlNodeType nodeType = xml.NodeType;
                    if (nodeType == XmlNodeType.Element)
                    {
                        string key = xml.Name;
                        switch (key)
                        {
                        case "title":
                            TitleData = new CTextData(xml);
                            break;

                        case "click_okay":
                            ClickOkayData = new CPopupClickAreaData(xml);
                            break;

                        case "click_cancel":
                            ClickCancelData = new CPopupClickAreaData(xml);
                            break;

                        default:
                            // Unknown elements go to LoadDataAdditions as a subtree; disposing it
                            // leaves the outer reader on that element's end, so this loop never
                            // sees its children.
                            using (XmlReader xmlReader = xml.ReadSubtree())
                            {
                                LoadDataAdditions(xmlReader);
                            }
                            break;
                        }
                    }
                }
            }

            protected virtual void LoadDataAdditions(XmlReader xml)
            {
            }
        }

        #endregion
    }
}
