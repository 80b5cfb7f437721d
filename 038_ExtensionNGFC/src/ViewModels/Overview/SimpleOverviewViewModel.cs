/*
 * Shows a grid of rows with one column per available output of the device, and keeps that grid in
 * step with values pushed by the blind, shutter and switch services. The constructor subscribes to
 * the services' read events. Each handler replaces the list stored for the reported part in one of
 * seven dictionaries, and some handlers then refresh one row, found by its localized header. The
 * per-output getters find the output's configuration and channel index, then search the values of
 * every part for that channel. AddRows must build Rows before a refresh can take effect, and
 * OnLeave removes the handlers the constructor added.
 */
using Pellabex.Communication.Services.Events;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;
using Pellabex.Utils;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;

namespace Extension.NGFC.ViewModels.Overview
{
    /// <summary>
    /// Simple version of the overview.
    /// </summary>
    public class SimpleOverviewViewModel : OverviewViewModelBase
    {
        private readonly INgfcSwitchService _ngfcSwitchService;
        private readonly INgfcBlindService _ngfcBlindService;
        private readonly INgfcShutterService _ngfcShutterService;
        private readonly INgfcDeviceService _ngfcDeviceService;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Each cache maps a part number to the channel values last reported for that part; a new
        /// event for the same part replaces the whole list, so values from other parts are kept.
        /// </summary>
        private Dictionary<int, List<IChannelValue<ushort>>> _blindPositionsDictionary = new Dictionary<int, List<IChannelValue<ushort>>>();
        private Dictionary<int, List<IChannelValue<ushort>>> _shutterPositionsDictionary = new Dictionary<int, List<IChannelValue<ushort>>>();
        private Dictionary<int, List<IChannelValue<ushort>>> _slatPositionsDictionary = new Dictionary<int, List<IChannelValue<ushort>>>();
        private Dictionary<int, List<IChannelValue<byte>>> _blindStatuesOfOperationDictionary = new Dictionary<int, List<IChannelValue<byte>>>();
        private Dictionary<int, List<IChannelValue<byte>>> _shutterStatuesOfOperationDictionary = new Dictionary<int, List<IChannelValue<byte>>>();
        private Dictionary<int, List<IChannelValue<byte>>> _switchVentilationFlapStatusesDictionary = new Dictionary<int, List<IChannelValue<byte>>>();
        private Dictionary<int, List<IChannelValue<byte>>> _switchSecurityActivityMasksDictionary = new Dictionary<int, List<IChannelValue<byte>>>();

        /// <summary>
        /// The four services all come from the same parameter-services container, and the handlers
        /// are attached here, so values are cached even before AddRows creates the rows.
        /// </summary>
        public SimpleOverviewViewModel(NgfcDevice device,
                                       INgfcParameterServices parameterServices,
                                       IMessageBoxService messageBoxService, IEventAggregator eventAggregator) : base(device)
        {
            _ngfcSwitchService = parameterServices.GetService<INgfcSwitchService>();
            _ngfcShutterService = parameterServices.GetService<INgfcShutterService>();
            _ngfcBlindService = parameterServices.GetService<INgfcBlindService>();
            _ngfcDeviceService = parameterServices.GetService<INgfcDeviceService>();
            _messageBoxService = messageBoxService;
            _eventAggregator = eventAggregator;

            // Only the blind position, slat position, blind status and ventilation flap handlers
            // refresh a row; the shutter position, shutter status and security mask handlers only
            // cache, and their values appear the next time a refreshing handler redraws the row
            // that reads them.
            _ngfcBlindService.ReadAllBlindsPositionEvent += BlindService_ReadAllBlindPosition;
            _ngfcShutterService.ReadAllShuttersPositionEvent += ShutterService_ReadAllShutterPosition;
            _ngfcBlindService.ReadAllSlatsPositionEvent += BlindService_ReadAllSlatsPositionEvent;

            _ngfcBlindService.ReadAllSlatusesOfOperationEvent += BlindService_ReadAllSlatusesOfOperationEvent;
            _ngfcShutterService.ReadAllSlatusesOfOperationEvent += ShutterService_ReadAllSlatusesOfOperationEvent;

            _ngfcSwitchService.ReadAllVentilationFlapStatusEvent += SwitchService_ReadAllVentilationFlapStatusEvent;
            _ngfcSwitchService.ReadAllSecurityActivityMasksEvent += NgfcSwitchService_ReadAllSecurityActivityMasksEvent;
        }

