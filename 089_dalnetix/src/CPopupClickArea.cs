/*
 * A rectangular button area inside a popup that shows one of four icons plus optional texts, and
 * reports presses and releases to its IPopupBase parent by key. A create overload builds it from
 * design data and applies the given key and optional text. run then creates the icons and texts as
 * children and adds the area to the parent canvas, and clear undoes this. The area has a primary
 * and a secondary state, each with its own text, text colors and pair of up and pressed icons.
 * calcDownIcon picks the visible icon from the state and whether a press is in progress, and each
 * press and release tells the parent whether the area was in its primary state.
 */
using Selsatia.Common.L10N;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace dalnetix
{
    public class CPopupClickArea : Canvas, ILocalizable
    {
        private int myKey;
        private int myLeft;
        private int myTop;
        private int myWidth;
        private int myHeight;
        private string myUpIconName;
        private string myDownIconName;
        private string mySecIconName;
        private string mySecDownIconName;
        /// <summary>
        /// Text colors for the primary and secondary states, each with a day variant; the defaults
        /// matter only once hasPrimeColor or hasSecColor is set.
        /// </summary>
        private Color myPrimeColor = Color.FromRgb(0x00, 0x00, 0x00);
        private Color myPrimeColorDay = Color.FromRgb(0xFF, 0xFF, 0xFF);
        private Color mySecColor = Color.FromRgb(0x00, 0x00, 0x00);
        private Color mySecColorDay = Color.FromRgb(0xFF, 0xFF, 0xFF);

        private IPopupBase popupParent;
        private CIconVector upIcon;
        private CIconVector downIcon;
        private CIconVector secIcon;
        private CIconVector secDownIcon;
        private bool myIsDown;
        /// <summary>
        /// myIsDown is true from a left press on the area until release or until the mouse leaves;
        /// myIsSecondary selects the secondary text, colors and icons.
        /// </summary>
        private bool myIsSecondary;
        private Canvas myParent;
        private CText myText;
        private CTextData myTextData;
        private CText myExtText;
        private CTextData myExtTextData;
        /// <summary>
        /// Texts swapped into myText on a state change; null leaves the current text in place.
        /// </summary>
        private string myPrimeText;
        private string mySecText;

        /// <summary>
        /// Set only when the non-day color is present, so a day color given alone is stored but
        /// never applied.
        /// </summary>
        private bool hasPrimeColor;
        private bool hasSecColor;

        /// <summary>
        /// Fallback used when CAlphaPopupBase has no error color: opaque red.
        /// </summary>
        private static readonly Brush DefaultErrorBackground = new SolidColorBrush(Color.FromArgb(0xFF, 0xE1, 0x00, 0x00));
        private Brush errorBackgroundBrush;
        private int errorBackgroundMargin;
        /// <summary>
        /// Returns null when no design data exists for this area. The object initializer runs after
        /// the constructor's loadData, so the passed key replaces any key from the data.
        /// </summary>
        public static CPopupClickArea create(IPopupBase _base, CPopupClickAreaData _data, Canvas _parent, int _key)
        {
            if (_data != null)
            {
                CPopupClickArea self = new CPopupClickArea(_base, _data)
                {
                    _key = _key
                };
                self.run(_parent);
                return self;
            }
            return null;
        }
        /// <summary>
        /// Also stores _text before run, while myText does not exist yet, so the text is only kept
        /// as both the primary and the secondary text.
        /// </summary>
        public static CPopupClickArea create(IPopupBase _base, CPopupClickAreaData _data, Canvas _parent,
                            int _key, string _text)
        {
            if (_data != null)
            {
                CPopupClickArea self = new CPopupClickArea(_base, _data)
                {
                    _key = _key,
                    _text = _text
                };

                self.run(_parent);

                return self;
            }
            return null;
        }

        /// <summary>
        /// Forwarded to the text; does nothing before run or after clear.
        /// </summary>
        internal bool _isInputText
        {
            set
            {
                if (myText != null)
                {
                    myText._isInputText = value;
                }
            }
        }

        public CPopupClickArea(IPopupBase _popupParent, CPopupClickAreaData _clickData)
        {
            popupParent = _popupParent;
            loadData(_clickData);
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the area stops drawing but keeps its place in layout.
        /// </summary>
        public bool _visible
        {
            get { return Visibility == System.Windows.Visibility.Visible; }
            set
            {
                if (value)
                {
                    Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Disabling dims the area and its text to half opacity. WPF delivers no mouse input to a
        /// disabled element, so no key events reach the parent while it is disabled.
        /// </summary>
        public bool _enabled
        {
            get
            {
                return IsEnabled;
            }

            set
            {
                IsEnabled = value;
                if (value)
                {
                    this.Opacity = 1.0;
                    if (myText != null)
                    {
                        myText.Opacity = 1.0;
                    }
                }
                else
                {
                    this.Opacity = 0.5;
                    if (myText != null)
                    {
                        myText.Opacity = 0.5;
                    }
                }
            }
        }
        public int _key
        {
            get { return myKey; }
            set { myKey = value; }
        }
        public bool _secState
        {
            get { return myIsSecondary; }
            set
            {
                setSecState(value);
            }
        }
        /// <summary>
        /// Sets the same text for both states, so switching state afterwards no longer changes the
        /// label.
        /// </summary>
        public string _text
        {
            set
            {
                myPrimeText = value;
                mySecText = value;

                if (myText != null)
                {
                    myText._text = value;
                }
            }
        }
        public string _extText
        {
            set
            {
                if (myExtText != null) myExtText._text = value;
            }
        }
        public int _align
        {
            set
            {
                if (null != myText) myText._align = value;
            }
        }
        /// <summary>
        /// Draws or removes a rectangle with the error brush and margin on the secondary icon only;
        /// without a secondary icon it does nothing.
        /// </summary>
        public void SetErrorState(bool error)
        {
            if (error)
            {
                secIcon?.runShape(SHAPE_TYPE.RECTANGLE,
                errorBackgroundBrush, 0, errorBackgroundMargin, true);
            }
            else
            {
                secIcon?.clearShape();
            }
        }

        /// <summary>
        /// Creates the visuals first and only then attaches the area to the parent canvas.
        /// </summary>
        public void run(Canvas _parent)
        {
            myParent = _parent;

            run();

            myParent.Children.Add(this);
        }

        /// <summary>
        /// Icons are children of this area and sized to it. Only the up icon starts visible,
        /// matching the primary, not-pressed state. Texts are created from the design data.
        /// </summary>
        private void run()
        {
            if (myUpIconName != null)
            {
                upIcon = CIconVector.create(myUpIconName, myWidth, myHeight, this);
                upIcon.Visibility = System.Windows.Visibility.Visible;
            }
            if (myDownIconName != null)
            {
                downIcon = CIconVector.create(myDownIconName, myWidth, myHeight, this);
                downIcon.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (mySecIconName != null)
            {
                secIcon = CIconVector.create(mySecIconName, myWidth, myHeight, this);
                secIcon.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (mySecDownIconName != null)
            {
                secDownIcon = CIconVector.create(mySecDownIconName, myWidth, myHeight, this);
                secDownIcon.Visibility = System.Windows.Visibility.Collapsed;
            }
            myText = CText.create(myTextData, this);
            myExtText = CText.create(myExtTextData, this);

            this.Width = myWidth;
            this.Height = myHeight;
            this.SetValue(Canvas.LeftProperty, (double)myLeft);
            this.SetValue(Canvas.TopProperty, (double)myTop);

            // A transparent brush rather than none makes the whole rectangle receive mouse input,
            // not just the drawn icons.
            this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            this.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this_MouseLeftButtonUp);
            this.MouseLeave += new System.Windows.Input.MouseEventHandler(this_MouseLeave);
        }

        /// <summary>
        /// Releases all children and handlers and removes the area from its parent. Each part is
        /// set to null, so a repeat call does nothing for it.
        /// </summary>
        public void clear()
        {
            if (myText != null)
            {
                myText.clear();
                myText = null;
            }
            if (myExtText != null)
            {
                myExtText.clear();
                myExtText = null;
            }
            if (upIcon != null)
            {
                upIcon.clear();
                upIcon = null;
            }
            if (downIcon != null)
            {
                downIcon.clear();
                downIcon = null;
            }
            if (secIcon != null)
            {
                secIcon.clear();
                secIcon = null;
            }
            if (secDownIcon != null)
            {
                secDownIcon.clear();
                secDownIcon = null;
            }
            // Removing a newly built delegate works because C# delegate equality compares the
            // target and the method.
            this.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(this_MouseLeftButtonDown);
            this.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(this_MouseLeftButtonUp);
            this.MouseLeave -= new System.Windows.Input.MouseEventHandler(this_MouseLeave);
            if (myParent != null)
            {
                myParent.Children.Remove(this);
                myParent = null;
            }
        }

        public void Localize()
        {
            myText?.Localize();
            myExtText?.Localize();
        }

        /// <summary>
        /// Acts only on a real change. Entering secondary hides both primary icons and shows the
        /// secondary one; returning to primary hides both secondary icons and shows the up icon.
        /// calcDownIcon then corrects for a press in progress: switching to secondary while held
        /// shows secDownIcon instead of secIcon, when it exists.
        /// </summary>
        private void setSecState(bool _isSecondary)
        {
            if (myIsSecondary != _isSecondary)
            {
                myIsSecondary = _isSecondary;
                if (_isSecondary)
                {
                    if (myText != null)
                    {
                        if (mySecText != null) myText._text = mySecText;
                        if (hasSecColor)
                        {
                            myText.FontColor = mySecColor;
                            myText.FontColorDay = mySecColorDay;
                        }
                    }
                    if (upIcon != null)
                    {
                        upIcon.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (downIcon != null)
                    {
                        downIcon.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (secIcon != null)
                    {
                        secIcon.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    if (myText != null)
                    {
                        if (myPrimeText != null) myText._text = myPrimeText;
                        if (hasPrimeColor)
                        {
                            myText.FontColor = myPrimeColor;
                            myText.FontColorDay = myPrimeColorDay;
                        }
                    }
                    if (secIcon != null)
                    {
                        secIcon.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (secDownIcon != null)
                    {
                        secDownIcon.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (upIcon != null)
                    {
                        upIcon.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                calcDownIcon();
            }
        }

        /// <summary>
        /// Copies design strings into fields, parsing the key only when it is non-empty and the
        /// geometry always. Any failure is logged and stops the copy, so every later field keeps
        /// its default; for example, an unparseable width leaves height, icons, texts and colors
        /// unset.
        /// </summary>
        private void loadData(CPopupClickAreaData _data)
        {
            try
            {
                if (_data.myKey != null && _data.myKey.Length > 0)
                {
                    myKey = int.Parse(_data.myKey);
                }
                myLeft = int.Parse(_data.myLeft);
                myTop = int.Parse(_data.myTop);
                myWidth = int.Parse(_data.myWidth);
                myHeight = int.Parse(_data.myHeight);
                myUpIconName = _data.myUpIconName;
                myDownIconName = _data.myDownIconName;
                mySecIconName = _data.mySecIconName;
                mySecDownIconName = _data.mySecDownIconName;
                myTextData = _data.myTextData;
                myExtTextData = _data.myExtTextData;
                myPrimeText = _data.myPrimeText;
                mySecText = _data.mySecText;
                if (_data.myColor != null)
                {
                    myPrimeColor = CTools.String2Color(_data.myColor);
                    hasPrimeColor = true;
                }
                if (_data.myColorDay != null)
                {
                    myPrimeColorDay = CTools.String2Color(_data.myColorDay);
                }
                if (_data.mySecColor != null)
                {
                    mySecColor = CTools.String2Color(_data.mySecColor);
                    hasSecColor = true;
                }
                if (_data.mySecColorDay != null)
                {
                    mySecColorDay = CTools.String2Color(_data.mySecColorDay);
                }

                // The error brush comes from a color string shared through CAlphaPopupBase when
                // one is set. The margin is taken only when positive; otherwise it stays 0.
                if (CAlphaPopupBase.ErrorBackgroundColor != null)
                {
                    errorBackgroundBrush =
                    new BrushConverter().ConvertFromString(
                        CAlphaPopupBase.ErrorBackgroundColor) as Brush;
                }
                else
                {
                    errorBackgroundBrush = DefaultErrorBackground;
                }
                if (CAlphaPopupBase.ErrorBackgroundMargin > 0)
                {
                    errorBackgroundMargin = CAlphaPopupBase.ErrorBackgroundMargin;
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Starts a press and notifies the parent at once with the key and whether the area is in
        /// its primary state.
        /// </summary>
        private void this_MouseLeftButtonDown(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.myIsDown = true;
            popupParent.onKeyDown(myKey, !myIsSecondary);
            calcDownIcon();
        }
        /// <summary>
        /// Leaving while pressed cancels the press without a key-up, so dragging off the area
        /// aborts the click.
        /// </summary>
        private void this_MouseLeave(object sender, EventArgs e)
        {
            if (this.myIsDown)
            {
                this.myIsDown = false;
                calcDownIcon();
            }
        }
        /// <summary>
        /// Only a release that follows a press begun on this area reaches the parent. The icon is
        /// restored before onKeyUp, so it already shows its up look if the parent hides or clears
        /// the popup there.
        /// </summary>
        private void this_MouseLeftButtonUp(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.myIsDown)
            {
                this.myIsDown = false;
                calcDownIcon();
                popupParent.onKeyUp(myKey, !myIsSecondary);
            }
        }

        /// <summary>
        /// Shows the pressed icon of the current state while myIsDown, and its up icon otherwise.
        /// If a state has no pressed icon, a press leaves the up icon as it was.
        /// </summary>
        private void calcDownIcon()
        {
            if (this.myIsSecondary)
            {
                if (this.myIsDown)
                {
                    if (secDownIcon != null)
                    {
                        if (secIcon != null)
                        {
                            secIcon.Visibility = System.Windows.Visibility.Hidden;
                        }
                        secDownIcon.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    if (secIcon != null)
                    {
                        secIcon.Visibility = System.Windows.Visibility.Visible;
                    }
                    if (secDownIcon != null)
                    {
                        secDownIcon.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
            else
            {
                if (this.myIsDown)
                {
                    if (downIcon != null)
                    {
                        if (upIcon != null)
                        {
                            upIcon.Visibility = System.Windows.Visibility.Hidden;
                        }
                        downIcon.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    if (upIcon != null)
                    {
                        upIcon.Visibility = System.Windows.Visibility.Visible;
                    }
                    if (downIcon != null)
                    {
                        downIcon.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
        }
    }
}
