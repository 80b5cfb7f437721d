/*
 * Maps values onto a gauge range that may sit off-center around zero, clamping out-of-range values
 * to precomputed end positions. CalculateLimits derives those end positions and the midpoint
 * offset from the range, pitch and bounds, and it runs after construction and after each bound
 * change.
 */
namespace dalnetix.UI.Components.Meter
{
    public sealed class OscillatingGaugeCalculator : StaticGaugeCalculator
    {
        #region Attributes

        private double midpoint;
        private double low;
        private double high;

        #endregion
        #region Construction

        /// <summary>
        /// Defaults to bounds symmetric about zero, which give a midpoint of 0.
        /// </summary>
        public OscillatingGaugeCalculator(double range, double upperBound) : this(range, -upperBound, upperBound) { }

        public OscillatingGaugeCalculator(double range, double lowerBound, double upperBound) : base(range, lowerBound, upperBound) { CalculateLimits(); }

        #endregion
        #region Public Properties

        public override double LowerBound
        {
            get { return base.LowerBound; }
            set
            {
                base.LowerBound = value;
                CalculateLimits();
            }
        }

        public override double UpperBound
        {
            get { return base.UpperBound; }
            set
            {
                base.UpperBound = value;
                CalculateLimits();
            }
        }

        public double Midpoint { get { return midpoint; } }

        public override bool IsOscillating { get { return true; } }

        #endregion
        #region Public Procedures

        public override double Calculate(double value)
        {
            DetectExceedance(value);

            if(IsBeyondLowerBound)
                return low;

            if(IsBeyondUpperBound)
                return high;

            // Unlike the static calculator, in-range values are scaled from zero, not from the
            // lower bound.
            return Pitch * value;
        }

        #endregion
        #region Auxiliaries

        private void CalculateLimits()
        {
            double half = Range / 2;
            // Example: range 180 with bounds -50 and 100 gives pitch 1.2, midpoint (120 - 60) / 2
            // = 30, low -60 and high 120, which equal Pitch times each bound; the midpoint is then
            // negated to -30.
            midpoint = (Pitch * UpperBound + Pitch * LowerBound) / 2;
            low = -(half - midpoint);
            high = half + midpoint;

            if(LowerBound < UpperBound)
                midpoint = -midpoint;
        }

        #endregion
    }
}
