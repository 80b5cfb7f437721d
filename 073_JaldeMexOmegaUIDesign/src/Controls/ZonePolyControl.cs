/*
 * Draws a ZoneViewModel's polygon on a canvas at the current zoom, with a square handle on each
 * corner and the zone's name placed at the corner nearest the origin. Loading, a new DataContext,
 * a change to the zone's Points and a zoom change all rebuild the handles, the shape and the name
 * position from zone coordinates multiplied by the zoom. Pressing a handle shows a preview polygon
 * and moves that corner with the pointer. Releasing raises ZoneReshaped with the full new corner
 * list in zone units and leaves Zone.Points itself unchanged. For whole-zone moves, the base class
 * drives the same preview polygon through the overrides here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.UI.Design.Domains;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public partial class ZonePolyControl
    {
        private const double HandleSize = 10;
        public static readonly RoutedEvent ZoneReshapedEvent =
            EventManager.RegisterRoutedEvent("ZoneReshapedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ZonePolyControl));


        /// <summary>
        /// Maps each handle rectangle to the zone-space corner it stands for; keying by rectangle
        /// lets two corners share coordinates.
        /// </summary>
        private readonly Dictionary<Rectangle, Point> handles = new Dictionary<Rectangle, Point>();
        /// <summary>
        /// Held from Loaded to Unloaded so the zoom subscription is removed from the same object it
        /// was added to.
        /// </summary>
        private DesignOptions _designOptions;
        private Rectangle DragSource;
        /// <summary>
        /// Zoomed-pixel copy of the corners shown by GesturePreview while a drag runs; null between
        /// gestures.
        /// </summary>
        private PointCollection PreviewPoints;

        public ZonePolyControl()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _designOptions = DesignView.GetDesignOptions(this);
            _designOptions.ZoomChanged += OnZoomChanged;

            DataContextChanged -= OnDataContextChanged;
            DataContextChanged += OnDataContextChanged;
            if (DataContext is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= OnDataContextPropertyChanged;
                notifying.PropertyChanged += OnDataContextPropertyChanged;
            }

            RepositionComponents();
        }
        /// <summary>
        /// Detaches from the current view model's PropertyChanged and removes DataContextChanged;
        /// OnLoaded attaches both again.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_designOptions != null)
            {
                _designOptions.ZoomChanged -= OnZoomChanged;
                _designOptions = null;
            }

            if (DataContext is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= OnDataContextPropertyChanged;
            }
            DataContextChanged -= OnDataContextChanged;
        }
        /// <summary>
        /// Copies the corners, scaled by the zoom, into a fresh collection, so dragging a handle
        /// edits only the preview and not Zone.Points. The base class uses the returned polygon for
        /// whole-zone moves; OnHandleClicked calls this only to show it.
        /// </summary>
        protected override UIElement ProvidePreviewElement()
        {
            var zoom = DesignView.GetDesignOptions(this).Zoom;
            PreviewPoints = new PointCollection(from point in Zone.Points select new Point(zoom * point.X, zoom * point.Y));

            GesturePreview.Points = PreviewPoints;

            GesturePreview.Visibility = Visibility.Visible;

            return GesturePreview;
        }

        protected override void ClearPreviewElement()
        {
            GesturePreview.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Unsubscribes from the old view model before repositioning and subscribes to the new one
        /// afterwards, so only the current zone's changes trigger redraws.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is INotifyPropertyChanged oldValueNotifying)
            {
                oldValueNotifying.PropertyChanged -= OnDataContextPropertyChanged;
            }

            RepositionComponents();

            if (e.NewValue is INotifyPropertyChanged newValueNotifying)
            {
                newValueNotifying.PropertyChanged += OnDataContextPropertyChanged;
            }
        }

        private void OnDataContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name is treated as all properties having changed.
            if (e.PropertyName == nameof(ZoneViewModel.Points) || String.IsNullOrEmpty(e.PropertyName))
            {
                RepositionComponents();
            }
        }

        private void OnZoomChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RepositionComponents();
        }

        private ZoneViewModel Zone => DataContext as ZoneViewModel;

        /// <summary>
        /// Does nothing until the control is loaded, has a ZoneViewModel with at least one corner
        /// and finds design options; the non-empty check also keeps RepositionName from reading
        /// points[0] of an empty list.
        /// </summary>
        private void RepositionComponents()
        {
            if (IsLoaded && Zone != null && Zone.Points.Any())
            {
                var options = DesignView.GetDesignOptions(this);
                if (options != null)
                {
                    var zoom = options.Zoom;
                    RepositionHandles(zoom);
                    RepositionName(zoom);
                    RepositionShape(zoom);
                }
            }
        }

        /// <summary>
        /// Discards every old handle and loads a new Rectangle per corner from HandleTemplate,
        /// whose press is wired to OnHandleClicked. Each handle is centred on its corner: at zoom
        /// 2, corner (30, 40) gives Left 55 and Top 75.
        /// </summary>
        private void RepositionHandles(double zoom)
        {
            foreach (var child in handles.Keys)
            {
                PART_Canvas.Children.Remove(child);
            }

            handles.Clear();

            var template = (ControlTemplate)FindResource("HandleTemplate");

            foreach (var point in Zone.Points)
            {
                var child = template.LoadContent() as Rectangle;
                if (child != null)
                {
                    child.SetValue(Canvas.LeftProperty, zoom * point.X - HandleSize / 2);
                    child.SetValue(Canvas.TopProperty, zoom * point.Y - HandleSize / 2);

                    handles.Add(child, point);
                    PART_Canvas.Children.Add(child);
                }
            }
        }

        private void RepositionName(double zoom)
        {
            // Picks the corner with the smallest distance from the origin and keeps the earlier
            // one on ties: for (10, 50) and (20, 20) the distances are about 51 and 28.3, so (20,
            // 20) wins.
            Point FindTheMostLeftTopPoint(ObservableCollection<Point> points)
            {
                var leftTop = points[0];
                foreach (var point in points)
                {
                    var distance = Math.Sqrt(point.X * point.X + point.Y * point.Y);
                    var distanceToLeftTop = Math.Sqrt(leftTop.X * leftTop.X + leftTop.Y * leftTop.Y);
                    if (distance < distanceToLeftTop)
                    {
                        leftTop = point;
                    }
                }

                return leftTop;
            }

            var firstPoint = FindTheMostLeftTopPoint(Zone.Points);
            Canvas.SetLeft(ZoneName, zoom * firstPoint.X);
            Canvas.SetTop(ZoneName, zoom * firstPoint.Y);
        }

        private void RepositionShape(double zoom)
        {
            PART_Shape.Points = new PointCollection(from point in Zone.Points select new Point(zoom * point.X, zoom * point.Y));
        }

        /// <summary>
        /// Captures the mouse on the pressed handle so later moves and the release reach it even
        /// off the rectangle, and marks the press handled so it does not bubble to containing
        /// elements.
        /// </summary>
        private void OnHandleClicked(object sender, MouseButtonEventArgs e)
        {
            DragSource = (Rectangle)sender;
            DragSource.CaptureMouse();
            DragSource.MouseMove += OnMouseMoveDuringDrag;
            DragSource.MouseLeftButtonUp += OnMouseUpAfterDrag;

            ProvidePreviewElement();

            e.Handled = true;
        }

        /// <summary>
        /// Finds the dragged corner's index by value in Zone.Points, which is the first match if
        /// corners coincide, and writes the pointer position there in the preview. There is no zoom
        /// division because the preview is in zoomed pixels.
        /// </summary>
        private void OnMouseMoveDuringDrag(object sender, MouseEventArgs e)
        {
            var position = e.GetPosition(this);
            var dragHandle = handles[DragSource];
            var index = Zone.Points.IndexOf(dragHandle);
            PreviewPoints[index] = position;
            e.Handled = true;
        }

        /// <summary>
        /// Converts the release point to zone units and puts it into a copy of the corners; at zoom
        /// 2, a release at (100, 60) becomes (50, 30). Capture and handlers are undone before the
        /// event is raised, and applying the new points is left to the event's listeners.
        /// </summary>
        private void OnMouseUpAfterDrag(object sender, MouseButtonEventArgs e)
        {
            ClearPreviewElement();
            PreviewPoints = null;

            var zoom = DesignView.GetDesignOptions(this).Zoom;
            var position = new Point(e.GetPosition(this).X / zoom, e.GetPosition(this).Y / zoom);
            var dragHandle = handles[DragSource];
            var index = Zone.Points.IndexOf(dragHandle);
            var points = new List<Point>(Zone.Points)
            {
                [index] = position
            };

            DragSource.MouseLeftButtonUp -= OnMouseUpAfterDrag;
            DragSource.MouseMove -= OnMouseMoveDuringDrag;
            DragSource.ReleaseMouseCapture();
            DragSource = null;

            RaiseEvent(new ZonePolyReshapedEventArgs(Zone, points, this, ZoneReshapedEvent));
            e.Handled = true;
        }

        /// <summary>
        /// Forwards focus from the ValidatingTextBox to the inner TextBox it names PART_TextBox, so
        /// typing goes to the editable box; nothing happens if that part is not found.
        /// </summary>
        private void PART_TextBox_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var part = (TextBox)((ValidatingTextBox)sender)?.FindName("PART_TextBox");
            if (part == null) return;
            part.Focus();
            Keyboard.Focus(part);
            
            e.Handled = true;
        }
    }

    /// <summary>
    /// Points is the complete corner list after the reshape, in unzoomed zone units and in the same
    /// order as Zone.Points.
    /// </summary>
    public class ZonePolyReshapedEventArgs : RoutedEventArgs
    {
        public ZoneViewModel Zone { get; private set; }
        public IList<Point> Points { get; private set; }

        internal ZonePolyReshapedEventArgs(ZoneViewModel zone, IList<Point> points, object source, RoutedEvent routedEvent) : base(routedEvent, source)
        {
            Zone = zone;
            Points = points;
        }
    }    
}
