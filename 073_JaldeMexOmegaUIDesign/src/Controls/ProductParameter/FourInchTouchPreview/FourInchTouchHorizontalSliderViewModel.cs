/*
 * Holds the state that the horizontal slider binds to: a range, a value kept inside that range,
 * and a left margin derived from the minimum.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows;
    using Common.Toolkit;

    public class FourInchTouchHorizontalSliderViewModel : NotifyPropertyChangedBase
    {
        #region Value
        private double _value;
        public double Value
        {
            get
            {
                return _value;
            }

            set
            {
                if (_value != value)
                {
                    // Clamps the value into the range MinValue to MaxValue. With a range of 10 to
                    // 90, an input of 5 is stored as 10 and 95 is stored as 90.
                    _value = value < MinValue ? MinValue : value;
                    _value = value > MaxValue ? MaxValue : _value;

                    OnPropertyChanged("Value");
                }
            }
        }
        #endregion // Value

        #region MinValue
        private double _minValue;
        public double MinValue
        {
            get
            {
                return _minValue;
            }

            set
            {
                if (_minValue != value)
                {
                    _minValue = value;
                    OnPropertyChanged("MinValue");
                    // Margin is computed from MinValue, so its binding must be told to refresh
                    // too.
                    OnPropertyChanged("Margin");
                }
            }
        }
        #endregion // MinValue

        #region MaxValue
        private double _maxValue;
        public double MaxValue
        {
            get
            {
                return _maxValue;
            }

            set
            {
                if (_maxValue != value)
                {
                    // Changing a bound does not clamp Value again. The slider's callbacks set
                    // Value again after each bound change.
                    _maxValue = value;
                    OnPropertyChanged("MaxValue");
                }
            }
        }
        #endregion // MaxValue

        public Thickness Margin
        {
            get
            {
                // Shifts the slider right by MinValue percent of 160 pixels. For example, a
                // MinValue of 25 gives a left margin of 40.
                var teta = (MinValue * 160.0) / 100.0;
                return new Thickness(teta, 0, 0, 0);
            }
        }
    }
}
