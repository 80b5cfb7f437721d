/*
 * Builds one channel's preview button from its function parameters and switches between the on and
 * off look as the DynamicLabelingButtonState changes. The constructor reads the indication type,
 * then, for icon types, the on and off icons, colours and icon ids through
 * IDynamicLabelingHelpers, and installs a command on the DynamicLabelingButton. Pressing sets the
 * state on; releasing or leaving sets it off, and the state's change event makes Icon, IconColor
 * and IconContentTransform report new values.
 */
using System.Drawing;
using System.Linq;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Size = System.Windows.Size;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabelingChannelButton : NotifyPropertyChangedBase
    {
        private readonly DynamicLabeling.ChannelIndicationType? _indicationType;
        private readonly byte[] _iconStatusOn;
        private readonly byte[] _iconStatusOff;
        private readonly Brush _iconColorStatusOn;
        private readonly Brush _iconColorStatusOff;
        private readonly int _iconIdStatusOn;
        private readonly int _iconIdStatusOff;
        private IDynamicLabelingHelpers dynamicLabelingHelpers;
        public int Height { get; private set; }
        public DynamicLabelingButtonState State { get; private set; }
        public string Text { get; private set; }

        /// <summary>
        /// Returns the enum member name, such as "IconAndText", or an empty string when no
        /// indication type was found.
        /// </summary>
        public string IndicationType
        {
            get
            {
                if (_indicationType.HasValue)
                    return _indicationType.ToString();

                return string.Empty;
            }
        }

        /// <summary>
        /// Icon, IconColor and IconContentTransform choose their on or off value from the state;
        /// for NoIcon or a missing type the icon fields stay null and the ids stay 0.
        /// </summary>
        public byte[] Icon
        {
            get
            {
                if (!State.State)
                    return _iconStatusOff;

                return _iconStatusOn;
            }
        }

        public Brush IconColor
        {
            get
            {
                if (!State.State)
                    return _iconColorStatusOff;

                return _iconColorStatusOn;
            }
        }

        public System.Drawing.Point IconContentTransform
        {
            get
            {
                if (State.State)
                    return dynamicLabelingHelpers.GetIconContentTransform(_iconIdStatusOn);
                
                return dynamicLabelingHelpers.GetIconContentTransform(_iconIdStatusOff);
            }
        }

        public string ChannelsDebug { get; set; }

        public DynamicLabelingChannelButton(int rowCount, ChannelViewModel channel, DynamicLabelingButton button, DynamicLabelingButtonState state,IDynamicLabelingHelpers dynamicLabelingHelpers)
        {
            
            this.dynamicLabelingHelpers = dynamicLabelingHelpers;
            // Uses 320 rather than the 454 in DynamicLabelingButton, with integer division: 3 rows
            // give 106.
            Height = 320 / rowCount;
            State = state;
            // Any change to the state, including one made by another holder of it, refreshes this
            // button's icon properties.
            State.PropertyChanged += State_PropertyChanged;
            // Parameters without a Definition are dropped before any lookup by name.
            var parameters = channel.Function.GetParameters(true).Where(p => p.Definition != null).ToList();
            _indicationType = dynamicLabelingHelpers.GetParamaterChannelIndicationValue(parameters, "Indication_type");

            // A null indication type makes these lifted comparisons false, so no text or icon data
            // is read.
            if (_indicationType == DynamicLabeling.ChannelIndicationType.IconAndText)
                Text = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Name_of_the_channel");

            // Text and icon data are read separately, so IconAndText fills both.
            if (_indicationType == DynamicLabeling.ChannelIndicationType.IconOnly || _indicationType == DynamicLabeling.ChannelIndicationType.IconAndText)
            {
                _iconStatusOn = dynamicLabelingHelpers.GetParamaterIconValue(parameters, "preview_Icon_for_status_on");
                _iconStatusOff = dynamicLabelingHelpers.GetParamaterIconValue(parameters, "preview_Icon_for_status_off");
                
                DynamicLabeling.IconColor iconColorOn = dynamicLabelingHelpers.GetParamaterIconColorValue(parameters, "Colour_for_status_on");
                _iconColorStatusOn = dynamicLabelingHelpers.IconColorToBrush(iconColorOn);

                DynamicLabeling.IconColor iconColorOff = dynamicLabelingHelpers.GetParamaterIconColorValue(parameters, "Colour_for_status_off");
                _iconColorStatusOff = dynamicLabelingHelpers.IconColorToBrush(iconColorOff);

                // These numeric ids feed GetIconContentTransform, apart from the icon byte arrays
                // read above.
                _iconIdStatusOn = dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Icon_for_status_on");
                _iconIdStatusOff = dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Icon_for_status_off");
            }

            // Replaces any command already on the DynamicLabelingButton, so the last channel built
            // with that button handles its clicks.
            button.ButtonClickCommand = new DelegateCommand<string>(ButtonCommandExecute, ButtonCommandCanExecute);
        }

        /// <summary>
        /// Runs for every state change, and only this handler announces IconContentTransform.
        /// </summary>
        private void State_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Icon));
            OnPropertyChanged(nameof(IconColor));
            OnPropertyChanged(nameof(IconContentTransform));
        }

        /// <summary>
        /// State.SetStateOn already raises the event handled above, so Icon and IconColor are
        /// announced twice.
        /// </summary>
        public void SetStateOn()
        {
            State.SetStateOn();
            OnPropertyChanged(nameof(Icon));
            OnPropertyChanged(nameof(IconColor));
        }

        public void SetStateOff()
        {
            State.SetStateOff();
            OnPropertyChanged(nameof(Icon));
            OnPropertyChanged(nameof(IconColor));
        }

        private bool ButtonCommandCanExecute(string parameter)
        {
            return true;
        }

        /// <summary>
        /// "Down" turns the state on, "Up" or "Leave" turn it off, and any other value, null
        /// included, does nothing.
        /// </summary>
        private void ButtonCommandExecute(string parameter)
        {
            if (parameter == "Down")
            {
                SetStateOn();
            }
            if (parameter == "Up" || parameter == "Leave")
            {
                SetStateOff();
            }
        }
    }
}
