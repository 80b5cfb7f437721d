/*
 * Builds a clickable popup button as a transparent WPF Canvas from a CPopupDesignButtonData record
 * and reports presses to its IPopupBase owner. The constructor copies geometry, icon names and
 * text layouts out of the record. run then creates the background, a hidden press overlay and the
 * optional symbol, caption and stamping children, places itself on the parent canvas and
 * subscribes the mouse handlers; clear undoes all of that. Selected, Enabled, RGBMarker, Stamping
 * and ShapeType store their value and also push it into whichever child visuals already exist, so
 * setting most of them before run only records the value; Stamping is re-applied when run builds
 * the stamping text. A press followed by a release on the button calls onKeyUp with the button's
 * Key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;

namespace dalnetix.UI.Components
{
    public sealed class CPopupDesignButton : Canvas
    {
        /// <summary>
        /// Receives onKeyUp when an enabled button is pressed and then released.
        /// </summary>
        private IPopupBase popupParent;
        /// <summary>
        /// Canvas that run(Canvas) added this button to; clear removes the button from it and
        /// resets this field to null.
        /// </summary>
        private Canvas parent;

        /// <summary>
        /// True between a left press on the button and the matching release or mouse leave. A
        /// release counts as a click only while it is set.
        /// </summary>
        private bool isDown;
        private bool selected;
        private bool enabled;
        private int key;
        private int left;
        private int top;
        private int width;
        private int height;
        /// <summary>
        /// Selects which children run builds. A value of 2 or more adds the symbol icon, and 1 or 3
        /// adds the caption text, so 3 gets both and 0 gets neither.
        /// </summary>
        private int buttonType;
        private string nameBG;
        private string nameAlternativeBG;
        private string nameSelected;
        private string nameOverlay;
        private string nameSymbol;
        private string text;
        private string stamping;
        private CIconVectorData iconSymbolData;
        private CIconVector iconBG;
        private CIconVector iconOverlay;
        private CIconVector iconSymbol;
        private CTextData txtCaptionData;
        private CTextData txtStampingData;
        private CText txtCaption;
        private CText txtStamping;
        /// <summary>
        /// Null means no marker colour, and SetRGBMarker then makes the background shape
        /// transparent.
        /// </summary>
        private Data.RGBValue rgbMarker = null;
        private SHAPE_TYPE shapeType;

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.SetEnabled(value); }
        }

        public int Top
        {
            get { return this.top; }
            set { this.setTop(value); }
        }

        public int Left
        {
            get { return this.left; }
            set { this.setLeft(value); }
        }

        public bool Selected
        {
            get { return this.selected; }
            set { this.setSelected(value); }
        }

        public string AlternativeBG
        {
            get { return this.nameAlternativeBG; }
            set { this.nameAlternativeBG = value; }
        }

        public Data.RGBValue RGBMarker
        {
            get { return this.rgbMarker; }
            set { this.SetRGBMarker(value); }
        }

        public string Stamping
        {
            get { return this.stamping; }
            set { this.SetStamping(value); }
        }

        public SHAPE_TYPE ShapeType
        {
            get { return this.shapeType; }
            set { this.SetShapeType(value); }
        }

        public int Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        /// <summary>
        /// Key is assigned in the initializer before run. ShapeType is set only after run, because
        /// SetShapeType can reach iconBG.myShape only once run has created iconBG. Returns null and
        /// builds nothing when the data record is null.
        /// </summary>
        public static CPopupDesignButton create(IPopupBase _base,
                                   CPopupDesignButtonData _data,
                                   System.Windows.Controls.Canvas _parent,
                                   int _key,
                                   SHAPE_TYPE _shapetype)
        {
            if (_data != null)
            {
                CPopupDesignButton _button = new CPopupDesignButton(_base, _data) { Key = _key };
                _button.run(_parent);
                _button.ShapeType = _shapetype;
                return _button;
            }
            return null;
        }

        /// <summary>
        /// Same as the other overload, but ShapeType keeps its default value.
        /// </summary>
        public static CPopupDesignButton create(IPopupBase _base,
                                    CPopupDesignButtonData _data,
                                    System.Windows.Controls.Canvas _parent,
                                    int _key)
        {
            if (_data != null)
            {
                CPopupDesignButton _button = new CPopupDesignButton(_base, _data) { Key = _key };
                _button.run(_parent);
                return _button;
            }
            return null;
        }

        /// <summary>
        /// Buttons start released and enabled. loadData copies the record, but no visuals are
        /// created until run.
        /// </summary>
        public CPopupDesignButton(IPopupBase _popupParent, CPopupDesignButtonData _data)
        {
            this.isDown = false;
            this.enabled = true;
            this.popupParent = _popupParent;
            this.loadData(_data);
        }

        public static string GetClassName()
        {
            return typeof(CPopupDesignButton).FullName;
        }

        /// <summary>
        /// False uses Hidden rather than Collapsed, so the button stops rendering but keeps its
        /// place in the parent's layout.
        /// </summary>
        public bool _visible
        {
            get
            {
                return (this.Visibility == System.Windows.Visibility.Visible);
            }
            set
            {
                if (value)
                {
                    this.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Children are built and mouse handlers hooked before the button is added to the parent
        /// canvas.
        /// </summary>
        public void run(System.Windows.Controls.Canvas _parent)
        {
            this.parent = _parent;
            this.run();
            this.parent.Children.Add(this);
        }

        private void run()
        {
            // Background and overlay are created only when missing, so a repeated run keeps the
            // existing icons.
            if (this.iconBG == null)
            {
                this.iconBG = CIconVector.create(this.nameBG, this.width, this.height, this);
                this.iconBG.Visibility = Visibility.Visible;
            }
            if (this.iconOverlay == null)
            {
                this.iconOverlay = CIconVector.create(this.nameOverlay, this.width, this.height, this);
                // The overlay stays hidden until a left press on an enabled button shows it.
                this.iconOverlay.Visibility = Visibility.Hidden;
            }
            if (this.buttonType >= 2)
            {
                // The symbol is laid out from iconSymbolData and then given the symbol name from
                // the record.
                this.iconSymbol = CIconVector.create(this.iconSymbolData, this);
                this.iconSymbol._icon = this.nameSymbol;
            }
            if (this.buttonType == 1 || this.buttonType == 3)
            {
                this.txtCaption = CText.create(this.txtCaptionData, this);
                this.txtCaption.run();
            }
            // Assigning Stamping again pushes the text stored by loadData into the newly created
            // stamping text through SetStamping.
            if (this.txtStampingData != null)
            {
                this.txtStamping = CText.create(this.txtStampingData, this);
                this.txtStamping.run();
                this.Stamping = this.stamping;
            }
            // With neither a symbol nor a caption, for example buttonType 0, the background is
            // drawn as a shape instead. ShapeType still holds its default here when create's first
            // overload is used; that overload sets the real shape type afterwards.
            if (this.iconSymbol == null && this.txtCaption == null)
            {
                this.iconBG.runShape(this.ShapeType, Brushes.Blue, 1, 2, true);
            }
            this.Width = width;
            this.Height = height;
            this.SetValue(Canvas.LeftProperty, (double)left);
            this.SetValue(Canvas.TopProperty, (double)top);
            // A fully transparent brush makes the whole canvas area hit-testable, unlike a null
            // background. Clicks that land between the children therefore still reach the mouse
            // handlers.
            this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            this.MouseLeftButtonDown += this_MouseLeftButtonDown;
            this.MouseLeftButtonUp += this_MouseLeftButtonUp;
            this.MouseLeave += this_MouseLeave;
        }

        /// <summary>
        /// Tears down every child created by run, unsubscribes the handlers and detaches from the
        /// parent. Each step is skipped when its field is already null.
        /// </summary>
        public void clear()
        {
            if (this.iconBG != null)
            {
                this.iconBG.clear();
                this.iconBG = null;
            }
            if (this.iconOverlay != null)
            {
                this.iconOverlay.clear();
                this.iconOverlay = null;
            }
            if (this.iconSymbol != null)
            {
                this.iconSymbol.clear();
                this.iconSymbol = null;
            }
            if (this.txtCaption != null)
            {
                this.txtCaption.clear();
                this.txtCaption = null;
            }
            if (this.txtStamping != null)
            {
                this.txtStamping.clear();
                this.txtStamping = null;
            }
            this.MouseLeftButtonDown -= this_MouseLeftButtonDown;
            this.MouseLeftButtonUp -= this_MouseLeftButtonUp;
            this.MouseLeave -= this_MouseLeave;
            if (this.parent != null)
            {
                this.parent.Children.Remove(this);
                this.parent = null;
            }
        }

        /// <summary>
        /// int.Parse throws on a missing or non-numeric value. The exception is logged, and every
        /// field after the failing one keeps its default. For example, a bad myWidth leaves left
        /// and top set, but width, height, the icon names and buttonType stay zero or null.
        /// </summary>
        private void loadData(CPopupDesignButtonData _data)
        {
            try
            {
                this.left = int.Parse(_data.myLeft);
                this.top = int.Parse(_data.myTop);
                this.width = int.Parse(_data.myWidth);
                this.height = int.Parse(_data.myHeight);
                this.nameBG = _data.myBackgroundIcon;
                this.nameOverlay = _data.myOverlayIcon;
                this.nameSymbol = _data.SymbolName;
                this.nameSelected = _data.SelectedIconName;
                this.iconSymbolData = _data.iconData;
                this.text = _data.Text;
                this.txtCaptionData = _data.textData;
                this.txtStampingData = _data.textStampingData;
                this.stamping = _data.stamping;
                // Goes through the AlternativeBG property, which only stores the name.
                this.AlternativeBG = _data.alternativeBG;
                this.buttonType = _data.ButtonType;
            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Receives the int from Left and writes both the int field and the Canvas.Left attached
        /// value, so the two stay in step.
        /// </summary>
        private void setLeft(double value)
        {
            this.left = (int)value;
            this.SetValue(Canvas.LeftProperty, value);
        }

        private void setTop(double value)
        {
            this.top = (int)value;
            this.SetValue(Canvas.TopProperty, value);
        }

        /// <summary>
        /// Swaps the background icon between the selected and normal names. Without iconBG, only
        /// the flag is stored.
        /// </summary>
        private void setSelected(bool value)
        {
            this.selected = value;
            if (this.iconBG != null)
            {
                if (value)
                {
                    this.iconBG._icon = this.nameSelected;
                }
                else
                {
                    this.iconBG._icon = this.nameBG;
                }
            }
        }

        /// <summary>
        /// Only the symbol icon is told directly. The press overlay and the click notification read
        /// enabled in the mouse handlers.
        /// </summary>
        private void SetEnabled(bool value)
        {
            this.enabled = value;
            if (this.iconSymbol != null)
            {
                this.iconSymbol._enabled = value;
            }
        }

        /// <summary>
        /// isDown is set even when the button is disabled, but the overlay appears only while
        /// enabled.
        /// </summary>
        private void this_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            this.isDown = true;
            if (this.iconOverlay != null)
            {
                if (this.enabled)
                {
                    this.iconOverlay.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Leaving the button while it is pressed hides the overlay and cancels the press, so
        /// releasing outside does not count as a click.
        /// </summary>
        private void this_MouseLeave(object sender, EventArgs e)
        {
            if (this.isDown)
            {
                if (this.iconOverlay != null)
                {
                    this.iconOverlay.Visibility = Visibility.Hidden;
                }
                this.isDown = false;
            }
        }

        /// <summary>
        /// Only a release that follows a press on this button counts. The overlay is hidden
        /// regardless of enabled, and the owner gets onKeyUp(key, false) only when enabled.
        /// </summary>
        private void this_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            if (this.isDown)
            {
                this.isDown = false;
                if (this.iconOverlay != null)
                {
                    this.iconOverlay.Visibility = Visibility.Hidden;
                }
                if (this.enabled)
                {
                    this.popupParent.onKeyUp(this.key, false);
                }
            }
        }

        /// <summary>
        /// Stores the marker even when iconBG does not exist yet, but in that case nothing is
        /// drawn.
        /// </summary>
        private void SetRGBMarker(Data.RGBValue value)
        {
            this.rgbMarker = value;
            if (this.iconBG == null)
            {
                return;
            }
            if (this.rgbMarker != null)
            {
                // Fills the shape opaquely in the marker colour, and the normal background icon
                // replaces any alternative one.
                this.iconBG.myShape.SetColor(255, (byte)value.ColorRed, (byte)value.ColorGreen, (byte)value.ColorBlue);
                if (!String.IsNullOrEmpty(this.nameAlternativeBG))
                {
                    this.iconBG._icon = this.nameBG;
                }
                if (this.txtStamping != null)
                {
                    // The brightness test uses the largest of the three channels. (200, 40, 40)
                    // gives 200, which is above 128. (100, 120, 90) gives 120 and takes the dark
                    // branch.
                    double luminance = value.ColorRed;
                    if (value.ColorGreen > luminance)
                    {
                        luminance = value.ColorGreen;
                    }
                    if (value.ColorBlue > luminance)
                    {
                        luminance = value.ColorBlue;
                    }
                    if (luminance > 128)
                    {
                        // CIconVector.isWhite decides which of the two colour slots gets black and
                        // which gets white, so FontColor and FontColorDay always end up opposite.
                        if (CIconVector.isWhite)
                        {
                            this.txtStamping.FontColor = Color.FromRgb(255, 255, 255);
                            this.txtStamping.FontColorDay = Color.FromRgb(0, 0, 0);
                        }
                        else
                        {
                            this.txtStamping.FontColor = Color.FromRgb(0, 0, 0);
                            this.txtStamping.FontColorDay = Color.FromRgb(255, 255, 255);
                        }
                    }
                    else
                    {
                        if (CIconVector.isWhite)
                        {
                            this.txtStamping.FontColor = Color.FromRgb(0, 0, 0);
                            this.txtStamping.FontColorDay = Color.FromRgb(255, 255, 255);
                        }
                        else
                        {
                            this.txtStamping.FontColor = Color.FromRgb(255, 255, 255);
                            this.txtStamping.FontColorDay = Color.FromRgb(0, 0, 0);
                        }
                    }
                }
            }
            else
            {
                // Without a marker, the shape becomes fully transparent and the alternative
                // background icon is shown instead, when one is configured.
                this.iconBG.myShape.SetColor(0, 0, 0, 0);
                if (!String.IsNullOrEmpty(this.nameAlternativeBG))
                {
                    this.iconBG._icon = this.nameAlternativeBG;
                }
                if (this.txtStamping != null)
                {
                    this.txtStamping.FontColor = Color.FromRgb(255, 255, 255);
                }
                if (this.txtStamping != null)
                {
                    this.txtStamping.FontColorDay = Color.FromRgb(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// The stored value is what run applies when it creates the stamping text later.
        /// </summary>
        private void SetStamping(string value)
        {
            this.stamping = value;
            if (this.txtStamping != null)
            {
                this.txtStamping._text = value;
            }
        }
        
        /// <summary>
        /// Stores the type and, once run has created iconBG, updates its shape.
        /// </summary>
        private void SetShapeType(SHAPE_TYPE value)
        {
            this.shapeType = value;
            if (this.iconBG != null)
            {
                this.iconBG.myShape.ShapeType = value;
            }
        }
    }


}
