/*
 * Supplies the shared behaviour of canvas-based popups: loading design data, placing the popup on
 * a display panel, showing it with a fade-in and hiding it with a fade-out. Calls must come in
 * order: LoadDesignData, then Run with the target panel, then Show and Hide as often as needed.
 * Run centres the popup and creates its background icon, title and buttons from the static Data.
 * Show adds the popup to the panel, marks the owner and, when locking, disables surrounding
 * elements. The storyboard's Completed event then runs OnHide, which reverses those steps. Key
 * codes 1 and 2 end the popup with OK or Cancel through the onFinish callback.
 */
using dalnetix.UI.Components;
using dalnetix.UI.Extension;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;

namespace dalnetix.UI.Popup
{
    public abstract class CDesignPopup : Canvas, IPopupBase
    {
        /// <summary>
        /// Value passed to the onFinish callback; OK, Cancel and Update are raised by OnOk,
        /// OnCancel and OnUpdate respectively.
        /// </summary>
        public enum PopupResult : byte
        {
            None = 0,
            OK = 1,
            Cancel = 2,
            Update = 3
        }

        /// <summary>
        /// The numeric value is what Show and OnHide pass as the level argument to the disabling
        /// and enabling extensions.
        /// </summary>
        public enum AncestryModality : byte
        {
            None = 0,
            Parent = 1,
            GrandParent = 2,
            GreatGrandParent = 3,
            GreatGreatGrandParent = 4
        }

        #region Design Data

        /// <summary>
        /// Layout parsed from the popup's XML element: position and size attributes, an optional
        /// background icon name, and the title and button child elements.
        /// </summary>
        protected class Data
        {
            public Data(XmlReader xml)
            {
                LoadData(xml);
            }

            public CTextData TitleData { get; private set; }
            public CPopupDesignButtonData ButtonOkayData { get; private set; }
            public CPopupDesignButtonData ButtonCancelData { get; private set; }
            public String BackgroundIconName { get; private set; }

            // --- Attributs
            private int left;
            private int top;
            private int width;
            private int height;

            public int Left
            {
                get { return left; }
            }

            public int Top
            {
                get { return top; }
            }

            public int Width
            {
                get { return width; }
            }

            public int Height
            {
                get { return height; }
            }

            /// <summary>
            /// Each position or size attribute that is missing or not an integer falls back on its
            /// own default. For example, top="abc" gives 50 while a valid width is kept. With no
            /// attributes at all, every default is used and BackgroundIconName stays null.
            /// </summary>
            protected void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    if (!int.TryParse(xml.GetAttribute("top"), out top))
                    {
                        top = 50;
                    }
                    if (!int.TryParse(xml.GetAttribute("left"), out left))
                    {
                        left = 50;
                    }
                    if (!int.TryParse(xml.GetAttribute("width"), out width))
                    {
                        width = 250;
                    }
                    if (!int.TryParse(xml.GetAttribute("height"), out height))
                    {
                        height = 200;
                    }
                    BackgroundIconName = xml.GetAttribute("ico");
                }
                else
                {
                    top = 50;
                    left = 50;
                    width = 250;
                    height = 200;
                }
                // Any element other than title and the two buttons is handed to LoadDataAdditions
                // as a subtree. A subclass parser therefore sees that element as its first node
                // and cannot read past its end, and the outer loop resumes after it.
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "title":
                                    TitleData = new CTextData(xml);
                                    break;

                                case "btn_okay":
                                    ButtonOkayData = new CPopupDesignButtonData(xml);
                                    break;

                                case "btn_cancel":
                                    ButtonCancelData = new CPopupDesignButtonData(xml);
                                    break;

                                default:
                                    using (XmlReader subtree = xml.ReadSubtree())
                                    {
                                        LoadDataAdditions(subtree);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }

            /// <summary>
            /// Hook for subclasses; the base ignores these additional elements.
            /// </summary>
            protected virtual void LoadDataAdditions(XmlReader xml)
            {
            }
        }

        /// <summary>
        /// Static, so every instance shares one layout; the derived popups in this document declare
        /// their own static data fields that hide this one.
        /// </summary>
        protected static Data data;

        #endregion Design Data

        #region Properties

        /// <summary>
        /// Panel the popup was attached to by Run; Show and OnHide add the popup to and remove it
        /// from its Children.
        /// </summary>
        private System.Windows.Controls.Panel display;

        /// <summary>
        /// One storyboard serves both FadeIn and FadeOut, and its Completed event is how Hide
        /// learns that the fade-out has ended.
        /// </summary>
        private Storyboard storyboard;

        protected double Left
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

        protected double Top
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
        /// Gives +topOffset when the display is at least as tall as the popup and -topOffset
        /// otherwise; gives 0 before Run has stored a display.
        /// </summary>
        protected virtual double Offset
        {
            get
            {
                if (display == null)
                {
                    return 0;
                }
                return display.Height >= data.Height ? topOffset : -topOffset;
            }
        }

        private CIconVector backgroundIcon;

        protected CIconVector BackgroundIcon
        {
            get
            {
                return backgroundIcon;
            }
            set
            {
                backgroundIcon = value;
            }
        }

        private CText title;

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

        private CPopupDesignButton okayButton;

        protected CPopupDesignButton OkayButton
        {
            get
            {
                return okayButton;
            }
            private set
            {
                okayButton = value;
            }
        }

        private CPopupDesignButton cancelButton;

        protected CPopupDesignButton CancelButton
        {
            get
            {
                return cancelButton;
            }
            private set
            {
                cancelButton = value;
            }
        }

        private Action<PopupResult> onFinish;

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

        private AncestryModality modality;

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

        private IMarkableCanvas owner;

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
        #endregion Properties

        #region Var

