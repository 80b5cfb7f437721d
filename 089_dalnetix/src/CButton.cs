/*
 * Builds two clickable canvas controls that respond to the left mouse button. CButton takes its
 * position and size from a CButtonData record when constructed; a run overload then stores the
 * click callbacks, attaches the button to a parent canvas, builds its up, down and inactive icons
 * and its text label, and hooks the mouse handlers. Mouse events update isDown and call
 * setBtnState, which shows one icon. A DispatcherTimer turns a held press into either one long
 * click or a run of faster and faster short clicks. CClickArea, built from strings read by
 * CClickAreaData, passes the pointer position of each completed press to one callback, and clear
 * on both controls undoes what run set up.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using dalnetix.UI.Extension;

namespace dalnetix
{
    /// <summary>
    /// The button is a transparent canvas holding its icons and label, and it stays a child of the
    /// canvas given to run until clear removes it. Short and long clicks can each have a plain
    /// callback, a key callback or both; the key callback gets back the int that was stored with
    /// it.
    /// </summary>
    public class CButton : Canvas
    {
        /// <summary>
        /// With the key form, one handler can serve several buttons and tell them apart by the int
        /// it receives.
        /// </summary>
        public delegate void DelegateOnClick();
        public delegate void DelegateOnClickKey(int _key);

        /// <summary>
        /// SetIcons joins these to a base name; for "play" they give "play.xaml", "play_down.xaml"
        /// and "play_inactive.xaml".
        /// </summary>
        private const string IconDownSuffix = "down";
        private const string IconInactiveSuffix = "inactive";
        private const string SuffixSeparator = "_";
        private const string IconExtension = ".xaml";

        /// <summary>
        /// clickShort calls the key callback first and then the plain one, skipping any that is
        /// null; the long-click fields below are used the same way by clickLong.
        /// </summary>
        private DelegateOnClickKey onShortClickKey = null;
        private DelegateOnClick onShortClick = null;
        private int clickKeyShort = 0;

        private DelegateOnClickKey onLongClickKey = null;
        private DelegateOnClick onLongClick = null;
        private int clickKeyLong = 0;

        private int myLeft;
        private int myTop;
        private int myWidth;
        private int myHeight;
        /// <summary>
        /// run and setBtnState read icon, label and text colour data from this record; clear sets
        /// it back to null.
        /// </summary>
        private CButtonData myButtonData = null;
        /// <summary>
        /// isDown is true from an accepted mouse-down until the next mouse-up or mouse-leave; it
        /// selects the down icon and lets timer ticks fire clicks.
        /// </summary>
        protected bool isDown = false;

        /// <summary>
        /// When isActive is false, mouse-down is ignored and setBtnState shows the inactive icon,
        /// or the up icon if there is none.
        /// </summary>
        protected bool isActive = true;
        private bool canRepeat = false;

        /// <summary>
        /// When hasLongClick is set, the first timer tick of a held press fires one long click
        /// instead of repeating. Only a create overload or the run overload with plain long-click
        /// callbacks sets it; the run overload with long-click key callbacks leaves it unchanged.
        /// </summary>
        private bool hasLongClick = false;

        /// <summary>
        /// Any of these icons can be null when the data defines none.
        /// </summary>
        private CIconVector iconUp = null;
        private CText btnText = null;
        private CIconVector iconDown = null;
        private CIconVector iconInactive = null;

        private Canvas myParent = null;


        /// <summary>
        /// Press-and-hold timing in milliseconds: the first tick comes init_delay after mouse-down,
        /// and later gaps start at repeat_delay and shrink through dynamic_delay. isRepeating
        /// records that the timer already clicked during this press, so mouse-up does not click
        /// again.
        /// </summary>
        DispatcherTimer myRepeatTimer = null;
        int init_delay = 800;
        int repeat_delay = 300;
        int dynamic_delay;
        bool isRepeating = false;

        /// <summary>
        /// Icon and DownIcon read and replace the file name of the up or down icon; they throw if
        /// run created no such icon.
        /// </summary>
        public string Icon
        {
            get { return GetIcon(); }
            set { SetIcon(value); }
        }

        public string DownIcon
        {
            get { return GetDownIcon(); }
            set { SetDownIcon(value); }
        }

        /// <summary>
        /// Bit flags that choose which icons SetIcons renames; All combines all three.
        /// </summary>
        [Flags]
        public enum IconTypes : byte
        {
            None = 0,
            Up = 1,
            Down = 2,
            Inactive = 4,
            All = Up | Down | Inactive
        }

        /// <summary>
        /// Every create overload returns null and builds nothing when the data is null; otherwise
        /// it constructs the button and runs it on the parent.
        /// </summary>
        public static CButton create(CButtonData _data, Canvas _parent, DelegateOnClick _onClick)
        {
            if (_data != null)
            {
                CButton control = new CButton(_data);
                control.run(_parent, _onClick);

                return control;
            }

            return null;
        }

        public static CButton create(CButtonData _data, Canvas _parent, DelegateOnClickKey _onClick, int _key)
        {
            if (_data != null)
            {
                CButton control = new CButton(_data);
                control.run(_parent, _onClick, _key);

                return control;
            }

            return null;
        }

        public static CButton create(CButtonData _data, Canvas _parent, DelegateOnClickKey _onClick, int _key, bool _canRepeat)
        {
            if (_data != null)
            {
                CButton control = new CButton(_data);
                control.run(_parent, _onClick, _key);
                control.canRepeat = _canRepeat;

                return control;
            }

            return null;
        }

        /// <summary>
        /// hasLongClick is set here because the run overload called below does not set it, and
        /// without it the timer never calls clickLong.
        /// </summary>
        public static CButton create(CButtonData _data, Canvas _parent,
            DelegateOnClickKey _onShortClick, int _keyShort,
            DelegateOnClickKey _onLongClick, int _keyLong)
        {
            if (_data != null)
            {
                CButton control = new CButton(_data);
                control.hasLongClick = _onLongClick != null;
                control.run(_parent, _onShortClick, _keyShort, _onLongClick, _keyLong);

                return control;
            }

            return null;
        }

        /// <summary>
        /// A fully transparent brush, unlike no background, makes the whole canvas area
        /// hit-testable, so clicks between the icons still reach the button. The timer starts
        /// disabled and only mouse-down enables it.
        /// </summary>
        public CButton(CButtonData _btnData)
        {
            this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            loadData(_btnData);

            myRepeatTimer = new DispatcherTimer();
            myRepeatTimer.Tick += new EventHandler(onRepeatTimer);
            myRepeatTimer.IsEnabled = false;
        }

        /// <summary>
        /// Hiding uses Visibility.Hidden, not Collapsed; the getter returns true only for Visible.
        /// </summary>
        public bool _visible
        {
            get { return this.Visibility == Visibility.Visible; }
            set
            {
                if (value)
                    this.Visibility = Visibility.Visible;
                else
                    this.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// A change redraws the icons and text colours; setting the value the button already has
        /// does nothing.
        /// </summary>
        public bool _active
        {
            get
            {
                return isActive;
            }
            set
            {
                try
                {
                    if (isActive != value)
                    {
                        isActive = value;
                        setBtnState();
                    }
                }
                catch (Exception ex)
                {
                    CLog.logError(this.GetType().FullName, ex);
                }
            }
        }

        public string _text
        {
            get
            {
                if (btnText != null)
                {
                    return btnText._text;
                }

                return null;
            }
            set
            {
                if (btnText != null)
                {
                    btnText._text = value;
                }
            }
        }

        /// <summary>
        /// Disabling dims the button to opacity 0.2 and makes it inactive. The getter compares
        /// Opacity with exactly 1, so any other opacity reads as disabled.
        /// </summary>
        public bool _enabled
        {
            get
            {
                return this.Opacity == 1;
            }

            set
            {
                this.Opacity = value ? 1 : 0.2;
                _active = value;
            }
        }

        /// <summary>
        /// Both frame setters draw a rectangle shape on the up icon and differ only in the first
        /// SetColor argument: 100 here, 210 in framed_selected. Setting false removes the shape.
        /// Both throw when there is no up icon.
        /// </summary>
        public bool framed
        {
            set
            {
                if (value)
                {
                    iconUp.runShape(SHAPE_TYPE.RECTANGLE, 5, 0, false);
                    iconUp.myShape.SetColor(100, 133, 255, 133);
                } else {
                    iconUp.clearShape();
                }
            }
        }

        public bool framed_selected
        {
            set
            {
                if (value)
                {
                    iconUp.runShape(SHAPE_TYPE.RECTANGLE, 5, 0, false);
                    iconUp.myShape.SetColor(210, 133, 255, 133);
                } else {
                    iconUp.clearShape();
                }
            }
        }

        /// <summary>
        /// Position and size arrive as strings and go through int.Parse. A missing or non-numeric
        /// value throws and is logged, and myButtonData stays null. run then still adds the button
        /// to its parent, but it logs a failure while building icons and registers no mouse
        /// handlers.
        /// </summary>
        private void loadData(CButtonData _data)
        {
            try
            {
                myLeft = int.Parse(_data.myLeft);
                myTop = int.Parse(_data.myTop);
                myWidth = int.Parse(_data.myWidth);
                myHeight = int.Parse(_data.myHeight);

                FrameworkElementExtensions.Width(this, myWidth);
                FrameworkElementExtensions.Height(this, myHeight);
                this.Left(myLeft);
                this.Top(myTop);

                myButtonData = _data;
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// These overloads only store callbacks, keys and flags and then call run(Canvas), which
        /// does the building; the button does not react to clicks until one of them runs.
        /// </summary>
        public void run(Canvas _parent, DelegateOnClick _onClick)
        {
            onShortClick = _onClick;
            run(_parent);
        }

        public void run(Canvas _parent, DelegateOnClick _onClick, bool _canRepeat)
        {
            onShortClick = _onClick;
            canRepeat = _canRepeat;
            run(_parent);
        }

        public void run(Canvas _parent, DelegateOnClick _onShortClick, DelegateOnClick _onLongClick)
        {
            onShortClick = _onShortClick;
            onLongClick = _onLongClick;
            hasLongClick = _onLongClick != null;

            run(_parent);
        }

        public void run(Canvas _parent, DelegateOnClickKey _onClick, int _key)
        {
            onShortClickKey = _onClick;
            clickKeyShort = _key;
            run(_parent);
        }

        public void run(Canvas _parent, DelegateOnClickKey _onClick, int _key, bool _canRepeat)
        {
            onShortClickKey = _onClick;
            clickKeyShort = _key;
            canRepeat = _canRepeat;
            run(_parent);
        }

        public void run(Canvas _parent, DelegateOnClickKey _onShortClick, int _keyShort, DelegateOnClickKey _onLongClick, int _keyLong)
        {
            onShortClickKey = _onShortClick;
            clickKeyShort = _keyShort;

            onLongClickKey = _onLongClick;
            clickKeyLong = _keyLong;

            run(_parent);
        }

        /// <summary>
        /// The button joins the parent before the try block, so it stays attached even if building
        /// fails. Icons start collapsed, and setBtnState must run after all three exist because it
        /// reveals the one that fits the current state. Handlers are registered last, so a build
        /// failure leaves the button without them.
        /// </summary>
        protected void run(Canvas _parent)
        {
            myParent = _parent;
            myParent.Children.Add(this);

            try
            {
                iconUp = CIconVector.create(myButtonData.iconUpData, this);
                if (iconUp != null)
                    iconUp.Visibility = Visibility.Collapsed;

                iconDown = CIconVector.create(myButtonData.iconDownData, this);
                if (iconDown != null)
                    iconDown.Visibility = Visibility.Collapsed;

                iconInactive = CIconVector.create(myButtonData.iconInactiveData, this);
                if (iconInactive != null)
                    iconInactive.Visibility = Visibility.Collapsed;

                btnText = CText.create(myButtonData.textData, this);

                setBtnState();

                RegisterMouseEventHandlers();
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        protected virtual void RegisterMouseEventHandlers()
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler(btn_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(btn_MouseLeftButtonUp);
            this.MouseLeave += new MouseEventHandler(btn_MouseLeave);
            this.MouseEnter += new MouseEventHandler(btn_MouseEnter);
        }

        /// <summary>
        /// Stops and drops the timer, unsubscribes the four handlers, clears the icons and label
        /// and detaches from the parent. Unsubscribing with new delegate instances works because
        /// delegates to the same method on the same object compare equal. With the timer null,
        /// later mouse-downs skip the timer code.
        /// </summary>
        public virtual void clear()
        {
            try
            {
                if (myRepeatTimer != null)
                {
                    myRepeatTimer.Stop();
                    myRepeatTimer = null;
                }

                this.MouseLeftButtonDown -= new MouseButtonEventHandler(btn_MouseLeftButtonDown);
                this.MouseLeftButtonUp -= new MouseButtonEventHandler(btn_MouseLeftButtonUp);
                this.MouseLeave -= new MouseEventHandler(btn_MouseLeave);
                this.MouseEnter -= new MouseEventHandler(btn_MouseEnter);

                if (iconUp != null)
                {
                    iconUp.clear();
                    iconUp = null;
                }

                if (iconDown != null)
                {
                    iconDown.clear();
                    iconDown = null;
                }

                if (iconInactive != null)
                {
                    iconInactive.clear();
                    iconInactive = null;
                }

                if (btnText != null)
                {
                    btnText.clear();
                    btnText = null;
                }

                if (myParent != null)
                {
                    myParent.Children.Remove(this);
                    myParent = null;
                }

                myButtonData = null;
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void SetIcons(string name)
        {
            SetIcons(name, IconTypes.All);
        }

        /// <summary>
        /// An icon is renamed only when its flag is set and the icon exists. Example: with Up |
        /// Down and "play", the up icon gets "play.xaml" and the down icon "play_down.xaml", and
        /// the inactive icon is left alone.
        /// </summary>
        public void SetIcons(string name, IconTypes types)
        {
            if ((types & IconTypes.Up) == IconTypes.Up && iconUp != null)
            {
                iconUp._icon = name + IconExtension;
            }

            if ((types & IconTypes.Down) == IconTypes.Down && iconDown != null)
            {
                iconDown._icon = name + SuffixSeparator + IconDownSuffix + IconExtension;
            }

            if ((types & IconTypes.Inactive) == IconTypes.Inactive && iconInactive != null)
            {
                iconInactive._icon = name + SuffixSeparator + IconInactiveSuffix + IconExtension;
            }
        }

        private void clickShort()
        {
            if (onShortClickKey != null)
                onShortClickKey(clickKeyShort);
            if (onShortClick != null)
                onShortClick();
        }

        private void clickLong()
        {
            if (onLongClickKey != null)
                onLongClickKey(clickKeyLong);
            if (onLongClick != null)
                onLongClick();
        }

        /// <summary>
        /// The interval is taken from dynamic_delay before it shrinks. After the first tick at 800
        /// ms the next gap is 300 and dynamic_delay becomes 280, then the gaps run 280, 260 and so
        /// on. The tenth tick brings dynamic_delay to the floor of 100, and it stays there.
        /// </summary>
        void onRepeatTimer(object sender, EventArgs e)
        {
            myRepeatTimer.Interval = new TimeSpan(0, 0, 0, 0, dynamic_delay);

            // A long click ends the timer's work for this press: the timer stops after one call,
            // and isRepeating keeps the mouse-up that follows from also firing a short click.
            if (isDown && hasLongClick)
            {
                isRepeating = true;
                myRepeatTimer.IsEnabled = false;
                clickLong();
                return;
            }

            // This branch runs only when canRepeat enabled the timer without a long click;
            // isRepeating stops the release from adding one more click.
            if (isDown)
            {
                dynamic_delay -= 20;
                if (dynamic_delay <= 100)
                {
                    dynamic_delay = 100;
                }

                isRepeating = true;
                clickShort();
            }
        }

        /// <summary>
        /// Leaving cancels the press: after it, mouse-up does not click, and any timer ticks that
        /// still arrive find isDown false and fire nothing.
        /// </summary>
        private void btn_MouseLeave(object sender, MouseEventArgs args)
        {
            try
            {
                if (isDown)
                {
                    isDown = false;
                    setBtnState();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Marking the event handled stops it bubbling to parent elements. Release fires a short
        /// click only if this button saw the press and the timer has not already clicked during it.
        /// </summary>
        private void btn_MouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            try
            {
                args.Handled = true;

                if (isDown)
                {
                    isDown = false;
                    setBtnState();

                    if (myRepeatTimer != null)
                        myRepeatTimer.IsEnabled = false;

                    if (!isRepeating)
                    {
                        clickShort();
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// An inactive button still marks the press handled but otherwise ignores it. For an active
        /// button the timer is armed for init_delay, and it is enabled only for repeating or a long
        /// click; in all other cases the click happens on release alone.
        /// </summary>
        private void btn_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            try
            {
                args.Handled = true;
                if (isActive)
                {
                    isRepeating = false;
                    isDown = true;
                    setBtnState();

                    if (myRepeatTimer != null)
                    {
                        dynamic_delay = repeat_delay;
                        myRepeatTimer.Interval = myRepeatTimer.Interval = new TimeSpan(0, 0, 0, 0, init_delay);
                        myRepeatTimer.IsEnabled = this.canRepeat || this.hasLongClick;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Only redraws and does not restore isDown, so coming back in with the button still held
        /// after leaving shows the up icon, and the release does not click.
        /// </summary>
        private void btn_MouseEnter(object sender, MouseEventArgs args)
        {
            try
            {
                args.Handled = true;
                if ((isActive) && (args.LeftButton == MouseButtonState.Pressed))
                {
                    setBtnState();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// All icons are hidden first so that one at most is shown, chosen in order: active and
        /// pressed with a down icon shows it, any other active state shows the up icon, and an
        /// inactive button shows the inactive icon or falls back to the up icon.
        /// </summary>
        protected void setBtnState()
        {
            try
            {
                if (iconUp != null)
                    iconUp.Visibility = Visibility.Hidden;

                if (iconDown != null)
                    iconDown.Visibility = Visibility.Hidden;

                if (iconInactive != null)
                    iconInactive.Visibility = Visibility.Hidden;

                if (isActive)
                {
                    if ((isDown) && (iconDown != null))
                        iconDown.Visibility = Visibility.Visible;
                    else if (iconUp != null)
                        iconUp.Visibility = Visibility.Visible;
                }
                else if (iconInactive != null)
                    iconInactive.Visibility = Visibility.Visible;
                else if (iconUp != null)
                    iconUp.Visibility = Visibility.Visible;

                // Text colours change only when the data gives different active and inactive
                // colours; when those match, the normal and day colours are both left alone even
                // if the day colours differ.
                if (btnText != null)
                {
                    if (myButtonData.txtColorActive != myButtonData.txtColorInactive)
                    {
                        if (isActive)
                        {
                            btnText.FontColor = myButtonData.txtColorActive;
                            btnText.FontColorDay = myButtonData.txtColorActiveDay;
                        }
                        else
                        {
                            btnText.FontColor = myButtonData.txtColorInactive;
                            btnText.FontColorDay = myButtonData.txtColorInactiveDay;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        private string GetIcon()
        {
            return iconUp._icon;
        }

        private void SetIcon(String value)
        {
            iconUp._icon = value;
        }

        private string GetDownIcon()
        {
            return iconDown._icon;
        }

        private void SetDownIcon(String value)
        {
            iconDown._icon = value;
        }
    }
    /// <summary>
    /// Keeps the attribute strings of the reader's current element, and missing attributes stay
    /// null. Each numeric property parses again on every read and gives 0 for a null or non-numeric
    /// value, because int.TryParse sets its output to 0 when it fails.
    /// </summary>
    public class CClickAreaData
    {
        internal string myLeft;
        internal string myTop;
        internal string myWidth;
        internal string myHeight;
        internal string myIconDownName;

        public int Left
        {
            get { int val=0; int.TryParse(myLeft, out val); return val; }
        }

        public int Top
        {
            get { int val=0; int.TryParse(myTop, out val); return val; }
        }

        public int Width
        {
            get { int val=0; int.TryParse(myWidth, out val); return val; }
        }

        public int Height
        {
            get { int val=0; int.TryParse(myHeight, out val); return val; }
        }

        public CClickAreaData(XmlReader _xml)
        {
            loadXmlData(_xml);
        }

        private void loadXmlData(XmlReader _xml)
        {
            myLeft = _xml.GetAttribute("left");
            myTop = _xml.GetAttribute("top");
            myWidth = _xml.GetAttribute("width");
            myHeight = _xml.GetAttribute("height");

            myIconDownName = _xml.GetAttribute("ico_down");
        }
    }
    /// <summary>
    /// A transparent rectangle that reports where a completed press happened, with an optional
    /// pressed icon shown while held. Unlike CButton, it does not mark mouse events handled, so
    /// they go on to parent elements.
    /// </summary>
    public class CClickArea : Canvas
    {
        public delegate void DelegateOnClick(Point _pos);

        DateTime myDownTime = DateTime.Now;

        CIconVector downIcon = null;
        string myIconDownName = null;
        bool myIsDown = false;
        DelegateOnClick myOnClick = null;
        int myLeft;
        int myTop;
        int myWidth;
        int myHeight;

        /// <summary>
        /// Active controls the callback and also enables or disables the pressed icon, so an
        /// inactive area shows no pressed feedback.
        /// </summary>
        bool active = true;

        public CClickArea(CClickAreaData _data)
        {
            loadData(_data);
        }

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;

                if (downIcon != null)
                {
                    downIcon.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// TryParse turns bad or missing geometry into 0 rather than throwing, and the transparent
        /// background makes the whole area hit-testable.
        /// </summary>
        private void loadData(CClickAreaData _data)
        {
            try
            {
                int.TryParse(_data.myLeft, out myLeft);
                int.TryParse(_data.myTop, out myTop);
                int.TryParse(_data.myWidth, out myWidth);
                int.TryParse(_data.myHeight, out myHeight);
                myIconDownName = _data.myIconDownName;

                this.Width = myWidth;
                this.Height = myHeight;

                this.SetValue(Canvas.LeftProperty, (double)myLeft);
                this.SetValue(Canvas.TopProperty, (double)myTop);

                this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// The pressed icon is built at the area's full size and starts collapsed. Handlers are
        /// attached after it, so a failure building the icon leaves the area without them.
        /// </summary>
        public void run(DelegateOnClick _onClick)
        {
            try
            {
                myOnClick = _onClick;

                if (myIconDownName != null)
                {
                    downIcon = CIconVector.create(myIconDownName, myWidth, myHeight, this);
                    downIcon.Visibility = Visibility.Collapsed;
                }

                this.MouseLeftButtonDown += new MouseButtonEventHandler(this_MouseLeftButtonDown);
                this.MouseLeftButtonUp += new MouseButtonEventHandler(this_MouseLeftButtonUp);
                this.MouseLeave += new MouseEventHandler(this_MouseLeave);
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Removes the icon, handlers and callback set by run.
        /// </summary>
        public void clear()
        {
            try
            {
                if (downIcon != null)
                {
                    downIcon.clear();
                    downIcon = null;
                }

                this.MouseLeftButtonDown -= new MouseButtonEventHandler(this_MouseLeftButtonDown);
                this.MouseLeftButtonUp -= new MouseButtonEventHandler(this_MouseLeftButtonUp);
                this.MouseLeave -= new MouseEventHandler(this_MouseLeave);

                myOnClick = null;
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// The cast cuts off fractions: a size of 120.9 by 40.5 becomes 120 by 40.
        /// </summary>
        public void Size(Size size)
        {
            Size((int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// Keeps the stored size, the element size and the pressed icon's own size fields the same.
        /// </summary>
        public void Size(int width, int height)
        {
            myWidth = width;
            myHeight = height;
            this.Width = width;
            this.Height = height;
            if (downIcon != null)
            {
                downIcon._width = width;
                downIcon._height = height;
                downIcon.Width = width;
                downIcon.Height = height;
            }
        }

        /// <summary>
        /// A press is recorded even while the area is inactive; mouse-up then clears it without
        /// calling back.
        /// </summary>
        private void this_MouseLeftButtonDown(object sender, MouseEventArgs args)
        {
            try
            {
                myIsDown = true;
                if (downIcon != null && downIcon.IsEnabled)
                {
                    downIcon.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        private void this_MouseLeave(object sender, EventArgs args)
        {
            try
            {
                if (myIsDown)
                {
                    myIsDown = false;
                    
                    if (downIcon != null && downIcon.IsEnabled)
                    {
                        downIcon.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }

        }

        /// <summary>
        /// The position is measured from this area's top-left corner. Nothing fires unless the
        /// press started here with no mouse-leave since.
        /// </summary>
        private void this_MouseLeftButtonUp(object sender, MouseEventArgs args)
        {
            try
            {
                if (myIsDown)
                {
                    myIsDown = false;

                    if (downIcon != null && downIcon.IsEnabled)
                    {
                        downIcon.Visibility = Visibility.Collapsed;
                    }

                    if (active)
                    {
                        if (myOnClick != null)
                        {
                            myOnClick(args.GetPosition(this));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }
    }
}
