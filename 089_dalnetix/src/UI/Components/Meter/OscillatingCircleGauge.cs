/*
 * Drives a circle gauge that can swing to either side of zero, coloring the arc and choosing its
 * spin by the sign of the value. Move computes the target through the calculator. If the sign
 * differs from the current value, Move first sends the meter to zero and marks an oscillation. The
 * move-completed handler then flips color and direction, swaps the acceleration and deceleration
 * ratios, and runs the second leg to the target. The ratios captured at initialization are
 * restored on the following completion, which is the one passed to the base handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace dalnetix.UI.Components.Meter
{
    public sealed class OscillatingCircleGauge : CircleGauge
    {
        public static readonly int ID = typeof(OscillatingCircleGauge).FullName.GetHashCode();

        #region Attributes

        private Color negativeColor;
        private Color positiveColor;

        private double accelerationRatio1;
        private double decelerationRatio1;

        private bool oscillate;

        #endregion
        #region Construction

        public OscillatingCircleGauge() { }

        public OscillatingCircleGauge(IGaugeCalculation calculator) : base(calculator) { }

        #endregion
        #region Public Properties

        public Color NegativeColor
        {
            get { return negativeColor; }
            set { negativeColor = value; }
        }

        public Color PositiveColor
        {
            get { return positiveColor; }
            set { positiveColor = value; }
        }

        #endregion
        #region Public Procedures

        public override void Move(double to)
        {
            // Calls that arrive while a move is in progress are dropped, not queued.
            if(!IsChanging)
            {
                IsChanging = true;
                // Value is assigned in finally, so it records the requested value even if the
                // calculator throws.
                try
                {
                    Target = Calculator.Calculate(to);

                    // Zero counts as positive here and in the completion handler.
                    if(to < 0)
                    {
                        // Example: with Value 5, Move(-3) goes to 0 first; from Value 0, Move(-3)
                        // skips that leg because 0 is not greater than 0.
                        if(Value > 0)
                        {
                            oscillate = true;
                            Meter.Move(0);
                        }
                        else
                        {
                            SwitchSpinAndColor(false);
                            Meter.Move(Target);
                        }
                    }
                    else
                    {
                        if(Value < 0)
                        {
                            oscillate = true;
                            Meter.Move(0);
                        }
                        else
                        {
                            SwitchSpinAndColor(true);
                            Meter.Move(Target);
                        }
                    }
                }
                finally { Value = to; }
            }
        }

        public override void SetStages(params System.Collections.Generic.KeyValuePair<double, string>[] values) { throw new NotImplementedException("Stages are not supported."); }

        #endregion
        #region Non Public Procedures

        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);

            // SwitchSpinAndColor casts Fill to SolidColorBrush and sets its Color, so any other
            // fill is replaced with a fully transparent white brush.
            if(!(Meter.Fill is SolidColorBrush))
                Meter.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));

            // The configured ratios are kept so SwitchAcceleration can swap them and later restore
            // them.
            accelerationRatio1 = Meter.AngleAccelerationRatio;
            decelerationRatio1 = Meter.AngleDecelerationRatio;
        }

        protected override void OnLoad(object sender, RoutedEventArgs args)
        {
            base.OnLoad(sender, args);

            Meter.StartAngle = -90;

            // With bounds -50 and 100 and a range of 180 the midpoint is -30, so the start angle
            // becomes -120.
            if(Calculator is OscillatingGaugeCalculator)
                Meter.StartAngle += ((OscillatingGaugeCalculator) Calculator).Midpoint;

            if(UsePointer)
                Pointer.StartAngle = Meter.StartAngle;
        }

        protected override void OnMeterMoveCompleted(object sender, EventArgs args)
        {
            SwitchSpinAndColor(Target >= 0);

            // The first completion of an oscillation starts the leg from zero with swapped ratios;
            // only the final completion reaches the base handler.
            if(oscillate)
            {
                SwitchAcceleration(false);
                Meter.Move(Target);
                oscillate = false;
            }
            else
            {
                SwitchAcceleration(true);
                base.OnMeterMoveCompleted(sender, args);
            }
        }

        #endregion
        #region Auxiliaries

        /// <summary>
        /// true restores the captured ratios; false swaps them.
        /// </summary>
        private void SwitchAcceleration(bool positive)
        {
            if(positive)
            {
                Meter.AngleAccelerationRatio = accelerationRatio1;
                Meter.AngleDecelerationRatio = decelerationRatio1;
            }
            else
            {
                Meter.AngleAccelerationRatio = decelerationRatio1;
                Meter.AngleDecelerationRatio = accelerationRatio1;
            }
        }

        private void SwitchSpinAndColor(bool positive)
        {
            if(positive)
            {
                Meter.SpinDirection = SweepDirection.Clockwise;
                ((SolidColorBrush) Meter.Fill).Color = positiveColor;
            }
            else
            {
                Meter.SpinDirection = SweepDirection.Counterclockwise;
                ((SolidColorBrush) Meter.Fill).Color = negativeColor;
            }
        }

        #endregion
    }
}
