/*
 * Base view model for labelled input fields, holding a label, a description and a read-only flag.
 * Each setter raises a change notification only when the new value differs from the old one, so
 * bound views refresh only on real changes. Subclasses add the value they edit.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls
{
    public class Input : NotifyPropertyChangedBase
    {
        #region Secured Member

        protected string                      label;
        protected string                      description;
        protected bool                        isReadOnly;

        #endregion

        public string Label
        {
            get => label;
            set
            {
                if (label != value)
                {
                    label = value;
                    OnPropertyChanged(nameof(Label));
                }
            }
        }

        public string Description
        {
            get => description;
            set
            {
                if (description != value)
                {
                    description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        /// <summary>
        /// Get or set IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get => isReadOnly;
            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    OnPropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Assigns through the setters, so the same notification rules apply during construction.
        /// </summary>
        public Input(string labelValue, string description, bool isReadOnly)
        {
            Label = labelValue;
            Description = description;
            IsReadOnly = isReadOnly;
        }

        #endregion
    }
}
