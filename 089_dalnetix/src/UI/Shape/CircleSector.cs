using System;
using System.Windows;
using System.Windows.Media;

namespace dalnetix.UI.Shape
{
    /// <summary>
    /// A sector of a circle ring: it starts at StartAngle (degrees, -90 = top) and sweeps Angle
    /// degrees around Center in SpinDirection (a negative angle sweeps the other way). Radius is
    /// the outer radius; Diameter is the diameter of the hole in the middle (0 gives a pie slice).
    /// With HasGap a small gap, scaled by GapScale, is left at both ends of the sector. Stroked
    /// and the four segment flags say which edges the stroke draws.
    /// </summary>
    public class CircleSector : System.Windows.Shapes.Shape
    {
        private const double GapDegrees = 1.5;

        public static readonly DependencyProperty AngleProperty = Register("Angle", 0d);
        public static readonly DependencyProperty StartAngleProperty = Register("StartAngle", -90d);
        public static readonly DependencyProperty RadiusProperty = Register("Radius", 50d);
        public static readonly DependencyProperty DiameterProperty = Register("Diameter", 0d);
        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register("Center", typeof(Point), typeof(CircleSector),
            new FrameworkPropertyMetadata(new Point(50, 50), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty HasGapProperty = DependencyProperty.Register("HasGap", typeof(bool), typeof(CircleSector),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty GapScaleProperty = Register("GapScale", 1d);
        public static readonly DependencyProperty SpinDirectionProperty = DependencyProperty.Register("SpinDirection", typeof(SweepDirection), typeof(CircleSector),
            new FrameworkPropertyMetadata(SweepDirection.Clockwise, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty StrokedProperty = RegisterFlag("Stroked");
        public static readonly DependencyProperty StartLineStrokedProperty = RegisterFlag("StartLineStroked");
        public static readonly DependencyProperty InnerArcStrokedProperty = RegisterFlag("InnerArcStroked");
        public static readonly DependencyProperty OuterArcStrokedProperty = RegisterFlag("OuterArcStroked");
        public static readonly DependencyProperty EndLineStrokedProperty = RegisterFlag("EndLineStroked");

        public CircleSector()
        {
            Loaded += OnLoad;
            Unloaded += OnUnload;
        }

        public CircleSector(int x, int y) : this()
        {
            Center = new Point(x, y);
        }

        public double Angle { get { return (double)GetValue(AngleProperty); } set { SetValue(AngleProperty, value); } }
        public double StartAngle { get { return (double)GetValue(StartAngleProperty); } set { SetValue(StartAngleProperty, value); } }
        public double Radius { get { return (double)GetValue(RadiusProperty); } set { SetValue(RadiusProperty, value); } }
        public double Diameter { get { return (double)GetValue(DiameterProperty); } set { SetValue(DiameterProperty, value); } }
        public Point Center { get { return (Point)GetValue(CenterProperty); } set { SetValue(CenterProperty, value); } }
        public bool HasGap { get { return (bool)GetValue(HasGapProperty); } set { SetValue(HasGapProperty, value); } }
        public double GapScale { get { return (double)GetValue(GapScaleProperty); } set { SetValue(GapScaleProperty, value); } }
        public SweepDirection SpinDirection { get { return (SweepDirection)GetValue(SpinDirectionProperty); } set { SetValue(SpinDirectionProperty, value); } }
        public bool Stroked { get { return (bool)GetValue(StrokedProperty); } set { SetValue(StrokedProperty, value); } }
        public bool StartLineStroked { get { return (bool)GetValue(StartLineStrokedProperty); } set { SetValue(StartLineStrokedProperty, value); } }
        public bool InnerArcStroked { get { return (bool)GetValue(InnerArcStrokedProperty); } set { SetValue(InnerArcStrokedProperty, value); } }
        public bool OuterArcStroked { get { return (bool)GetValue(OuterArcStrokedProperty); } set { SetValue(OuterArcStrokedProperty, value); } }
        public bool EndLineStroked { get { return (bool)GetValue(EndLineStrokedProperty); } set { SetValue(EndLineStrokedProperty, value); } }

        protected virtual void OnLoad(object sender, RoutedEventArgs args) { }

        protected virtual void OnUnload(object sender, RoutedEventArgs args) { }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double sweep = Math.Max(0, Math.Min(360, Math.Abs(Angle)));
                double sign = (SpinDirection == SweepDirection.Clockwise) == (Angle >= 0) ? 1 : -1;
                double start = StartAngle;
                if (HasGap && sweep > 0)
                {
                    double gap = Math.Min(sweep / 2, GapDegrees * GapScale);
                    start += sign * gap;
                    sweep -= 2 * gap;
                }
                if (sweep >= 360) sweep = 359.99;
                double end = start + sign * sweep;
                double outer = Math.Max(0, Radius);
                double inner = Math.Max(0, Math.Min(outer, Diameter / 2));
                var geometry = new StreamGeometry();
                if (sweep <= 0 || outer <= 0) return geometry;
                bool large = sweep > 180;
                SweepDirection forward = sign > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
                SweepDirection backward = sign > 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
                bool stroked = Stroked;
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(PointAt(start, inner), true, true);
                    context.LineTo(PointAt(start, outer), stroked && StartLineStroked, false);
                    context.ArcTo(PointAt(end, outer), new Size(outer, outer), 0, large, forward, stroked && OuterArcStroked, false);
                    context.LineTo(PointAt(end, inner), stroked && EndLineStroked, false);
                    if (inner > 0)
                    {
                        context.ArcTo(PointAt(start, inner), new Size(inner, inner), 0, large, backward, stroked && InnerArcStroked, false);
                    }
                }
                geometry.Freeze();
                return geometry;
            }
        }

        private Point PointAt(double angle, double radius)
        {
            double rad = angle * Math.PI / 180.0;
            return new Point(Center.X + radius * Math.Cos(rad), Center.Y + radius * Math.Sin(rad));
        }

        private static DependencyProperty RegisterFlag(string name)
        {
            return DependencyProperty.Register(name, typeof(bool), typeof(CircleSector),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        private static DependencyProperty Register(string name, double defaultValue)
        {
            return DependencyProperty.Register(name, typeof(double), typeof(CircleSector),
                new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        }
    }
}
