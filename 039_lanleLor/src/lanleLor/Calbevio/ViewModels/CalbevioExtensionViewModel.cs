/*
 * Builds the weather station's tab set from the device model. Nine channel view models are made
 * from ChannelsConfigurations in fixed order, indexes 0 to 8: right, center and left brightness,
 * twilight, day/night, temperature, rain, wind speed and PT1000. The tab list is then assembled
 * from a general tab, a brightness tab holding channels 0 to 2, channels 3 to 8 as their own tabs,
 * and the memory value, logic and firmware tabs. The GetRange and Skip calls depend on that
 * channel order, so reordering the channel list changes which views appear where. Dispose passes
 * down to every tab that implements IDisposable.
 */
namespace lanleLor.Calbevio.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using lanleLor.AnalogDevice.Communication.Parsers;
    using lanleLor.AnalogDevice.Model;
    using lanleLor.AnalogDevice.ViewModels;
    using lanleLor.Base.Interfaces;
    using lanleLor.Base.ViewModels;
    using lanleLor.Calbevio.FirmwareUpdate;
    using lanleLor.Calbevio.Firmware;
    using lanleLor.Calbevio.Localization;
    using lanleLor.Calbevio.Model;

    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// The tab list ends up with eleven entries: 0 general, 1 brightness, 2 twilight, 3 day/night,
    /// 4 temperature, 5 rain, 6 wind speed, 7 PT1000, 8 memory values, 9 logic and 10 firmware.
    /// </summary>
    public class CalbevioExtensionViewModel : AnalogDeviceViewModelBase<ICalbevioDevice>
    {
        private readonly MemoryValueTabViewModel _memoryValueTabViewModel;

        /// <summary>
        /// The injected services are only passed on to the tabs; nothing but the created view
        /// models is kept.
        /// </summary>
        public CalbevioExtensionViewModel(ICalbevioDevice model, IFirmwareProvider firmwareProvider, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger, IEventAggregator eventAggregator, IHelpDisplayer helpDisplayer, ICalbevioLogicInputRenderer logicInputRenderer)
            : base(model, eventAggregator)

        {
            // ElementAt throws ArgumentOutOfRangeException unless the device supplies at least
            // nine channel configurations. The four brightness-type channels share the lux value
            // name and differ only in caption and SensorSelection.
            this.ChannelsViewModels = new List<ChannelViewModelBase>
                     {
                         this.CreateBrighntessControlViewModel(
                             model.ChannelsConfigurations.ElementAt(0),
                             LocalizableStrings.Messages["BrightnessRight"].ToString(),
                             LocalizableStrings.Messages["BrightnessInLux"].ToString(),
                             SensorSelection.Right,
                             helpDisplayer),
                         this.CreateBrighntessControlViewModel(
                             model.ChannelsConfigurations.ElementAt(1),
                             LocalizableStrings.Messages["BrightnessCenter"].ToString(),
                             LocalizableStrings.Messages["BrightnessInLux"].ToString(),
                             SensorSelection.Center,
                             helpDisplayer),
                         this.CreateBrighntessControlViewModel(
                             model.ChannelsConfigurations.ElementAt(2),
                             LocalizableStrings.Messages["BrightnessLeft"].ToString(),
                             LocalizableStrings.Messages["BrightnessInLux"].ToString(),
                             SensorSelection.Left,
                             helpDisplayer),
                         this.CreateBrighntessControlViewModel(
                             model.ChannelsConfigurations.ElementAt(3),
                             LocalizableStrings.Messages["TwilightSensor"].ToString(),
                             LocalizableStrings.Messages["BrightnessInLux"].ToString(),
                             SensorSelection.Twilight,
                             helpDisplayer),
                         this.CreateDayNightViewModel(model.ChannelsConfigurations.ElementAt(4), helpDisplayer),
                         this.CreateTemperatureViewModel(model.ChannelsConfigurations.ElementAt(5), helpDisplayer),
                         this.CreateRainViewModel(model.ChannelsConfigurations.ElementAt(6), helpDisplayer),
                         this.CreateWindSpeedSensorViewModel(model.ChannelsConfigurations.ElementAt(7), helpDisplayer),
                         this.CreatePt1000ViewModel(model.ChannelsConfigurations.ElementAt(8), helpDisplayer),
                     };

            // General and brightness are always the first two tabs. The brightness tab receives
            // channel view models 0 to 2 (right, center, left), so those three never appear as
            // separate tabs, while twilight does.
            this.ExtensionTabsViewModels = new List<TabItemViewModelBase>
            {
                new CalbevioGeneralViewModel(model, helpDisplayer){Caption = LocalizableStrings.Messages["General"].ToString() },
                new BrightnessTabViewModel(model, this.ChannelsViewModels.GetRange(0, 3), helpDisplayer)
                {
                    Caption = LocalizableStrings.Messages["Brightness"].ToString()

                }
            };

            // The cast throws InvalidCastException if the device's scaling service is not an
            // ICalbevioScallingService.
            this._memoryValueTabViewModel = new MemoryValueTabViewModel(model, (ICalbevioScallingService)model.ScallingService, helpDisplayer);
            var logicTabViewModel = new LogicTabViewModel(model, logicInputRenderer, helpDisplayer);  

            // Skip(3) appends twilight through PT1000, six tabs, at tab indexes 2 to 7.
            this.ExtensionTabsViewModels.AddRange(this.ChannelsViewModels.Skip(3));
            // Added after the channel tabs, so memory values land at index 8, logic at 9 and
            // firmware at 10.
            this.ExtensionTabsViewModels.Add(this._memoryValueTabViewModel);
            this.ExtensionTabsViewModels.Add(logicTabViewModel);
            this.ExtensionTabsViewModels.Add(new FirmwareViewModelSelector(model, firmwareProvider, firmwareUpdateProgressLogger, eventAggregator, helpDisplayer));

            // Channel is used as a tab index, not a device channel index. For example, 0 selects
            // the general tab and 2 selects twilight. It must lie in 0 to 10, or the list indexer
            // throws.
            this.CurrentViewModel = this.ExtensionTabsViewModels[this.Channel];
        }

        /// <summary>
        /// Builds a BrightnessViewModel but returns it as its threshold base type, so the list
        /// above can hold it beside the other channel kinds.
        /// </summary>
        private ChannelWithThresholdsWithBorderViewModel CreateBrighntessControlViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName, SensorSelection sensorSelection, IHelpDisplayer helpDisplayer)
        {
            return new BrightnessViewModel(this.Device, channelConfiguration, caption, valueName, sensorSelection, helpDisplayer);
        }

        /// <summary>
        /// The limit texts come from the shared analog-device resources, while the m/s labels come
        /// from this extension's own resources. The one localized name serves as both caption and
        /// value name.
        /// </summary>
        private WindSpeedSensorViewModel CreateWindSpeedSensorViewModel(
            ChannelConfiguration channelConfiguration,
            IHelpDisplayer helpDisplayer)
        {
            var lowerLimitText = AnalogDevice.Localization.LocalizableStrings.Messages["LowerLimitFallsBelow"].ToString();
            var upperLimitText = AnalogDevice.Localization.LocalizableStrings.Messages["UpperLimitExceeds"].ToString();
            var lowerLimitLabel = LocalizableStrings.Messages["LowerLimitInMetersPerSecond"].ToString();
            var upperLimitLabel = LocalizableStrings.Messages["UpperLimitInMetersPerSecond"].ToString();
            var name = LocalizableStrings.GetValue(LocalizableStrings.Messages, "WindSpeedSensor");
            return new WindSpeedSensorViewModel(channelConfiguration, name, name, lowerLimitLabel, lowerLimitText, upperLimitLabel, upperLimitText, this.Device, helpDisplayer);
        }

        /// <summary>
        /// Follows the same pattern as wind speed, using °C labels. The PT1000 factory below reuses
        /// these same labels.
        /// </summary>
        private TemperatureViewModel CreateTemperatureViewModel(
            ChannelConfiguration channelConfiguration,
            IHelpDisplayer helpDisplayer)
        {
            var name = LocalizableStrings.GetValue(LocalizableStrings.Messages, "Temperature");
            var lowerLimitText = AnalogDevice.Localization.LocalizableStrings.Messages["LowerLimitFallsBelow"].ToString();
            var upperLimitText = AnalogDevice.Localization.LocalizableStrings.Messages["UpperLimitExceeds"].ToString();
            var lowerLimitLabel = LocalizableStrings.Messages["LowerLimitInC"].ToString();
            var upperLimitLabel = LocalizableStrings.Messages["UpperLimitInC"].ToString();

            return new TemperatureViewModel(
                channelConfiguration,
                name,
                name,
                lowerLimitLabel,
                lowerLimitText,
                upperLimitLabel,
                upperLimitText,
                this.Device,
                helpDisplayer);
        }
        /// <summary>
        /// Rain and day/night get their caption and value name through object initializers after
        /// construction, not through constructor arguments.
        /// </summary>
        private RainViewModel CreateRainViewModel(ChannelConfiguration channelConfiguration, IHelpDisplayer helpDisplayer)
        {
            return new RainViewModel(channelConfiguration, this.Device, helpDisplayer)
            {
                Caption = LocalizableStrings.Messages["Rain"].ToString(),
                ValueName = LocalizableStrings.Messages["Rain"].ToString(),
            };
        }

        private DayNightViewModel CreateDayNightViewModel(ChannelConfiguration channelConfiguration, IHelpDisplayer helpDisplayer)
        {
            return new DayNightViewModel(channelConfiguration, this.Device, helpDisplayer)
            {
                Caption = LocalizableStrings.GetValue(LocalizableStrings.Messages, "DayNight"),
                ValueName = LocalizableStrings.GetValue(LocalizableStrings.Messages, "DayNight"),
            };
        }

        private PT1000ViewModel CreatePt1000ViewModel(
            ChannelConfiguration channelConfiguration,
            IHelpDisplayer helpDisplayer)
        {
            var lowerLimitText = AnalogDevice.Localization.LocalizableStrings.Messages["LowerLimitFallsBelow"].ToString();
            var upperLimitText = AnalogDevice.Localization.LocalizableStrings.Messages["UpperLimitExceeds"].ToString();
            string name = LocalizableStrings.Messages["Pt1000"].ToString();
            var lowerLimitLabel = LocalizableStrings.Messages["LowerLimitInC"].ToString();
            var upperLimitLabel = LocalizableStrings.Messages["UpperLimitInC"].ToString();
            return new PT1000ViewModel(
                channelConfiguration,
                name,
                name,
                lowerLimitLabel,
                lowerLimitText,
                upperLimitLabel,
                upperLimitText,
                this.Device,
                helpDisplayer);
        }

        /// <summary>
        /// The base is disposed first, then each tab. Channel view models 0 to 2 are not in the tab
        /// list, so this loop does not dispose them directly.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var tabViewModel in this.ExtensionTabsViewModels)
            {
                (tabViewModel as IDisposable)?.Dispose();
            }
        }
    }
}
