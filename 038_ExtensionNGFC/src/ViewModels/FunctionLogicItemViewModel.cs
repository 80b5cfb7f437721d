using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Single logic item view model class.
    /// </summary>
    public sealed class FunctionLogicItemViewModel : LogicItemViewModel
    {
        #region Fields

        /// <summary>
        /// The ngfc logic service.
        /// </summary>
        private readonly INgfcLogicService _ngfcLogicService;

        /// <summary>
        /// The message box service.
        /// </summary>
        private readonly IMessageBoxService _messageBoxService;

        /// <summary>
        /// The ngfc logic model.
        /// </summary>
        private readonly NgfcLogic _ngfcLogic;

        /// <summary>
        /// The channel index.
        /// </summary>
        private ushort _channelIndex;

        /// <summary>
        /// The parameter services.
        /// </summary>
        private readonly INgfcParameterServices _parameterServices;

        #endregion

        #region Members

        public string _logicFunctionSymbol;
        public string _oneZero;
        public Visibility _bit1InvertVisibility;
        public Visibility _bit2Visibility;
        public Visibility _invertLogicVisibility;
        private Status _connectionAStatus;
        private Status _connectionBStatus;

        /// <summary>
        /// Gets the input1 command.
        /// </summary>
        /// <value>
        /// The input1 command.
        /// </value>
        public ICommand InputA1Command { get; }

        /// <summary>
        /// Gets the input0 command.
        /// </summary>
        /// <value>
        /// The input0 command.
        /// </value>
        public ICommand InputA0Command { get; }

        /// <summary>
        /// Gets the input1 command.
        /// </summary>
        /// <value>
        /// The input1 command.
        /// </value>
        public ICommand InputB1Command { get; }

        /// <summary>
        /// Gets the input0 command.
        /// </summary>
        /// <value>
        /// The input0 command.
        /// </value>
        public ICommand InputB0Command { get; }

        /// <summary>
        /// Gets the input invert1 command.
        /// </summary>
        /// <value>
        /// The input invert1 command.
        /// </value>
        public ICommand InputInvert1Command { get; }

        /// <summary>
        /// Gets the input invert0 command.
        /// </summary>
        /// <value>
        /// The input invert0 command.
        /// </value>
        public ICommand InputInvert0Command { get; }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionLogicItemViewModel" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="ngfcLogic">The ngfc logic.</param>
        /// <param name="channelIndex">Index of the channel.</param>
        /// <param name="parameterServices">The services.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="messageBoxService">The message box service.</param>
        /// <param name="logicType">The logic type.</param>
        /// <param name="logicItemNumber">The logic item number.</param>
        public FunctionLogicItemViewModel(NgfcDevice device, NgfcLogic ngfcLogic, ushort channelIndex, INgfcParameterServices parameterServices, IEventAggregator eventAggregator, IMessageBoxService messageBoxService, LogicType logicType, byte logicItemNumber)
            : base(device, logicType, logicItemNumber)
        {
            _ngfcLogic = ngfcLogic;
            _channelIndex = channelIndex;
            _parameterServices = parameterServices;
            _ngfcLogicService = parameterServices.GetService<INgfcLogicService>();
            _messageBoxService = messageBoxService;

            eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(OnSwitchToReadWriteEvent);

            _ngfcLogic.NgfcLogicUpdated += NgfcLogic_NgfcLogicUpdated;

            LogicFunctionSymbol = logicType.GetSymbol();
            InvertLogicVisibility = Visibility.Collapsed;

            InputA1Command = new DelegateBasedCommand(InputA1);
            InputA0Command = new DelegateBasedCommand(InputA0);
            InputB1Command = new DelegateBasedCommand(InputB1);
            InputB0Command = new DelegateBasedCommand(InputB0);
            InputInvert1Command = new DelegateBasedCommand(InputInvert1);
            InputInvert0Command = new DelegateBasedCommand(InputInvert0);
        }

        private void NgfcLogic_NgfcLogicUpdated(object sender, bool e)
        {
            try
            {
                Initialize(_ngfcLogic);
            }
            catch (Exception ex)
            {
                Initialize(_ngfcLogic);
                lanleLor.Base.Logger.Logger.GetLogger().LogWarning(string.Format("Error while initializing states for threshold channel {0}. {1}",
                    _channelIndex,
                    ex.Message));
            }
        }

        private void OnSwitchToReadWriteEvent(bool e)
        {
            IsEnabled = !e;
            ((DelegateBasedCommand)InputA1Command).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)InputA0Command).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)InputB1Command).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)InputB0Command).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)InputInvert1Command).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)InputInvert0Command).CanExecuteFlag = IsEnabled;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the states.
        /// </summary>
        public override void InitializeStates(bool initialize)
        {
            if (!_ngfcLogicService.HasAllParameters(_channelIndex))
            {
                _parameterServices.ForceBackgroundReadingForChannel(_channelIndex);
            }

            Bit1InvertVisibility = LogicType == LogicType.Bit1Inverter
                ? Visibility.Visible
                : Visibility.Collapsed;

            Bit2Visibility = Bit1InvertVisibility == Visibility.Visible
                ? Visibility.Collapsed
                : Visibility.Visible;
            try
            {
                if (LogicType == LogicType.Bit1Inverter)
                {
                    _ngfcLogicService.GetLogicInvertStatus(_channelIndex, x =>
                    {
                        var val = x?.Last();
                        var statusValue = val == null ? (int?)null : (int)val;
                        Result = statusValue == 1 ? Status.On : Status.Off;
                        OneZero = Result == Status.On ? "1" : "0";
                    });
                }
                else
                {
                    _ngfcLogicService.GetLogicStatus(_channelIndex, x =>
                        {
                            var val = x?.Last();
                            var statusValue = val == null ? (int?)null : (int)val;
                            Result = statusValue == 1 ? Status.On : Status.Off;
                            OneZero = Result == Status.On ? "1" : "0";
                        }
                    );
                }
            }
            catch (Exception e)
            {
                lanleLor.Base.Logger.Logger.GetLogger().LogWarning(string.Format("Error while initializing states for logic channel {0}. {1}",
                    _channelIndex,
                    e.Message));
            }
        }


        /// <summary>
        /// Initializes the specified ngfc logic.
        /// </summary>
        /// <param name="ngfcLogic">The ngfc logic.</param>
        private void Initialize(NgfcLogic ngfcLogic)
        {
            if (ngfcLogic.IsInvertResultLoaded)
            {
                InvertLogicVisibility = ngfcLogic.IsInverResult
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        private void InputA1()
        {
            bool result = _ngfcLogicService.SetInputA(_channelIndex, true);
            if (result)
            {
                ConnectionAStatus = Status.On;
            }

            ShowMessageBox(result);
        }

        private void InputA0()
        {
            bool result = _ngfcLogicService.SetInputA(_channelIndex, false);
            if (result)
            {
                ConnectionAStatus = Status.Off;
            }

            ShowMessageBox(result);
        }

        private void InputB1()
        {
            bool result = _ngfcLogicService.SetInputB(_channelIndex, true);
            if (result)
            {
                ConnectionBStatus = Status.On;
            }

            ShowMessageBox(result);
        }

        private void InputB0()
        {
            bool result = _ngfcLogicService.SetInputB(_channelIndex, false);
            if (result)
            {
                ConnectionBStatus = Status.Off;
            }

            ShowMessageBox(result);
        }

        private void InputInvert1()
        {
            bool result = _ngfcLogicService.SetInputInvert(_channelIndex, true);
            if (result)
            {
                ConnectionAStatus = Status.On;
            }

            ShowMessageBox(result);
        }

        private void InputInvert0()
        {
            bool result = _ngfcLogicService.SetInputInvert(_channelIndex, false);
            if (result)
            {
                ConnectionAStatus = Status.Off;
            }

            ShowMessageBox(result);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="isEnabled">If set to <c>true</c> [is enabled].</param>
        private void ShowMessageBox(bool isEnabled)
        {
            if (!isEnabled)
            {
                _messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString(), string.Empty, true);
            }
        }

        public void Reset()
        {
            ConnectionAStatus = Status.Off;
            ConnectionBStatus = Status.Off;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Logic Function Symbol.
        /// </summary>
        public string LogicFunctionSymbol
        {
            get { return _logicFunctionSymbol; }

            private set
            {
                _logicFunctionSymbol = value;
                OnPropertyChanged("LogicFunctionSymbol");
            }
        }

        /// <summary>
        /// Gets the one zero value.
        /// </summary>
        public string OneZero
        {
            get
            {
                return _oneZero;
            }

            private set
            {
                _oneZero = value;
                OnPropertyChanged("OneZero");
            }
        }

        /// <summary>
        /// Gets the bit 1 inverter visibility.
        /// </summary>
        public Visibility Bit1InvertVisibility
        {
            get
            {
                return _bit1InvertVisibility;
            }

            private set
            {
                _bit1InvertVisibility = value;
                OnPropertyChanged("Bit1InvertVisibility");
            }
        }

        /// <summary>
        /// Gets the bit 2 visibility.
        /// </summary>
        public Visibility Bit2Visibility
        {
            get
            {
                return _bit2Visibility;
            }

            private set
            {
                _bit2Visibility = value;
                OnPropertyChanged("Bit2Visibility");
            }
        }

        /// <summary>
        /// Gets or sets the invert logic visibility.
        /// </summary>
        /// <value>
        /// The invert logic visibility.
        /// </value>
        public Visibility InvertLogicVisibility
        {
            get
            {
                return _invertLogicVisibility;
            }

            private set
            {
                _invertLogicVisibility = value;
                OnPropertyChanged("InvertLogicVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the connection A status.
        /// </summary>
        /// <value>
        /// The connection A status.
        /// </value>
        public Status ConnectionAStatus
        {
            get { return _connectionAStatus; }

            set
            {
                _connectionAStatus = value;
                OnPropertyChanged("ConnectionAStatus");
            }
        }

        /// <summary>
        /// Gets or sets the connection B status.
        /// </summary>
        /// <value>
        /// The connection B status.
        /// </value>
        public Status ConnectionBStatus
        {
            get { return _connectionBStatus; }

            set
            {
                _connectionBStatus = value;
                OnPropertyChanged("ConnectionBStatus");
            }
        }
        #endregion
    }
}
