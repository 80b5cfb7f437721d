/*
 * Maps values onto a negative range, rising from -Range at the lower bound to 0 at the upper
 * bound; half caches the middle of the bounds.
 */
namespace dalnetix.UI.Components.Meter
{
    public class StaticInverseGaugeCalculator : StaticGaugeCalculator
    {
        #region Attributes

        private double half;

        #endregion
        #region Construction

        public StaticInverseGaugeCalculator(double range, double upperBound) : this(range, 0, upperBound) { }

        public StaticInverseGaugeCalculator(double range, double lowerBound, double upperBound) : base(range, lowerBound, upperBound) { CalculateHalf(); }

        #endregion
        #region Public Properties

        public override double LowerBound
        {
            get { return base.LowerBound; }
            set
            {
                base.LowerBound = value;
                CalculateHalf();
            }
        }

        public override double UpperBound
        {
            get { return base.UpperBound; }
            set
            {
                base.UpperBound = value;
                CalculateHalf();
            }
        }

        #endregion
        #region Public Procedures

        public override double Calculate(double value)
        {
            DetectExceedance(value);

            // Values above the upper bound map to 0, and values at or below the lower bound map to
            // -Range.
            if(IsBeyondUpperBound)
                return 0;

            if(IsBeyondLowerBound || value == LowerBound)
                return -Range;

            // Example: range 270 with bounds 0 and 100 gives pitch 2.7, so 40 gives 108 - 270 =
            // -162, 50 (the half) gives -135, and 80 gives -(270 - 216) = -54.
            double pitch = Pitch * (value - LowerBound);
            if(value > half)
                return -(Range - pitch);
            if(value < half)
                return pitch - Range;
            return -pitch;
        }

        #endregion
        #region Auxiliaries

        /// <summary>
        /// Recomputed by the constructor and by both bound setters.
        /// </summary>
        private void CalculateHalf() { half = (UpperBound + LowerBound) / 2; }

        #endregion
    }
}