        private void ShutterService_ReadAllSlatusesOfOperationEvent(object sender, CommunicationEvent<byte> e)
        {
            // Both the Motor in motion row and the Output blocked row read this cache, but they
            // are redrawn only when blind statuses arrive.
            _shutterStatuesOfOperationDictionary[e.Part] = e.ChannelsValues;
        }

        private void BlindService_ReadAllSlatusesOfOperationEvent(object sender, CommunicationEvent<byte> e)
        {
            _blindStatuesOfOperationDictionary[e.Part] = e.ChannelsValues;
            // The output list is read again on every event, so each refresh covers the outputs the
            // device reports at that moment.
            byte[] outputs = Device.GetAvailableOutputs().ToArray();

            (Rows?.First(x => x.Header == LocalizableStrings.Messages["NgfcMotorInMotion"].ToString()) as StatusRow)?.Update(outputs, GetMotorInMotionStatus);
            (Rows?.First(x => x.Header == LocalizableStrings.Messages["NgfcOutputBlockedByActivePriority"].ToString()) as StatusRow)?.Update(outputs, GetPriorityOverrideActive);
        }

        private void BlindService_ReadAllBlindPosition(object sender, CommunicationEvent<ushort> e)
        {
            _blindPositionsDictionary[e.Part] = e.ChannelsValues;
            byte[] outputs = Device.GetAvailableOutputs().ToArray();

            (Rows?.First(x => x.Header == LocalizableStrings.Messages["NgfcStatusHeight"].ToString()) as TextRow)?.Update(outputs, GetShutterPosition);
        }

        private void ShutterService_ReadAllShutterPosition(object sender, CommunicationEvent<ushort> e)
        {
            // Cached only; shutter heights appear when the next blind position event redraws the
            // Height row.
            _shutterPositionsDictionary[e.Part] = e.ChannelsValues;
        }

        private void BlindService_ReadAllSlatsPositionEvent(object sender, CommunicationEvent<ushort> e)
        {
            _slatPositionsDictionary[e.Part] = e.ChannelsValues;
            byte[] outputs = Device.GetAvailableOutputs().ToArray();

            (Rows?.First(x => x.Header == LocalizableStrings.Messages["NgfcStatusSlats"].ToString()) as TextRow)?.Update(outputs, GetSlatPosition);
        }

        private void SwitchService_ReadAllVentilationFlapStatusEvent(object sender, CommunicationEvent<byte> e)
        {
            _switchVentilationFlapStatusesDictionary[e.Part] = e.ChannelsValues;
            byte[] outputs = Device.GetAvailableOutputs().ToArray();

            (Rows?.First(x => x.Header == LocalizableStrings.Messages["NgfcVentilationFlap"].ToString()) as StatusRow)?.Update(outputs, GetVentilationFlap);
        }

        private void NgfcSwitchService_ReadAllSecurityActivityMasksEvent(object sender, CommunicationEvent<byte> e)
        {
            // Cached only; read by GetPriorityOverrideActive for switch outputs when blind
            // statuses trigger a redraw of that row.
            _switchSecurityActivityMasksDictionary[e.Part] = e.ChannelsValues;
        }

        /// <summary>
        /// Value object for the 'Height' row that describes the position of the blind or shutter.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>One of the predefined labels for Shutter/Blind  Height.</returns>
        protected string GetShutterPosition(int output)
        {
            // The output number is cast to byte, so any value above 255 wraps before the
            // configuration is looked up.
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);
            if (outputConfiguration is OutputConfiguration.Deactivated || outputConfiguration is OutputConfiguration.Switch)
            {
                /// Empty if the output is deactivated and n.a. to switch configuration.
                return string.Empty;
            }

            // The same channel index is used as the key into blind, shutter and switch data, so
            // its meaning depends on the configuration checked around it.
            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            if (outputConfiguration is OutputConfiguration.Blind)
            {
                // SelectMany flattens the lists of all parts, and FirstOrDefault takes the first
                // value with this channel index; if no event has reported the channel yet, the
                // cell shows Unavailable instead of a height.
                var cv = _blindPositionsDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                return cv is null ? Unavailable : DataRenderers.RenderHeightPosition(cv.Value);
            }
            else
            {
                // Reached by any configuration that is not Deactivated, Switch or Blind, so
                // shutter outputs read the shutter cache.
                var cv = _shutterPositionsDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                return cv is null ? Unavailable : DataRenderers.RenderHeightPosition(cv.Value);
            }
        }

