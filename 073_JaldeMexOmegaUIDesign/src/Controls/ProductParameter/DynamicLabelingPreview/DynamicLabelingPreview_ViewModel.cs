/*
 * Builds the preview model of a wall push-button panel with a labeling screen. It reads the
 * selected product's device model and general parameters to decide how many buttons sit in each
 * side column and how many indicators the middle screen shows. InitDevice runs at construction and
 * again on every UpdateDevice, rebuilding the button and channel collections from scratch and then
 * calling InitScreen for the indicators. Each button pairs a DynamicLabelingButton with a
 * DynamicLabelingChannelButton for the visible channel whose id matches, and both get a state
 * object from _states, which lives as long as the view model. Dispose disposes the indicators and
 * empties the channel collections.
 */
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabelingPreviewViewModel : NotifyPropertyChangedBase
    {
        private string _name;
        private string _parametersDebug;
        private string _channelsDebug;
        /// <summary>
        /// The channel collections are replaced as a whole in InitDevice, so their setters compare
        /// by reference and notify once per rebuild rather than once per item.
        /// </summary>
        private ObservableCollection<DynamicLabelingChannelButton> _leftChannels;
        private ObservableCollection<DynamicLabelingChannelIndicator> _middleChannels;
        private ObservableCollection<DynamicLabelingChannelButton> _rightChannels;
        /// <summary>
        /// Passed to every channel button and indicator, and used to read integer parameters for
        /// the MTN6194-6010 layout.
        /// </summary>
        private IDynamicLabelingHelpers dynamicLabelingHelpers;
        /// <summary>
        /// Created once per view model and handed to the buttons on every rebuild, so a given
        /// button position is backed by the same state object across UpdateDevice calls.
        /// </summary>
        private readonly DynamicLabelingState _states;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Replaced by InitDevice on each rebuild, with one entry per left button in the order of
        /// the add calls.
        /// </summary>
        public ObservableCollection<DynamicLabelingButton> LeftButtons { get; private set; }

        public ObservableCollection<DynamicLabelingButton> RightButtons { get; private set; }

        public ObservableCollection<DynamicLabelingChannelButton> LeftChannels
        {
            get { return _leftChannels; }
            set
            {
                if (!ReferenceEquals(_leftChannels, value))
                {
                    _leftChannels = value;
                    OnPropertyChanged("LeftChannels");
                }
            }
        }

        public ObservableCollection<DynamicLabelingChannelIndicator> MiddleChannels
        {
            get { return _middleChannels; }
            set
            {
                if (!ReferenceEquals(_middleChannels, value))
                {
                    _middleChannels = value;
                    OnPropertyChanged("MiddleChannels");
                }
            }
        }

        public ObservableCollection<DynamicLabelingChannelButton> RightChannels
        {
            get { return _rightChannels; }
            set
            {
                if (!ReferenceEquals(_rightChannels, value))
                {
                    _rightChannels = value;
                    OnPropertyChanged("RightChannels");
                }
            }
        }

        public string ParametersDebug
        {
            get { return _parametersDebug; }
            set
            {
                if (_parametersDebug != value)
                {
                    _parametersDebug = value;
                    OnPropertyChanged("ParametersDebug");
                }
            }
        }

        public string ChannelsDebug
        {
            get { return _channelsDebug; }
            set
            {
                if (_channelsDebug != value)
                {
                    _channelsDebug = value;
                    OnPropertyChanged("ChannelsDebug");
                }
            }
        }

        /// <summary>
        /// The helpers and the state object must be assigned before InitDevice runs, because it
        /// passes both into every channel button it creates.
        /// </summary>
        public DynamicLabelingPreviewViewModel(ProductViewModel selectedProduct, IDynamicLabelingHelpers dynamicLabelingHelpers)
        {
            this.dynamicLabelingHelpers = dynamicLabelingHelpers;
            LeftButtons = new ObservableCollection<DynamicLabelingButton> { };
            RightButtons = new ObservableCollection<DynamicLabelingButton>();
            _leftChannels = new ObservableCollection<DynamicLabelingChannelButton>();
            _middleChannels = new ObservableCollection<DynamicLabelingChannelIndicator>();
            _rightChannels = new ObservableCollection<DynamicLabelingChannelButton>();
            _states = new DynamicLabelingState();
            InitDevice(selectedProduct);
        }

        /// <summary>
        /// Setting Name through the property raises the change notification. InitDevice then writes
        /// the same value only to the backing field, so the notification is not sent twice.
        /// </summary>
        public void UpdateDevice(ProductViewModel productViewModel)
        {
            Name = productViewModel.Name;

            InitDevice(productViewModel);

        }

        /// <summary>
        /// Only the middle indicators are disposed here; the channel buttons are just removed.
        /// Clearing raises a reset notification to any bound view.
        /// </summary>
        public void Dispose()
        {
            foreach (DynamicLabelingChannelIndicator channelIndicator in _middleChannels)
            {
                channelIndicator.Dispose();
            }

            _leftChannels.Clear();
            _middleChannels.Clear();
            _rightChannels.Clear();

        }

        /// <summary>
        /// Rebuilds the whole layout in order: it filters parameters and channels, sizes the
        /// columns from DeviceModel, fills fresh collections through the local add functions,
        /// publishes them and then builds the screen. A DeviceModel missing from the switch leaves
        /// every count at zero, so both button columns and the screen end up empty.
        /// </summary>
        private void InitDevice(ProductViewModel productViewModel)
        {
            _name = productViewModel.Name;


            // Get general parameters and channels
            List<BusParameter> generalParameters = productViewModel.Device.GetParameters(true).Where(p => p.Definition != null).ToList();
            // The "general" channel and hidden channels are excluded. A button whose channel id is
            // absent or hidden therefore gets a null channel from FirstOrDefault.
            List<ChannelViewModel> displayedChannels = productViewModel.Channels.Where(c => c.IsVisible && c.Function.Channel.Id != "general").ToList();

            // Building widget columns
            int col_left = 0;
            // middle is the indicator count passed to InitScreen. col_left and col_right matter
            // only in the MTN6194-6010 branch further down.
            int middle = 0;
            int col_right = 0;

            // Building widget columns
            switch (productViewModel.DeviceModel)
            {
                case "MTN6191-6010":
                    col_left = 1;
                    middle = 1;
                    col_right = 1;
                    break;
                case "MTN6192-6010":
                    col_left = 2;
                    middle = 2;
                    col_right = 2;
                    break;
                case "MTN6193-6010":
                    col_left = 3;
                    middle = 3;
                    col_right = 3;
                    break;
                case "MTN6194-6010":
                    // The side column counts one more button than the parameter value: a stored 2
                    // gives col_left = 3, which selects the three-button left layout below.
                    col_left = dynamicLabelingHelpers.GetParamaterIntValue(generalParameters, "Number_of_button-left_side") + 1;
                    middle = 4;
                    col_right = dynamicLabelingHelpers.GetParamaterIntValue(generalParameters, "Number_of_button-right_side") + 1;
                    break;
            }

            LeftButtons = new ObservableCollection<DynamicLabelingButton> { };
            // The channel lists are built in locals and published through LeftChannels and
            // RightChannels at the end, so bound views get one change per column.
            var leftChannels = new ObservableCollection<DynamicLabelingChannelButton> { };
            RightButtons = new ObservableCollection<DynamicLabelingButton> { };
            var rightChannels = new ObservableCollection<DynamicLabelingChannelButton> { };

            // Ajoutez des boutons à gauche avec leurs états respectifs
            void AddLeftButton(int rows, string channelId, DynamicLabelingButtonState state)
            {
                // Each call appends one button and one channel button that share the same rows
                // value, the same DynamicLabelingButton instance and the given state, so
                // LeftButtons and leftChannels stay index-aligned.
                var channel = displayedChannels.FirstOrDefault(d => d.Function.Channel.Id == channelId);
                var buttonVM = new DynamicLabelingButton(rows);
                LeftButtons.Add(buttonVM);
                leftChannels.Add(new DynamicLabelingChannelButton(rows, channel, buttonVM, state, dynamicLabelingHelpers));
            }

            // Ajoutez des boutons à droite avec leurs états respectifs
            void AddRightButton(int rows, string channelId, DynamicLabelingButtonState state)
            {
                // Mirrors AddLeftButton for the right column. Throughout the switch below, ids
                // pbN1 go left and ids pbN2 go right.
                var channel = displayedChannels.FirstOrDefault(d => d.Function.Channel.Id == channelId);
                var buttonVM = new DynamicLabelingButton(rows);
                RightButtons.Add(buttonVM);
                rightChannels.Add(new DynamicLabelingChannelButton(rows, channel, buttonVM, state, dynamicLabelingHelpers));
            }

            // The rows value differs per layout. For example, MTN6193-6010 passes 2 for the top
            // button and 4 for the other two on each side.
            switch (productViewModel.DeviceModel)
            {
                case "MTN6191-6010":
                    AddLeftButton(1, "pb11", _states.LeftButton1State);
                    AddRightButton(1, "pb12", _states.RightButton1State);
                    break;
                case "MTN6192-6010":
                    AddLeftButton(2, "pb11", _states.LeftButton1State);
                    AddLeftButton(2, "pb21", _states.LeftButton2State);
                    AddRightButton(2, "pb12", _states.RightButton1State);
                    AddRightButton(2, "pb22", _states.RightButton2State);
                    break;
                case "MTN6193-6010":
                    AddLeftButton(2, "pb11", _states.LeftButton1State);
                    AddLeftButton(4, "pb21", _states.LeftButton2State);
                    AddLeftButton(4, "pb31", _states.LeftButton3State);
                    AddRightButton(2, "pb12", _states.RightButton1State);
                    AddRightButton(4, "pb22", _states.RightButton2State);
                    AddRightButton(4, "pb32", _states.RightButton3State);
                    break;
                case "MTN6194-6010":
                    col_left = dynamicLabelingHelpers.GetParamaterIntValue(generalParameters, "Number_of_button-left_side") + 1;
                    middle = 4;
                    col_right = dynamicLabelingHelpers.GetParamaterIntValue(generalParameters, "Number_of_button-right_side") + 1;

                    // With col_left 2 the second button uses pb31 and LeftButton3State rather than
                    // pb21. With 3 the slots are pb11, pb31 and pb41, so pb21 appears only in the
                    // four-button layout. A col_left outside 1 to 4 adds no left buttons.
                    switch (col_left)
                    {
                        case 1:
                            AddLeftButton(1, "pb11", _states.LeftButton1State);
                            break;
                        case 2:
                            AddLeftButton(2, "pb11", _states.LeftButton1State);
                            AddLeftButton(2, "pb31", _states.LeftButton3State);
                            break;
                        case 3:
                            AddLeftButton(2, "pb11", _states.LeftButton1State);
                            AddLeftButton(4, "pb31", _states.LeftButton3State);
                            AddLeftButton(4, "pb41", _states.LeftButton4State);
                            break;
                        case 4:
                            AddLeftButton(4, "pb11", _states.LeftButton1State);
                            AddLeftButton(4, "pb21", _states.LeftButton2State);
                            AddLeftButton(4, "pb31", _states.LeftButton3State);
                            AddLeftButton(4, "pb41", _states.LeftButton4State);
                            break;
                    }
                    // Uses the same slot pattern as the left side with pb12, pb32 and pb42. A
                    // col_right outside 1 to 4 adds no right buttons.
                    switch (col_right)
                    {
                        case 1:
                            AddRightButton(1, "pb12", _states.RightButton1State);
                            break;
                        case 2:
                            AddRightButton(2, "pb12", _states.RightButton1State);
                            AddRightButton(2, "pb32", _states.RightButton3State);
                            break;
                        case 3:
                            AddRightButton(2, "pb12", _states.RightButton1State);
                            AddRightButton(4, "pb32", _states.RightButton3State);
                            AddRightButton(4, "pb42", _states.RightButton4State);
                            break;
                        case 4:
                            AddRightButton(4, "pb12", _states.RightButton1State);
                            AddRightButton(4, "pb22", _states.RightButton2State);
                            AddRightButton(4, "pb32", _states.RightButton3State);
                            AddRightButton(4, "pb42", _states.RightButton4State);
                            break;
                    }
                    break;
            }

            LeftChannels = leftChannels;
            RightChannels = rightChannels;
            OnPropertyChanged("LeftButtons");
            OnPropertyChanged("RightButtons");

            // middle is 0 for unknown device models, and InitScreen then publishes an empty
            // collection.
            InitScreen(middle, generalParameters);
        }

        /// <summary>
        /// Creates numberOfButtons indicators, each given a rows value and a 1-based position,
        /// following the same rows pattern as the buttons: a count of 3 gives (2,1), (4,2) and
        /// (4,3). Any other count still replaces MiddleChannels, but with an empty list.
        /// </summary>
        private void InitScreen(int numberOfButtons, List<BusParameter> generalParameters)
        {
            ObservableCollection<DynamicLabelingChannelIndicator> listIndicator = new ObservableCollection<DynamicLabelingChannelIndicator>();

            switch (numberOfButtons)
            {
                case 1:
                    listIndicator.Add(new DynamicLabelingChannelIndicator(1, 1, generalParameters, dynamicLabelingHelpers));
                    break;
                case 2:
                    listIndicator.Add(new DynamicLabelingChannelIndicator(2, 1, generalParameters, dynamicLabelingHelpers));
                    listIndicator.Add(new DynamicLabelingChannelIndicator(2, 2, generalParameters, dynamicLabelingHelpers));
                    break;
                case 3:
                    listIndicator.Add(new DynamicLabelingChannelIndicator(2, 1, generalParameters, dynamicLabelingHelpers));
                    listIndicator.Add(new DynamicLabelingChannelIndicator(4, 2, generalParameters, dynamicLabelingHelpers));
                    listIndicator.Add(new DynamicLabelingChannelIndicator(4, 3, generalParameters, dynamicLabelingHelpers));
                    break;
                case 4:
                    listIndicator.Add(new DynamicLabelingChannelIndicator(4, 1, generalParameters, dynamicLabelingHelpers));
                    listIndicator.Add(new DynamicLabelingChannelIndicator(4, 2, generalParameters, dynamicLabelingHelpers));
                    listIndicator.Add(new DynamicLabelingChannelIndicator(4, 3, generalParameters, dynamicLabelingHelpers));
                    listIndicator.Add(new DynamicLabelingChannelIndicator(4, 4, generalParameters, dynamicLabelingHelpers));
                    break;
            }

            ObservableCollection<DynamicLabelingChannelIndicator> previousIndicators = _middleChannels;
            MiddleChannels = listIndicator;
            if (previousIndicators != null && !ReferenceEquals(previousIndicators, listIndicator))
            {
                foreach (DynamicLabelingChannelIndicator channelIndicator in previousIndicators)
                {
                    channelIndicator.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// State management of the control buttons and the status led indicators
    /// </summary>
    public class DynamicLabelingState
    {
        // Left buttons states
        public DynamicLabelingButtonState LeftButton1State { get; set; }
        public DynamicLabelingButtonState LeftButton2State { get; set; }
        public DynamicLabelingButtonState LeftButton3State { get; set; }
        public DynamicLabelingButtonState LeftButton4State { get; set; }

        // Right buttons states
        public DynamicLabelingButtonState RightButton1State { get; set; }
        public DynamicLabelingButtonState RightButton2State { get; set; }
        public DynamicLabelingButtonState RightButton3State { get; set; }
        public DynamicLabelingButtonState RightButton4State { get; set; }

        /// <summary>
        /// All eight states start from the same false argument, so every button position begins
        /// alike before InitDevice hands the states to the channel buttons.
        /// </summary>
        public DynamicLabelingState()
        {
            // Initialization of the various states
            LeftButton1State = new DynamicLabelingButtonState(false);
            LeftButton2State = new DynamicLabelingButtonState(false);
            LeftButton3State = new DynamicLabelingButtonState(false);
            LeftButton4State = new DynamicLabelingButtonState(false);
            RightButton1State = new DynamicLabelingButtonState(false);
            RightButton2State = new DynamicLabelingButtonState(false);
            RightButton3State = new DynamicLabelingButtonState(false);
            RightButton4State = new DynamicLabelingButtonState(false);

        }
    }
}
