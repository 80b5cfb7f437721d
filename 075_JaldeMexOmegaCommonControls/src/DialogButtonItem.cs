/*
 * Describes one dialog button: its automation name, caption, the result it produces, and its
 * default, cancel and enabled states.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls
{
    public class DialogButtonItem : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Buttons start enabled; IsEnabled is the only property that notifies, because it is
        /// changed while the dialog is open.
        /// </summary>
        private bool isEnabled = true;

        public string Name { get; set; }

        public string Caption { get; set; }

        public DialogButtonResult Result { get; set; }

        public bool IsDefault { get; set; }

        public bool IsCancel { get; set; }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }
    }
}
