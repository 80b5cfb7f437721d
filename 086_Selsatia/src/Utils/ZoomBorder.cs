/*
 * Pans and zooms one child element by driving a ScaleTransform followed by a TranslateTransform,
 * which Initialize installs as the child's render transform. The mouse wheel zooms around the
 * cursor, a left-drag pans, and a right click resets the view. EnableMouse gates the wheel and the
 * drag but not the reset. Zoom, OffsetX and OffsetY keep their own copies of the values, push them
 * into the transforms and raise OnZoom, OnMoveX or OnMoveY so other views can follow. Initialize
 * must have run with a non-null element before these setters are used, because they reach the
 * child's transforms without a null check.
 */
using Selsatia.QC.Floorplan;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace Utils
{
    public class ZoomBorder : FloorCanvas
    {

        private UIElement child = null;



        private Point origin;
        private Point start;

        private double offsetX;
        private double offsetY;
        private double zoom;

        /// <summary>
        /// Assumes RenderTransform is the TransformGroup built by Initialize; with any other
        /// transform, the cast or First throws.
        /// </summary>
        private TranslateTransform GetTranslateTransform(UIElement element)
        {
            return (TranslateTransform)((TransformGroup)element.RenderTransform)
              .Children.First(tr => tr is TranslateTransform);
        }

        private ScaleTransform GetScaleTransform(UIElement element)
        {
            return (ScaleTransform)((TransformGroup)element.RenderTransform)
              .Children.First(tr => tr is ScaleTransform);
        }

        public double OffsetX
        {
            get { return offsetX; }
            set
            {
                offsetX = value;

                GetTranslateTransform(child).X = value;
                if (OnMoveX != null)
                {
                    OnMoveX(value);
                }
            }
        }

        public double OffsetY
        {
            get { return offsetY; }
            set
            {
                offsetY = value;

                GetTranslateTransform(child).Y = value;
                if (OnMoveY != null)
                {
                    OnMoveY(value);
                }
            }
        }



        /// <summary>
        /// Applies one factor to both axes, so the plan never distorts. Scaling is about the
        /// child's top-left corner because Initialize sets the origin to (0,0).
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;

                var st = GetScaleTransform(child);
                st.ScaleX = value;
                st.ScaleY = value;
                if (OnZoom != null)
                {
                    OnZoom(value);
                }
            }
        }

        public bool EnableMouse { get; set; }


        /// <summary>
        /// Steps by 0.002 from the current transform scale and applies no lower limit, unlike the
        /// wheel handler.
        /// </summary>
        public void ZoomIn()
        {
            var st = GetScaleTransform(child);
            Zoom = st.ScaleX + 0.002;
        }

        public void ZoomOut()
        {
            var st = GetScaleTransform(child);
            Zoom = st.ScaleX - 0.002;
        }



        public void Initialize(UIElement element)
        {
            this.child = element;
            if (child != null)
            {
                // The scale is added before the translate, so offsets apply after scaling and are
                // measured in screen units; the zoom-about-cursor arithmetic in child_MouseWheel
                // depends on this order.
                TransformGroup group = new TransformGroup();
                ScaleTransform st = new ScaleTransform();
                group.Children.Add(st);
                TranslateTransform tt = new TranslateTransform();
                group.Children.Add(tt);
                child.RenderTransform = group;
                child.RenderTransformOrigin = new Point(0, 0);
                this.MouseWheel += child_MouseWheel;
                this.MouseLeftButtonDown += child_MouseLeftButtonDown;
                this.MouseLeftButtonUp += child_MouseLeftButtonUp;
                this.MouseMove += child_MouseMove;
                this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(child_PreviewMouseRightButtonDown);
            }
        }

        public void Reset()
        {
            if (child != null)
            {
                Zoom = 1;
                OffsetX = 0;
                OffsetY = 0;
            }
        }

        public void child_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((child != null) && EnableMouse)
            {
                var st = GetScaleTransform(child);
                var tt = GetTranslateTransform(child);

                // Each wheel notch changes the scale by 0.01 whatever the size of Delta. Zooming
                // out is refused once either scale is below 0.2, and zooming in has no ceiling.
                double zoom = e.Delta > 0 ? .01 : -.01;
                if (e.Delta <= 0 && (st.ScaleX < .2 || st.ScaleY < .2))
                    return;

                // x and y are where the child point under the cursor currently sits on screen.
                // After the scale changes, the offset is chosen so that the same point maps back
                // to that spot. For example, with scale 1, offset 0 and the cursor at child x 100,
                // x is 100, and the new scale 1.01 gives an offset of 100 - 101 = -1.
                Point p = e.GetPosition(child);
                double x = p.X * st.ScaleX + tt.X;
                double y = p.Y * st.ScaleY + tt.Y;

                Zoom = st.ScaleX + zoom;
                OffsetX = x - (p.X * st.ScaleX);
                OffsetY = y - (p.Y * st.ScaleY);

            }

        }


        private double scale;
        /// <summary>
        /// Unlike Zoom, the value is added to the current transform scale while the child point at
        /// relative is kept fixed on screen. It writes the transforms directly, so the zoom and
        /// offset fields are not updated and no events fire. A value equal to the last one set is
        /// ignored.
        /// </summary>
        public double Scale
        {
            get { return scale; }
            set
            {
                if (value != scale)
                {
                    if (child != null)
                    {
                        var st = GetScaleTransform(child);
                        var tt = GetTranslateTransform(child);

                        double zoom = value;
                        scale = value;

                        double x = relative.X * st.ScaleX + tt.X;
                        double y = relative.Y * st.ScaleY + tt.Y;

                        st.ScaleX = st.ScaleX + zoom;
                        st.ScaleY = st.ScaleY + zoom;
                        tt.X = x - (relative.X * st.ScaleX);
                        tt.Y = y - (relative.Y * st.ScaleY);

                    }
                }
            }
        }




        private Point relative;


        public void child_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((child != null) && EnableMouse)
            {
                var tt = GetTranslateTransform(child);
                start = e.GetPosition(this);
                origin = new Point(tt.X, tt.Y);
                this.Cursor = Cursors.Hand;
                child.CaptureMouse();
            }
        }

        public void child_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if ((child != null) && EnableMouse)
            {
                child.ReleaseMouseCapture();
                this.Cursor = Cursors.SizeAll;
            }
        }
        /// <summary>
        /// Runs on the tunnelling preview event and does not check EnableMouse, so a right click
        /// always resets the view.
        /// </summary>
        void child_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Reset();
        }

        public void child_MouseMove(object sender, MouseEventArgs e)
        {
            if ((child != null) && EnableMouse)
            {
                if (child.IsMouseCaptured)
                {
                    // v is the mouse travel reversed, and the offset follows the cursor from its
                    // press-time value. For example, origin (0,0), a press at (50,50) and the
                    // mouse now at (70,40) give an offset of (20,-10).
                    Vector v = start - e.GetPosition(this);
                    OffsetX = origin.X - v.X;
                    OffsetY = origin.Y - v.Y;

                }

            }
        }

        public event Action<double> OnZoom;
        public event Action<double> OnMoveX;
        public event Action<double> OnMoveY;
    }
}
