/*
 * Draws a zone as a zoom-scaled rectangle on a canvas, with eight resize handles, a name editor
 * and a preview outline, and turns handle drags into a bubbling ZoneResizedEvent. The zone's
 * geometry comes from a ZoneViewModel DataContext in unzoomed units, and every screen position is
 * that value times the current design zoom. RepositionComponents lays everything out again when
 * the zone's X, Y, Width or Height changes, when the DataContext is replaced, when the zoom
 * changes and when the control loads. A drag starts with a press on a handle and moves the preview
 * on each mouse move. On release it divides the preview bounds by the zoom and raises the event;
 * the zone itself is not changed here.
 */
using System;
using System.ComponentModel;
using System.Windows; 
using  System.Windows.Controls;
using System.Windows.Input; 
using System.Windows.Shapes;

using JaldeMex.Omega.UI.Design.Domains;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public partial class ZoneRectControl
    {
        /// <summary>
        /// Edge of a handle, in pixel
        /// </summary>
        private const double HandleSize = 10.0;

        /// <summary>
        /// Bubbles up from this control so an ancestor can apply the new bounds. The event carries
        /// a ZoneRectResizedEventArgs whose sizes are already divided by the zoom.
        /// </summary>
        public static readonly RoutedEvent ZoneResizedEvent =
            EventManager.RegisterRoutedEvent("ZoneResizedEvent", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
                                             typeof (ZoneRectControl));

        /// <summary>
        /// Kept from OnLoaded so that the ZoomChanged subscription can be removed on unload.
        /// </summary>
        private DesignOptions _designOptions;
        /// <summary>
        /// Set only between a press on a handle and its release. Which handle it holds decides
        /// which edges follow the cursor in the two GetGraphical methods.
        /// </summary>
        private Rectangle DragSource;

        public ZoneRectControl()
        {
            InitializeComponent();

            // All three subscriptions made here stay attached across unload and reload.
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _designOptions = DesignView.GetDesignOptions(this);
            _designOptions.ZoomChanged += OnZoomChanged;

            var zone = DataContext as INotifyPropertyChanged;
            if (zone != null)
            {
                zone.PropertyChanged -= OnDataContextPropertyChanged;
                zone.PropertyChanged += OnDataContextPropertyChanged;
            }

            // A DataContext set before loading laid nothing out, because RepositionComponents
            // waits for IsLoaded, so the layout is done here.
            RepositionComponents();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_designOptions != null)
            {
                _designOptions.ZoomChanged -= OnZoomChanged;
                _designOptions = null;
            }
            // The zone's PropertyChanged is detached here and attached again in OnLoaded.
            var zone = DataContext as INotifyPropertyChanged;
            if (zone != null)
            {
                zone.PropertyChanged -= OnDataContextPropertyChanged;
            }
        }

        /// <summary>
        /// Shows GesturePreview over the zone's current zoomed bounds. It is called at the start of
        /// every drag so that the preview begins exactly where the zone is.
        /// </summary>
        protected override UIElement ProvidePreviewElement()
        {
            double zoom = DesignView.GetDesignOptions(this).Zoom;            
            GesturePreview.Width = zoom * Zone.Width;
            GesturePreview.Height = zoom * Zone.Height;
            GesturePreview.SetValue(Canvas.LeftProperty, zoom * Zone.X);
            GesturePreview.SetValue(Canvas.TopProperty, zoom * Zone.Y);
            GesturePreview.Visibility = Visibility.Visible;
            
            return GesturePreview;
        }

        protected override void ClearPreviewElement()
        {
            GesturePreview.Visibility = Visibility.Collapsed;
        }
        
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldDataContext = e.OldValue as INotifyPropertyChanged;
            if (oldDataContext != null)
            {
                oldDataContext.PropertyChanged -= OnDataContextPropertyChanged;
            }
            // The old zone is detached first, so a late change raised by it cannot reposition the
            // control against the new zone.
            RepositionComponents();
            var newDataContext = e.NewValue as INotifyPropertyChanged;
            if (newDataContext != null)
            {
                newDataContext.PropertyChanged += OnDataContextPropertyChanged;
            }
        }

        private void OnDataContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name means that all properties changed, following the
            // INotifyPropertyChanged convention, so it also triggers a full layout. Other property
            // names are ignored.
            if (e.PropertyName == "X" || e.PropertyName == "Y" 
                || e.PropertyName == "Width" || e.PropertyName == "Height" || string.IsNullOrEmpty(e.PropertyName))
            {
                RepositionComponents();
            }
        }

        private void OnZoomChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RepositionComponents();
        }

        private ZoneViewModel Zone
        {
            get
            {
                return DataContext as ZoneViewModel;
            }
        }

        /// <summary>
        /// Does nothing until the control is loaded, holds a ZoneViewModel and finds design
        /// options. Handles, name and shape all use the same zoom, read once here.
        /// </summary>
        private void RepositionComponents()
        {
            if (IsLoaded && Zone != null)
            {
                DesignOptions designOptions = DesignView.GetDesignOptions(this);
                if (designOptions != null)
                {
                    double zoom = designOptions.Zoom;
                    RepositionHandles(zoom);
                    RepositionName(zoom);
                    RepositionShape(zoom);
                }
            }
        }

        private void RepositionHandles(double zoom)
        {
            // Each handle is shifted by half of HandleSize so that its centre sits on the zone
            // edge, so HandleSize must stay equal to the 10 by 10 handle rectangles in the markup.
            // Example: zoom 2, X 10 and Width 50 give leftX 15, zoneMiddleX 20 + (100 - 10) / 2 =
            // 65 and rightX 115, with centres at 20, 70 and 120.
            double leftX = zoom * Zone.X - 0.5 * HandleSize;
            double zoneMiddleX = zoom * Zone.X + (zoom * Zone.Width - HandleSize) / 2;
            double rightX = zoom * Zone.X + zoom * Zone.Width - 0.5 * HandleSize;

            double topY = zoom * Zone.Y - 0.5 * HandleSize;
            double zoneMiddleY = zoom * Zone.Y + (zoom * Zone.Height - HandleSize) / 2;
            double bottomY = zoom * Zone.Y + zoom * Zone.Height - 0.5 * HandleSize;

            LeftHandle.SetValue(Canvas.LeftProperty, leftX);
            LeftHandle.SetValue(Canvas.TopProperty, zoneMiddleY);
            RightHandle.SetValue(Canvas.LeftProperty, rightX);
            RightHandle.SetValue(Canvas.TopProperty, zoneMiddleY);

            TopHandle.SetValue(Canvas.LeftProperty, zoneMiddleX);
            TopHandle.SetValue(Canvas.TopProperty, topY);
            BottomHandle.SetValue(Canvas.LeftProperty, zoneMiddleX);
            BottomHandle.SetValue(Canvas.TopProperty, bottomY);

            TopLeftHandle.SetValue(Canvas.LeftProperty, leftX);
            TopLeftHandle.SetValue(Canvas.TopProperty, topY);
            TopRightHandle.SetValue(Canvas.LeftProperty, rightX);
            TopRightHandle.SetValue(Canvas.TopProperty, topY);
            BottomLeftHandle.SetValue(Canvas.LeftProperty, leftX);
            BottomLeftHandle.SetValue(Canvas.TopProperty, bottomY);
            BottomRightHandle.SetValue(Canvas.LeftProperty, rightX);
            BottomRightHandle.SetValue(Canvas.TopProperty, bottomY);
        }

        private void RepositionName(double zoom)
        {
            Canvas.SetLeft(ZoneName, zoom * Zone.X);
            Canvas.SetTop(ZoneName, zoom * Zone.Y);
        }

        private void RepositionShape(double zoom)
        {
            Canvas.SetLeft(PART_Shape, zoom * Zone.X);
            Canvas.SetTop(PART_Shape, zoom * Zone.Y);
            PART_Shape.Width = zoom * Zone.Width;
            PART_Shape.Height = zoom * Zone.Height;
        }

        // Resizing handles
        private void OnHandleClicked(object sender, MouseButtonEventArgs e)
        {
            // The preview appears at the zone's current bounds before any mouse move.
            ProvidePreviewElement();

            // We remember the source of the drag
            DragSource = (Rectangle) sender;
            // If the mouse goes outside of the handle, we continue the dragging
            DragSource.CaptureMouse();
            // We update the mouse position on MouseMove event
            DragSource.MouseMove += OnMouseMoveDuringDrag;
            // These handlers are added for each drag and removed in OnMouseUpAfterDrag, so they
            // are attached only while a drag is in progress.
            DragSource.MouseLeftButtonUp += OnMouseUpAfterDrag;

            // Marks the press as handled so it does not bubble on to the ancestors of the handle.
            e.Handled = true;
        }

        private void OnMouseMoveDuringDrag(object sender, MouseEventArgs e)
        {
            double graphicalWidth, graphicalHeight;
            GetGraphicalSizeAtDragCursor(e, out graphicalWidth, out graphicalHeight);
            double graphicalX, graphicalY;
            GetGraphicalPositionAtDragCursor(e, out graphicalX, out graphicalY);
            // Only the preview follows the cursor. The shape and the handles stay at the zone's
            // bounds until the zone model changes.
            GesturePreview.Width = graphicalWidth;
            GesturePreview.Height = graphicalHeight;
            GesturePreview.SetValue(Canvas.LeftProperty, graphicalX );
            GesturePreview.SetValue(Canvas.TopProperty, graphicalY );
            e.Handled = true;
        }

        private void OnMouseUpAfterDrag(object sender, MouseButtonEventArgs e)
        {
            ClearPreviewElement();

            double zoom = DesignView.GetDesignOptions(this).Zoom;
            double graphicalWidth, graphicalHeight;
            // Size and position are read before DragSource is cleared below, because both helpers
            // choose the moving edges by comparing DragSource.
            GetGraphicalSizeAtDragCursor(e, out graphicalWidth, out graphicalHeight);

            double graphicalX, graphicalY;
            GetGraphicalPositionAtDragCursor(e, out graphicalX, out graphicalY);
            
            // We finalize the dragging                        
            DragSource.MouseLeftButtonUp -= OnMouseUpAfterDrag;
            DragSource.MouseMove -= OnMouseMoveDuringDrag;
            
            DragSource.ReleaseMouseCapture();
            DragSource = null;      
            
            // Dividing by the zoom turns canvas pixels back into zone units. With zoom 2, a
            // preview 80 wide at x 40 is reported as Width 40 and X 20.
            RaiseEvent(new ZoneRectResizedEventArgs(Zone, (graphicalWidth / zoom), (graphicalHeight / zoom), (graphicalX / zoom), (graphicalY / zoom), this, ZoneResizedEvent));
            e.Handled = true;
        }

        /// <summary>
        /// Starts from the zone's current zoomed size and replaces only the dimension whose edge
        /// the handle moves, while the opposite edge stays fixed. Corner handles match one width
        /// branch and one height branch; side handles match only one.
        /// </summary>
        private void GetGraphicalSizeAtDragCursor(MouseEventArgs e, out double width, out double height)
        {
            double zoom = DesignView.GetDesignOptions(this).Zoom;
            width = zoom * Zone.Width;
            height = zoom * Zone.Height;
            if (DragSource == LeftHandle || DragSource == TopLeftHandle || DragSource == BottomLeftHandle)
            {
                // The right edge, at zoom times (X + Width), stays where it is. Example: zoom 2, X
                // 10, Width 50 and the cursor at 40 give 120 - 40 = 80; a cursor beyond 120 clamps
                // the width to 0.
                width = Math.Max(zoom * (Zone.Width + Zone.X) - e.GetPosition(this).X, 0.0);
            }
            if (DragSource == RightHandle || DragSource == TopRightHandle || DragSource == BottomRightHandle)
            {
                // The left edge stays at zoom times X, so the width is the cursor's distance from
                // it, clamped at 0.
                width = Math.Max(e.GetPosition(this).X - zoom * Zone.X, 0.0);
            }
            if (DragSource == TopHandle || DragSource == TopLeftHandle || DragSource == TopRightHandle)
            {
                height = Math.Max(zoom * (Zone.Height + Zone.Y) - e.GetPosition(this).Y, 0.0);
            }
            if (DragSource == BottomHandle || DragSource == BottomLeftHandle || DragSource == BottomRightHandle)
            {
                height = Math.Max(e.GetPosition(this).Y - zoom * Zone.Y, 0.0);
            }
        }

        /// <summary>
        /// Only the left and top handles move the origin, to the cursor; the right and bottom
        /// handles keep the zone's zoomed X and Y. When a left drag passes the right edge, X
        /// follows the cursor while the width stays 0.
        /// </summary>
        private void GetGraphicalPositionAtDragCursor(MouseEventArgs e, out double x, out double y)
        {
            double zoom = DesignView.GetDesignOptions(this).Zoom;
            x = zoom * Zone.X;
            y = zoom * Zone.Y;
            if (DragSource == LeftHandle || DragSource == TopLeftHandle || DragSource == BottomLeftHandle)
            {
                x = e.GetPosition(this).X;
            }
            if (DragSource == TopHandle || DragSource == TopLeftHandle || DragSource == TopRightHandle)
            {
                y = e.GetPosition(this).Y;
            }
        }

        #region Zone name on text box focus
        private void PART_TextBox_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The sender is the ValidatingTextBox itself. Its inner element named PART_TextBox is
            // looked up and given keyboard focus, and if no such element is found the event is
            // left unhandled.
            var validatingTextBox = (Omega.Common.Controls.ValidatingTextBox)sender;
            var textBox = (TextBox) validatingTextBox?.FindName("PART_TextBox");
            if (textBox == null)
            {
                return;
            }

            textBox.Focus();
            Keyboard.Focus(textBox);
            e.Handled = true;
        }
        #endregion
    }

    public class ZoneRectResizedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Only code in this assembly creates these args. All values are in zone units, already
        /// divided by the zoom.
        /// </summary>
        internal ZoneRectResizedEventArgs(ZoneViewModel zone, double width, double height, double x, double y, object source, RoutedEvent routedEvent)
            : base(routedEvent, source)
        {
            Zone = zone;
            Width = width;
            Height = height;
            X = x;
            Y = y;
        }

        public ZoneViewModel Zone { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public double X { get; private set; }

        public double Y { get; private set; }
    }
}
