using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using Extension.NGFC.ViewModels.Overview;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Device status tab view model class.
    /// </summary>
    public class DeviceStatusTab : TabItemViewModelBase
    {
        #region Fields

        /// <summary>
        /// The device.
        /// </summary>
        private readonly NgfcDevice _device;

        /// <summary>
        /// Event aggregator used for communicating with other modules.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// The message box service.
        /// </summary>
        private readonly IMessageBoxService _messageBoxService;

        /// <summary>
        /// The parameter services.
        /// </summary>
        private readonly INgfcParameterServices _parameterServices;

        /// <summary>
        /// Reference to NGFC Device service.
        /// </summary>
        private readonly INgfcDeviceService _ngfcDeviceService;

        /// <summary>
        /// Reference to NGFC Blind service.
        /// </summary>
        private readonly INgfcBlindService _ngfcBlindService;

        /// <summary>
        /// Reference to NGFC shutter service.
        /// </summary>
        private readonly INgfcShutterService _ngfcShutterService;

        /// <summary>
        /// Reference to NGFC safety service.
        /// </summary>
        private readonly INgfcSafetyService _ngfcSafetyService;

        /// <summary>
        /// Reference to NGFC switch service.
        /// </summary>
        private readonly INgfcSwitchService _ngfcSwitchService;

        #endregion

        #region Members

        private OverviewViewModelBase _overview;
        private bool _isNotReadOnlyMode;
        private Visibility _centralShutterActuatorVisibility;
        private Visibility _centralSceneVisibility;
        private int _slatsPosition;
        private int _shutterPosition;
        private int _sceneNumber;
        private Visibility _safetyItemsVisibility;

        /// <summary>
        /// Gets the safety items.
        /// </summary>
        /// <value>
        /// The safety items.
        /// </value>
        public IEnumerable<SafetyPriorityItemViewModel> SafetyItems { get; private set; }

        #endregion

        #region ICommands

        /// <summary>
        /// Gets the command used for moving all shutters up.
        /// </summary>
        /// <value>
        /// The command used for triggering all shutters.
        /// </value>
        public ICommand MoveAllUpCommand { get; }

        /// <summary>
        /// Gets the command used for moving all shutters down.
        /// </summary>
        /// <value>
        /// The command used for triggering all shutters down.
        /// </value>
        public ICommand MoveAllDownCommand { get; }

        /// <summary>
        /// Gets the command used for stopping all moves.
        /// </summary>
        /// <value>
        /// The command used for triggering all a stop.
        /// </value>
        public ICommand StopCommand { get; }

        /// <summary>
        /// Gets the command used for moving all shutters to a position.
        /// </summary>
        /// <value>
        /// The command used for moving all shutters to a position.
        /// </value>
        public ICommand MoveToPositionCommand { get; }

        /// <summary>
        /// Gets the command used for adjusting all slats to a position.
        /// </summary>
        /// <value>
        /// The command used for adjusting all slats to a position.
        /// </value>
        public ICommand AdjustSlatsCommand { get; }

        /// <summary>
        /// Gets the command used for recalling a scene.
        /// </summary>
        /// <value>
        /// The command used for recalling a scene.
        /// </value>
        public ICommand RecallSceneCommand { get; }

        /// <summary>
        /// Gets the command used for storing a scene.
        /// </summary>
        /// <value>
        /// The command used for storing a scene.
        /// </value>
        public ICommand StoreSceneCommand { get; }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStatusTab"/> class.
        /// </summary>
        /// <param name="device">Device.</param>
        /// <param name="parameterServices">Services.</param>
        /// <param name="eventAggregator">eventAggregator.</param>
        /// <param name="messageBoxService">The message box service.</param>
        public DeviceStatusTab(NgfcDevice device, INgfcParameterServices parameterServices, IEventAggregator eventAggregator, IMessageBoxService messageBoxService)
        {
            _device = device;
            _parameterServices = parameterServices;
            _ngfcDeviceService = parameterServices.GetService<INgfcDeviceService>();
            _ngfcBlindService = parameterServices.GetService<INgfcBlindService>();
            _ngfcShutterService = parameterServices.GetService<INgfcShutterService>();
            _ngfcSafetyService = parameterServices.GetService<INgfcSafetyService>();
            _ngfcSwitchService = parameterServices.GetService<INgfcSwitchService>();
            _eventAggregator = eventAggregator;
            _messageBoxService = messageBoxService;

            Caption = LocalizableStrings.Messages["NgfcDeviceStatus"].ToString();

            SceneNumber = 1;

            MoveAllUpCommand = new DelegateBasedCommand(MoveAllUp);
            MoveAllDownCommand = new DelegateBasedCommand(MoveAllDown);
            StopCommand = new DelegateBasedCommand(Stop);
            MoveToPositionCommand = new DelegateBasedCommand(MoveToPosition);
            AdjustSlatsCommand = new DelegateBasedCommand(AdjustSlats);
            RecallSceneCommand = new DelegateBasedCommand(RecallScene);
            StoreSceneCommand = new DelegateBasedCommand(StoreScene);

            _eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(OnSwitchToReadWriteEvent);
        }

        private void OnSwitchToReadWriteEvent(bool e)
        {
            IsEnabled = !e;
            ((DelegateBasedCommand)MoveAllUpCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)MoveAllDownCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)StopCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)MoveToPositionCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)AdjustSlatsCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)RecallSceneCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)StoreSceneCommand).CanExecuteFlag = IsEnabled;
            IsNotReadOnlyMode = IsEnabled;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called when this module is entered.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();

            _device.ClearCyclicalTelegrams();

            Overview = new SimpleOverviewViewModel(_device, _parameterServices, _messageBoxService, _eventAggregator);
            Overview.AddRows();

            InitializeCentralShutterActuator();
            InitializCentralScene();
            InitializeSafetyAlarms();

            ReadBasicOverview();

            CentralSceneVisibility = _ngfcDeviceService.CheckIfDependencyIsEnabled(NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_SCENE_8_BIT)
                ? Visibility.Collapsed
                : Visibility.Visible;

            CentralShutterActuatorVisibility = _ngfcDeviceService.CheckIfDependencyIsEnabled(NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_HEIGHT)
                ? Visibility.Collapsed
                : Visibility.Visible;

            _eventAggregator.GetEvent<SwitchToReadWriteEvent>().Publish(!IsNotReadOnlyMode);

            _device.DisplayHelp(HelpPage.DeviceStatus);
        }

        /// <summary>
        /// Called when this instance is leaved.
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();

            Overview.OnLeave();

            _device.ClearCyclicalTelegrams();
        }

        private void InitializeCentralShutterActuator()
        {
            CentralShutterActuatorVisibility = Visibility.Collapsed;
        }

        private void InitializCentralScene()
        {
            CentralSceneVisibility = Visibility.Collapsed;
        }

        private void InitializeSafetyAlarms()
        {
            if (!_ngfcSafetyService.IsChannelEnabled)
            {
                SafetyItemsVisibility = Visibility.Collapsed;
                return;
            }

            SafetyItemsVisibility = Visibility.Visible;
            _ngfcSafetyService.GetNgfcSafetyParameters();

            var items = new List<SafetyPriorityItemViewModel>
            {
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm1 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm2 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm3 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm4 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm5 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm6 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm7 , _ngfcSafetyService, true),
                new SafetyPriorityItemViewModel(_device , SafetyAlarmType.Alarm8 , _ngfcSafetyService, true),
            };

            SafetyItems = items;
            OnPropertyChanged("SafetyItems");

            _ngfcSafetyService.GetSafetyPriorityAlarmStatuses(_device.GetSafetyChannelIndex(), x =>
            {
                foreach (var item in SafetyItems)
                {
                    item.Update(x.Skip(4).ToArray());
                }
            });
        }

        private void ReadBasicOverview()
        {
            _ngfcBlindService.ReadAllBlindsPosition();
            _ngfcShutterService.ReadAllShuttersPosition();
            _ngfcBlindService.ReadAllSlatsPosition();
            _ngfcBlindService.ReadBlindAllSlatusesOfOperation();
            _ngfcShutterService.ReadShutterAllSlatusesOfOperation();
            _ngfcSwitchService.ReadAllVentilationFlapStatus();
            _ngfcSwitchService.ReadAllSecurityActivityMasks();
        }

        private void MoveAllUp()
        {
            bool result = _ngfcDeviceService.MoveAllShutters(false);
            ShowMessageBox(result);
        }

        private void MoveAllDown()
        {
            bool result = _ngfcDeviceService.MoveAllShutters(true);
            ShowMessageBox(result);
        }

        private void Stop()
        {
            bool result = _ngfcDeviceService.StopMovingAllShutters();
            ShowMessageBox(result);
        }

        private void MoveToPosition()
        {
            bool result = _ngfcDeviceService.MoveShuttersToPosition((byte)(ShutterPosition * 255 / 100));
            ShowMessageBox(result);
        }

        private void AdjustSlats()
        {
            bool result = _ngfcDeviceService.AdjustSlatsPosition((byte)(SlatsPosition * 255 / 100));
            ShowMessageBox(result);
        }

        private void RecallScene()
        {
            bool result = _ngfcDeviceService.RecallScene((byte)SceneNumber);
            ShowMessageBox(result);
        }

        private void StoreScene()
        {
            bool result = _ngfcDeviceService.StoreScene((byte)SceneNumber);
            ShowMessageBox(result);
        }

        private void ShowMessageBox(bool isEnabled)
        {
            if (!isEnabled)
            {
                _messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString(), string.Empty, true);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the overview.
        /// </summary>
        /// <value>
        /// The overview.
        /// </value>
        public OverviewViewModelBase Overview
        {
            get { return _overview; }

            private set
            {
                _overview = value;
                OnPropertyChanged("Overview");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is not read only mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotReadOnlyMode
        {
            get
            {
                return _isNotReadOnlyMode;
            }

            set
            {
                _isNotReadOnlyMode = value;
                OnPropertyChanged("IsNotReadOnlyMode");
            }
        }

        /// <summary>
        /// Gets or sets the central shutter actuator visibility.
        /// </summary>
        /// <value>
        /// The central shutter actuator visibility.
        /// </value>
        public Visibility CentralShutterActuatorVisibility
        {
            get { return _centralShutterActuatorVisibility; }

            set
            {
                _centralShutterActuatorVisibility = value;
                OnPropertyChanged("CentralShutterActuatorVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the central scene visibility.
        /// </summary>
        /// <value>
        /// The central scene visibility.
        /// </value>
        public Visibility CentralSceneVisibility
        {
            get { return _centralSceneVisibility; }

            set
            {
                _centralSceneVisibility = value;
                OnPropertyChanged("CentralSceneVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the slats position.
        /// </summary>
        /// <value>
        /// The slats position.
        /// </value>
        public int SlatsPosition
        {
            get { return _slatsPosition; }

            set
            {
                _slatsPosition = value;
                OnPropertyChanged("SlatsPosition");
            }
        }

        /// <summary>
        /// Gets or sets the shutter position.
        /// </summary>
        /// <value>
        /// The shutter position.
        /// </value>
        public int ShutterPosition
        {
            get { return _shutterPosition; }

            set
            {
                _shutterPosition = value;
                OnPropertyChanged("ShutterPosition");
            }
        }

        /// <summary>
        /// Gets or sets the scene number.
        /// </summary>
        /// <value>
        /// The scene number.
        /// </value>
        public int SceneNumber
        {
            get { return _sceneNumber; }

            set
            {
                _sceneNumber = value;
                OnPropertyChanged("SceneNumber");
            }
        }

        /// <summary>
        /// Gets or sets the safety items visibility.
        /// </summary>
        /// <value>
        /// The safety items visibility.
        /// </value>
        public Visibility SafetyItemsVisibility
        {
            get { return _safetyItemsVisibility; }

            private set
            {
                _safetyItemsVisibility = value;
                OnPropertyChanged("SafetyItemsVisibility");
            }
        }
        #endregion
    }
}
