/*
 * Paints a WinForms panel as a button: a plain or rounded background, a gradient shade that
 * changes on hover and press, a border, a main label, a status label, an icon and an optional
 * status light. Property setters only store a value and invalidate; all layout and drawing happens
 * in OnPaint. OnPaint chooses a horizontal or vertical layout, recomputes Padding, ImageBounds,
 * SettingsBounds and mStatusLightBounds, sizes fonts through SetPaintFont, then calls
 * PaintStatusLight. State picks the on or off colours (true, or an int above zero), and an int
 * State also sets the status light's fill level. Transform is a static helper that recolours one
 * 256-pixel icon cell.
 */
using BOSCommon.Classes;
using BOSCommon.Config;
using BOSCommon.Config.Helpers;
using BOSCommon.Extensions;
using BOSCommon.General;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace UICommon.Controls
{
    [Serializable()]
    public partial class CMButton : Panel
    {
        /// <summary>
        /// Declared on this class and raised at the end of OnPaint, after all drawing, so handlers
        /// draw on top of the button. It is not raised when OnPaint returns early for a size under
        /// 10 pixels, or when an exception stops the drawing.
        /// </summary>
        public event PaintEventHandler Paint;

        /// <summary>
        /// Holds the label that OnPaint draws. base.Text is kept empty, so the label lives only
        /// here.
        /// </summary>
        private string mText = null;
        /// <summary>
        /// The font the Font property returns. OnPaint replaces it on every paint through
        /// SetPaintFont.
        /// </summary>
        private System.Drawing.Font mFont;
        private System.Drawing.Image mIcon;
        private System.Drawing.Color mBackColorOn;
        private System.Drawing.Color mBackColor;
        private System.Drawing.Color mStatusLightColorOn;
        private System.Drawing.Color mStatusLightColorOff;
        private bool mHideShadows;
        private int mRoundness;
        private bool mAutoTextColor = true;
        private System.Drawing.Color mTextColor;
        private System.Drawing.Color mTextColorOn;
        private System.Drawing.Color mShadowColor = System.Drawing.Color.White;
        private bool mHideBorder;
        private string mStatusText;
        private object mState;
        private bool mMouseInside;
        private bool mMouseDown;
        private CMButtonOrientation mOrientation;
        /// <summary>
        /// Set while ImageAnimator is driving mIcon. This lets the Icon setter and AnimateImage
        /// avoid registering or unregistering twice.
        /// </summary>
        private bool currentlyAnimating;
        private string mImageSvg;
        /// <summary>
        /// Stored and invalidated only. No shown code reads it during layout.
        /// </summary>
        private Size mDefaultSize;
        /// <summary>
        /// Public and written by OnPaint on every paint, so code outside the class can read where
        /// the status light was last drawn.
        /// </summary>
        public Rectangle mStatusLightBounds;
        private System.Drawing.Color mBorderColor;
        /// <summary>
        /// The last font created by SetPaintFont. It is kept so the next call can dispose it once a
        /// replacement is in place.
        /// </summary>
        private System.Drawing.Font mPaintFont;

        /// <summary>
        /// The setters below run after InitializeComponent, so their values override anything it
        /// set. The colour setters also invalidate.
        /// </summary>
        public CMButton()
        {
            // Double buffering, with all painting done in WM_PAINT, stops the background and the
            // custom drawing from flickering as separate passes.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();

            Orientation = CMButtonOrientation.Auto;
            // Goes through the hiding BackColor setter. That setter sets the real Panel background
            // to Transparent and keeps black in mBackColor for OnPaint.
            BackColor = System.Drawing.Color.Black;
            BackColorOn = System.Drawing.Color.Yellow;
            TextColor = System.Drawing.Color.White;
            TextColorOn = System.Drawing.Color.Black;
            mShadowColor = System.Drawing.Color.White;
            Padding = new Padding(3, 3, 3, 3);
            // With these defaults the button is black with white text when off, and yellow with
            // black text when State is on. AutoTextColor is true, though, so OnPaint picks black
            // or white from background brightness and ignores TextColor and TextColorOn.
            DefaultSize = new Size(300, 30);
            Roundness = 0;
            AutoTextColor = true;
        }

        /// <summary>
        /// Sets the designer-style defaults. Padding here is the hiding property of this class, not
        /// Panel.Padding.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Margin = new Padding(1);
            this.Padding = new Padding(3);
            this.Size = new System.Drawing.Size(231, 89);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Overridden so the designer shows, serializes and binds the label, while the text itself
        /// is kept in mText.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            // A null label is returned as an empty string, so callers never see null from this
            // getter.
            get { return mText ?? ""; }
            set
            {
                mText = value;
                // base.Text is kept empty so Panel never holds the label. Only OnPaint draws it,
                // from mText.
                base.Text = "";
                // Passing true also invalidates child controls, as every setter here does.
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// The getter returns the field. The setter also updates base.Font, but only while
        /// mPainting is false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override System.Drawing.Font Font
        {
            get { return mFont; }
            set
            {
                mFont = value;
                if (!mPainting)
                    base.Font = mFont;
            }
        }

        /// <summary>
        /// Hides Panel.Padding, so base layout never sees this value. OnPaint overwrites it on
        /// every paint from the control's height or width, so a value set from outside survives
        /// only in part.
        /// </summary>
        public new Padding Padding { get; set; }

        /// <summary>
        /// Names an icon for BitmapGet.GetCommonIcon. OnPaint fetches it only when mIcon is null,
        /// and assigning it does not invalidate.
        /// </summary>
        public string ImageSvg
        {
            get
            {
                return mImageSvg;
            }
            set
            {
                mImageSvg = value;
            }
        }

        /// <summary>
        /// Hidden from the designer. Assigning a new image stops any running animation of the old
        /// one before replacing it.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(false)]
        public System.Drawing.Image Icon
        {
            get
            {
                return mIcon;
            }
            set
            {
                // The old image has to be unregistered from ImageAnimator before mIcon changes.
                // Afterwards the old handler could no longer be removed by reference to the image.
                if (currentlyAnimating)
                {
                    ImageAnimator.StopAnimate(mIcon, new EventHandler(this.OnFrameChanged));
                    currentlyAnimating = false;
                }
                mIcon = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Registers OnFrameChanged with ImageAnimator once. OnPaint calls this whenever
        /// ImageAnimator.CanAnimate reports that mIcon has frames.
        /// </summary>
        public void AnimateImage()
        {
            if (!currentlyAnimating)
            {
                ImageAnimator.Animate(mIcon, new EventHandler(this.OnFrameChanged));
                currentlyAnimating = true;
            }
        }

        /// <summary>
        /// Called by ImageAnimator when a new frame is due. It only invalidates; OnPaint then calls
        /// UpdateFrames to advance mIcon before drawing it.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Takes ownership of a font made during painting. If it equals the current font, it is
        /// disposed and nothing changes. Otherwise it becomes both mPaintFont and Font, and only
        /// then is the previous paint font disposed, so Font never points at a disposed object.
        /// </summary>
        private void SetPaintFont(System.Drawing.Font font)
        {
            if (font.Equals(mFont))
            {
                font.Dispose();
                return;
            }
            System.Drawing.Font previous = mPaintFont;
            mPaintFont = font;
            Font = font;
            previous?.Dispose();
        }

        /// <summary>
        /// The background used while State is true or a positive int.
        /// </summary>
        public System.Drawing.Color BackColorOn
        {
            get
            {
                return mBackColorOn;
            }
            set
            {
                mBackColorOn = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Hides Panel.BackColor. The real background stays Transparent and the chosen colour is
        /// painted by OnPaint. The shadow code also tests this colour's alpha, not that of the
        /// State-selected colour.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new System.Drawing.Color BackColor
        {
            get
            {
                return mBackColor;
            }
            set
            {
                base.BackColor = System.Drawing.Color.Transparent;
                mBackColor = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// When true, OnPaint skips the gradient overlay, so hover and press cause no visible
        /// change.
        /// </summary>
        public bool HideShadows
        {
            get
            {
                return mHideShadows;
            }
            set
            {
                mHideShadows = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// The diameter, in pixels, of each corner arc. Values of 1 or less give a plain rectangle;
        /// for example, 10 gives corners with a radius of 5.
        /// </summary>
        public int Roundness
        {
            get
            {
                return mRoundness;
            }
            set
            {
                mRoundness = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Stored only. No shown code reads it.
        /// </summary>
        public bool ColorIcon { get; set; }

        /// <summary>
        /// Auto lets OnPaint pick horizontal when width divided by height is above 2.5.
        /// </summary>
        public CMButtonOrientation Orientation
        {
            get
            {
                return mOrientation;
            }
            set
            {
                mOrientation = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// When true, OnPaint chooses black or white text from the background's brightness, and
        /// TextColor and TextColorOn are not used.
        /// </summary>
        public bool AutoTextColor
        {
            get
            {
                return mAutoTextColor;
            }
            set
            {
                mAutoTextColor = value;
                this.Invalidate(true);
            }
        }

        public System.Drawing.Color TextColor
        {
            get
            {
                return mTextColor;
            }
            set
            {
                mTextColor = value;
                this.Invalidate(true);
            }
        }

        public System.Drawing.Color TextColorOn
        {
            get
            {
                return mTextColorOn;
            }
            set
            {
                mTextColorOn = value;
                this.Invalidate(true);
            }
        }

        public bool HideBorder
        {
            get
            {
                return mHideBorder;
            }
            set
            {
                mHideBorder = value;
                this.Invalidate(true);
            }
        }

        public string StatusText
        {
            get
            {
                return mStatusText;
            }
            set
            {
                mStatusText = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Accepts any object, but OnPaint and PaintStatusLight only react to bool and int. A bool
        /// means on when true. An int means on when above zero, and its value, clamped to 0 to 100,
        /// sets the status light's fill.
        /// </summary>
        public object State
        {
            get
            {
                return mState;
            }
            set
            {
                mState = value;
                this.Invalidate(true);
            }
        }

        public Size DefaultSize
        {
            get
            {
                return mDefaultSize;
            }
            set
            {
                mDefaultSize = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Written by OnPaint on each paint with the icon's drawn rectangle. Any value set from
        /// outside is replaced.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle ImageBounds { get; set; }

        public bool ShowSettingsButton { get; set; }

        /// <summary>
        /// Written by OnPaint only when ShowSettingsButton is true, so it keeps its last value
        /// after that flag is cleared.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle SettingsBounds { get; set; }

        public bool ShowStatusLight { get; set; }

        public Color StatusLightColorOn
        {
            get
            {
                return mStatusLightColorOn;
            }
            set
            {
                mStatusLightColorOn = value;
                this.Invalidate(true);
            }
        }

        public Color StatusLightColorOff
        {
            get
            {
                return mStatusLightColorOff;
            }
            set
            {
                mStatusLightColorOff = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// In horizontal layout, an int State fills the light from the top down instead of from the
        /// bottom up. The vertical layout ignores it.
        /// </summary>
        public bool InvertStatusLight { get; set; }

        /// <summary>
        /// In horizontal layout this moves the icon to the centre of the working width instead of
        /// the left padding.
        /// </summary>
        public bool CenterIcon { get; set; }

        /// <summary>
        /// Set by OnPaint from Orientation and the aspect ratio. PaintStatusLight and
        /// MeasureFontSize read it, so they depend on OnPaint having run first.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Horizontal { get; set; }

        public Color BorderColor
        {
            get
            {
                return mBorderColor;
            }
            set
            {
                mBorderColor = value;
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Returns a new bitmap that the caller must dispose. A size below 1 is raised to 1 so the
        /// Bitmap constructor gets a valid size; for example, a request of 0 by 20 gives a 1 by 20
        /// bitmap.
        /// </summary>
        public Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            if (nWidth < 1)
            {
                nWidth = 1;
            }
            if (nHeight < 1)
            {
                nHeight = 1;
            }
            Bitmap result = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(b, 0, 0, nWidth, nHeight);
            }
            return result;
        }

        /// <summary>
        /// The four mouse overrides set the press and hover flags that the gradient in OnPaint
        /// reads, and invalidate so the change is painted right away.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            mMouseDown = true;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mMouseDown = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mMouseInside = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mMouseInside = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Unregisters the frame handler so ImageAnimator stops calling into a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Uninstall the event handler.
            ImageAnimator.StopAnimate(mIcon, new EventHandler(this.OnFrameChanged));
            base.Dispose(disposing);
        }

        /// <summary>
        /// Background, shade and border are drawn first, then the status light, status text, label
        /// and icon, so later items overlap earlier ones. Any exception is caught by the outer
        /// handler, which also skips the Paint event.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Below 10 pixels in either direction the layout maths gives sizes too small to
                // draw, so only the base panel paints.
                if (this.Width < 10 || this.Height < 10)
                {
                    base.OnPaint(e);
                    return;
                }

                // Picks the off colour, then switches to BackColorOn for State true or an int
                // above zero. Null, negative ints and other types keep the off colour.
                Color backColor = this.BackColor;

                if (State is bool)
                {
                    if ((bool)State == true)
                    {
                        backColor = this.BackColorOn;
                    }
                }
                else if (State is int && (int)State > 0)
                {
                    backColor = this.BackColorOn;
                }

                if (mIcon != null)
                {
                    try
                    {
                        // A non-animated image never starts the animator. For an animated one,
                        // each paint advances to the current frame. If the animator throws,
                        // animation is stopped and the flag cleared, so the next paint can try
                        // again.
                        if (ImageAnimator.CanAnimate(mIcon))
                        {
                            AnimateImage();
                            if (!this.IsDisposed)
                            {
                                ImageAnimator.UpdateFrames();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ImageAnimator.StopAnimate(mIcon, new EventHandler(this.OnFrameChanged));
                        currentlyAnimating = false;
                    }

                }

                // A BackgroundImage replaces the whole shape, shade and border step, and is
                // stretched over the full control.
                if (this.BackgroundImage == null)
                {
                    GraphicsPath p = new GraphicsPath();
                    GraphicsPath border = new GraphicsPath();
                    SolidBrush b = new SolidBrush(backColor);

                    SolidBrush trans = new SolidBrush(Color.Transparent);

                    // With a border, the border path is one pixel smaller on the right and bottom,
                    // so the 1-pixel pen stays inside the control.
                    int borderSub = 0;
                    if (!HideBorder) borderSub = 1;

                    if (Roundness <= 1)
                    {
                        p.AddRectangle(new Rectangle(0, 0, this.Width, this.Height));
                        border.AddRectangle(new Rectangle(0, 0, this.Width - borderSub, this.Height - borderSub));
                    }
                    else
                    {
                        // The rounded shape is built from four arcs, clockwise from top-left, that
                        // CloseAllFigures joins with straight edges. A Transparent fill of the
                        // full rectangle comes first, so the corners outside the arcs are painted
                        // before the shape itself.
                        e.Graphics.FillRectangle(trans, new Rectangle(0, 0, this.Width, this.Height));
                        p.AddArc(0, 0, Roundness, Roundness, 180f, 90f);
                        p.AddArc(Width - Roundness, 0, Roundness, Roundness, 270f, 90f);
                        p.AddArc(Width - Roundness, Height - Roundness, Roundness, Roundness, 360, 90);
                        p.AddArc(0, Height - Roundness, Roundness, Roundness, 90, 90);
                        p.CloseAllFigures();

                        border.AddArc(0, 0, Roundness, Roundness, 180f, 90f);
                        border.AddArc(Width - Roundness - borderSub, 0, Roundness, Roundness, 270f, 90f);
                        border.AddArc(Width - Roundness - borderSub, Height - Roundness - borderSub, Roundness, Roundness, 360, 90);
                        border.AddArc(0, Height - Roundness - borderSub, Roundness, Roundness, 90, 90);
                        border.CloseAllFigures();
                    }

                    // The solid fill goes down first; the gradient below is drawn over the same
                    // path.
                    e.Graphics.FillPath(b, p);

                    if (!HideShadows)
                    {
                        // When the colour is opaque, the overlay blends white at the top to black
                        // at the bottom (stops at 0, 0.2, 0.8, 1) for a raised look. Pressing
                        // reverses the order, and hover makes it stronger. The two end colours
                        // given to the constructor are replaced by InterpolationColors.
                        if (BackColor.A != 0)
                        {
                            using (LinearGradientBrush br = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.FromArgb(255, backColor), Color.FromArgb(255, backColor)))
                            {
                                Color[] grad = { Color.FromArgb(120, Color.White), Color.FromArgb(20, Color.White), Color.FromArgb(20, Color.Black), Color.FromArgb(60, Color.Black) };
                                float[] gradpos = { 0.0f, 0.2f, 0.8f, 1.0f };
                                if (mMouseDown)
                                {
                                    grad = new Color[] { Color.FromArgb(60, Color.Black), Color.FromArgb(20, Color.Black), Color.FromArgb(20, Color.White), Color.FromArgb(120, Color.White) };
                                }
                                else if (mMouseInside)
                                {
                                    grad = new Color[] { Color.FromArgb(180, Color.White), Color.FromArgb(40, Color.White), Color.FromArgb(40, Color.Black), Color.FromArgb(80, Color.Black) };
                                }

                                ColorBlend blend = new ColorBlend();
                                blend.Colors = grad;
                                blend.Positions = gradpos;
                                br.InterpolationColors = blend;
                                e.Graphics.FillPath(br, p);
                            }
                        }
                        else
                        {
                            // A fully transparent BackColor gets no raised shading. The overlay is
                            // clear at rest, a flat black tint of alpha 20 when pressed, and a
                            // flat white tint of alpha 20 on hover.
                            using (LinearGradientBrush br = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.FromArgb(255, backColor), Color.FromArgb(255, backColor)))
                            {
                                Color[] grad = { Color.FromArgb(0, Color.White), Color.FromArgb(0, Color.White), Color.FromArgb(0, Color.Black), Color.FromArgb(0, Color.Black) };
                                float[] gradpos = { 0.0f, 0.2f, 0.8f, 1.0f };
                                if (mMouseDown)
                                {
                                    grad = new Color[] { Color.FromArgb(20, Color.Black), Color.FromArgb(20, Color.Black), Color.FromArgb(20, Color.Black), Color.FromArgb(20, Color.Black) };
                                }
                                else if (mMouseInside)
                                {
                                    grad = new Color[] { Color.FromArgb(20, Color.White), Color.FromArgb(20, Color.White), Color.FromArgb(20, Color.White), Color.FromArgb(20, Color.White) };
                                }
                                ColorBlend blend = new ColorBlend();
                                blend.Colors = grad;
                                blend.Positions = gradpos;
                                br.InterpolationColors = blend;
                                e.Graphics.FillPath(br, p);
                            }
                        }
                    }

                    if (!HideBorder)
                    {
                        // A docked button draws only a 1-pixel line on the edge that faces the
                        // rest of the form, for example the right edge when docked left. Otherwise
                        // it outlines the whole shape in a colour derived from the current
                        // background.
                        if (Dock == DockStyle.Left)
                        {
                            using (System.Drawing.Pen pen = new System.Drawing.Pen(BorderColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, this.Width - 1, 0, this.Width - 1, this.Height);
                            }
                        }
                        else if (Dock == DockStyle.Right)
                        {
                            using (System.Drawing.Pen pen = new System.Drawing.Pen(BorderColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, 0, 0, 0, this.Height);
                            }
                        }
                        else if (Dock == DockStyle.Top)
                        {
                            using (System.Drawing.Pen pen = new System.Drawing.Pen(BorderColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
                            }
                        }
                        else if (Dock == DockStyle.Bottom)
                        {
                            using (System.Drawing.Pen pen = new System.Drawing.Pen(BorderColor, 1f))
                            {
                                e.Graphics.DrawLine(pen, 0, 0, this.Width, 0);
                            }
                        }
                        else if (backColor != System.Drawing.Color.Empty)
                        {
                            using (System.Drawing.Pen pen = new System.Drawing.Pen(backColor.GetBorderColor(), 1f))
                            {
                                e.Graphics.DrawPath(pen, border);
                            }
                        }
                    }

                    // The paths and brushes are disposed by hand because they are not inside using
                    // blocks.
                    p.Dispose();
                    border.Dispose();
                    trans.Dispose();
                    b.Dispose();
                }
                else
                {
                    e.Graphics.DrawImage(this.BackgroundImage, 0, 0, this.Width, this.Height);
                }

                // sf places the label and sfNoWrap places the status text; both get their
                // alignment in the branches below.
                StringFormat sf = new StringFormat();
                StringFormat sfNoWrap = new StringFormat();
                Color fore;
                if (AutoTextColor)
                {
                    // AutoTextColor uses white text when the background's Brightness is under 130,
                    // and black otherwise.
                    fore = backColor.Brightness() < 130 ? System.Drawing.Color.White : System.Drawing.Color.Black;
                }
                else
                {
                    // Without AutoTextColor, the text colour follows the same rule as the
                    // background: true or an int above zero selects TextColorOn.
                    if (State is bool)
                        fore = (bool)State == true ? TextColorOn : TextColor;
                    else if (State is int)
                        fore = (int)State > 0 ? TextColorOn : TextColor;
                    else
                        fore = TextColor;
                }
                SolidBrush sb = new SolidBrush(fore);
                float fontSize = 12;

                // Orientation is resolved on every paint. For example, 300 by 30 has a ratio of
                // 10, which is above 2.5, so Auto lays it out horizontally; 100 by 100 has a ratio
                // of 1, so it is vertical.
                if (Orientation == CMButtonOrientation.Auto)
                {
                    if ((double)this.Width / (double)this.Height > 2.5)
                    {
                        Horizontal = true;
                    }
                    else
                    {
                        Horizontal = false;
                    }
                }
                else
                {
                    if (Orientation == CMButtonOrientation.Horizontal)
                        Horizontal = true;
                    else
                        Horizontal = false;
                }

                // Padding grows with the control: height / 20 for horizontal, width / 60 for
                // vertical, with at least 1 and at most 10. For example, a 30-high horizontal
                // button gets 1.5, truncated to 1.
                double paddingScalar = 1;
                if (Horizontal)
                {
                    paddingScalar = Height / 20.0;
                }
                else
                {
                    paddingScalar = Width / 60.0;
                }

                if (paddingScalar < 1)
                    paddingScalar = 1;

                // Left padding above 10 is kept and only the other three sides change. Otherwise
                // all four sides become the scalar, so a constructor Left of 3 with a scalar of 1
                // becomes Padding(1).
                Padding = new Padding(Padding.Left, (int)paddingScalar, (int)paddingScalar, (int)paddingScalar);

                if (Padding.Left > 10)
                {
                    if (paddingScalar > 10)
                        Padding = new Padding(Padding.Left, 10, 10, 10);
                    else
                        Padding = new Padding(Padding.Left, (int)paddingScalar, (int)paddingScalar, (int)paddingScalar);
                }
                else
                {
                    if (paddingScalar > 10)
                        Padding = new Padding(10);
                    else
                        Padding = new Padding((int)paddingScalar);
                }

                if (Horizontal)
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;

                    sfNoWrap.Alignment = StringAlignment.Far;
                    sfNoWrap.LineAlignment = StringAlignment.Center;

                    double layoutImageWidth;

                    // The icon takes 30% of the working width when there is text, and all of it
                    // when there is none. It is then limited to the working height and drawn
                    // square, since both sides are set from the width.
                    if (mIcon != null || !string.IsNullOrEmpty(ImageSvg))
                    {
                        if (Text.IsNullOrEmpty() && StatusText.IsNullOrEmpty())
                        {
                            layoutImageWidth = 1;
                        }
                        else
                        {
                            layoutImageWidth = 0.3;
                        }
                    }
                    else
                    {
                        layoutImageWidth = 0;
                    }

                    // Example: 300 by 30 with Padding 1 gives 298 by 28. 30% of 298 is 89, which
                    // exceeds 28, so the icon becomes 28 by 28 at (1, 1), and text starts at 28 +
                    // 1 + 3 = 32.
                    int workingWidth = Width - Padding.Left - Padding.Right;
                    int workingHeight = Height - Padding.Top - Padding.Bottom;

                    int layoutRightWidth = (int)(workingWidth * layoutImageWidth);
                    int layoutRightHeight = (int)(workingWidth * layoutImageWidth);
                    if (layoutRightWidth > Height - Padding.Top - Padding.Bottom)
                    {
                        layoutRightWidth = workingHeight;
                        layoutRightHeight = workingHeight;
                    }
                    // horizontal start
                    // layout the image
                    int layoutRightX = Padding.Left;
                    // if we're centering the icon then this layout will be shifted left a bit
                    if (CenterIcon)
                    {
                        // When centred, the icon's left edge sits half its size to the left of the
                        // middle of the working width.
                        layoutRightX = Padding.Left + workingWidth / 2 - layoutRightHeight / 2;
                    }
                    int layoutRightY = Padding.Top + workingHeight / 2 - layoutRightWidth / 2;
                    int layoutLeftX = layoutRightX + layoutRightHeight;

                    ImageBounds = new Rectangle(layoutRightX, layoutRightY, layoutRightHeight, layoutRightWidth);

                    // The main label gets 60% of the text column when a status text also exists,
                    // and 100% when alone. The status text takes the remaining share to the
                    // label's right.
                    double layoutTextWidth;

                    if (!Text.IsNullOrEmpty())
                    {
                        if (!StatusText.IsNullOrEmpty())
                        {
                            layoutTextWidth = 0.6;
                        }
                        else
                        {
                            layoutTextWidth = 1;
                        }
                    }
                    else
                    {
                        layoutTextWidth = 0;
                    }

                    // work out the text area in pixel widths
                    int widthForPadding = 0;
                    if (layoutImageWidth > 0)
                    {
                        widthForPadding = layoutLeftX + 3;
                    }
                    else
                    {
                        widthForPadding = Padding.Left;
                    }

                    // Continuing the example: 300 - 32 - 1 = 267 pixels of text column. A status
                    // light takes 7% of it (18 pixels), leaving 248 for text.
                    int layoutWidth = Width - widthForPadding - Padding.Right;
                    int workingColumnWidth = layoutWidth;
                    int statusLightWidth = 0;
                    if (ShowStatusLight)
                    {
                        workingColumnWidth = (int)(layoutWidth * 0.93);
                        statusLightWidth = (int)(layoutWidth * 0.07);
                    }

                    Rectangle layoutText = new Rectangle(widthForPadding, 0, (int)(workingColumnWidth * layoutTextWidth), Height);
                    Rectangle layoutTextSmall = new Rectangle(layoutText.Right, 0, (int)(workingColumnWidth * (1 - layoutTextWidth)), Height);

                    // The light uses the middle 60% of its slot in each direction, plus 3 pixels.
                    // For example, a text column ending at x = 280 in a 30-high button gives a
                    // light at (286, 6) sized 10 by 18.
                    mStatusLightBounds = new Rectangle((int)(layoutTextSmall.Right + (statusLightWidth * 0.2)) + 3, (int)(layoutTextSmall.Height * 0.2), (int)(statusLightWidth * 0.6), (int)(layoutTextSmall.Height * 0.6));

                    // The settings icon is 40% of the height, capped at 40 pixels. It sits 3
                    // pixels left of the status light, is centred on the light vertically, and
                    // takes its width from the label area; for example, 30 high gives 12 pixels.
                    if (ShowSettingsButton)
                    {
                        int iconSize = (int)(Height * 0.4);
                        if (iconSize > 40)
                        {
                            iconSize = 40;
                        }
                        var s = new Rectangle();
                        s.Width = iconSize;
                        s.Height = iconSize;
                        s.X = mStatusLightBounds.Left - iconSize - 3;
                        s.Y = mStatusLightBounds.Top + ((mStatusLightBounds.Height - iconSize) / 2);
                        layoutText.Width = layoutText.Width - s.Width;
                        SettingsBounds = s;
                    }

                    // The starting size grows slowly with height: a 30-pixel-high text rectangle
                    // gives 30^0.25 × 6 ≈ 14, truncated to 14 pixels.
                    fontSize = (float)((Math.Pow(layoutText.Height, 0.25) * 6));
                    SetPaintFont(new System.Drawing.Font("Helvetica", (int)fontSize, GraphicsUnit.Pixel));

                    if (!Text.IsNullOrEmpty())
                    {
                        // A single word is measured whole. Text with spaces measures only its
                        // longest word, since the rest can wrap. If that is wider than the label
                        // area, the size is scaled to fit with 10% to spare; for example, 14 px
                        // measured at 300 in 248 pixels gives 14 × 248 / 300 × 0.9 ≈ 10.
                        if (!Text.Contains(" "))
                        {
                            var size = TextRenderer.MeasureText(Text, Font);
                            if (size.Width > layoutText.Width)
                            {
                                fontSize = (float)(fontSize * layoutText.Width / size.Width * .9);
                                SetPaintFont(new Font(Font.FontFamily, (int)fontSize, GraphicsUnit.Pixel));
                            }
                        }
                        else
                        {
                            // Split on single spaces. Runs of spaces give empty parts, and these
                            // never win because the comparison is strictly greater.
                            var parts = Text.Split(' ');
                            var longest = "";
                            foreach (var f in parts)
                            {
                                if (f.Length > longest.Length)
                                {
                                    longest = f;
                                }
                            }
                            var size = TextRenderer.MeasureText(longest, Font);
                            if (size.Width > layoutText.Width)
                            {
                                fontSize = (float)(fontSize * layoutText.Width / size.Width * .9);
                                SetPaintFont(new Font(Font.FontFamily, (int)fontSize, GraphicsUnit.Pixel));
                            }
                        }
                    }

                    var g = e.Graphics;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    if (ShowStatusLight != false)
                    {
                        PaintStatusLight(g, mStatusLightBounds);
                    }

                    if (!StatusText.IsNullOrEmpty())
                    {
                        if (Text.IsNullOrEmpty())
                        {
                            sfNoWrap.Alignment = StringAlignment.Near;
                        }
                        // With no main label, the status text moves to the near side of its
                        // rectangle instead of the far side.
                        g.DrawString(StatusText, Font, sb, layoutTextSmall, sfNoWrap);
                    }


                    if (!mText.IsNullOrEmpty())
                    {
                        g.DrawString(mText, Font, sb, layoutText, sf);
                    }

                    // An icon named by ImageSvg is fetched at the current icon size only while
                    // mIcon is null. After that the cached bitmap is reused even if the button is
                    // resized, and an extra Invalidate requests a repaint with the new image.
                    if (mIcon != null || (!ImageSvg.IsNullOrEmpty() && layoutRightWidth > 0))
                    {
                        if (Icon == null)
                        {
                            mIcon = BitmapGet.GetCommonIcon(ImageSvg, layoutRightWidth);
                            Invalidate();
                        }
                        if (mIcon != null)
                        {
                            g.DrawImage(mIcon, layoutRightX, layoutRightY, layoutRightHeight, layoutRightWidth);
                        }
                    }
                    // end horizontal section

                }
                else
                {
                    // The vertical layout centres everything: the icon is stacked above the label,
                    // with the status text and status light below.
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    sfNoWrap.Alignment = StringAlignment.Center;
                    sfNoWrap.LineAlignment = StringAlignment.Center;

                    // The icon takes 50% of the working height when there is any text. With no
                    // text it takes 65% if a status light is shown and 80% if not. It is limited
                    // to the working width and drawn square.
                    double layoutImageHeight = 0;
                    if (mIcon != null || !ImageSvg.IsNullOrEmpty())
                    {
                        if (!Text.IsNullOrEmpty() || !StatusText.IsNullOrEmpty())
                        {
                            layoutImageHeight = 0.5;
                        }
                        else
                        {
                            if (ShowStatusLight)
                            {
                                layoutImageHeight = 0.65;
                            }
                            else
                            {
                                layoutImageHeight = 0.8;
                            }
                        }

                    }

                    // Example: 100 by 100 with Padding 1 gives 98 by 98. With text, the icon is 49
                    // pixels, drawn at x = 1 + 49 - 24 = 26, y = 1, and its bottom is at y = 50.
                    int workingWidth = Width - Padding.Left - Padding.Right;
                    int workingHeight = Height - Padding.Top - Padding.Bottom;

                    int layoutImageHeight2 = (int)(workingHeight * layoutImageHeight);
                    int layoutImageHeight1 = (int)(workingHeight * layoutImageHeight);
                    if (layoutImageHeight1 > Width - Padding.Left - Padding.Right)
                    {
                        layoutImageHeight1 = workingWidth;
                        layoutImageHeight2 = workingWidth;
                    }

                    // align the image with the top padding if there's any text or we're showing the status light
                    int layoutImageY = Padding.Top;
                    // center it if there isnt however
                    if (Text.IsNullOrEmpty() && StatusText.IsNullOrEmpty() && !ShowStatusLight)
                    {
                        layoutImageY = Padding.Top + workingHeight / 2 - layoutImageHeight2 / 2;
                    }
                    int layoutImageX = Padding.Left + workingWidth / 2 - layoutImageHeight1 / 2;
                    int layoutBottomY = layoutImageY + layoutImageHeight2;

                    ImageBounds = new Rectangle(layoutImageX, layoutImageY, layoutImageHeight1, layoutImageHeight2);

                    double layoutHeight;

                    if (!Text.IsNullOrEmpty())
                    {
                        if (!StatusText.IsNullOrEmpty())
                        {
                            layoutHeight = 0.5;
                        }
                        else
                        {
                            layoutHeight = 1;
                        }
                    }
                    else
                    {
                        layoutHeight = 0;
                    }

                    // work out the text area in pixel heights
                    int heightForPadding = 0;
                    // The text area starts below the icon when there is one, otherwise at the top
                    // of the control.
                    if (layoutImageHeight > 0)
                    {
                        heightForPadding += layoutBottomY;
                    }

                    // Despite its name, this is the height left below the icon, for example 100 -
                    // 50 = 50.
                    int layoutWidth = Height - heightForPadding;
                    int workingColumnHeight = layoutWidth;
                    int statusLightHeight = 0;
                    // Font size follows the square root of a third of the remaining height, using
                    // integer division: 50 / 3 = 16, and √16 × 3.5 = 14. With no status light and
                    // no status text, the factor is 4.5 instead, giving 18.
                    fontSize = (float)((Math.Pow(layoutWidth / 3, 0.5) * 3.5));
                    if (ShowStatusLight)
                    {
                        //only go smaller for the status text if there's not already text above
                        if (Text.IsNullOrEmpty() && StatusText.IsNullOrEmpty())
                        {
                            // With a status light and no text, all of the remaining height goes to
                            // the light. With text, the split is two thirds for text and one third
                            // for the light.
                            workingColumnHeight = layoutWidth * 0;
                            statusLightHeight = layoutWidth;
                        }
                        else
                        {
                            workingColumnHeight = (int)(layoutWidth * 0.66);
                            statusLightHeight = (int)(layoutWidth * 0.33);
                        }
                    }
                    else
                    {
                        if (StatusText.IsNullOrEmpty())
                        {
                            fontSize = (float)((Math.Pow(layoutWidth / 3, 0.5) * 4.5));
                        }
                    }

                    // Label and status text span the full control width, one under the other. The
                    // light is centred, 30% wide, and uses the middle 40% of its own band below
                    // them.
                    Rectangle layoutText = new Rectangle(0, heightForPadding, Width, (int)(workingColumnHeight * layoutHeight));
                    Rectangle layoutTextSmall = new Rectangle(0, layoutText.Bottom, Width, (int)(workingColumnHeight * (1 - layoutHeight)));
                    mStatusLightBounds = new Rectangle((int)(layoutTextSmall.Width * .35), layoutTextSmall.Bottom + (int)(statusLightHeight * 0.3), (int)(layoutTextSmall.Width * 0.3), (int)(statusLightHeight * 0.4));

                    // In vertical layout the settings icon sits in the top-right corner, 3 pixels
                    // in from each edge, and does not shrink the label.
                    if (ShowSettingsButton)
                    {
                        int iconSize = (int)(Height * 0.4);
                        if (iconSize > 40)
                        {
                            iconSize = 40;
                        }
                        var s = new Rectangle();
                        s.Width = iconSize;
                        s.Height = iconSize;
                        s.X = Width - iconSize - 3;
                        s.Y = 3;
                        SettingsBounds = s;
                    }

                    // A remaining height under 3 pixels makes the integer quotient, and so the
                    // size, 0. That is raised to 1 before a Font is created from it.
                    if (fontSize == 0f) fontSize = 1f;

                    SetPaintFont(new System.Drawing.Font("Helvetica", (int)fontSize, GraphicsUnit.Pixel));
                    if (!Text.IsNullOrEmpty())
                    {
                        // Unlike the horizontal branch, the whole label is measured and scaled to
                        // fit exactly, with no 10% margin.
                        var size = TextRenderer.MeasureText(Text, Font);
                        if (size.Width > layoutText.Width)
                        {
                            fontSize = (float)(fontSize * layoutText.Width / size.Width);
                            SetPaintFont(new Font(Font.FontFamily, (int)fontSize, GraphicsUnit.Pixel));
                        }
                    }

                    var g = e.Graphics;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    if (ShowStatusLight != false)
                    {
                        PaintStatusLight(g, mStatusLightBounds);
                    }

                    if (!StatusText.IsNullOrEmpty())
                    {
                        g.DrawString(StatusText, Font, sb, layoutTextSmall, sfNoWrap);
                    }


                    if (!mText.IsNullOrEmpty())
                    {
                        g.DrawString(mText, Font, sb, layoutText, sf);
                    }

                    // Fetches the icon once, like the horizontal branch, but only when the
                    // computed icon height is above zero.
                    if (mIcon != null || !ImageSvg.IsNullOrEmpty())
                    {
                        if (!ImageSvg.IsNullOrEmpty() && Icon == null && layoutImageHeight2 > 0)
                        {
                            mIcon = BitmapGet.GetCommonIcon(ImageSvg, layoutImageHeight2);
                            Invalidate();
                        }
                        g.DrawImage(mIcon, layoutImageX, layoutImageY, layoutImageHeight1, layoutImageHeight2);
                    }
                    // end vertical section
                }

                sb.Dispose();
                sf.Dispose();
                sfNoWrap.Dispose();

                // Raise the Paint event.
                Paint?.Invoke(this, e);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the source unchanged when isColored is true. Otherwise it draws one 256 by 256
        /// cell of the source into a new width by width ARGB bitmap, which the caller owns.
        /// </summary>
        public static System.Drawing.Image Transform(bool isColored, int width, System.Drawing.Image source, bool status, System.Drawing.Color color)
        {
            if (isColored) return source;

            Bitmap b = new Bitmap(width, width, PixelFormat.Format32bppArgb);

            b.SetResolution(72, 72);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            ImageAttributes ia = new ImageAttributes();
            // Each channel becomes the given colour minus the source channel, clamped, while alpha
            // is kept. For example, with color red, a black pixel becomes red and a white pixel
            // becomes black.
            System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix(
            new[]
            {
                new float[] {-1, 0, 0, 0, 0},
                new float[] {0, -1, 0, 0, 0},
                new float[] {0, 0, -1, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {color.R/255.0f, color.G/255.0f, color.B/255.0f, 0, 1}
            });
            ia.SetColorMatrix(cm);

            Rectangle rectDest = new Rectangle(0, 0, width, width);
            // A 512-pixel-wide source is treated as two cells side by side; status selects the
            // right-hand cell. Any other width, or a false status, uses the top-left 256 cell.
            if (status)
            {
                if (source.Width == 512)
                {
                    //default to "active" status icon
                    g.DrawImage(source, rectDest, 0 + 256, 0, 256, 256, GraphicsUnit.Pixel, ia);
                }
                else
                {
                    //or the normal one if the image isnt the size of 2 icons
                    g.DrawImage(source, rectDest, 0, 0, 256, 256, GraphicsUnit.Pixel, ia);
                }
            }
            else
            {
                g.DrawImage(source, rectDest, 0, 0, 256, 256, GraphicsUnit.Pixel, ia);
            }

            g.Dispose();
            ia.Dispose();

            return b;
        }

        /// <summary>
        /// Draws a highlight from left to right over the light's path, 180 alpha at the left edge
        /// fading to clear on the right. It is skipped when the light is 3 pixels wide or less. The
        /// shifted rectangle only moves the gradient's end points; the whole path is filled.
        /// </summary>
        private void DrawHorizontalShade(Graphics g, Rectangle statusLightRectangle, GraphicsPath path)
        {
            statusLightRectangle = new Rectangle(statusLightRectangle.X, statusLightRectangle.Y + 1, statusLightRectangle.Width, statusLightRectangle.Height - 1);
            if (statusLightRectangle.Width > 3)
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(statusLightRectangle.X, statusLightRectangle.Y), new Point(statusLightRectangle.X + statusLightRectangle.Width, statusLightRectangle.Y), Color.FromArgb(40, Color.White), Color.FromArgb(0, Color.White)))
                {
                    Color[] grad = { Color.FromArgb(180, Color.White), Color.FromArgb(80, Color.White), Color.FromArgb(0, Color.White) };
                    float[] gradpos = { 0.0f, 0.5f, 1.0f };

                    ColorBlend blend = new ColorBlend();
                    blend.Colors = grad;
                    blend.Positions = gradpos;
                    br.InterpolationColors = blend;
                    g.FillPath(br, path);
                }
            }
        }

        /// <summary>
        /// The same highlight as DrawHorizontalShade, running from top to bottom instead. It is
        /// skipped when the light is 3 pixels high or less.
        /// </summary>
        private void DrawVerticalShade(Graphics g, Rectangle statusLightRectangle, GraphicsPath path)
        {
            statusLightRectangle = new Rectangle(statusLightRectangle.X + 1, statusLightRectangle.Y, statusLightRectangle.Width - 1, statusLightRectangle.Height);
            if (statusLightRectangle.Height > 3)
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(statusLightRectangle.X, statusLightRectangle.Y), new Point(statusLightRectangle.X, statusLightRectangle.Y + statusLightRectangle.Height), Color.FromArgb(40, Color.White), Color.FromArgb(0, Color.White)))
                {
                    Color[] grad = { Color.FromArgb(180, Color.White), Color.FromArgb(80, Color.White), Color.FromArgb(0, Color.White) };
                    float[] gradpos = { 0.0f, 0.5f, 1.0f };

                    ColorBlend blend = new ColorBlend();
                    blend.Colors = grad;
                    blend.Positions = gradpos;
                    br.InterpolationColors = blend;
                    g.FillPath(br, path);
                }
            }
        }

        /// <summary>
        /// Builds a rounded rectangle with 6-pixel corner arcs and fills it according to State. It
        /// always ends with a dark grey outline, so a State that is neither bool nor int shows only
        /// the outline.
        /// </summary>
        private void PaintStatusLight(Graphics g, Rectangle statusLightRectangle)
        {
            int r = 6;
            int x = statusLightRectangle.Left;
            int y = statusLightRectangle.Top;
            int ex = statusLightRectangle.Left + statusLightRectangle.Width - r;
            int ey = statusLightRectangle.Top + statusLightRectangle.Height - r;

            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(x, y, r, r, 180, 90);
            gp.AddArc(ex, y, r, r, 270, 90);
            gp.AddArc(ex, ey, r, r, 0, 90);
            gp.AddArc(x, ey, r, r, 90, 90);
            gp.CloseAllFigures();

            // An int State draws a level bar. The light is first filled with StatusLightColorOff,
            // then a rectangle in StatusLightColorOn covers the share given by the value, clamped
            // to 0 to 100.
            if (State is int)
            {
                using (SolidBrush roundedBrush = new SolidBrush(StatusLightColorOn))
                {
                    roundedBrush.Color = StatusLightColorOff;
                    g.FillPath(roundedBrush, gp);
                }

                int on = (int)State;
                if (on > 100)
                {
                    on = 100;
                }
                if (on < 0)
                {
                    on = 0;
                }
                Rectangle fillRectangle;
                if (Horizontal)
                {
                    if (!InvertStatusLight)
                    {
                        // Horizontal layout fills from the bottom. For example, a height of 18 at
                        // 50 gives yAdjust = 9, so the bar starts 11 pixels down and is 6 pixels
                        // high. Inverted, it starts 2 pixels down with (18 × 50 / 100) - 3 = 6
                        // pixels.
                        int yAdjust = statusLightRectangle.Height - ((statusLightRectangle.Height * on) / 100);
                        fillRectangle = new Rectangle(statusLightRectangle.X, statusLightRectangle.Y + yAdjust + 2, statusLightRectangle.Width, statusLightRectangle.Height - yAdjust - 3);
                    }
                    else
                    {
                        fillRectangle = new Rectangle(statusLightRectangle.X, statusLightRectangle.Y + 2, statusLightRectangle.Width, ((statusLightRectangle.Height * on) / 100)- 3);
                    }
                }
                else
                {
                    // Vertical layout fills from the left. For example, a width of 30 at 50 gives
                    // a bar 2 pixels in and 15 - 3 = 12 pixels wide.
                    fillRectangle = new Rectangle(statusLightRectangle.X + 2, statusLightRectangle.Y, ((statusLightRectangle.Width * on) / 100) - 3, statusLightRectangle.Height);
                }


                using var barBrush = new SolidBrush(StatusLightColorOn);
                barBrush.Color = StatusLightColorOn;
                g.FillRectangle(barBrush, fillRectangle);

                if (Horizontal)
                {
                    DrawHorizontalShade(g, statusLightRectangle, gp);
                }
                else
                {
                    DrawVerticalShade(g, statusLightRectangle, gp);
                }
            }
            else if (State is bool)
            {
                // A bool State fills the whole light with the on or off colour, then adds the same
                // highlight.
                using var g2 = new SolidBrush(StatusLightColorOn);
                if ((bool)State == false)
                {
                    g2.Color = StatusLightColorOff;
                }
                else
                {
                    g2.Color = StatusLightColorOn;
                }
                g.FillPath(g2, gp);
                
                if (Horizontal)
                {
                    DrawHorizontalShade(g, statusLightRectangle, gp);
                }
                else
                {
                    DrawVerticalShade(g, statusLightRectangle, gp);
                }
            }

            using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(50, 50, 50), 1.0f))
            {
                g.DrawPath(pen, gp);
            }
            gp.Dispose();
        }

        /// <summary>
        /// Fits Font to a rectangle by measuring at 10 px and scaling by the tighter of the height
        /// and width ratios, clamped to 11 to 20 px. For example, a horizontal 200 by 30 area
        /// measured at 60 by 12 is widened to 90; the ratios are 30 / 12 × 0.4 = 1.0 and 200 / 90 ≈
        /// 2.2, so 10 px is raised to 11. It reads Horizontal as last set by OnPaint.
        /// </summary>
        private void MeasureFontSize(Rectangle layoutSize, string s)
        {
            Font = new System.Drawing.Font(Font.FontFamily, 10.0f, GraphicsUnit.Pixel);
            var size = TextRenderer.MeasureText(s, Font);
            float fontToLayoutHeightPullback;
            if (Horizontal)
            {
                fontToLayoutHeightPullback = 0.4F;
                if (size.Width < layoutSize.Width)
                {
                    // In horizontal layout, text that already fits is treated as 1.5 times wider,
                    // which leaves horizontal room.
                    size.Width = (int)(size.Width * 1.5);
                }
            }
            else
            {
                fontToLayoutHeightPullback = 0.8F;
            }
            float fontHeight = (float)layoutSize.Height / (float)size.Height * fontToLayoutHeightPullback;
            float fontWidth = (float)layoutSize.Width / (float)size.Width * 1.0F;

            float scalar = fontHeight < fontWidth ? fontHeight : fontWidth;

            float font = Font.Size * scalar;

            if (font < 11)
            {
                font = 11;
            }
            else if (font > 20)
            {
                font = 20;
            }
            Font = new Font(Font.FontFamily, (int)font, GraphicsUnit.Pixel);
        }
    }
}
