/*
 * Drives the scene panel of one blind or shutter channel. The isShutterScenes flag chosen at
 * construction decides whether the shutter service or the blind service handles every call.
 * Initialize reads the channel parameters to decide whether scenes are shown and whether slats are
 * adjustable. UpdateScenePositions requests the stored scene positions through a callback and
 * writes scaled height and slat values into the Scenes items. The recall and store commands send
 * SceneNumber to the device and show an information box when the service reports false.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    public class ScenesViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The channel index is passed unchanged to every service call.
        /// </summary>
        private readonly ushort _channelIndex;
        private readonly IMessageBoxService _messageBoxService;
        private readonly INgfcBlindService _ngfcBlindService;
        private readonly INgfcShutterService _ngfcShutterService;

        private int _sceneNumber;
        public bool _isShutterScenes;
        public bool _isWithoutSlatAdjustment;
        private Visibility _scenesVisible;
        public bool _isNotReadOnlyMode;
        #endregion

        #region Properties

        public ICommand RecallSceneCommand { get; }
        public ICommand StoreSceneCommand { get; }
        /// <summary>
        /// Starts empty. UpdateScenePositions writes into existing entries by index, so the
        /// collection must already hold one entry per returned byte pair.
        /// </summary>
        public ObservableCollection<Scene> Scenes { get; }

        #endregion

        #region Public properties

        public int SceneNumber
        {
            get { return _sceneNumber; }
            set
            {
                _sceneNumber = value;
                OnPropertyChanged("SceneNumber");
            }
        }
        public bool IsShutterScenes
        {
            get
            {
                return _isShutterScenes;
            }

            set
            {
                _isShutterScenes = value;
                OnPropertyChanged("IsShutterScenes");
            }
        }

        public bool IsWithoutSlatAdjustment
        {
            get
            {
                return _isWithoutSlatAdjustment;
            }

            set
            {
                _isWithoutSlatAdjustment = value;
                OnPropertyChanged("IsWithoutSlatAdjustment");
            }
        }

        public Visibility ScenesVisible
        {
            get { return _scenesVisible; }
            private set
            {
                _scenesVisible = value;
                OnPropertyChanged("ScenesVisible");
            }
        }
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

        #endregion
        #region Constructor

        /// <summary>
        /// Both services are resolved up front; only one of them is used, depending on
        /// isShutterScenes.
        /// </summary>
        public ScenesViewModel(ushort channelIndex, INgfcParameterServices parameterServices, IMessageBoxService messageBoxService, bool isShutterScenes)
        {
            IsShutterScenes = isShutterScenes;
            _channelIndex = channelIndex;
            _ngfcBlindService = parameterServices.GetService<INgfcBlindService>();
            _ngfcShutterService = parameterServices.GetService<INgfcShutterService>();

            _messageBoxService = messageBoxService;

            Scenes = new ObservableCollection<Scene>();
            // Scene numbering starts at 1, and the value is sent to the services as a byte.
            SceneNumber = 1;

            RecallSceneCommand = new DelegateBasedCommand(RecallScene);
            StoreSceneCommand = new DelegateBasedCommand(StoreScene);
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Sets IsEnabled, both commands' CanExecuteFlag and IsNotReadOnlyMode to the same value,
        /// so the read-only flag and command availability always change together.
        /// </summary>
        internal void SetReadWriteMode(bool isEnabled)
        {
            IsEnabled = isEnabled;

            ((DelegateBasedCommand)RecallSceneCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)StoreSceneCommand).CanExecuteFlag = IsEnabled;

            IsNotReadOnlyMode = isEnabled;
        }

        /// <summary>
        /// Reads the parameters synchronously. Scenes are collapsed when the scene function is
        /// disabled for the channel, and slat adjustment follows the configured operating mode.
        /// </summary>
        public void Initialize()
        {
            if (IsShutterScenes)
            {
                var ngfcShutter = _ngfcShutterService.GetNgfcShutterParameters(_channelIndex);

                ScenesVisible = ngfcShutter.IsFunctionScenesEnabled ? Visibility.Visible : Visibility.Collapsed;
                IsWithoutSlatAdjustment = ngfcShutter.OperatingMode == OperatingMode.BlindShutterWithoutSlatAdjustment;
            }
            else
            {
                var ngfcBlind = _ngfcBlindService.GetNgfcBlindParameters(_channelIndex);

                ScenesVisible = ngfcBlind.IsFunctionScenesEnabled ? Visibility.Visible : Visibility.Collapsed;
                IsWithoutSlatAdjustment = ngfcBlind.OperatingMode == OperatingMode.BlindShutterWithoutSlatAdjustment;
            }
        }
        /// <summary>
        /// Position data arrives through the service callback, so the Scenes items are updated when
        /// the service invokes it rather than when this method returns.
        /// </summary>
        public void UpdateScenePositions()
        {
            if (IsShutterScenes)
            {
                _ngfcShutterService.GetScenesPosition(_channelIndex, data =>
                {
                    data = data.Skip(4).ToArray(); // first 4 bytes are height positions of the 4 scenes

                    // The remaining bytes are read as height/slat pairs by integer division. For
                    // example, 12 bytes leave 8 after the skip, giving 4 pairs written to
                    // Scenes[0] through Scenes[3]; an odd trailing byte is ignored.
                    for (int i = 0; i < data.Count() / 2; i++)
                    {
                        var height = data[i * 2];
                        var slat = data[(i * 2) + 1];

                        Scenes[i].PositionHeight = DataRenderers.RenderHeightPositionScaled(height);
                        // The shutter path scales slat values with the without-slat-adjustment
                        // mode, while the blind path below uses the with-slat-adjustment mode.
                        Scenes[i].PositionSlat = DataRenderers.RenderSlatPositionScaled(OperatingMode.BlindShutterWithoutSlatAdjustment, slat);
                    }
                });
            }
            else
            {
                _ngfcBlindService.GetScenesPosition(_channelIndex, data =>
                {
                    data = data.Skip(4).ToArray(); // first 4 bytes are height positions of the 4 scenes

                    for (int i = 0; i < data.Count() / 2; i++)
                    {
                        var height = data[i * 2];
                        var slat = data[(i * 2) + 1];

                        Scenes[i].PositionHeight = DataRenderers.RenderHeightPositionScaled(height);
                        Scenes[i].PositionSlat = DataRenderers.RenderSlatPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, slat);
                    }
                });
            }
        }
        #endregion
        #region Scene handling

        /// <summary>
        /// The service returns a bool; false leads to the not-enabled information message.
        /// </summary>
        private void RecallScene()
        {
            if (IsShutterScenes)
            {
                var recallResult = _ngfcShutterService.RecallScene(_channelIndex, (byte)SceneNumber);
                ShowMessageBox(recallResult);
            }
            else
            {
                var recallResult = _ngfcBlindService.RecallScene(_channelIndex, (byte)SceneNumber);
                ShowMessageBox(recallResult);
            }

            
        }

        /// <summary>
        /// Stores the current position under SceneNumber, reporting the result the same way as
        /// recall.
        /// </summary>
        private void StoreScene()
        {

            if (IsShutterScenes)
            {
                var storeResult = _ngfcShutterService.StoreScene(_channelIndex, (byte)SceneNumber);
                ShowMessageBox(storeResult);
            }
            else
            {
                var storeResult = _ngfcBlindService.StoreScene(_channelIndex, (byte)SceneNumber);
                ShowMessageBox(storeResult);
            }
        }
        #endregion
        #region Helpers
        /// <summary>
        /// A true result shows nothing; false shows the localized not-enabled message with an empty
        /// caption.
        /// </summary>
        private void ShowMessageBox(Boolean isEnabled)
        {
            if (!isEnabled) { _messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString(), string.Empty, true); }
        }
        #endregion
    }
}