        /// <summary>
        /// Value object for the 'Slat' row that describes the position of the blind or shutter.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>One of the predefined labels for Blind Slat.</returns>
        protected string GetSlatPosition(int output)
        {
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);
            if (outputConfiguration is OutputConfiguration.Deactivated || outputConfiguration is OutputConfiguration.Switch ||
                outputConfiguration is OutputConfiguration.Shutter)
            {
                /// Empty if the output is deactivated or is switch or is shutter
                return string.Empty;
            }

            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            var cv = _slatPositionsDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
            // The slat value is always rendered with the BlindShutterWithSlatAdjustment mode, not
            // with a mode read from the output itself.
            return cv is null ? Unavailable : DataRenderers.RenderSlatPosition(OperatingMode.BlindShutterWithSlatAdjustment, cv.Value);
        }

        /// <summary>
        /// Value object for the 'Motor in motion' row that describes the current movement of the blind or shutter.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>One of the predefined statuses for Motor.</returns>
        protected Status GetMotorInMotionStatus(int output)
        {
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);

            if (outputConfiguration is OutputConfiguration.Deactivated || outputConfiguration is OutputConfiguration.Switch)
            {
                // Non-shading outputs get this status, and so does a shading output whose channel
                // has no cached status yet.
                return Status.InvalidOutputIsNotBlindAndShutter;
            }

            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            if (outputConfiguration is OutputConfiguration.Blind)
            {
                var cv = _blindStatuesOfOperationDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (cv is null)
                    return Status.InvalidOutputIsNotBlindAndShutter;

                // The status byte counts as motion when bit 0 or bit 1 is set; for example 0x04
                // (only bit 2) gives OutputInactive, while 0x01 or 0x02 gives OutputActive.
                if (!cv.Value.IsBitSet(0) && !cv.Value.IsBitSet(1)) //Check if bits 0 and 1 ae not set.
                    return Status.OutputInactive;
                else
                    return Status.OutputActive;
            }
            else
            {
                // Any configuration that is not Deactivated, Switch or Blind reads the shutter
                // status cache here, using the same bit test as the blind branch.
                var cv = _shutterStatuesOfOperationDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (cv is null)
                    return Status.InvalidOutputIsNotBlindAndShutter;

                if (!cv.Value.IsBitSet(0) && !cv.Value.IsBitSet(1)) //Check if bits 0 and 1 are not set.
                    return Status.OutputInactive;
                else
                    return Status.OutputActive;
            }
        }

        /// <summary>
        /// Value object for the 'Ventilation flap' row that describes the current mode of the ventilation flap.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>One of the predefined labels for Ventilation Flap.</returns>
        protected Status GetVentilationFlap(int output)
        {
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);
            if (outputConfiguration is OutputConfiguration.Deactivated || outputConfiguration is OutputConfiguration.Shutter ||
                outputConfiguration is OutputConfiguration.Blind)
            {
                // Only switch outputs (and any configuration not listed in the condition) reach
                // the flap lookup; a missing cached value returns the same invalid status.
                return Status.InvalidOutputIsNotSwitch;
            }

            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            var cv = _switchVentilationFlapStatusesDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
            if (cv is null)
                return Status.InvalidOutputIsNotSwitch;

            // Only a value of exactly 1 counts as active; 0, 2 or any other value shows
            // OutputInactive.
            return cv.Value != 1 ? Status.OutputInactive : Status.OutputActive;
        }

        /// <summary>
        /// Value object for the 'Output blocked by an active priority' row that describes if an priority is set.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>One of the predefined labels for Output blocked by Priority.</returns>
        protected Status GetPriorityOverrideActive(int output)
        {
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);

            if (outputConfiguration is OutputConfiguration.Deactivated)
            {
                // Deactivated outputs and outputs without a cached value both return
                // InvalidOutput, so the cell cannot tell these two cases apart.
                return Status.InvalidOutput;
            }

            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            if (outputConfiguration is OutputConfiguration.Switch)
            {
                var cv = _switchSecurityActivityMasksDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (cv is null)
                    return Status.InvalidOutput;

                // For switches any non-zero security activity mask, for example 0x10, shows Error,
                // which this row uses as the blocked state; a mask of 0 shows OutputInactive.
                return cv.Value == 0 ? Status.OutputInactive : Status.Error;
            }
            else if (outputConfiguration is OutputConfiguration.Blind)
            {
                var cv = _blindStatuesOfOperationDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (cv is null)
                    return Status.InvalidOutput;

                // Blinds and shutters take the blocked state from bit 2 of the same
                // status-of-operation byte whose bits 0 and 1 drive the Motor in motion row; for
                // example 0x05 shows both motion and a block.
                return !cv.Value.IsBitSet(2) ? Status.OutputInactive : Status.Error;
            }
            else
            {
                var cv = _shutterStatuesOfOperationDictionary.SelectMany(x => x.Value).FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (cv is null)
                    return Status.InvalidOutput;

                return !cv.Value.IsBitSet(2) ? Status.OutputInactive : Status.Error;
            }
        }

        /// <summary>
        /// Value object for the 'SectorAddress' row.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>Sector Address for the output.</returns>
        protected string GetSectorAddress(int output)
        {
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);
            // The device-wide sector control flag is checked before the output type, so while it
            // is off every column shows Unavailable.
            if (!(_ngfcDeviceService.GetNgfcDeviceParameters().IsSectorControlEnabled))
            {
                return Unavailable;
            }
            if (outputConfiguration is OutputConfiguration.Deactivated || outputConfiguration is OutputConfiguration.Switch)
            {
                return Unavailable;
            }

            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            if (outputConfiguration is OutputConfiguration.Blind)
            {
                // Unlike the other getters, the sector is read from the service's stored
                // parameters when the row is built, not from an event cache, so it is not
                // refreshed by any handler in this class.
                return _ngfcBlindService.GetNgfcBlindParameters(channelIndex).Sector.ToString();
            }
            else
            {
                return _ngfcShutterService.GetNgfcShutterParameters(channelIndex).Sector.ToString();
            }
        }

        /// <summary>
        /// Creates the buttons for the output.
        /// </summary>
        /// <param name="output">Number of the output that will be mapped.</param>
        /// <returns>Object to represent a up, stop, down button.</returns>
        public Buttons SetButtons(int output)
        {
            var outputConfiguration = Device.GetOutputConfiguration((byte)output);
            if (outputConfiguration is OutputConfiguration.Deactivated)
            {
                // Deactivated outputs get a collapsed button set with no actions.
                return new Buttons(null, null, Visibility.Collapsed, _eventAggregator);
            }

            // The lambdas below capture this channel index when the row is built, so a later
            // change to the output configuration needs AddRows to run again before the buttons act
            // on the new channel.
            ushort channelIndex = Device.GetBlindSwitchChannelIndex((byte)output);

            if (outputConfiguration is OutputConfiguration.Shutter)
            {
                // Each button sends the command for its channel and passes the service's boolean
                // result to ShowMessageBox, which informs the user when the result is false.
                return new Buttons(() => { bool isEnabled = _ngfcShutterService.MoveUp(channelIndex); ShowMessageBox(isEnabled); },
                                   () => { bool isEnabled = _ngfcShutterService.Stop(channelIndex); ShowMessageBox(isEnabled); },
                                   () => { bool isEnabled = _ngfcShutterService.MoveDown(channelIndex); ShowMessageBox(isEnabled); },
                                   Visibility.Visible, _eventAggregator);
            }
            else if (outputConfiguration is OutputConfiguration.Blind)
            {
                return new Buttons(() => { bool isEnabled = _ngfcBlindService.MoveUp(channelIndex); ShowMessageBox(isEnabled); },
                                   () => { bool isEnabled = _ngfcBlindService.Stop(channelIndex); ShowMessageBox(isEnabled); },
                                   () => { bool isEnabled = _ngfcBlindService.MoveDown(channelIndex); ShowMessageBox(isEnabled); },
                                   Visibility.Visible, _eventAggregator);
            }
            else
            {
                /// Last 'else' -> OutputConfiguration.Switch
                return new Buttons(() => { bool isEnabled = _ngfcSwitchService.SetVentilationFlap(channelIndex, false); ShowMessageBox(isEnabled); },
                                   () => { bool isEnabled = _ngfcSwitchService.SetVentilationFlap(channelIndex, true); ShowMessageBox(isEnabled); },
                                   Visibility.Visible, _eventAggregator);
            }
        }

        private void ShowMessageBox(bool isEnabled)
        {
            // A true result shows nothing; a false result shows the localized NgfcNotEnabledInEts
            // information text with an empty caption.
            if (!isEnabled)
            {
                _messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString(), string.Empty, true);
            }
        }

        public override void AddRows()
        {
            // The outputs are read once here and passed to every row, so each row has the same
            // columns in the same order.
            byte[] outputs = Device.GetAvailableOutputs().ToArray();

            // The rows are collected in a local collection and assigned in one step at the end, so
            // the event handlers see either null or the complete set, never a partly built list.
            ObservableCollection<OverviewRowBase> rows = new ObservableCollection<OverviewRowBase>();
            // The first row labels the columns with output names; header rows below only group the
            // rows that follow them.
            rows.Add(new OutputLabelsRow(Device, LocalizableStrings.Messages["NgfcOutput"].ToString()));

            rows.Add(new TextRow(Device, LocalizableStrings.Messages["NgfcApplication"].ToString(), outputs, GetOperatingMode, RowCategory.Plain));
            // The ButtonsRow calls SetButtons for each output, which is why that method is public
            // and returns a new Buttons object for each call.
            rows.Add(new ButtonsRow(Device, LocalizableStrings.Messages["NgfcSwitchMove"].ToString(), outputs, SetButtons, RowCategory.Plain));
            rows.Add(new HeaderRow(Device, LocalizableStrings.Messages["NgfcBlindShutterOutputs"].ToString()));
            // The header keys passed here are the ones the event handlers use to find rows, so
            // renaming a key in one place without the other stops that row from being refreshed.
            rows.Add(new TextRow(Device, LocalizableStrings.Messages["NgfcSectorAddress"].ToString(), outputs, GetSectorAddress, RowCategory.Shading));
            rows.Add(new TextRow(Device, LocalizableStrings.Messages["NgfcStatusHeight"].ToString(), outputs, GetShutterPosition, RowCategory.Shading));
            rows.Add(new TextRow(Device, LocalizableStrings.Messages["NgfcStatusSlats"].ToString(), outputs, GetSlatPosition, RowCategory.Shading));
            rows.Add(new StatusRow(Device, LocalizableStrings.Messages["NgfcMotorInMotion"].ToString(), outputs, GetMotorInMotionStatus, RowCategory.Shading));

            rows.Add(new HeaderRow(Device, LocalizableStrings.Messages["NgfcSwitchVentilationFlap"].ToString()));
            rows.Add(new StatusRow(Device, LocalizableStrings.Messages["NgfcVentilationFlap"].ToString(), outputs, GetVentilationFlap, RowCategory.Switch));

            rows.Add(new HeaderRow(Device, LocalizableStrings.Messages["NgfcSafety"].ToString()));
            rows.Add(new StatusRow(Device, LocalizableStrings.Messages["NgfcOutputBlockedByActivePriority"].ToString(), outputs, GetPriorityOverrideActive, RowCategory.Plain));
            // Setting Rows replaces any collection built by an earlier call, so calling AddRows
            // again rebuilds every cell from the current caches.
            Rows = rows;
        }

        public override void RemoveRows()
        {
            // After this, handlers still cache incoming values but skip row refreshes until
            // AddRows runs again.
            Rows = null;
        }

        /// <summary>
        /// Removes each of the seven handlers attached in the constructor; the caches keep their
        /// last values.
        /// </summary>
        public override void OnLeave()
        {
            _ngfcBlindService.ReadAllBlindsPositionEvent -= BlindService_ReadAllBlindPosition;
            _ngfcShutterService.ReadAllShuttersPositionEvent -= ShutterService_ReadAllShutterPosition;
            _ngfcBlindService.ReadAllSlatsPositionEvent -= BlindService_ReadAllSlatsPositionEvent;

            _ngfcBlindService.ReadAllSlatusesOfOperationEvent -= BlindService_ReadAllSlatusesOfOperationEvent;
            _ngfcShutterService.ReadAllSlatusesOfOperationEvent -= ShutterService_ReadAllSlatusesOfOperationEvent;

            _ngfcSwitchService.ReadAllVentilationFlapStatusEvent -= SwitchService_ReadAllVentilationFlapStatusEvent;
            _ngfcSwitchService.ReadAllSecurityActivityMasksEvent -= NgfcSwitchService_ReadAllSecurityActivityMasksEvent;
        }
    }
}
