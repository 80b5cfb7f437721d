/*
 * One selectable entry of a combo input, pairing a stored value with the text shown to the user,
 * plus an optional extra value.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls
{
    public class ComboItem : NotifyPropertyChangedBase
    {
        private string displayValue;
        private string value;

        #region Public properties

        public string DisplayValue
        {
            get => displayValue;
            set
            {
                if (displayValue != value)
                {
                    displayValue = value;
                    OnPropertyChanged(nameof(DisplayValue));
                }
            }
        }
        public string Value
        {
            get => value;
            set
            {
                // Inside this setter, value is the incoming argument, so the field has to be
                // reached through this.
                if (this.value != value)
                {
                    this.value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        /// <summary>
        /// A plain property with no change notification, so a bound view does not refresh when it
        /// changes.
        /// </summary>
        public string AdditionalValue { get; set; }

        #endregion

        #region Constructor

        public ComboItem(string value, string displayValue, string additionalValue = null)
        {
            Value = value;
            DisplayValue = displayValue;
            AdditionalValue = additionalValue;
        }

        #endregion
    }
}
