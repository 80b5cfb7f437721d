/*
 * Splits the gauge face into three fixed colored arcs, one per stage, so a reading is shown by the
 * band the meter reaches instead of by a changing meter color. SetStages lays the arcs end to end
 * from the angles the calculator returns for the stage thresholds. UpdateStages passes new
 * thresholds back through SetStages with the current fills. The meter spins counterclockwise and
 * moves without stage colors, while the base class still handles the pointer, the labels and the
 * changing flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using dalnetix.UI.Extension;
using dalnetix.UI.Shape;

namespace dalnetix.UI.Components.Meter
{
    /// <summary>
    /// Represents a gauge with discrete angle increment instead of smooth move between angles.
    /// </summary>
    public sealed class GradualCircleGauge : CircleGauge
    {
        public static readonly int ID = typeof(GradualCircleGauge).FullName.GetHashCode();

        /// <summary>
        /// Identifies the first <see cref="Circle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty Circle1Property = DependencyProperty.Register(
            "Circle1", typeof(CircleSector), typeof(GradualCircleGauge));

        /// <summary>
        /// Identifies the second <see cref="Circle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty Circle2Property = DependencyProperty.Register(
            "Circle2", typeof(CircleSector), typeof(GradualCircleGauge));
        
        /// <summary>
        /// Identifies the third <see cref="Circle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty Circle3Property = DependencyProperty.Register(
            "Circle3", typeof(CircleSector), typeof(GradualCircleGauge));

        #region Initialization

        public GradualCircleGauge() : base() { }

        public GradualCircleGauge(IGaugeCalculation calculator) : base(calculator) { }

        #endregion

        /// <summary>
        /// Gets or sets first circle of meter representing area of first gradual step.
        /// </summary>
        public CircleSector Circle1
        {
            get { return (CircleSector)GetValue(Circle1Property); }
            set { SetValue(Circle1Property, value); }
        }

        /// <summary>
        /// Gets or sets second circle of meter representing area of second gradual step.
        /// </summary>
        public CircleSector Circle2
        {
            get { return (CircleSector)GetValue(Circle2Property); }
            set { SetValue(Circle2Property, value); }
        }

        /// <summary>
        /// Gets or sets third circle of meter representing area of third gradual step.
        /// </summary>
        public CircleSector Circle3
        {
            get { return (CircleSector)GetValue(Circle3Property); }
            set { SetValue(Circle3Property, value); }
        }

        /// <summary>
        /// Invokes meter to move to given value with discrete step angle avoiding shifting like a needle between values.
        /// </summary>
        /// <param name="to">The value to which component is shifted</param>
        public override void Move(double to)
        {
            // Same flow as the base Move, but the meter is never colored, and an out-of-range
            // value moves it to the negative range to match the counterclockwise spin set in
            // OnLoad.
            if (!IsChanging)
            {
                IsChanging = true;
                Value = to;
                try
                {
                    Target = Calculator.Calculate(to);
                    Meter.Move(Target);
                    if (UsePointer)
                    {
                        MovePointer();
                    }
                }
                catch (ArgumentException e)
                {
                    if (e.ParamName == "to")
                    {
                        Meter.Move(-Calculator.Range);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Bypasses the base stage dictionary, so useStages stays false and the colors live only in
        /// the circle fills. Only the first three entries are used. With Circle.Angle 270, Range
        /// 270 and stage angles of magnitude 180 and 90, Circle1 gets 270 - 180 = 90, Circle2 |90 -
        /// 180| = 90 and Circle3 270 - 180 = 90, starting at s, s + 90 and s + 180 for start angle
        /// s.
        /// </summary>
        public override void SetStages(params KeyValuePair<double, string>[] values)
        {
            if (values == null || values.Length < StagesCount)
            {
                throw new ArgumentException("At least three stage values are required.", "values");
            }

            var sangle = Circle.StartAngle;
            var angle1 = Calculator.Calculate(values[0].Key);
            Circle1.Angle = Circle.Angle - Math.Abs(angle1);
            Circle1.StartAngle = sangle;
            var angle2 = Calculator.Calculate(values[1].Key);
            var sum = Circle1.Angle;
            Circle2.Angle = Math.Abs(Math.Abs(angle2) - Math.Abs(angle1));
            Circle2.StartAngle = sangle + sum;
            sum = Circle1.Angle + Circle2.Angle;
            Circle3.Angle = Calculator.Range -  sum;
            Circle3.StartAngle = sangle + sum;
            
            SetColor(Circle1, values[0].Value);
            SetColor(Circle2, values[1].Value);
            SetColor(Circle3, values[2].Value);
        }

        /// <summary>
        /// Keeps each circle's current fill, passed in string form for SetColor to parse again, so
        /// only the thresholds move.
        /// </summary>
        public override void UpdateStages(params double[] values)
        {
            if (values == null || values.Length < StagesCount)
            {
                throw new ArgumentException("At least three stage values are required.", "values");
            }
            var pair1 = new KeyValuePair<double, string>(values[0], Circle1.Fill.ToString());
            var pair2 = new KeyValuePair<double, string>(values[1], Circle2.Fill.ToString());
            var pair3 = new KeyValuePair<double, string>(values[2], Circle3.Fill.ToString());
            SetStages(pair1, pair2, pair3);
        }

        #region Initialization

        /// <summary>
        /// The three circles exist only after this, so SetStages and UpdateStages must not run
        /// before initialization.
        /// </summary>
        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);
            Circle1 = this.CreateComponent<CircleSector>("circle1");
            Circle2 = this.CreateComponent<CircleSector>("circle2");
            Circle3 = this.CreateComponent<CircleSector>("circle3");        
        }

        /// <summary>
        /// Runs after the base wiring. The circles take their size from the background circle, and
        /// the pointer starts at the far negative end.
        /// </summary>
        protected override void OnLoad(object sender, RoutedEventArgs args)
        {
            base.OnLoad(sender, args);
            SynchronizeCircle(Circle, Circle1);
            SynchronizeCircle(Circle, Circle2);
            SynchronizeCircle(Circle, Circle3);
            Meter.SpinDirection = SweepDirection.Counterclockwise;
            if (UsePointer)
            {
                Pointer.Angle = -Calculator.Range;
            }
        }

        /// <summary>
        /// Leaves Angle and StartAngle alone so the arcs laid out by SetStages survive loading; the
        /// gap values are copied only while the target still has false or 1.
        /// </summary>
        private void SynchronizeCircle(CircleSector source, CircleSector target)
        {
            target.Diameter = source.Diameter;
            target.Radius = source.Radius;
            target.Center = source.Center;
            target.Width = source.Width;
            target.Height = source.Height;
            if (!target.HasGap)
            {
                target.HasGap = source.HasGap;
            }
            if (target.GapScale == 1d)
            {
                target.GapScale = source.GapScale;
            }
        }

        #endregion
    }
}
