/*
 * Turns a left-button press on a zone's shape into a click notification and, when the pointer
 * travels far enough, into a drag of the whole zone. A press raises ZoneClicked, captures the
 * mouse on the shape and records the start point. Each move raises ZoneMove; once past a
 * zoom-scaled threshold, each move also asks a subclass for a preview element and slides it with a
 * TranslateTransform. Release, or the application losing activation, ends the gesture and hides
 * the preview; only a release raises ZoneMoved, with the offset converted back to unzoomed zone
 * units. The name text box, text block and pen button parts switch the bound ZoneViewModel into
 * editing and commit a new name on Return.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.UI.Design.Domains;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Base for interactive zone views; a subclass supplies the named parts and overrides
    /// ProvidePreviewElement and ClearPreviewElement to show its own drag preview.
    /// </summary>
    [TemplatePart(Name = shapePartName, Type = typeof(UIElement))]
    [TemplatePart(Name = textBoxPartName, Type = typeof(UIElement))]
    [TemplatePart(Name = textBlockPartName, Type = typeof(UIElement))]
    [TemplatePart(Name = penButtonPartName, Type = typeof(Button))]
    public class ZoneInteractiveControl : UserControl
    {
        private const string shapePartName = "PART_Shape";
        private const string textBoxPartName = "PART_TextBox";
        private const string textBlockPartName = "PART_TextBlock";
        private const string penButtonPartName = "PART_PenButton";

        public static readonly RoutedEvent ZoneClickedEvent =
            EventManager.RegisterRoutedEvent("ZoneClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ZoneInteractiveControl));

        /// <summary>
        /// Raised once when a drag that cleared the threshold ends with a mouse release; its args
        /// carry the zone and the offset in zone units.
        /// </summary>
        public static readonly RoutedEvent ZoneMovedEvent =
            EventManager.RegisterRoutedEvent("ZoneMovedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ZoneInteractiveControl));

        /// <summary>
        /// Raised on every mouse move while the shape holds capture, both before and after the
        /// threshold is cleared.
        /// </summary>
        public static readonly RoutedEvent ZoneMoveEvent =
            EventManager.RegisterRoutedEvent("ZoneMoveEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ZoneInteractiveControl));

        private UIElement shape;
        private UIElement textBox;
        private UIElement textBlock;
        private Button penButton;

        /// <summary>
        /// Pointer position at press time in this control's coordinates, that is zoomed pixels;
        /// move offsets and the final ZoneMoved offset are both measured from it.
        /// </summary>
        private double xAtStartOfMoveGesture;
        private double yAtStartOfMoveGesture;
        /// <summary>
        /// Set only while a drag is past the threshold; Application_Deactivated treats a null
        /// preview as no drag being shown.
        /// </summary>
        private UIElement preview;
        private TranslateTransform previewTranslateTransform;
        /// <summary>
        /// False from the press until the pointer has moved far enough; until then a press and
        /// release counts as a plain click and no preview appears.
        /// </summary>
        private bool moveThresholdCleared;

        public event RoutedEventHandler ZoneClicked
        {
            add { AddHandler(ZoneClickedEvent, value); }
            remove { RemoveHandler(ZoneClickedEvent, value); }
        }

        /// <summary>
        /// Detaches handlers from the parts found last time before looking them up again by name,
        /// so applying the template more than once does not attach a second set. Any part that is
        /// absent stays null and is skipped.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (shape != null)
            {
                shape.MouseLeftButtonDown -= OnShapeClicked;
            }

            if (textBox != null)
            {
                textBox.KeyDown -= OnTextBoxKeyDown;
            }

            if (penButton != null)
            {
                penButton.Click -= OnPenClicked;
            }

            if (textBlock != null)
            {
                textBlock.MouseLeftButtonDown -= OnTextBlockClicked;
            }

            shape = FindName(shapePartName) as UIElement;
            textBox = FindName(textBoxPartName) as UIElement;
            textBlock = FindName(textBlockPartName) as UIElement;
            penButton = FindName(penButtonPartName) as Button;

            if (shape != null)
            {
                shape.MouseLeftButtonDown += OnShapeClicked;
            }

            if (textBox != null)
            {
                textBox.KeyDown += OnTextBoxKeyDown;
            }

            if (penButton != null)
            {
                penButton.Click += OnPenClicked;
            }

            if (textBlock != null)
            {
                textBlock.MouseLeftButtonDown += OnTextBlockClicked;
            }
        }

        /// <summary>
        /// In drawing, scene or solution mode the press is left unhandled, so neither selection nor
        /// dragging starts and the press bubbles on. Otherwise DataContext is cast to
        /// ZoneViewModel, which throws for anything else.
        /// </summary>
        private void OnShapeClicked(object sender, MouseButtonEventArgs e)
        {
            if (DesignView.GetDesignOptions(this).CanDraw ||
                DesignView.GetDesignOptions(this).SceneMode || DesignView.GetDesignOptions(this).SolutionMode)
            {
                return;
            }

            // Raised before the gesture begins, so listeners see the click even when no drag
            // follows.
            RaiseEvent(new ZoneClickedEventArgs((ZoneViewModel)DataContext, this, ZoneClickedEvent));

            InitializeMoveGesture(e);

            e.Handled = true;
        }

        /// <summary>
        /// Supplies the element that follows the pointer once a drag clears the threshold;
        /// MovementFinished clears its RenderTransform afterwards.
        /// </summary>
        protected virtual UIElement ProvidePreviewElement()
        {
            return null;
        }

        /// <summary>
        /// Called when a drag that showed a preview ends, before the transform is removed, so a
        /// subclass can hide its preview.
        /// </summary>
        protected virtual void ClearPreviewElement()
        {
        }

        /// <summary>
        /// Capturing the mouse on the shape keeps move and release events coming to it even when
        /// the pointer leaves the zone; MovementFinished undoes the capture and both handlers.
        /// </summary>
        private void InitializeMoveGesture(MouseButtonEventArgs e)
        {
            shape.CaptureMouse();

            xAtStartOfMoveGesture = e.GetPosition(this).X;
            yAtStartOfMoveGesture = e.GetPosition(this).Y;
            moveThresholdCleared = false;

            shape.MouseMove += OnMouseMoveDuringDrag;
            shape.MouseLeftButtonUp += OnMouseUpAfterDrag;
        }

        /// <summary>
        /// Pixel threshold; the test below squares it and compares it with the squared pointer
        /// distance multiplied by the zoom.
        /// </summary>
        const double distanceThreshold = 5.0d;

        private void OnMouseMoveDuringDrag(object sender, MouseEventArgs e)
        {
            var position = e.GetPosition(this);
            var xOffset = position.X - xAtStartOfMoveGesture;
            var yOffset = position.Y - yAtStartOfMoveGesture;

            // At zoom 1 a move of (4, 3) gives 25, which is not over 25, so it stays a click,
            // while (4, 4) gives 32 and starts the drag; at zoom 2 a move of (3, 3) gives 36 and
            // starts it.
            if (!moveThresholdCleared && (xOffset * xOffset + yOffset * yOffset) * DesignView.GetDesignOptions(this).Zoom > distanceThreshold * distanceThreshold)
            {
                moveThresholdCleared = true;
                preview = ProvidePreviewElement();
                previewTranslateTransform = new TranslateTransform();
                preview.RenderTransform = previewTranslateTransform;

                // Subscribed only once a preview exists, so losing application focus mid-drag can
                // end the gesture; MovementFinished unsubscribes.
                Application.Current.Deactivated += Application_Deactivated;
            }

            if (moveThresholdCleared)
            {
                // Offsets are in this control's zoomed pixels, the space the preview is drawn in,
                // so the preview tracks the pointer one to one.
                previewTranslateTransform.X = xOffset;
                previewTranslateTransform.Y = yOffset;
            }

            RaiseEvent(new ZoneMoveEventArgs(this, ZoneMoveEvent));
            e.Handled = true;
        }

        /// <summary>
        /// Ends an active drag when the application loses activation; no position is passed, so the
        /// preview is removed but no ZoneMoved event is raised.
        /// </summary>
        private void Application_Deactivated(object sender, System.EventArgs e)
        {
            if (preview == null) return;

            MovementFinished();
        }

        private void OnMouseUpAfterDrag(object sender, MouseButtonEventArgs e)
        {
            var position = e.GetPosition(this);
            MovementFinished(position);
            e.Handled = true;
        }

        /// <summary>
        /// Ends the gesture in either case. After a real drag it removes the preview and raises
        /// ZoneMoved; after a plain click it only undoes the capture and handlers set in
        /// InitializeMoveGesture. Position is null when called from Application_Deactivated.
        /// </summary>
        private void MovementFinished(Point? position = default)
        {
            if (moveThresholdCleared)
            {
                moveThresholdCleared = false;
                // Runs before the transform and the preview reference are dropped.
                ClearPreviewElement();
                preview.RenderTransform = null;
                previewTranslateTransform = null;
                preview = null;
                Application.Current.Deactivated -= Application_Deactivated;

                RaiseZoneMovedEvent(position);
            }

            //handler for mouse up without detected move event
            shape.MouseLeftButtonUp -= OnMouseUpAfterDrag; 
            shape.MouseMove -= OnMouseMoveDuringDrag;
            shape.ReleaseMouseCapture();
        }

        /// <summary>
        /// Divides the pixel offset by the zoom to give zone units: at zoom 2, a release 40 pixels
        /// right of and 10 above the press point reports X = 20 and Y = -5.
        /// </summary>
        private void RaiseZoneMovedEvent(Point? position)
        {
            if (!position.HasValue) return;

            var zoom = DesignView.GetDesignOptions(this).Zoom;

            RaiseEvent(new ZoneMovedEventArgs(DataContext as ZoneViewModel, (position.Value.X - xAtStartOfMoveGesture) / zoom, (position.Value.Y - yAtStartOfMoveGesture) / zoom, this, ZoneMovedEvent));
        }

        /// <summary>
        /// Only Return commits: the text comes from the element that raised the key event and goes
        /// to NameChangedCommand only if it can execute. Other keys are left unhandled for the text
        /// box.
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var text = ((TextBox)e.OriginalSource).Text;

                var zone = (ZoneViewModel)DataContext;
                if (zone.NameChangedCommand.CanExecute(text))
                {
                    zone.NameChangedCommand.Execute(text);
                }

                e.Handled = true;
            }
        }

        
        /// <summary>
        /// Switches the bound zone into edit mode and moves keyboard focus to the name box; if no
        /// ValidatingTextBox named PART_TextBox exists, focus is left alone.
        /// </summary>
        private void OnPenClicked(object sender, RoutedEventArgs e)
        {
            ((ZoneViewModel)DataContext).CanEdit = true;
            var name = FindName("PART_TextBox") as ValidatingTextBox;
            name?.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Only a double click enters edit mode; single clicks stay unhandled and bubble on. The
        /// looked-up box is also stored in the textBox field.
        /// </summary>
        private void OnTextBlockClicked(object sender, MouseButtonEventArgs e)
        {
            if(e.ClickCount == 2)
            {
                ((ZoneViewModel)DataContext).CanEdit = true;
                textBox = (ValidatingTextBox)FindName(textBoxPartName);
                textBox?.Focus();

                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// X and Y are the drag offset in unzoomed zone units, not a new position.
    /// </summary>
    public class ZoneMovedEventArgs : RoutedEventArgs
    {
        public ZoneViewModel Zone { get; private set; }
        public double X { get; private set; }
        public double Y { get; private set; }

        internal ZoneMovedEventArgs(ZoneViewModel zone, double x, double y, object source, RoutedEvent routedEvent) : base(routedEvent, source)
        {
            Zone = zone;
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Carries no data; listeners learn only that a move step happened on the source control.
    /// </summary>
    public class ZoneMoveEventArgs : RoutedEventArgs
    {
        internal ZoneMoveEventArgs(object source, RoutedEvent routedEvent) : base(routedEvent, source) { }
    }
}
