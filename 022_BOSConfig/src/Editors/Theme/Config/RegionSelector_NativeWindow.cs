/*
 * Draws and tracks rubber-band selection rectangles over another control by subclassing its
 * window, with the left and right mouse buttons each driving their own selection in their own pair
 * of colors. WndProc records which button went down, and the host's mouse handlers then drag a
 * reversible frame. On release, DrawAntPath paints a dashed rectangle and raises the matching
 * select event. A WinForms timer per side redraws that rectangle with a shifting dash offset so
 * the dashes march, or redraws it once after an invalidation. Both sides share one Graphics from
 * the host, created lazily and dropped on resize or deactivation, and Dispose unhooks the host's
 * events and releases its handle.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Reflection.Emit;
using Microsoft.Win32;
using System.Linq;

using BOSCommon;
using BOSCommon.Extensions;

#endregion

namespace BOSConfig.Editors.Theme.Config
{
    /// <summary>
    /// A NativeWindow attached to the host control's handle rather than a control of its own, kept
    /// out of the designer toolbox; each left-side field and member has a right or Right_
    /// counterpart that does the same for the right mouse button.
    /// </summary>
    [ToolboxItem(false)]
    public class RegionSelector_NativeWindow : NativeWindow
    {
        /// <summary>
        /// Filled by RegionSelector._PelritoMarchingAnts_RunMode during initialization; when the
        /// design-mode flag is set, mouse handling, pen creation and ant drawing are skipped.
        /// </summary>
        private Boolean gblRunModeIs_DebugMode;
        private Boolean gblRunModeIs_DesignMode;

        /// <summary>
        /// Static defaults shared by every instance: the constructors pass the left pair, and
        /// initialization always applies the right pair to the right-button selection.
        /// </summary>
        internal static Color _defaultLeftBackColor = Color.White;
        internal static Color _defaultLeftForeColor = Color.Red;
        internal static Color _defaultRightBackColor = Color.White;
        internal static Color _defaultRightForeColor = Color.Blue;

        private IContainer components;

        /// <summary>
        /// Checked by every mouse handler and timer tick; toggling it through Enabled erases both
        /// selections.
        /// </summary>
        private Boolean _Enabled = true;

        // must maintain references to the event handlers, so we can detach them on Dispose.
        // cannot rely on garbage collection when the background control prevails with a longer life.
        private Control _parentControl;
        /// <summary>
        /// Placeholder host for the parameterless constructor so a handle can still be assigned;
        /// SetAntPath, Right_SetAntPath and both AntsMarch setters refuse to draw or animate while
        /// it is the host.
        /// </summary>
        private Control _dummyControl = new Control();
        /// <summary>
        /// Graphics from the host's CreateGraphics, shared by both sides for ant drawing; it may be
        /// null, so drawing code calls _parentControlGfx_EnsureExists first.
        /// </summary>
        private Graphics _parentControlGfx;

        // The strange left/right split brains we've got going on
        // here lets the left and right click draw different ant
        // paths.

        // Left ... red/white
        private Boolean leftActive;
        /// <summary>
        /// True only between a left mouse-down and mouse-up while left selection is active;
        /// MouseMove drags the rubber-band frame while it is set, and it takes precedence over
        /// right tracking.
        /// </summary>
        private Boolean leftMouseTracking;
        private Boolean leftMarchAnimate = true;
        private Timer leftMarchTimer;
        /// <summary>
        /// -1 means continuous marching; a positive value is a countdown of ticks that redraw
        /// without moving the dashes, and the timer stops when it reaches zero. InvalidateAntPaths
        /// sets it to 1 for a single redraw.
        /// </summary>
        private Int32 leftMarchTimer_OneTick = -1;
        /// <summary>
        /// Dash offset handed to the fore pen; it swings between 0 and 102 in steps of
        /// leftMarchDirection.
        /// </summary>
        private Int32 leftMarchStep;
        /// <summary>
        /// Always 2 or -2, flipped at the ends of the leftMarchStep range.
        /// </summary>
        private Int32 leftMarchDirection = 2;
        private Color leftColor1 = Color.Red;
        private Color leftColor2 = Color.White;
        private Pen leftPen1;
        private Pen leftPen2;
        private GraphicsPath leftPath;
        /// <summary>
        /// Drag anchor at mouse-down and current drag corner, in host client coordinates; both are
        /// set to RegionSelector.ReallyEmptyPoint after each mouse-up.
        /// </summary>
        private Point leftPathPoint1;
        private Point leftPathPoint2;
        /// <summary>
        /// Normalized corners of the last drawn selection, top-left then bottom-right; EraseAntPath
        /// keeps them and ForgetAntPath clears them, and SelectedRect, SelectedPointTL and
        /// SelectedPointBR read them.
        /// </summary>
        private Point leftPathPoint1Return;
        private Point leftPathPoint2Return;

        // Right ... blue/white
        private Boolean rightActive;
        private Boolean rightMouseTracking;
        private Boolean rightMarchAnimate = true;
        private Timer rightMarchTimer;
        private Int32 rightMarchTimer_OneTick = -1;
        private Int32 rightMarchStep;
        private Int32 rightMarchDirection = 2;
        private Color rightColor1 = Color.Blue;
        private Color rightColor2 = Color.White;
        private Pen rightPen1;
        private Pen rightPen2;
        private GraphicsPath rightPath;
        private Point rightPathPoint1;
        private Point rightPathPoint2;
        private Point rightPathPoint1Return;
        private Point rightPathPoint2Return;

        /// <summary>
        /// Set by Dispose and by the finalizer so a pending timer tick takes its stop branch
        /// instead of drawing.
        /// </summary>
        private Boolean _thisDisposing;

        /// <summary>
        /// cursorOriginal is what the host gets back when selection is turned off; the other two
        /// are shown while hovering and while a button is held.
        /// </summary>
        private Cursor cursorOriginal = Cursors.Default;
        private Cursor cursorMouseUp = Cursors.Default;
        private Cursor cursorMouseDown = Cursors.Default;

        // ok, we need this for getting back WM_RBUTTONUP messages.
        internal const int WM_LBUTTONDOWN = 0x0201;
        internal const int WM_LBUTTONUP = 0x0202;
        internal const int WM_LBUTTONDBLCLK = 0x0203;
        internal const int WM_RBUTTONDOWN = 0x0204;
        internal const int WM_RBUTTONUP = 0x0205;

        /// <summary>
        /// Set in WndProc before the host raises MouseDown, so the MouseDown and MouseUp handlers
        /// know whether to serve the left or right selection; MouseUp sets it back to None.
        /// </summary>
        private MouseButtons mouseButtonDown;

        /// <summary>
        /// ClickEvent fires on every enabled left mouse-down, even with left selection inactive;
        /// RegionDeselectEvent follows only when a selection with two distinct corners was
        /// discarded, or when SetAntPath gets a rectangle that collapses to a point;
        /// RegionSelectEvent carries the normalized rectangle after a drag or SetAntPath.
        /// </summary>
        public event ClickEventHandler ClickEvent;
        public event RegionDeselectEventHandler RegionDeselectEvent;
        public event RegionSelectEventHandler RegionSelectEvent;

        /// <summary>
        /// Right-button counterparts of the three events above, raised under the same conditions.
        /// </summary>
        public event RightClickEventHandler RightClickEvent;
        public event RightRegionDeselectEventHandler RightRegionDeselectEvent;
        public event RightRegionSelectEventHandler RightRegionSelectEvent;

        /// <summary>
        /// Attaches to the private dummy control with the default left colors; with this host
        /// SetAntPath and Right_SetAntPath return at once.
        /// </summary>
        internal RegionSelector_NativeWindow()
        {
            _InitializeComponents(this._dummyControl, _defaultLeftForeColor, _defaultLeftBackColor);
        }

        /// <summary>
        /// Attaches to the given control with the default left colors.
        /// </summary>
        public RegionSelector_NativeWindow(Control parentControl)
        {
            _InitializeComponents(parentControl, _defaultLeftForeColor, _defaultLeftBackColor);
        }

        /// <summary>
        /// Attaches to the given control with custom left colors; the right side still uses the
        /// static defaults.
        /// </summary>
        public RegionSelector_NativeWindow(Control parentControl, Color antForeColor, Color antBackColor)
        {
            _InitializeComponents(parentControl, antForeColor, antBackColor);
        }

        /// <summary>
        /// Shared setup for every constructor: it subclasses the host window, prepares cursors and
        /// timers, hooks host events and builds the pens. The run mode is read first because the
        /// color setters at the end skip pen creation in design mode.
        /// </summary>
        private void _InitializeComponents(Control parentControl, Color antForeColor, Color antBackColor)
        {
            RegionSelector._PelritoMarchingAnts_RunMode(ref this.gblRunModeIs_DebugMode, ref this.gblRunModeIs_DesignMode);

            this._parentControl = parentControl;

            // need to assign the handle of the PARENT control that will host the drawn region ...
            if (!this.Handle.Equals(IntPtr.Zero))
            {
                // Releases any handle already held so this window is attached to one host only.
                this.ReleaseHandle();
            }

            // Reading Handle forces the host's window to be created; after AssignHandle the host's
            // messages pass through WndProc below.
            this.AssignHandle(parentControl.Handle);

            // A busy cursor showing at construction time should not be restored later, so
            // Cursors.Default is remembered in its place.
            if (Cursor.Current == Cursors.AppStarting || Cursor.Current == Cursors.WaitCursor)
            {
                this.cursorOriginal = Cursors.Default;
            }
            else
            {
                this.cursorOriginal = Cursor.Current;
            }

            this.cursorMouseUp = this.cursorOriginal;
            this.cursorMouseDown = this.cursorOriginal;

            // These replace the copies of cursorOriginal assigned just above with the
            // rectangle-select cursors returned by GetResource.GetResourceCursor.
            this.cursorMouseUp = GetResource.GetResourceCursor("Images.RectangleSelectToolCursor.cur");
            this.cursorMouseDown = GetResource.GetResourceCursor("Images.RectangleSelectToolCursorMouseDown.cur");

            // Both timers are created inside this container, so disposing it in _CommonDispose
            // disposes them as well.
            this.components = new System.ComponentModel.Container();

            this.leftMarchTimer = new System.Windows.Forms.Timer(this.components);
            this.leftMarchTimer.Tick += new System.EventHandler(this.leftMarchTimer_Tick);

            this.rightMarchTimer = new System.Windows.Forms.Timer(this.components);
            this.rightMarchTimer.Tick += new System.EventHandler(this.rightMarchTimer_Tick);

            // attach our favorite events ... remember to detach them in the dispose ...
            this._parentControl.MouseEnter -= new System.EventHandler(this._parentControl_MouseEnter);
            // Removing before adding keeps a handler from being attached twice for the same host;
            // _CommonDispose detaches the same five handlers.
            this._parentControl.MouseEnter += new System.EventHandler(this._parentControl_MouseEnter);

            this._parentControl.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseDown);
            this._parentControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseDown);

            this._parentControl.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseUp);
            this._parentControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseUp);

            this._parentControl.MouseMove -= new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseMove);
            this._parentControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseMove);

            this._parentControl.SizeChanged -= new System.EventHandler(this._parentControl_SizeChanged);
            this._parentControl.SizeChanged += new System.EventHandler(this._parentControl_SizeChanged);

            // Created eagerly here; later code may dispose it and rely on
            // _parentControlGfx_EnsureExists to rebuild it.
            this._parentControlGfx = this._parentControl.CreateGraphics();

            // The AntBackColor setter also overwrites the fore color with a contrast color, so
            // AntForeColor is assigned afterwards to keep the caller's choice; the right pair
            // follows the same order.
            this.AntBackColor = antBackColor;
            this.AntForeColor = antForeColor;
            this.Right_AntBackColor = _defaultRightBackColor;
            this.Right_AntForeColor = _defaultRightForeColor;
        }

        // OK, THIS IS THE SPECIFIED STANDARD DISPOSE METHOD ... HOW SIMP!
        public void Dispose()
        {
            // Only this path restores the cursor, unhooks the host events and releases the handle.
            this._CommonDispose();
        }

        // AND THIS IS FOR OBJECTS IN THE GARBAGE COLLECTING WHEN DISPOSE HASNT BEEN CALLED ...
        ~RegionSelector_NativeWindow()
        {
            // The finalizer only raises the disposing flag so any later timer tick stops its own
            // timer; it touches no other objects.
            this._thisDisposing = true;
        }

        /// <summary>
        /// The flag goes up first so ticks bail out, the timers stop before the paths, pens and
        /// Graphics they draw with are disposed, and event handlers are removed before the host
        /// reference is dropped.
        /// </summary>
        private void _CommonDispose()
        {
            this._thisDisposing = true;

            // restore the cursor ...
            if (this.cursorOriginal != null)
            {
                // The cursor is pushed back only onto a visible host outside design mode; the
                // saved reference is cleared either way.
                if (!this.gblRunModeIs_DesignMode && this._parentControl.Visible)
                {
                    this._parentControl.Cursor = this.cursorOriginal;
                }

                this.cursorOriginal = null;
            }

            if (this.cursorMouseUp != null)
            {
                this.cursorMouseUp = null;
            }

            if (this.cursorMouseDown != null)
            {
                this.cursorMouseDown = null;
            }

            // stop and destroy the individual animation graphics timer ...
            if (this.leftMarchTimer != null)
            {
                this.leftMarchTimer.Enabled = false;
                this.leftMarchTimer.Tick -= new System.EventHandler(this.leftMarchTimer_Tick);
                this.leftMarchTimer.Dispose();
                this.leftMarchTimer = null;
            }
            if (this.rightMarchTimer != null)
            {
                this.rightMarchTimer.Enabled = false;
                this.rightMarchTimer.Tick -= new System.EventHandler(this.rightMarchTimer_Tick);
                this.rightMarchTimer.Dispose();
                this.rightMarchTimer = null;
            }

            // clean up of things created.

            if (this.leftPath != null)
            {
                this.leftPath.Dispose();
                this.leftPath = null;
            }
            if (this.rightPath != null)
            {
                this.rightPath.Dispose();
                this.rightPath = null;
            }

            if (this.leftPen2 != null)
            {
                this.leftPen2.Dispose();
                this.leftPen2 = null;
            }
            if (this.leftPen1 != null)
            {
                this.leftPen1.Dispose();
                this.leftPen1 = null;
            }
            if (this.rightPen2 != null)
            {
                this.rightPen2.Dispose();
                this.rightPen2 = null;
            }
            if (this.rightPen1 != null)
            {
                this.rightPen1.Dispose();
                this.rightPen1 = null;
            }
            if (this._parentControlGfx != null)
            {
                this._parentControlGfx.Dispose();
                this._parentControlGfx = null;
            }

            // release the right event handler stuff ...
            if (this._parentControl != null)
            {
                this._parentControl.MouseEnter -= new System.EventHandler(this._parentControl_MouseEnter);
                this._parentControl.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseDown);
                this._parentControl.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseUp);
                this._parentControl.MouseMove -= new System.Windows.Forms.MouseEventHandler(this._parentControl_MouseMove);
                this._parentControl.SizeChanged -= new System.EventHandler(this._parentControl_SizeChanged);

                this._parentControl = null;
            }

            // Detaches from the host window so its messages stop passing through WndProc.
            this.ReleaseHandle();

            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Repaints the left rectangle with the solid back pen first and the dashed fore pen on
        /// top, so the gaps show the back color. It then either counts down a one-shot redraw or
        /// advances the swinging offset. It stops its own timer when disabled, disposing, in design
        /// mode or with no path.
        /// </summary>
        private void leftMarchTimer_Tick(object sender, EventArgs e)
        {
            // we should not be animating in DESIGN MODE, eh?

            if (!this.gblRunModeIs_DesignMode && this._Enabled && !this._thisDisposing && leftPath != null)
            {
                // Any drawing exception is swallowed so the tick still reaches the step
                // bookkeeping below.
                try
                {
                    this._parentControlGfx_EnsureExists();

                    this._parentControlGfx.DrawPath(leftPen2, leftPath);
                    leftPen1.DashOffset = leftMarchStep;
                    this._parentControlGfx.DrawPath(leftPen1, leftPath);
                }
                catch (Exception)
                {
                }

                // One-shot mode: the frame was redrawn at the unchanged offset, and reaching zero
                // stops the timer.
                if (leftMarchTimer_OneTick > 0)
                {
                    --leftMarchTimer_OneTick;
                    if (leftMarchTimer_OneTick <= 0)
                    {
                        leftMarchTimer.Enabled = false;
                    }
                }
                else
                {
                    // Continuous mode, with OneTick at -1 or 0. From step 0 and direction 2 the
                    // drawn offsets run 0, 2, …, 100, 102; the step that passes 100 flips the
                    // direction, the offsets fall back to 0, and a step below 0 is clamped to 0
                    // with direction 2 again.
                    leftMarchStep = leftMarchStep + leftMarchDirection;
                    if (leftMarchDirection > 0)
                    {
                        if (leftMarchStep > 100)
                        {
                            leftMarchDirection = -2;
                        }
                    }
                    else
                    {
                        if (leftMarchStep < 0)
                        {
                            leftMarchStep = 0;
                            leftMarchDirection = 2;
                        }
                    }
                }
            }
            else
            {
                if (this.leftMarchTimer != null)
                {
                    leftMarchTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Right-button twin of leftMarchTimer_Tick with the same draw order, one-shot countdown
        /// and 0 to 102 swing.
        /// </summary>
        private void rightMarchTimer_Tick(object sender, EventArgs e)
        {
            // we should not be animating in design mode ...

            if (!this.gblRunModeIs_DesignMode && this._Enabled && !this._thisDisposing && rightPath != null)
            {
                this._parentControlGfx_EnsureExists();

                this._parentControlGfx.DrawPath(rightPen2, rightPath);
                rightPen1.DashOffset = rightMarchStep;
                this._parentControlGfx.DrawPath(rightPen1, rightPath);

                if (rightMarchTimer_OneTick > 0)
                {
                    --rightMarchTimer_OneTick;
                    if (rightMarchTimer_OneTick <= 0)
                    {
                        rightMarchTimer.Enabled = false;
                    }
                }
                else
                {
                    rightMarchStep = rightMarchStep + rightMarchDirection;
                    if (rightMarchDirection > 0)
                    {
                        if (rightMarchStep > 100)
                        {
                            rightMarchDirection = -2;
                        }
                    }
                    else
                    {
                        if (rightMarchStep < 0)
                        {
                            rightMarchStep = 0;
                            rightMarchDirection = 2;
                        }
                    }
                }
            }
            else
            {
                if (this.rightMarchTimer != null)
                {
                    rightMarchTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// WndProc has already stored the pressed button. On an active side the old selection is
        /// dropped and a new drag starts at the click point; the click event is raised either way,
        /// and a deselect event follows only if a selection with two distinct corners was just
        /// discarded.
        /// </summary>
        private void _parentControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.gblRunModeIs_DesignMode || !this._Enabled)
            {
                return;
            }

            // Switched for any button while enabled, before the side is checked.
            _parentControl.Cursor = this.cursorMouseDown;

            Point mousePoint = new Point(e.X, e.Y);

            // NOW THEN, WE HAVE RED AND BLUE ANT TROOPS ... decide based on the button ...
            if (this.mouseButtonDown == MouseButtons.Left)
            {
                // Evaluated before ForgetAntPath empties the return points, since afterwards the
                // old selection can no longer be detected.
                bool haveRedAnts = false;
                if (leftActive)
                {
                    haveRedAnts = (!RegionSelector.IsReallyEmptyPoint(this.leftPathPoint1Return) && !RegionSelector.IsReallyEmptyPoint(this.leftPathPoint2Return) && (leftPathPoint1Return.X != leftPathPoint2Return.X || leftPathPoint1Return.Y != leftPathPoint2Return.Y));
                    // Clears the old left ants from screen and forgets their corners before the
                    // new drag begins.
                    this.ForgetAntPath();
                    this.leftPathPoint1 = mousePoint;
                    leftMouseTracking = true;
                }

                // always return the click events, even without action of ants ...
                if (this.ClickEvent != null)
                {
                    this.ClickEvent(this, mousePoint);
                }

                // Deselect comes after the click event, and only when a real left selection was
                // removed.
                if (haveRedAnts && this.RegionDeselectEvent != null)
                {
                    this.RegionDeselectEvent(this, mousePoint);
                }

                return;
            }
            else if (mouseButtonDown == MouseButtons.Right)
            {
                bool haveBlueAnts = false;
                if (this.rightActive)
                {
                    haveBlueAnts = (!RegionSelector.IsReallyEmptyPoint(this.rightPathPoint1Return) && !RegionSelector.IsReallyEmptyPoint(this.rightPathPoint2Return) && (rightPathPoint1Return.X != rightPathPoint2Return.X || rightPathPoint1Return.Y != rightPathPoint2Return.Y));
                    this.Right_ForgetAntPath();
                    this.rightPathPoint1 = mousePoint;
                    rightMouseTracking = true;
                }

                // always return the click events, even without action of ants ...
                if (this.RightClickEvent != null)
                {
                    this.RightClickEvent(this, mousePoint);
                }

                if (haveBlueAnts && this.RightRegionDeselectEvent != null)
                {
                    this.RightRegionDeselectEvent(this, mousePoint);
                }
            }
        }

        /// <summary>
        /// On entry the host shows the select cursor while enabled, or gets its saved cursor back
        /// when disabled and visible; design mode leaves the cursor alone.
        /// </summary>
        private void _parentControl_MouseEnter(object sender, EventArgs e)
        {
            if (!this.gblRunModeIs_DesignMode)
            {
                if (this._Enabled)
                {
                    _parentControl.Cursor = this.cursorMouseUp;
                }
                else
                {
                    if (this._parentControl.Visible)
                    {
                        this._parentControl.Cursor = this.cursorOriginal;
                    }
                }
            }
        }

        /// <summary>
        /// Drags the rubber-band frame for whichever side is tracking. The point is clamped into
        /// the host's client rectangle, so on a 200 by 100 client (-5, 300) becomes (0, 100) and
        /// the frame stays inside the host.
        /// </summary>
        private void _parentControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.gblRunModeIs_DesignMode || !this._Enabled)
            {
                return;
            }
            else
            {
                if (!leftMouseTracking && !rightMouseTracking)
                {
                    return;
                }
            }

            Point mousePoint = new Point(e.X, e.Y);
            if (mousePoint.Y < _parentControl.ClientRectangle.Top)
            {
                mousePoint.Y = _parentControl.ClientRectangle.Top;
            }
            if (mousePoint.X < _parentControl.ClientRectangle.Left)
            {
                mousePoint.X = _parentControl.ClientRectangle.Left;
            }
            if (mousePoint.Y > _parentControl.ClientRectangle.Bottom)
            {
                mousePoint.Y = _parentControl.ClientRectangle.Bottom;
            }
            if (mousePoint.X > _parentControl.ClientRectangle.Right)
            {
                mousePoint.X = _parentControl.ClientRectangle.Right;
            }

            if (leftMouseTracking)
            {
                // Drawing the same reversible frame a second time restores the screen, so the
                // previous frame is erased before the new one is drawn; on the first move the
                // corner is still empty and there is nothing to erase.
                if (!RegionSelector.IsReallyEmptyPoint(leftPathPoint2))
                {
                    this.DrawReversibleRectangle(leftPathPoint1, leftPathPoint2);
                }
                leftPathPoint2 = mousePoint;
                this.DrawReversibleRectangle(leftPathPoint1, leftPathPoint2);
                return;
            }
            else if (this.rightMouseTracking)
            {
                if (!RegionSelector.IsReallyEmptyPoint(rightPathPoint2))
                {
                    this.DrawReversibleRectangle(rightPathPoint1, rightPathPoint2);
                }
                rightPathPoint2 = mousePoint;
                this.DrawReversibleRectangle(rightPathPoint1, rightPathPoint2);
            }
        }

        /// <summary>
        /// Ends a drag. Outside design mode and while enabled the hover cursor comes back, and with
        /// neither side active nothing else happens. For the pressed side, tracking stops, the old
        /// ants are cleared, and a drag with two distinct corners becomes the new selection;
        /// otherwise the old areas are repainted. The drag points are emptied at the end either
        /// way.
        /// </summary>
        private void _parentControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.gblRunModeIs_DesignMode || !this._Enabled || (leftActive == false && rightActive == false))
            {
                if (!this.gblRunModeIs_DesignMode && this._Enabled)
                {
                    _parentControl.Cursor = this.cursorMouseUp;
                }
                mouseButtonDown = MouseButtons.None;
                return;
            }

            _parentControl.Cursor = this.cursorMouseUp;
            if (this.mouseButtonDown == MouseButtons.Left)
            {
                leftMouseTracking = false;
                this.mouseButtonDown = MouseButtons.None;

                // Stops and disposes the previous left path before the new one is built.
                this.ClearAntPath();

                // A click without movement leaves leftPathPoint2 empty, and returning to the start
                // point leaves the corners equal; neither counts as a selection.
                if (!RegionSelector.IsReallyEmptyPoint(leftPathPoint1) && !RegionSelector.IsReallyEmptyPoint(leftPathPoint2) && (leftPathPoint1.X != leftPathPoint2.X || leftPathPoint1.Y != leftPathPoint2.Y))
                {
                    // Erases the last rubber-band frame left by MouseMove before the ants are
                    // drawn in its place.
                    DrawReversibleRectangle(leftPathPoint1, leftPathPoint2);

                    this._parentControlGfx_EnsureExists();

                    // DrawAntPath fills the return points and raises RegionSelectEvent; its result
                    // keeps the timer running only when marching is on, the two colors differ and
                    // the rectangle has positive width and height.
                    leftMarchTimer.Enabled = DrawAntPath(this.leftMarchAnimate, this._parentControlGfx, ref leftPath, leftPen1, this.leftMarchStep, this.leftPen2, ref leftPathPoint1, ref leftPathPoint2, ref leftPathPoint1Return, ref leftPathPoint2Return, this, this.RegionSelectEvent, null);
                }
                else
                {
                    // No new selection: the host repaints the old selection areas so stale ants
                    // disappear.
                    this.InvalidateAntPaths();
                }
                // Emptied so the next drag's first MouseMove has no previous frame to erase.
                leftPathPoint1 = RegionSelector.ReallyEmptyPoint();
                leftPathPoint2 = RegionSelector.ReallyEmptyPoint();
                return;
            }
            else if (mouseButtonDown == MouseButtons.Right)
            {
                this.rightMouseTracking = false;
                this.mouseButtonDown = MouseButtons.None;

                this.ClearAntPath_Right();

                if (!RegionSelector.IsReallyEmptyPoint(this.rightPathPoint1) && !RegionSelector.IsReallyEmptyPoint(this.rightPathPoint2) && (this.rightPathPoint1.X != this.rightPathPoint2.X || this.rightPathPoint1.Y != this.rightPathPoint2.Y))
                {
                    this.DrawReversibleRectangle(this.rightPathPoint1, this.rightPathPoint2);

                    this._parentControlGfx_EnsureExists();

                    rightMarchTimer.Enabled = DrawAntPath(this.rightMarchAnimate, this._parentControlGfx, ref this.rightPath, this.rightPen1, this.rightMarchStep, this.rightPen2, ref this.rightPathPoint1, ref this.rightPathPoint2, ref this.rightPathPoint1Return, ref this.rightPathPoint2Return, this, null, this.RightRegionSelectEvent);
                }
                else
                {
                    this.InvalidateAntPaths();
                }
                this.rightPathPoint1 = RegionSelector.ReallyEmptyPoint();
                this.rightPathPoint2 = RegionSelector.ReallyEmptyPoint();
            }
        }

        /// <summary>
        /// A resized host drops the left selection and the shared Graphics, which is rebuilt on the
        /// next draw through _parentControlGfx_EnsureExists; the right selection is left as it is.
        /// </summary>
        private void _parentControl_SizeChanged(object sender, EventArgs e)
        {
            if (!this.gblRunModeIs_DesignMode)
            {
                this.ForgetAntPath();
                if (this._parentControlGfx != null)
                {
                    this._parentControlGfx.Dispose();
                    this._parentControlGfx = null;
                }
            }
        }

        /// <summary>
        /// Stops tracking and the left timer, resets the animation to its starting state and
        /// disposes the path, without repainting; callers that need the ants gone from screen
        /// follow it with InvalidateAntPaths or a new draw.
        /// </summary>
        private void ClearAntPath()
        {
            leftMouseTracking = false;

            leftMarchTimer.Enabled = false;
            leftMarchTimer_OneTick = -1;
            leftMarchStep = 0;
            leftMarchDirection = 2;
            if (leftPath != null)
            {
                leftPath.Dispose();
            }
            leftPath = null;
        }

        /// <summary>
        /// Right-button twin of ClearAntPath.
        /// </summary>
        private void ClearAntPath_Right()
        {
            rightMouseTracking = false;

            rightMarchTimer.Enabled = false;
            rightMarchTimer_OneTick = -1;
            rightMarchStep = 0;
            rightMarchDirection = 2;
            if (rightPath != null)
            {
                rightPath.Dispose();
            }
            rightPath = null;
        }

        /// <summary>
        /// Rebuilds the shared Graphics after a resize, deactivation or Enabled change has dropped
        /// it.
        /// </summary>
        private void _parentControlGfx_EnsureExists()
        {
            // make sure that the graphics device object is cool ...
            if (this._parentControlGfx == null)
            {
                this._parentControlGfx = this._parentControl.CreateGraphics();
            }
        }

        /// <summary>
        /// DrawReversibleFrame works in screen coordinates, so both client corners are converted
        /// first and then ordered; drawing the same rectangle again removes it.
        /// </summary>
        private void DrawReversibleRectangle(Point p1, Point p2)
        {
            Point clientTL = _parentControl.PointToScreen(p1);
            Point clientBR = _parentControl.PointToScreen(p2);

            RegionSelector_NativeWindow.NormalizedPoints(ref clientTL, ref clientBR);

            Rectangle rc = RegionSelector_NativeWindow.NormalizedRectangle(clientTL, clientBR);

            // the whole point of doing it this way, and not usng a genuine graphics path, is that now
            // we are in a "control paint" method, and not in a "painting" method ... so we
            // need not support double buffering in this control ...

            System.Windows.Forms.ControlPaint.DrawReversibleFrame(rc, Color.White, FrameStyle.Dashed);
        }

        /// <summary>
        /// Turns two drag corners into a committed selection. The corners are normalized in place
        /// and copied into the return points; a rectangle of positive size gets a new path drawn
        /// with the back pen and then the dashed fore pen. The side's select event gets the
        /// rectangle even when its width or height is zero. Returns true only when animation is
        /// requested and the dashed layer was drawn, and callers use that to enable their timer.
        /// </summary>
        private static bool DrawAntPath(bool attemptAnimation, Graphics theControlGfx, ref GraphicsPath thePath, Pen forePen, Int32 antMarchStep, Pen backPen, ref Point pTL, ref Point pBR, ref Point retTL, ref Point retBR, RegionSelector_NativeWindow self, RegionSelectEventHandler leftRegionSelectEvent, RightRegionSelectEventHandler rightRegionSelectEvent)
        {
            // Locking on the type serializes the static geometry helpers across all instances.
            lock (typeof(RegionSelector_NativeWindow))
            {
                bool retVal = false;

                // Normalized in place, so the caller's drag points and the return points both end
                // up top-left then bottom-right.
                NormalizedPoints(ref pTL, ref pBR);
                Rectangle pathRect = RegionSelector_NativeWindow.NormalizedRectangle(pTL, pBR);

                // Copied even for a zero-size rectangle, so SelectedRect then reports that
                // degenerate area.
                retTL = new Point(pTL.X, pTL.Y);
                retBR = new Point(pBR.X, pBR.Y);

                // A zero width or height, as from a purely horizontal drag, draws nothing and
                // leaves thePath unchanged.
                if (pathRect.Height > 0 && pathRect.Width > 0)
                {
                    thePath = new GraphicsPath();
                    thePath.AddRectangle(pathRect);

                    theControlGfx.DrawPath(backPen, thePath);
                    // When the fore color equals the back color, as after ExterminateAnts, only
                    // the solid outline is drawn and no animation is requested.
                    if (forePen.Color != backPen.Color)
                    {
                        forePen.DashOffset = antMarchStep;
                        theControlGfx.DrawPath(forePen, thePath);

                        if (attemptAnimation)
                        {
                            retVal = true;
                        }
                    }
                }

                // Callers pass only one of the two handlers; if both were given, only the left one
                // would be raised.
                if (leftRegionSelectEvent != null || rightRegionSelectEvent != null)
                {
                    if (leftRegionSelectEvent != null)
                    {
                        leftRegionSelectEvent(self, pathRect);
                    }
                    else if (rightRegionSelectEvent != null)
                    {
                        rightRegionSelectEvent(self, pathRect);
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Orders two corners in place so p1 is top-left and p2 bottom-right, swapping X and Y
        /// independently; (50, 10) and (20, 40) become (20, 10) and (50, 40). A pair containing an
        /// empty marker point, or one already in order, is left unchanged.
        /// </summary>
        private static void NormalizedPoints(ref Point p1, ref Point p2)
        {
            lock (typeof(RegionSelector_NativeWindow))
            {
                if (RegionSelector.IsReallyEmptyPoint(p1) || RegionSelector.IsReallyEmptyPoint(p2))
                {
                    return;
                }

                if (p1.X <= p2.X && p1.Y <= p2.Y)
                {
                    return;
                }

                Point nP1 = new Point(p1.X, p1.Y);
                Point nP2 = new Point(p2.X, p2.Y);
                if (p1.X > p2.X)
                {
                    nP1.X = p2.X;
                    nP2.X = p1.X;
                }
                if (p1.Y > p2.Y)
                {
                    nP1.Y = p2.Y;
                    nP2.Y = p1.Y;
                }

                p1 = nP1;
                p2 = nP2;
            }
        }

        /// <summary>
        /// Builds a rectangle from two corners in any order, from the smaller coordinates and the
        /// absolute differences: (20, 10) and (50, 40) give X 20, Y 10, width 30, height 30. If
        /// either point is the empty marker, the rectangle sits at p1 with width and height -1.
        /// </summary>
        private static Rectangle NormalizedRectangle(Point p1, Point p2)
        {
            lock (typeof(RegionSelector_NativeWindow))
            {
                Rectangle r = new Rectangle();
                if (RegionSelector.IsReallyEmptyPoint(p1) || RegionSelector.IsReallyEmptyPoint(p2))
                {
                    r.X = p1.X;
                    r.Y = p1.Y;
                    r.Width = -1;
                    r.Height = -1;
                    return r;
                }

                if (p1.X < p2.X)
                {
                    r.X = p1.X;
                    r.Width = (p2.X - p1.X);
                }
                else
                {
                    r.X = p2.X;
                    r.Width = (p1.X - p2.X);
                }
                if (p1.Y < p2.Y)
                {
                    r.Y = p1.Y;
                    r.Height = (p2.Y - p1.Y);
                }
                else
                {
                    r.Y = p2.Y;
                    r.Height = (p1.Y - p2.Y);
                }

                return r;
            }
        }

        /// <summary>
        /// Clips a requested rectangle against the host: right and bottom edges are limited to the
        /// client area, and left and top edges are raised to at least 0 or lowered to the clipped
        /// right and bottom.
        /// </summary>
        private static Rectangle ValidateRectangle(Control theControl, Rectangle PathRect)
        {
            lock (typeof(RegionSelector_NativeWindow))
            {
                Int32 TLX = PathRect.Left;
                Int32 TLY = PathRect.Top;
                Int32 BRX = PathRect.Right;
                Int32 BRY = PathRect.Bottom;
                if (BRX > theControl.ClientRectangle.Right)
                {
                    BRX = theControl.ClientRectangle.Right;
                }
                if (BRY > theControl.ClientRectangle.Bottom)
                {
                    BRY = theControl.ClientRectangle.Bottom;
                }
                if (TLX < 0)
                {
                    TLX = 0;
                }
                else
                {
                    if (TLX > BRX)
                    {
                        TLX = BRX;
                    }
                }
                if (TLY < 0)
                {
                    TLY = 0;
                }
                else
                {
                    if (TLY > BRY)
                    {
                        TLY = BRY;
                    }
                }

                return new Rectangle(BRX, TLY, TLX - BRX, BRY - TLY);
            }
        }

        /// <summary>
        /// Removes the left ants and empties the drag points but keeps the return points, so
        /// SelectedRect still gives InvalidateAntPaths the old area to repaint.
        /// </summary>
        public void EraseAntPath()
        {
            // here we are erasing the ant path we have attached to ...

            this.ClearAntPath();

            this.leftPathPoint1 = RegionSelector.ReallyEmptyPoint();
            this.leftPathPoint2 = RegionSelector.ReallyEmptyPoint();

            this.InvalidateAntPaths();
        }

        public void Right_EraseAntPath()
        {
            this.ClearAntPath_Right();

            this.rightPathPoint1 = RegionSelector.ReallyEmptyPoint();
            this.rightPathPoint2 = RegionSelector.ReallyEmptyPoint();

            this.InvalidateAntPaths();
        }

        /// <summary>
        /// Invalidates both selection areas, widened by one pixel because a one-pixel pen on a
        /// rectangle path also covers the column at X + Width and the row at Y + Height. A side
        /// whose timer is stopped but which still holds a selection gets one timer tick.
        /// </summary>
        private void InvalidateAntPaths()
        {
            // set off a parent control repaint per normalized rectangle, so our ants will disapper ...
            this._parentControl.Invalidate(new Rectangle(this.SelectedRect.X, this.SelectedRect.Y, this.SelectedRect.Width + 1, this.SelectedRect.Height + 1));
            this._parentControl.Invalidate(new Rectangle(this.Right_SelectedRect.X, this.Right_SelectedRect.Y, this.Right_SelectedRect.Width + 1, this.Right_SelectedRect.Height + 1));

            // if we HAVE an ant path, fire off a single tick of the ant march timer ...
            if (!this.leftMarchTimer.Enabled)
            {
                // That tick redraws this side's ants, for instance where invalidating the other
                // side's area wiped them; if this side's path was already cleared, the tick just
                // stops the timer again.
                if (!RegionSelector.IsReallyEmptyPoint(this.leftPathPoint1Return) && !RegionSelector.IsReallyEmptyPoint(this.leftPathPoint2Return) && (this.leftPathPoint1Return.X != this.leftPathPoint2Return.X || this.leftPathPoint1Return.Y != this.leftPathPoint2Return.Y))
                {
                    this.leftMarchTimer_OneTick = 1;
                    this.leftMarchTimer.Enabled = true;
                }
            }
            if (!this.rightMarchTimer.Enabled)
            {
                if (!RegionSelector.IsReallyEmptyPoint(this.rightPathPoint1Return) && !RegionSelector.IsReallyEmptyPoint(this.rightPathPoint2Return) && (this.rightPathPoint1Return.X != this.rightPathPoint2Return.X || this.rightPathPoint1Return.Y != this.rightPathPoint2Return.Y))
                {
                    this.rightMarchTimer_OneTick = 1;
                    this.rightMarchTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Erasing first lets InvalidateAntPaths still find and repaint the old area; emptying the
        /// return points afterwards makes SelectedRect empty.
        /// </summary>
        public void ForgetAntPath()
        {
            // erase, and then start anew ...

            this.EraseAntPath();

            this.leftPathPoint1Return = RegionSelector.ReallyEmptyPoint();
            this.leftPathPoint2Return = RegionSelector.ReallyEmptyPoint();
        }

        public void Right_ForgetAntPath()
        {
            this.Right_EraseAntPath();

            this.rightPathPoint1Return = RegionSelector.ReallyEmptyPoint();
            this.rightPathPoint2Return = RegionSelector.ReallyEmptyPoint();
        }

        /// <summary>
        /// With the fore color equal to the back color, DrawAntPath skips the dashed layer and
        /// returns false, so later draws show only a solid outline that does not march; setting
        /// AntBackColor brings a contrasting fore color back.
        /// </summary>
        public void ExterminateAnts()
        {
            // nuke the ants and flood the lawn with chemicals ...

            this.AntForeColor = this.AntBackColor;
        }

        public void Right_ExterminateAnts()
        {
            this.Right_AntForeColor = this.Right_AntBackColor;
        }

        /// <summary>
        /// Selects a rectangle from code; nothing happens when left selection is inactive, in
        /// design mode, for an empty rectangle or without a real host. The rectangle is clipped
        /// through ValidateRectangle and the old ants cleared before the new corners are drawn.
        /// </summary>
        public void SetAntPath(Rectangle PathRect)
        {
            // assume ant location valid if rectangle exists ...
            if (!this.leftActive || this.gblRunModeIs_DesignMode || PathRect.IsEmpty || this._parentControl == null || this._parentControl == this._dummyControl)
            {
                return;
            }

            Rectangle tmpRect = RegionSelector_NativeWindow.ValidateRectangle(_parentControl, PathRect);

            // erase the current ants, then set up for the new ones ...
            this.ClearAntPath();

            // The clipped rectangle's corners become the drag points that DrawAntPath normalizes
            // and copies into the return points.
            leftPathPoint1 = new Point(tmpRect.Left, tmpRect.Top);
            leftPathPoint2 = new Point(tmpRect.Right, tmpRect.Bottom);

            // A rectangle clipped down to a single point counts as a deselection, not a selection.
            if (leftPathPoint1 == leftPathPoint2)
            {
                if (this.RegionDeselectEvent != null)
                {
                    RegionDeselectEvent(this, leftPathPoint1);
                }
            }
            else
            {
                // ok. lets put the ants up ...

                this._parentControlGfx_EnsureExists();

                // Drawn and reported exactly as after a mouse drag, including RegionSelectEvent.
                this.leftMarchTimer.Enabled = DrawAntPath(this.leftMarchAnimate, this._parentControlGfx, ref this.leftPath, this.leftPen1, this.leftMarchStep, this.leftPen2, ref this.leftPathPoint1, ref this.leftPathPoint2, ref this.leftPathPoint1Return, ref this.leftPathPoint2Return, this, this.RegionSelectEvent, null);
            }
        }

        /// <summary>
        /// Right-button twin of SetAntPath, using rightActive and the right events.
        /// </summary>
        public void Right_SetAntPath(Rectangle PathRect)
        {
            if (!rightActive || this.gblRunModeIs_DesignMode || PathRect.IsEmpty || this._parentControl == null || this._parentControl == this._dummyControl)
            {
                return;
            }

            Rectangle tmpRect = RegionSelector_NativeWindow.ValidateRectangle(this._parentControl, PathRect);

            this.ClearAntPath_Right();

            rightPathPoint1 = new Point(tmpRect.Left, tmpRect.Top);
            rightPathPoint2 = new Point(tmpRect.Right, tmpRect.Bottom);

            if (rightPathPoint1 == rightPathPoint2)
            {
                if (this.RightRegionDeselectEvent != null)
                {
                    RightRegionDeselectEvent(this, rightPathPoint1);
                }
            }
            else
            {
                this._parentControlGfx_EnsureExists();

                this.rightMarchTimer.Enabled = DrawAntPath(this.rightMarchAnimate, this._parentControlGfx, ref this.rightPath, this.rightPen1, this.rightMarchStep, this.rightPen2, ref this.rightPathPoint1, ref this.rightPathPoint2, ref this.rightPathPoint1Return, ref this.rightPathPoint2Return, this, null, this.RightRegionSelectEvent);
            }
        }

        /// <summary>
        /// Turning left selection on or off sets the host cursor to the select cursor while either
        /// side is active, or back to the saved one, and erases the left ants. When both sides end
        /// up inactive the shared Graphics is released. Setting the current value does nothing.
        /// </summary>
        public Boolean AntsActive
        {
            get { return this.leftActive; }
            set
            {
                if (this.leftActive != value)
                {
                    this.leftActive = value;

                    if (!this.gblRunModeIs_DesignMode)
                    {
                        if (this.leftActive || this.rightActive)
                        {
                            this._parentControl.Cursor = this.cursorMouseUp;
                        }
                        else
                        {
                            if (this._parentControl.Visible)
                            {
                                this._parentControl.Cursor = this.cursorOriginal;
                            }
                        }

                        this.EraseAntPath();

                        if (!this.leftActive && !this.rightActive && this._parentControlGfx != null)
                        {
                            this._parentControlGfx.Dispose();
                            this._parentControlGfx = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same as AntsActive for the right side; the cursor reflects whether either side stays
        /// active.
        /// </summary>
        public Boolean Right_AntsActive
        {
            get { return this.rightActive; }
            set
            {
                if (this.rightActive != value)
                {
                    this.rightActive = value;

                    if (!this.gblRunModeIs_DesignMode)
                    {
                        if (this.leftActive || this.rightActive)
                        {
                            this._parentControl.Cursor = this.cursorMouseUp;
                        }
                        else
                        {
                            if (this._parentControl.Visible)
                            {
                                this._parentControl.Cursor = this.cursorOriginal;
                            }
                        }

                        this.Right_EraseAntPath();

                        if (!this.leftActive && !this.rightActive && this._parentControlGfx != null)
                        {
                            this._parentControlGfx.Dispose();
                            this._parentControlGfx = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Outside design mode the solid one-pixel back pen is rebuilt; then the fore color is set
        /// through AntForeColor to ControlsAdjust.IdealContrastColor of the new back color,
        /// replacing any earlier fore color.
        /// </summary>
        public Color AntBackColor
        {
            get { return this.leftColor2; }
            set
            {
                this.leftColor2 = value;
                if (!gblRunModeIs_DesignMode)
                {
                    if (this.leftPen2 != null)
                    {
                        this.leftPen2.Dispose();
                    }
                    this.leftPen2 = new Pen(this.leftColor2, 1.0F);
                }

                this.AntForeColor = ControlsAdjust.IdealContrastColor(this.leftColor2);
            }
        }
        /// <summary>
        /// Right-button twin of AntBackColor.
        /// </summary>
        public Color Right_AntBackColor
        {
            get { return this.rightColor2; }
            set
            {
                this.rightColor2 = value;
                if (!this.gblRunModeIs_DesignMode)
                {
                    if (this.rightPen2 != null)
                    {
                        this.rightPen2.Dispose();
                    }
                    this.rightPen2 = new Pen(this.rightColor2, 1.0F);
                }

                this.Right_AntForeColor = ControlsAdjust.IdealContrastColor(this.rightColor2);
            }
        }
        /// <summary>
        /// Rebuilds the fore pen as a one-pixel dash of 6 on and 4 off; the DashOffset changed by
        /// the timer slides this pattern along the path.
        /// </summary>
        public Color AntForeColor
        {
            get { return this.leftColor1; }
            set
            {
                this.leftColor1 = value;
                if (!gblRunModeIs_DesignMode)
                {
                    if (this.leftPen1 != null)
                    {
                        this.leftPen1.Dispose();
                    }
                    this.leftPen1 = new Pen(this.leftColor1, 1.0F);
                    this.leftPen1.DashStyle = DashStyle.Dash;
                    this.leftPen1.DashPattern = new Single[] { 6, 4 };
                }
            }
        }
        /// <summary>
        /// Right-button twin of AntForeColor.
        /// </summary>
        public Color Right_AntForeColor
        {
            get { return this.rightColor1; }
            set
            {
                this.rightColor1 = value;
                if (!this.gblRunModeIs_DesignMode)
                {
                    if (this.rightPen1 != null)
                    {
                        this.rightPen1.Dispose();
                    }
                    this.rightPen1 = new Pen(this.rightColor1, 1.0F);
                    this.rightPen1.DashStyle = DashStyle.Dash;
                    this.rightPen1.DashPattern = new Single[] { 6, 4 };
                }
            }
        }

        /// <summary>
        /// Any assignment restarts the swing at offset 0 and leaves one-shot mode. The timer runs
        /// only for a real host outside design mode with marching on and a drawn path; otherwise it
        /// stops, which freezes the ants where they are.
        /// </summary>
        public Boolean AntsMarch
        {
            get { return this.leftMarchAnimate; }
            set
            {
                this.leftMarchAnimate = value;

                this.leftMarchTimer_OneTick = -1;
                this.leftMarchStep = 0;
                this.leftMarchDirection = 2;

                if (!this.gblRunModeIs_DesignMode && this._parentControl != null && this._parentControl != this._dummyControl && this.leftMarchAnimate && this.leftPath != null && this.leftPath.PointCount > 0)
                {
                    this.leftMarchTimer.Enabled = true;
                }
                else
                {
                    this.leftMarchTimer.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Right-button twin of AntsMarch.
        /// </summary>
        public Boolean Right_AntsMarch
        {
            get { return this.rightMarchAnimate; }
            set
            {
                this.rightMarchAnimate = value;

                this.rightMarchTimer_OneTick = -1;
                this.rightMarchStep = 0;
                this.rightMarchDirection = 2;

                if (!this.gblRunModeIs_DesignMode && this._parentControl != null && this._parentControl != this._dummyControl && this.rightMarchAnimate && this.rightPath != null && this.rightPath.PointCount > 0)
                {
                    this.rightMarchTimer.Enabled = true;
                }
                else
                {
                    this.rightMarchTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// True when the fore and back colors match, the same condition under which DrawAntPath
        /// draws no dashed layer.
        /// </summary>
        private Boolean AntsMarchFutile
        {
            get
            {
                if (this.AntForeColor == this.AntBackColor)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Right-button twin of AntsMarchFutile.
        /// </summary>
        private Boolean Right_AntsMarchFutile
        {
            get
            {
                if (this.Right_AntForeColor == this.Right_AntBackColor)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        // designated for user's interrogate ...
        public Boolean Enabled
        {
            get { return this._Enabled; }
            // A change in either direction gives a visible host its saved cursor, erases both
            // selections and releases the shared Graphics; setting the current value does nothing.
            // MouseEnter puts the select cursor back while enabled.
            set
            {
                if (this._Enabled != value)
                {
                    this._Enabled = value;

                    if (!this.gblRunModeIs_DesignMode)
                    {
                        if (this._parentControl.Visible)
                        {
                            this._parentControl.Cursor = this.cursorOriginal;
                        }

                        this.EraseAntPath();
                        this.Right_EraseAntPath();

                        if (this._parentControlGfx != null)
                        {
                            this._parentControlGfx.Dispose();
                            this._parentControlGfx = null;
                        }
                    }
                }
            }
        }

        // here let's snag from user interrogate requests ...
        public Point SelectedPointTL
        {
            // Normalized top-left corner of the last left selection; ForgetAntPath sets it to the
            // empty marker point.
            get { return this.leftPathPoint1Return; }
        }
        public Point Right_SelectedPointTL
        {
            get { return this.rightPathPoint1Return; }
        }

        /// <summary>
        /// Bottom-right counterpart of SelectedPointTL.
        /// </summary>
        public Point SelectedPointBR
        {
            get { return this.leftPathPoint2Return; }
        }
        public Point Right_SelectedPointBR
        {
            get { return this.rightPathPoint2Return; }
        }

        /// <summary>
        /// The last left selection as a rectangle, or RegionSelector.ReallyEmptyRectangle when
        /// either return point is empty; the getter first normalizes the stored corners in place.
        /// </summary>
        public Rectangle SelectedRect
        {
            get
            {
                if (!RegionSelector.IsReallyEmptyPoint(this.leftPathPoint1Return) && !RegionSelector.IsReallyEmptyPoint(this.leftPathPoint2Return))
                {
                    RegionSelector_NativeWindow.NormalizedPoints(ref this.leftPathPoint1Return, ref this.leftPathPoint2Return);
                    return RegionSelector_NativeWindow.NormalizedRectangle(this.leftPathPoint1Return, this.leftPathPoint2Return);
                }
                else
                {
                    return RegionSelector.ReallyEmptyRectangle();
                }
            }
        }
        /// <summary>
        /// Right-button twin of SelectedRect.
        /// </summary>
        public Rectangle Right_SelectedRect
        {
            get
            {
                if (!RegionSelector.IsReallyEmptyPoint(this.rightPathPoint1Return) && !RegionSelector.IsReallyEmptyPoint(this.rightPathPoint2Return))
                {
                    RegionSelector_NativeWindow.NormalizedPoints(ref this.rightPathPoint1Return, ref this.rightPathPoint2Return);
                    return RegionSelector_NativeWindow.NormalizedRectangle(this.rightPathPoint1Return, this.rightPathPoint2Return);
                }
                else
                {
                    return RegionSelector.ReallyEmptyRectangle();
                }
            }
        }

        /// <summary>
        /// Sees each host message before the host handles it. A left or right button-down stores
        /// the button before base.WndProc hands the message to the host, so the MouseDown handler
        /// raised there knows which side to serve.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            switch (message.Msg)
            {
                case WM_LBUTTONDOWN:
                    mouseButtonDown = MouseButtons.Left;
                    base.WndProc(ref message);
                    break;

                // Button-up messages only pass through; MouseUp reads the button stored at
                // button-down.
                case WM_LBUTTONUP:
                    base.WndProc(ref message);
                    break;

                case WM_RBUTTONDOWN:
                    mouseButtonDown = MouseButtons.Right;
                    base.WndProc(ref message);
                    break;

                case WM_RBUTTONUP:
                    base.WndProc(ref message);
                    break;

                // Everything else, including WM_LBUTTONDBLCLK, is passed on unchanged.
                default:
                    base.WndProc(ref message);
                    break;
            }
        }
    }
}
