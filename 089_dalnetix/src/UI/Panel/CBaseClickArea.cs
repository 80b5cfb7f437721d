/*
 * Turns an area into a clickable control with an overlay icon that shows while the left button is
 * held down. Data adds overlay icon names for the neutral, active and inactive states, and a
 * separate static default supplies the overlay name when an area has none. run draws the
 * background, creates the hidden overlay inside the background icon, stores the action and
 * subscribes to mouse events. A press followed by a release over the area, without leaving it in
 * between, fires the action with the release point. clear unsubscribes, drops the action and
 * releases the overlay before the base releases the background.
 */
using dalnetix.Data;
using System;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Panel
{
    public class CBaseClickArea : CBaseArea
    {
        public new class Data : CBaseArea.Data
        {
            public Data() { }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            #region Properties

            public string OverlayIconName
            {
                get;
                internal set;
            }

            public string ActiveOverlayIconName
            {
                get;
                internal set;
            }

            public string InactiveOverlayIconName
            {
                get;
                internal set;
            }

            #endregion

            #region Methods

            protected override void LoadAttributeAdditions(XmlReader xml)
            {
                base.LoadAttributeAdditions(xml);

                this.OverlayIconName = xml.GetAttribute("ico_overlay");
                this.ActiveOverlayIconName = xml.GetAttribute("ico_overlay_active");
                this.InactiveOverlayIconName = xml.GetAttribute("ico_overlay_inactive");
            }

            #endregion
        }

        #region Attributes

        /// <summary>
        /// Separate from CArea's default, so both LoadDesignData methods must run before areas can
        /// get default background and overlay names.
        /// </summary>
        private static Data defaultData;

        private Data data;

        /// <summary>
        /// The part of this area that changes when it is hovered or clicked/rolled
        /// </summary>
        private CIconVector overlayIcon;

        /// <summary>
        /// Receives the release point relative to this area.
        /// </summary>
        private Action<Point> action;

        /// <summary>
        /// True from a press on this area until the next release or leave. A release only fires the
        /// action while this is set, so pressing elsewhere and releasing here does nothing.
        /// </summary>
        private bool isDown;

        #endregion

        #region Constructors

        public CBaseClickArea() { }

        public CBaseClickArea(Data data)
            : base(data)
        {
            this.data = data;

            // The base constructor already filled in the background default; this call adds the
            // overlay default.
            SetAdditionalDataAttributes();
        }

        #endregion

        #region Properties

        public override bool? Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                // The base sets IsEnabled and the background icon first, so Active = false also
                // makes OnMouseLeftButtonUp skip the action.
                base.Active = value;
                
                if(this.overlayIcon != null)
                {
                    if(!value.HasValue)
                    {
                        this.overlayIcon._icon = this.data.OverlayIconName;
                        return;
                    }

                    if (value.Value)
                    {
                        this.overlayIcon._icon = !string.IsNullOrEmpty(data.ActiveOverlayIconName) ? data.ActiveOverlayIconName : data.OverlayIconName;
                        return;
                    }

                      this.overlayIcon._icon = !string.IsNullOrEmpty(data.InactiveOverlayIconName) ? data.InactiveOverlayIconName : data.OverlayIconName;
                }
            }
        }

        protected CIconVector OverlayIcon
        {
            get
            {
                return this.overlayIcon;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the default data if it has not been loaded yet.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            // The first call wins; later calls leave the default untouched.
            if (defaultData == null)
            {
                defaultData = new Data(xml);
            }
        }

        /// <summary>
        /// The base chain has already filled in the background default; this adds the overlay
        /// default, which needs LoadDesignData to have run when the overlay name is empty.
        /// </summary>
        public override void SetData(IData data)
        {
            base.SetData(data);
            this.data = data as Data;

            SetAdditionalDataAttributes();
        }

        /// <summary>
        /// The overlay is created with the background icon as its parent and the area's size, so it
        /// draws within the background.
        /// </summary>
        public virtual void run(Action<Point> action)
        {
            base.run();

            try
            {
                this.action = action;

                if (!string.IsNullOrEmpty(data.OverlayIconName))
                {
                    this.overlayIcon = CIconVector.create(data.OverlayIconName, data.Width, data.Height, this.BackgroundIcon);

                    // Hidden by default. Then we will show it when it is interacted with.
                    this.overlayIcon.Visibility = Visibility.Hidden;
                }

                // If there no action then this area doesnt do anything. This is putting this area in "inactive" mode.
                this.IsEnabled = this.action != null;

                // Each run subscribes again and clear removes one subscription per handler, so run
                // and clear must alternate to keep a single subscription.
                this.MouseLeftButtonDown += OnMouseLeftButtonDown;
                this.MouseLeftButtonUp += OnMouseLeftButtonUp;
                this.MouseLeave += OnMouseLeave;
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Releases the overlay and unhooks input before the base releases the background, because
        /// the overlay was created inside the background icon.
        /// </summary>
        public override void clear()
        {
            try
            {
                if (this.overlayIcon != null)
                {
                    this.overlayIcon.clear();
                    this.overlayIcon = null;
                }

                this.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                this.MouseLeftButtonUp -= OnMouseLeftButtonUp;
                this.MouseLeave -= OnMouseLeave;

                this.action = null;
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

        /// <summary>
        /// The overlay is optional, unlike the background icon the base resizes, so it is skipped
        /// when no overlay name was set.
        /// </summary>
        public override void Size(int width, int height)
        {
            base.Size(width, height);

            if (this.overlayIcon == null)
            {
                return;
            }

            this.overlayIcon._width = width;
            this.overlayIcon._height = height;

            this.overlayIcon.Width = width;
            this.overlayIcon.Height = height;
        }

        /// <summary>
        /// Hides CArea's version instead of overriding it, so CArea.SetData still runs only the
        /// background part.
        /// </summary>
        protected void SetAdditionalDataAttributes()
        {
            base.SetAdditionalDataAttributes();

            if (string.IsNullOrEmpty(data.OverlayIconName))
            {
                data.OverlayIconName = defaultData.OverlayIconName;
            }
        }

        #region Callbacks

        /// <summary>
        /// Shows the overlay only when it exists and is enabled; isDown is set either way, so a
        /// press still counts when there is no overlay.
        /// </summary>
        void OnMouseLeftButtonDown(object sender, MouseEventArgs args)
        {
            try
            {
                this.isDown = true;

                if (this.overlayIcon != null && overlayIcon.IsEnabled)
                {
                    this.overlayIcon.Visibility = Visibility.Visible;
                }
            }
            catch (Exception e)
            {

                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Cancels a press when the pointer leaves, so releasing outside the area never fires the
        /// action.
        /// </summary>
        void OnMouseLeave(object sender, EventArgs args)
        {
            try
            {
                if (this.isDown)
                {
                    this.isDown = false;

                    if (this.overlayIcon != null && overlayIcon.IsEnabled)
                    {
                        this.overlayIcon.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch (Exception e)
            {

                CLog.logError(this.GetType().FullName, e);
            }
        }

        void OnMouseLeftButtonUp(object sender, MouseEventArgs args)
        {
            try
            {
                if (this.isDown)
                {
                    this.isDown = false;

                    if (this.overlayIcon != null && overlayIcon.IsEnabled)
                    {
                        this.overlayIcon.Visibility = Visibility.Hidden;
                    }

                    // The position is taken relative to this area; for example, a release 10 px to
                    // the right of its left edge gives X = 10.
                    if (this.IsEnabled && this.action != null)
                    {
                        this.action(args.GetPosition(this));
                    }
                }
            }
            catch (Exception e)
            {

                CLog.logError(this.GetType().FullName, e);
            }
        }

        #endregion

        #endregion
    }
}
