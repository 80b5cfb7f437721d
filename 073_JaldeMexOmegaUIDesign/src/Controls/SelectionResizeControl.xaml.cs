/*
 * Draws a dashed bounding box with eight handles around a selection and turns mouse drags on it
 * into resizes or moves of the SelectionResizeViewModel it is bound to. The view model holds the
 * box in design units, and every placement here multiplies by _zoom. Every value sent back is in
 * zoomed pixels, which the view model divides by the zoom again. A gesture starts on a handle or
 * on the box and captures the mouse. It attaches its move and up handlers, updates GesturePreview
 * and raises SelectionResizeEvent while dragging, then commits to the view model and detaches on
 * release. Zoom changes and view-model property changes both end in RepositionComponents.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using JaldeMex.Omega.UI.Design.Controls;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Represents the control that is visible when resizing or moving a part
    /// on the design surface.
    /// </summary>
    public partial class SelectionResizeControl
    {
        /// <summary>
        /// Size of the resize handles.
        /// </summary>
        public const double HandleSize = 6;

        /// <summary>
        /// Raised while the selection is resized or moved.
        /// </summary>
        public static readonly RoutedEvent SelectionResizeEvent = EventManager.RegisterRoutedEvent("SelectionResizeEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectionResizeControl));

        /// <summary>
        /// Raised when the selection has been moved.
        /// </summary>
        public static readonly RoutedEvent SelectionMovedEvent = EventManager.RegisterRoutedEvent("SelectionMovedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectionResizeControl));

        /// <summary>
        /// Options looked up when the control loads; kept so the zoom handler can be removed again
        /// on unload.
        /// </summary>
        private DesignOptions _designOptions;
        /// <summary>
        /// Current zoom factor mapping design units to canvas pixels: a design length of 50 at zoom
        /// 2 is drawn 100 pixels long.
        /// </summary>
        private double _zoom;
        /// <summary>
        /// The handle that started the current resize, or null when none is active; both
        /// Get...AtDragCursor helpers test it to decide which edges follow the cursor.
        /// </summary>
        private Rectangle _dragSource;
        /// <summary>
        /// Offset of the grab point from the box's top-left corner, in design units, set when a
        /// move starts so the box keeps its place under the cursor.
        /// </summary>
        private double _xStartDelta;
        private double _yStartDelta;
        /// <summary>
        /// Distance from the grab point to the box's right and bottom edges, in design units, used
        /// to stop a move at the back's right and bottom limits.
        /// </summary>
        private double _rightWidthDelta;
        private double _bottomHeightDelta;

        #region Life cycle
        /// <summary>
        /// Constructs a new instance of <see cref="SelectionResizeControl"/>.
        /// </summary>
        public SelectionResizeControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Gets the ViewModel instance.
        /// </summary>
        private SelectionResizeViewModel ViewModel
        {
            get { return DataContext as SelectionResizeViewModel; }
        }

        /// <summary>
        /// Called when the control is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _designOptions = DesignView.GetDesignOptions(this);

            if (_designOptions != null)
            {
                _designOptions.ZoomChanged += OnZoomChanged;
                _zoom = _designOptions.Zoom;
            }
            // Draws once now, because RepositionComponents does nothing before the control is
            // loaded.
            RepositionComponents();
        }

        /// <summary>
        /// Called when the control is unloaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_designOptions != null)
            {
                // Detaches so the design options stop calling into this control after it leaves
                // the tree.
                _designOptions.ZoomChanged -= OnZoomChanged;
            }
        }

        /// <summary>
        /// Listens to the replacement of the data context.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = e.OldValue as SelectionResizeViewModel;
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= OnDataContextPropertyChanged;
                // Item listeners move along with the view model, so only the items of the current
                // selection can trigger a recount of the rectangle.
                oldValue.Items.ForEach(i => i.PropertyChanged -= ItemPropertyChanged);
            }
            var newValue = e.NewValue as SelectionResizeViewModel;
            if (newValue != null)
            {
                newValue.PropertyChanged += OnDataContextPropertyChanged;
                newValue.Items.ForEach(i => i.PropertyChanged += ItemPropertyChanged);
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A display size change alters the item's half-extent and so the bounding box.
            // UpdateRectangle sets X, Y, Width and Height, and any real change comes back through
            // OnDataContextPropertyChanged to redraw.
            if (e.PropertyName == "DisplayWidth" || e.PropertyName == "DisplayHeight")
            {
                ViewModel.UpdateRectangle(); 
            }
        }

        /// <summary>
        /// Listens to PropertyChanged on the data context.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the four box values affect placement; other notifications are ignored.
            if (e.PropertyName == "X" || e.PropertyName == "Y" || e.PropertyName == "Width" || e.PropertyName == "Height")
            {
                RepositionComponents();
            }
        }

        private void OnZoomChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The zoom is recorded even when the control is hidden, so it draws at the right scale
            // the next time it shows.
            _zoom = DesignView.GetDesignOptions(this).Zoom;

            if (this.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            if (ViewModel != null)
            {
                // Item display sizes are in zoomed pixels, so the design-unit bounds are recounted
                // for the new zoom.
                ViewModel.UpdateRectangle();           
            }

            // Called directly because the design-unit bounds may come out unchanged, in which case
            // no property notification fires, yet every pixel position must still be rescaled.
            RepositionComponents();
        }
        #endregion

        #region Preview Element Logic
        /// <summary>
        /// Initializes the preview element that shows the
        /// results of resizing this selection.
        /// </summary>
        protected UIElement ProvidePreviewElement()
        {
            // The preview starts on the current box, scaled to pixels, so it overlaps the dashed
            // shape until the cursor moves.
            GesturePreview.Width = _zoom * ViewModel.Width;
            GesturePreview.Height = _zoom * ViewModel.Height;
            GesturePreview.SetValue(Canvas.LeftProperty, _zoom * ViewModel.X);
            GesturePreview.SetValue(Canvas.TopProperty, _zoom * ViewModel.Y);

            GesturePreview.Visibility = Visibility.Visible;
            return GesturePreview;
        }

        /// <summary>
        /// Clears the preview element after resizing.
        /// </summary>
        protected void ClearPreviewElement()
        {
            GesturePreview.Visibility = Visibility.Collapsed;
        }
        #endregion
        
        #region Positioning
        /// <summary>
        /// Shifts around resize handles and shapes.
        /// </summary>
        private void RepositionComponents()
        {
            // Skipped before loading and when there is no view model; OnLoaded makes the first
            // call.
            if (IsLoaded && ViewModel != null)
            {
                RepositionHandles();
                RepositionShape();
            }
        }

        /// <summary>
        /// Shifts the handle rectangles.
        /// </summary>
        private void RepositionHandles()
        {
            // Handles are 6-pixel squares centred on the box's edges and corners. At zoom 2 with X
            // 10 and Width 50: left is 20 - 3 = 17, midWidth is 20 + (100 - 6) / 2 = 67 and right
            // is 20 + 100 - 3 = 117.
            var left = _zoom * ViewModel.X - HandleSize / 2;
            var midWidth = _zoom * ViewModel.X + (_zoom * ViewModel.Width - HandleSize) / 2;
            var right = _zoom * ViewModel.X + _zoom * ViewModel.Width - HandleSize / 2;
            var top = _zoom * ViewModel.Y - HandleSize / 2;
            var midHeight = _zoom * ViewModel.Y + (_zoom * ViewModel.Height - HandleSize) / 2;
            var bottom = _zoom * ViewModel.Y + _zoom * ViewModel.Height - HandleSize / 2;

            LeftHandle.SetValue(Canvas.LeftProperty, left);
            LeftHandle.SetValue(Canvas.TopProperty, midHeight);

            RightHandle.SetValue(Canvas.LeftProperty, right);
            RightHandle.SetValue(Canvas.TopProperty, midHeight);

            TopHandle.SetValue(Canvas.LeftProperty, midWidth);
            TopHandle.SetValue(Canvas.TopProperty, top);

            BottomHandle.SetValue(Canvas.LeftProperty, midWidth);
            BottomHandle.SetValue(Canvas.TopProperty, bottom);

            TopLeftHandle.SetValue(Canvas.LeftProperty, left);
            TopLeftHandle.SetValue(Canvas.TopProperty, top);

            TopRightHandle.SetValue(Canvas.LeftProperty, right);
            TopRightHandle.SetValue(Canvas.TopProperty, top);

            BottomLeftHandle.SetValue(Canvas.LeftProperty, left);
            BottomLeftHandle.SetValue(Canvas.TopProperty, bottom);

            BottomRightHandle.SetValue(Canvas.LeftProperty, right);
            BottomRightHandle.SetValue(Canvas.TopProperty, bottom);
        }

        /// <summary>
        /// Shifts the shape.
        /// </summary>
        private void RepositionShape()
        {
            PartShape.SetValue(Canvas.LeftProperty, _zoom * ViewModel.X);
            PartShape.SetValue(Canvas.TopProperty, _zoom * ViewModel.Y);

            PartShape.Width = _zoom * ViewModel.Width;
            PartShape.Height = _zoom * ViewModel.Height;
        }
        #endregion
        
        #region Handle positioning events
        /// <summary>
        /// Called when a resize handle is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHandleClicked(object sender, MouseButtonEventArgs e)
        {
            // The preview is placed on the current box before capture, so the first mouse move
            // only has to adjust it.
            ProvidePreviewElement();
            _dragSource = (Rectangle)sender;
            // Capture keeps move and up events coming to the handle after the cursor leaves its
            // 6-pixel square. The handlers are attached only for this gesture and removed on
            // release.
            _dragSource.CaptureMouse();
            _dragSource.MouseMove += OnMouseMoveDuringDrag;
            _dragSource.MouseLeftButtonUp += OnMouseUpAfterDrag;
            // Marked handled so elements further up do not also react to the press.
            e.Handled = true;
        }

        /// <summary>
        /// Called when the mouse is moved after a resize handle has been clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseMoveDuringDrag(object sender, MouseEventArgs e)
        {
            double newWidth, newHeight;
            GetGraphicalSizeAtDragCursor(e, out newWidth, out newHeight);

            double newX, newY;
            GetGraphicalPositionAtDragCursor(e, out newX, out newY);

            GesturePreview.Width = newWidth;
            GesturePreview.Height = newHeight;
            GesturePreview.SetValue(Canvas.LeftProperty, newX);
            GesturePreview.SetValue(Canvas.TopProperty, newY);
            RaiseEvent(new SelectionResizeEventArgs(newX, newY, this, SelectionResizeEvent));
            e.Handled = true;
        }

        /// <summary>
        /// Called when the mouse is up after a resize handle has been clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUpAfterDrag(object sender, MouseButtonEventArgs e)
        {
            // The preview is hidden first; the final box is still computed from the release point.
            ClearPreviewElement();
            
            double newWidth, newHeight;
            // Both helpers read _dragSource, so they must run before it is cleared below.
            GetGraphicalSizeAtDragCursor(e, out newWidth, out newHeight);

            double newX, newY;
            GetGraphicalPositionAtDragCursor(e, out newX, out newY);

            _dragSource.MouseLeftButtonUp -= OnMouseUpAfterDrag;
            _dragSource.MouseMove -= OnMouseMoveDuringDrag;
            _dragSource.ReleaseMouseCapture();
            _dragSource = null;

            // The view model receives pixel values and converts them to design units itself.
            ViewModel.UpdateResize(newWidth, newHeight, newX, newY);
            e.Handled = true;
        }

        /// <summary>
        /// Calculates a new width and height based on a drag gesture
        /// from one of the resizes handle on the design surface
        /// (In graphical coordinates).
        /// </summary>
        /// <param name="e"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void GetGraphicalSizeAtDragCursor(MouseEventArgs e, out double width, out double height)
        {
            // Only the edges tied to the dragged handle follow the cursor, and the others keep the
            // current size. A corner handle matches one horizontal and one vertical test.
            var point = e.GetPosition(this);
            width = _zoom * ViewModel.Width;
            height = _zoom * ViewModel.Height;

            if (Equals(_dragSource, LeftHandle) ||
                Equals(_dragSource, TopLeftHandle) ||
                Equals(_dragSource, BottomLeftHandle))
            {
                // Left side: the right edge stays fixed and the cursor, clamped at 0, becomes the
                // new left. At zoom 2 with X 10 and Width 50 the right edge is at 120, so a cursor
                // at 40 gives width 80 and a cursor past 120 gives 0.
                width = Math.Max(_zoom * (ViewModel.Width + ViewModel.X) - Math.Max(point.X, 0), 0);
            }
            if (Equals(_dragSource, RightHandle) ||
                Equals(_dragSource, TopRightHandle) ||
                Equals(_dragSource, BottomRightHandle))
            {
                // Right side: the cursor is capped at the back width in pixels and the left edge
                // stays fixed. At zoom 2 with X 10 and BackWidth 200, a cursor at 300 gives 300 -
                // 20 = 280, and a cursor at 500 is capped at 400, giving 380.
                width = Math.Max(Math.Min(_zoom * ViewModel.BackWidth, point.X)- _zoom * ViewModel.X, 0);
            }
            if (Equals(_dragSource, TopHandle)
                || Equals(_dragSource, TopLeftHandle)
                || Equals(_dragSource, TopRightHandle))
            {
                // Top and bottom mirror the left and right cases on the vertical axis, with
                // BackHeight as the lower limit.
                height = Math.Max(_zoom * (ViewModel.Height + ViewModel.Y) - Math.Max(point.Y, 0), 0);
            }
            if (Equals(_dragSource, BottomHandle)
                || Equals(_dragSource, BottomLeftHandle)
                || Equals(_dragSource, BottomRightHandle))
            {
                height = Math.Max(Math.Min(_zoom * ViewModel.BackHeight, point.Y) - _zoom * ViewModel.Y, 0);
            }
        }

        /// <summary>
        /// Calculates a new position (x,y) based on a drag gesture
        /// from one of the resizes handle on the design surface (In graphical coordinates).
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void GetGraphicalPositionAtDragCursor(MouseEventArgs e, out double x, out double y)
        {
            Point point = e.GetPosition(this);
            x = _zoom * ViewModel.X;
            y = _zoom * ViewModel.Y;
            // The origin moves only for left- and top-side handles, clamped at 0 like the size so
            // that the preview's edge and its width agree. Right and bottom handles keep the
            // current origin.
            if (Equals(_dragSource, LeftHandle) ||
                Equals(_dragSource, TopLeftHandle) ||
                Equals(_dragSource, BottomLeftHandle))
            {
                x = Math.Min(Math.Max(point.X, 0), _zoom * (ViewModel.X + ViewModel.Width));
            }
            if (Equals(_dragSource, TopHandle)
                || Equals(_dragSource, TopLeftHandle)
                || Equals(_dragSource, TopRightHandle))
            {
                y = Math.Min(Math.Max(point.Y, 0), _zoom * (ViewModel.Y + ViewModel.Height));
            }
        }
        #endregion
        
        #region Shape positioning events
        /// <summary>
        /// Called when the main shape on this control is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCanvasClicked(object sender, MouseButtonEventArgs e)
        {
            // A move starts only when the surface is in neither drawing nor scene mode; otherwise
            // the click is left unhandled for other handlers.
            if (!DesignView.GetDesignOptions(this).CanDraw && !DesignView.GetDesignOptions(this).SceneMode)
            {
                InitializeMoveGesture(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Initializes the complete movement gesture.
        /// </summary>
        /// <param name="e"></param>
        private void InitializeMoveGesture(MouseButtonEventArgs e)
        {
            ProvidePreviewElement();
            PartShape.CaptureMouse();
            // The override applies across the whole application until it is reset to null on
            // release.
            Mouse.OverrideCursor = Cursors.SizeAll;

            var point = e.GetPosition(this);
            // The grab point is stored in design units relative to the box. At zoom 2, a click at
            // (60, 40) on a box at (10, 5) sized 50 by 30 gives start deltas 20 and 15, and right
            // and bottom deltas 30 and 15.
            _xStartDelta = point.X / _zoom - ViewModel.X;
            _yStartDelta = point.Y / _zoom - ViewModel.Y;
            _rightWidthDelta = ViewModel.Width - _xStartDelta;
            _bottomHeightDelta = ViewModel.Height - _yStartDelta;

            PartShape.MouseMove += OnMouseMoveDuringDragMove;
            PartShape.MouseLeftButtonUp += OnMouseUpAfterDragMove;
        }

        /// <summary>
        /// Called when during a mouse move.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseMoveDuringDragMove(object sender, MouseEventArgs e)
        {
            GetGraphicalPositionAtMove(e, out double newX, out double newY);

            GesturePreview.SetValue(Canvas.LeftProperty, newX);
            GesturePreview.SetValue(Canvas.TopProperty, newY);
            RaiseEvent(new SelectionResizeEventArgs(newX, newY, this, SelectionResizeEvent));
            e.Handled = true;
        }

        /// <summary>
        /// Called when during teh mouse up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUpAfterDragMove(object sender, MouseButtonEventArgs e)
        {
            ClearPreviewElement();

            // The final position uses the same clamping as the preview, so the box lands where the
            // preview was last drawn.
            GetGraphicalPositionAtMove(e, out double newX, out double newY);
            // UpdatePosition shifts every item by the move and raises X and Y changes, which
            // redraw the shape and the handles.
            ViewModel.UpdatePosition(newX, newY);

            PartShape.MouseLeftButtonUp -= OnMouseUpAfterDragMove;
            PartShape.MouseMove -= OnMouseMoveDuringDragMove;
            PartShape.ReleaseMouseCapture();
            Mouse.OverrideCursor = null;
            e.Handled = true;

            // SelectionMovedEvent is raised only when at least one non-null item exists; its
            // coordinates are taken from the items' own X and Y.
            if (ViewModel.GetTopLeftPosition(out double x, out double y))
            {
                RaiseEvent(new SelectionMovedEventArgs(x, y, this, SelectionMovedEvent));
            }
        }

        /// <summary>
        /// Calculates the new coordinates during a move operation.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void GetGraphicalPositionAtMove(MouseEventArgs e, out double x, out double y)
        {
            var mousePosition = e.GetPosition(this);
            // The box's top-left is the cursor minus the grab offset in pixels, clamped at 0. With
            // the offsets above at zoom 2, a cursor at x 100 gives 100 - 40 = 60.
            x = Math.Max(mousePosition.X - _zoom * _xStartDelta, 0);
            y = Math.Max(mousePosition.Y - _zoom * _yStartDelta, 0);

            // When the box's far edge would pass the back's width, x is pinned so that the right
            // edge sits on the limit. With BackWidth 70, Width 50 and zoom 2, a cursor at 100
            // reaches 100 + 60 = 160 > 140, so x becomes 2 * 20 = 40.
            if (mousePosition.X + _zoom * _rightWidthDelta > _zoom * ViewModel.BackWidth)
            {
                x = _zoom * (ViewModel.BackWidth - ViewModel.Width);
            }
            // The bottom edge is pinned against BackHeight in the same way.
            if (mousePosition.Y + _zoom * _bottomHeightDelta > _zoom * ViewModel.BackHeight)
            {
                y = _zoom * (ViewModel.BackHeight - ViewModel.Height);
            }
        }
        #endregion
    }
}
