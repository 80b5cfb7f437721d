/*
 * Adds a notifying checked state to the base input; a new check input always starts unchecked.
 */
namespace JaldeMex.Omega.Common.Controls
{
    public class CheckInput : Input
    {
        #region Secured Member

        protected bool                         isChecked;

        #endregion

        #region Public property

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }

        #endregion

        #region Construtor

        public CheckInput(string labelValue, string description, bool isReadOnly) :
            base(labelValue, description, isReadOnly)
        {
            // The field is already false, so this raises no notification.
            IsChecked = false;
        }

        #endregion
    }
}