        /// <summary>
        /// Taken from the display in Run when the display implements IPopupVisualParent; otherwise
        /// it keeps its previous value, which is 0 on a new popup.
        /// </summary>
        private double topOffset;
        private short fadingDuration;
        private bool isLocking;

        /// <summary>
        /// Read by Run to decide whether a cancel button is created, so subclasses must set it
        /// before Run.
        /// </summary>
        protected bool SecondButton { get; set; }

        #endregion Var

        #region Methods

        public short FadingDuration
        {
            get
            {
                return fadingDuration;
            }
            set
            {
                fadingDuration = value;
            }
        }

        public bool IsLocking
        {
            get
            {
                return isLocking;
            }
            set
            {
                isLocking = value;
            }
        }

        /// <summary>
        /// Only the first call parses; later calls are ignored.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }
        }

        /// <summary>
        /// Defaults: a locking popup, modality at the Parent level and a fading duration of 250.
        /// </summary>
        protected CDesignPopup()
        {
            isLocking = true;
            modality = AncestryModality.Parent;
            fadingDuration = 250;
            storyboard = new Storyboard();
        }

        /// <summary>
        /// Needs data loaded and the display's Width and Height set to numbers. Example: an 800 x
        /// 600 display, a 250 x 200 popup and topOffset 40 give Left (800 - 250) / 2 = 275 and Top
        /// (600 + 40 - 200) / 2 = 220. Any exception is logged, so a failure can leave later
        /// elements uncreated.
        /// </summary>
        public virtual void Run(System.Windows.Controls.Panel display)
        {
            try
            {
                this.display = display;

                IPopupVisualParent popupParent = display as IPopupVisualParent;
                if (popupParent != null)
                {
                    topOffset = popupParent.TopOffset;
                }

                Left = (this.display.Width - data.Width) / 2;
                Top = (this.display.Height + Offset - data.Height) / 2;

                Width = data.Width;
                Height = data.Height;
                // A fully transparent brush, unlike a null background, makes the whole popup area
                // hit-testable in WPF while drawing nothing.
                Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                backgroundIcon = CIconVector.create(data.BackgroundIconName, data.Width, data.Height, this);
                title = CText.create(data.TitleData, this);
                // Codes 1 and 2 are the keys that onKeyUp maps to OK and Cancel.
                OkayButton = CPopupDesignButton.create(this, data.ButtonOkayData, this, 1);
                if (SecondButton)
                {
                    CancelButton = CPopupDesignButton.create(this, data.ButtonCancelData, this, 2);
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Requires Run to have created the title; otherwise the exception is logged and the popup
        /// is not shown. The Contains check keeps a second Show from adding the popup to the panel
        /// twice.
        /// </summary>
        public virtual void Show(string title, Action<PopupResult> onFinish)
        {
            try
            {
                this.title._text = title;
                this.onFinish = onFinish;

                if (display != null)
                {
                    if (!display.Children.Contains(this))
                    {
                        display.Children.Add(this);
                    }

                    Highlight(true);

                    // OnHide re-enables with the same modality level, so IsLocking and Modality
                    // should not change while the popup is open.
                    if (isLocking)
                    {
                        this.DisableParentChildrenAndSiblings((byte)modality);
                    }

                    this.Enable();
                    this.FadeIn(storyboard, fadingDuration);
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// The owner is stored before showing because Show marks it through Highlight.
        /// </summary>
        public virtual void Show(string title, Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            this.owner = owner;
            Show(title, onFinish);
        }

        /// <summary>
        /// OnHide is attached only for this fade-out and removes itself when it runs.
        /// </summary>
        public virtual void Hide()
        {
            storyboard.Completed += OnHide;
            this.FadeOut(storyboard, fadingDuration);
        }

        /// <summary>
        /// Runs when the fade-out storyboard completes. onFinish is cleared first so no later
        /// result reaches the old caller. owner is cleared only after Highlight(false) has unmarked
        /// it. The finally block always detaches the handler and calls Hidden, even if a step
        /// failed.
        /// </summary>
        private void OnHide(object sender, EventArgs args)
        {
            try
            {
                onFinish = null;

                this.Disable();

                if (display != null)
                {
                    if (isLocking)
                    {
                        this.EnableParentChildrenAndSiblings((byte)modality);
                    }

                    Highlight(false);

                    if (display.Children.Contains(this))
                    {
                        display.Children.Remove(this);
                    }
                }
                owner = null;
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
            finally
            {
                storyboard.Completed -= OnHide;
                Hidden();
            }
        }

        protected virtual void Hidden()
        {
        }

        public virtual void onKeyDown(int key, bool isPrimary)
        {
        }

        /// <summary>
        /// Key 1 reports OK and key 2 reports Cancel; other keys are ignored here. The base methods
        /// do not hide the popup, so the onFinish callback decides that.
        /// </summary>
        public virtual void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                case 1:
                    OnOk();
                    break;

                case 2:
                    OnCancel();
                    break;
            }
        }

        /// <summary>
        /// Each result method does nothing when no callback is set, for example after OnHide.
        /// </summary>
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

        protected virtual void OnUpdate()
        {
            if (onFinish != null)
            {
                onFinish(PopupResult.Update);
            }
        }

        /// <summary>
        /// Marks the owner when enabling and unmarks it when disabling; with no owner nothing
        /// happens. defaultHighlight is always true, so the inner test passes whenever enable is
        /// true.
        /// </summary>
        private void Highlight(bool enable)
        {
            bool defaultHighlight = true;
            if (owner != null)
            {
                if (enable)
                {
                    if (enable == defaultHighlight)
                    {
                        owner.Mark();
                    }
                }
                else
                {
                    owner.Unmark();
                }
            }
        }
        #endregion Methods
    }
}
