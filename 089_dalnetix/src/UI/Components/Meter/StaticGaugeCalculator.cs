/*
 * Maps values linearly from the lower bound onto 0..Range, clamping values outside the bounds;
 * Calibrate does nothing, so the scale never changes.
 */
using System;

namespace dalnetix.UI.Components.Meter
{
    public class StaticGaugeCalculator : BaseGaugeCalculator
    {
        #region Attributes

        private bool isBeyondLowerBound;
        private bool isBeyondUpperBound;

        #endregion
        #region Construction

        public StaticGaugeCalculator(double range, double upperBound) : this(range, 0, upperBound) { }

        public StaticGaugeCalculator(double range, double lowerBound, double upperBound) : base(range, lowerBound, upperBound) { }

        #endregion
        #region Public Properties

        public override bool IsBeyondLowerBound { get { return isBeyondLowerBound; } }

        public override bool IsBeyondUpperBound { get { return isBeyondUpperBound; } }

        #endregion
        #region Public Procedures

        public override double Calculate(double value)
        {
            DetectExceedance(value);

            if(!isBeyondLowerBound)
            {
                if(!isBeyondUpperBound)
                    return Pitch * (value - LowerBound);
                return Range;
            }

            return 0;
        }

        public override void Calibrate(double value) { }

        #endregion
        #region Non Public Procedures

        protected override void CalculatePitch()
        {
            // When both bounds are negative the span is taken as an absolute value, so reversed
            // negative bounds still give a positive pitch; a zero span gives pitch 0 instead of an
            // infinite division result.
            double range = LowerBound < 0 && UpperBound < 0 ? Math.Abs(LowerBound - UpperBound) : UpperBound - LowerBound;
            Pitch = range == 0 ? 0 : Range / range;
        }

        /// <summary>
        /// Called at the start of each Calculate, so the flags always describe the latest value.
        /// </summary>
        protected virtual void DetectExceedance(double value)
        {
            isBeyondLowerBound = value < LowerBound;
            isBeyondUpperBound = value > UpperBound;
        }

        #endregion
    }
}
