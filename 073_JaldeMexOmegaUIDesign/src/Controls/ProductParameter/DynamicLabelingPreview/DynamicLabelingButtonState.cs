/*
 * Holds a pressed flag that raises change notification only through SetStateOn and SetStateOff;
 * setting State directly or through the constructor notifies no listener.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabelingButtonState : NotifyPropertyChangedBase
    {
        public bool State { get; set; }

        public DynamicLabelingButtonState(bool state)
        {
            State = state;
        }

        public void SetStateOn()
        {
            State = true;
            OnPropertyChanged(nameof(State));
        }

        public void SetStateOff()
        {
            State = false;
            OnPropertyChanged(nameof(State));
        }
    }
}
