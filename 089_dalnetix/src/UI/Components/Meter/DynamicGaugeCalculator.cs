/*
 * Maps values onto a gauge whose upper bound rescales itself. When a value passes the increase
 * threshold, the bound is multiplied by the scale factor; when it falls to the decrease threshold,
 * the bound is divided, but not below the starting boundary. Both thresholds are fractions of the
 * current bound, and Set recomputes them along with the pitch whenever the bound or a ratio
 * changes. Calculate calibrates first and then scales the value, and each rescale step raises a
 * change event carrying the direction flags and the scale factor.
 */
using System;

namespace dalnetix.UI.Components.Meter
{
    public class DynamicGaugeCalculator : BaseGaugeCalculator
    {
        #region Constants

        private const double ScaleFactorDefault = 2.0;
        private const double LowerBoundRatioDefault = 0.5;
        private const double UpperBoundRatioDefault = 1.0;

        #endregion
        #region Attributes

        private double scaleFactor;
        private double lowerBoundRatio;
        private double upperBoundRatio;
        private double decreaseBound;
        private double increaseBound;
        private bool isBeyondLowerBound;
        private bool isBeyondUpperBound;
        private bool calibrationChanged;

        #endregion
        #region Construction

        public DynamicGaugeCalculator(double range, double startBoundary) : base(range, startBoundary)
        {
            // The ratios must be assigned before Set, which multiplies the starting bound by them.
            scaleFactor = ScaleFactorDefault;
            lowerBoundRatio = LowerBoundRatioDefault;
            upperBoundRatio = UpperBoundRatioDefault;

            Set(StartBoundary);
        }

        #endregion
        #region Public Properties

        public override double ScaleFactor
        {
            get { return scaleFactor; }
            set
            {
                scaleFactor = value;
                SetBoundRatio();
            }
        }

        public double UpperBoundRatio
        {
            get { return upperBoundRatio; }
            set
            {
                upperBoundRatio = value;
                // The ratio is stored and applied before validation, so an invalid value is
                // already in effect when ValidateBoundRatio throws.
                Set(UpperBound);
                ValidateBoundRatio();
            }
        }

        public double LowerBoundRatio
        {
            get { return lowerBoundRatio; }
            set
            {
                lowerBoundRatio = value;
                Set(UpperBound);
                ValidateBoundRatio();
            }
        }

        /// <summary>
        /// Shrinking stops once the bound is back at the starting boundary.
        /// </summary>
        public override bool MayDecreaseScale { get { return UpperBound > StartBoundary; } }

        public override bool MayIncreaseScale { get { return true; } }

        public override bool IsBeyondLowerBound { get { return isBeyondLowerBound; } }

        public override bool IsBeyondUpperBound { get { return isBeyondUpperBound; } }

        public override bool CalibrationChanged { get { return calibrationChanged; } }

        #endregion
        #region Public Procedures

        public override double Calculate(double value)
        {
            Calibrate(value);
            // Values below the lower bound return LowerBound itself instead of a scaled value.
            return value >= LowerBound ? Pitch * value : LowerBound;
        }

        /// <summary>
        /// Example with start 100, factor 2 and ratios 0.5 and 1: value 350 grows the bound from
        /// 100 to 200 to 400 and raises two events; a later value 150 shrinks 400 to 200, because
        /// 150 &lt;= 200, and then stops, because 150 &gt; 100.
        /// </summary>
        public override void Calibrate(double value)
        {
            // Reset on each call, so the flag reports only changes made by this call; the beyond
            // flags keep their last values when nothing changes.
            calibrationChanged = false;

            while(MayIncreaseScale && value > increaseBound)
            {
                Calibrate(MeterScalingTrend.Progression);
                calibrationChanged = true;
                isBeyondLowerBound = false;
                isBeyondUpperBound = true;
                RaiseChange(new MeterEventArgs(isBeyondLowerBound, isBeyondUpperBound, scaleFactor));
            }

            while(MayDecreaseScale && value <= decreaseBound)
            {
                Calibrate(MeterScalingTrend.Degression);
                calibrationChanged = true;
                isBeyondLowerBound = true;
                isBeyondUpperBound = false;
                RaiseChange(new MeterEventArgs(isBeyondLowerBound, isBeyondUpperBound, scaleFactor));
            }
        }

        #endregion
        #region Non Public Procedures

        private void Calibrate(MeterScalingTrend direction)
        {
            double searchBoundary = UpperBound;

            switch(direction)
            {
                case MeterScalingTrend.Progression:
                    searchBoundary = UpperBound * scaleFactor;
                    break;

                case MeterScalingTrend.Degression:
                    searchBoundary = UpperBound / scaleFactor;
                    break;
            }

            Set(searchBoundary);
        }

        private void Set(double boundary)
        {
            UpperBound = boundary;
            decreaseBound = UpperBound * lowerBoundRatio;
            increaseBound = UpperBound * upperBoundRatio;
            CalculatePitch();
        }

        protected override void CheckBounds(double lower, double upper)
        {
            base.CheckBounds(lower, upper);
            // Adds to the base checks: a positive lower bound throws, while zero and negative
            // values pass.
            if(lower > 0)
                throw new ArgumentOutOfRangeException("lower", "Lower bound must be zero.");
        }

        private void SetBoundRatio()
        {
            // With factor 3 and bound 300 the decrease threshold becomes 100, exactly the bound a
            // shrink lands on, and 100 does not exceed the new increase threshold of 100.
            upperBoundRatio = 1;
            lowerBoundRatio = upperBoundRatio / scaleFactor;
            Set(UpperBound);
        }

        private void ValidateBoundRatio()
        {
            // A lower ratio above upper/factor lets one call shrink the bound and the next call
            // grow it back. With factor 2, ratios 0.6 and 1 and bound 200, value 110 shrinks the
            // bound to 100, and then 110 > 100 grows it again. The check applies only when the
            // factor is at least 2.
            if((upperBoundRatio < 1 || lowerBoundRatio > upperBoundRatio / scaleFactor) && scaleFactor >= ScaleFactorDefault)
                throw new ArgumentOutOfRangeException("lowerBoundRatio", lowerBoundRatio, "Invalid bound ratio!");
        }

        #endregion
    }
}
