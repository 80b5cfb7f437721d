using System;

namespace dalnetix.UI.Components.Meter
{
    /// <summary>
    /// Provides abstract methods and properties for a gauge calculator that calculates height.
    /// </summary>
    public abstract class BaseGaugeCalculator : IGaugeCalculation, IGaugeCalibration
    {
        /// <summary>
        /// Initializes an instance of calculator.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="upperBound"></param>
        protected BaseGaugeCalculator(double range, double upperBound) : this(range, 0, upperBound)
        {
        }

        /// <summary>
        /// Initializes an instance of calculator.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="lowerBound"></param>
        /// <param name="upperBound"></param>
        protected BaseGaugeCalculator(double range, double lowerBound, double upperBound)
        {
            if (upperBound <= lowerBound)
            {
                throw new ArgumentException("Upper bound must be greater than lower bound.", "upperBound");
            }

            this.range = range;

            this.startBound = upperBound;

            this.upperBound = upperBound;
            this.lowerBound = lowerBound;

            CalculatePitch();
        }

        /// <summary>
        /// Initial value.
        /// </summary>
        public double StartBoundary
        {
            get { return startBound; }
            set { startBound = value; }
        }
        /// <summary>
        /// Lower bound.
        /// </summary>
        public virtual double LowerBound
        {
            get { return lowerBound; }
            set
            {
                CheckBounds(value, upperBound);

                lowerBound = value;

                CalculatePitch();

                RaiseChange(new MeterEventArgs(BoundExceeded, value, upperBound));
            }
        }
        /// <summary>
        /// Upper bound.
        /// </summary>
        public virtual double UpperBound
        {
            get { return upperBound; }
            set
            {
                CheckBounds(lowerBound, value);

                upperBound = value;

                CalculatePitch();

                RaiseChange(new MeterEventArgs(BoundExceeded, lowerBound, value));
            }
        }
        /// <summary>
        /// Measurement range.
        /// </summary>
        public virtual double Range
        {
            get { return range; }
            set
            {
                range = value;

                CalculatePitch();
            }
        }
        /// <summary>
        /// Pitch.
        /// </summary>
        public virtual double Pitch
        {
            get { return pitch; }
            protected set { pitch = value; }
        }


        /// <summary>
        /// May scale.
        /// </summary>
        public bool MayScale
        {
            get { return MayDecreaseScale || MayIncreaseScale; }
        }

        /// <summary>
        /// May decrease scale.
        /// </summary>
        public virtual bool MayDecreaseScale
        {
            get { return false; }
        }

        /// <summary>
        /// May increase scale.
        /// </summary>
        public virtual bool MayIncreaseScale
        {
            get { return false; }
        }

        /// <summary>
        /// Scaling factor.
        /// </summary>
        public virtual double ScaleFactor
        {
            get { return 1.0; }
            set { }
        }

        /// <summary>
        /// Calibration changed.
        /// </summary>
        public virtual bool CalibrationChanged
        {
            get { return false; }
        }

        /// <summary>
        /// Gauge bound is exceeded.
        /// </summary>
        public bool BoundExceeded
        {
            get { return IsBeyondLowerBound || IsBeyondUpperBound; }
        }
        /// <summary>
        /// Gauge is beyond lower bound.
        /// </summary>
        public virtual bool IsBeyondLowerBound
        {
            get { return false; }
        }
        /// <summary>
        /// Gauge is beyond upper bound.
        /// </summary>
        public virtual bool IsBeyondUpperBound
        {
            get { return false; }
        }

        /// <summary>
        /// Gauge is oscillating.
        /// </summary>
        public virtual bool IsOscillating
        {
            get { return false; }
        }

        #region MethodImplement

        /// <summary>
        /// Calculate gauge value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract double Calculate(double value);
        /// <summary>
        /// Calibrates.
        /// </summary>
        /// <param name="value"></param>
        public abstract void Calibrate(double value);

        #endregion

        /// <summary>
        /// Calculate pitch.
        /// </summary>
        protected virtual void CalculatePitch()
        {
            pitch = upperBound != 0 ? range / upperBound : 0;
        }

        /// <summary>
        /// Check bounds.
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        protected virtual void CheckBounds(double lower, double upper)
        {
            if (lower >= upper)
            {
                throw new ArgumentOutOfRangeException("upper", "Upper bound must be greater than lower bound.");
            }
        }

        protected void RaiseChange(MeterEventArgs args)
        {
            if (ChangeEvent != null)
            {
                ChangeEvent(this, args);
            }
        }

        /// <summary>
        /// Range changed.
        /// </summary>
        public event EventHandler<MeterEventArgs> ChangeEvent;

        /// <summary>
        /// Initial value.
        /// </summary>
        private double startBound;
        /// <summary>
        /// Lower bound.
        /// </summary>
        private double lowerBound;
        /// <summary>
        /// Upper bound.
        /// </summary>
        private double upperBound;
        /// <summary>
        /// Measurement range.
        /// </summary>
        private double range;
        /// <summary>
        /// Pitch.
        /// </summary>
        private double pitch;
    }
}
