/*
 * Holds one notifying flag that ModalDialogWindow watches to enable or disable all its buttons.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls
{
    public class ValidationContext : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Starts true, so the buttons stay enabled until the content reports invalid input.
        /// </summary>
        private bool validatedInfo = true;
        /// <summary>
        /// Validated Parameters.
        /// </summary>
        public bool ValidatedInfo
        {
            get => validatedInfo;
            set
            {
                if (validatedInfo != value)
                {
                    validatedInfo = value;
                    OnPropertyChanged(nameof(ValidatedInfo));
                }
            }
        }
    }
}
