/*
 * Carries a gauge change notification built by one of three constructors: exceedance with beyond
 * flags, exceedance with lower and upper bounds, or beyond flags with a scale factor. Any field a
 * constructor does not set stays false or 0.
 */
using System;

namespace dalnetix.UI.Components.Meter
{
    public sealed class MeterEventArgs : EventArgs
    {
        #region Attributes

        private double lowerBound;
        private double upperBound;
        private double scaleFactor;
        private bool boundExceeded;
        private bool isBeyondLowerBound;
        private bool isBeyondUpperBound;

        #endregion
        #region Construction

        public MeterEventArgs(bool boundExceeded, bool isBeyondLowerBound, bool isBeyondUpperBound)
        {
            this.boundExceeded = boundExceeded;
            this.isBeyondLowerBound = isBeyondLowerBound;
            this.isBeyondUpperBound = isBeyondUpperBound;
        }

        public MeterEventArgs(bool boundExceeded, double lowerBound, double upperBound)
        {
            this.boundExceeded = boundExceeded;
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
        }

        /// <summary>
        /// Used by DynamicGaugeCalculator on each rescale step; BoundExceeded stays false with this
        /// constructor.
        /// </summary>
        public MeterEventArgs(bool isBeyondLowerBound, bool isBeyondUpperBound, double scaleFactor)
        {
            this.isBeyondLowerBound = isBeyondLowerBound;
            this.isBeyondUpperBound = isBeyondUpperBound;
            this.scaleFactor = scaleFactor;
        }

        #endregion
        #region Public Properties

        public double LowerBound { get { return lowerBound; } }

        public double UpperBound { get { return upperBound; } }

        public double ScaleFactor { get { return scaleFactor; } }

        public bool BoundExceeded { get { return boundExceeded; } }

        public bool IsBeyondLowerBound { get { return isBeyondLowerBound; } }

        public bool IsBeyondUpperBound { get { return isBeyondUpperBound; } }

        #endregion
    }
}
