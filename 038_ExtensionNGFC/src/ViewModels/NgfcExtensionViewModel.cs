/*
 * Assembles the extension's tab list and owns the parameter services' lifetime. A status tab and
 * the logic tab come first, then one tab per device output whose type follows that output's
 * configuration. The first tab becomes current, and background parameter reading starts only after
 * all tabs are built. OnDisconnect shuts the device and the services down again. The generic
 * subclass only narrows the device type passed to the base constructor.
 */
using System;
using System.Collections.Generic;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Model;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Adds nothing beyond restricting the device to a type derived from NgfcDevice.
    /// </summary>
    public class NgfcExtensionViewModel<T> : NgfcExtensionViewModel
        where T : NgfcDevice
    {
        public NgfcExtensionViewModel(T device, INgfcParameterServices parameterServices, Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator, IMessageBoxService messageBoxService)
            : base(device, parameterServices, eventAggregator, messageBoxService)
        {
        }
    }

    public abstract class NgfcExtensionViewModel : ExtensionViewModelBase
    {
        // Should not be visible anywhere else than in this class
        private readonly NgfcDevice _device;
        private readonly INgfcParameterServices _parameterServices;
        private readonly IMessageBoxService _messageBoxService;

        public NgfcExtensionViewModel(
            NgfcDevice device,
            INgfcParameterServices parameterServices,
            Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator,
            IMessageBoxService messageBoxService)
        {
            // Tab positions are fixed: the status tab is at index 0, the logic tab at index 1, and
            // output tabs start at index 2 in output order.
            ExtensionTabsViewModels = new List<TabItemViewModelBase>
            {
                new DeviceStatusTab(device, parameterServices, eventAggregator, messageBoxService),
                new LogicViewModelTab(device, parameterServices, eventAggregator, messageBoxService)
            };

            for (byte outputIndex = 0; outputIndex < device.NumberOfOutputs; outputIndex++)
            {
                var type = device.GetOutputConfiguration(outputIndex);

                // The index is passed by ref, but CreateOutput only reads it, so the loop still
                // visits every output from 0 to NumberOfOutputs - 1.
                ExtensionTabsViewModels.Add(CreateOutput(device, ref outputIndex, type, parameterServices, eventAggregator, messageBoxService));
            }

            // The status tab, first in the list, is shown initially.
            CurrentViewModel = ExtensionTabsViewModels[0];

            _device = device;
            _parameterServices = parameterServices;
            _messageBoxService = messageBoxService;

            // Reading is started last, so every tab has already been constructed before background
            // values arrive.
            _parameterServices.StartBackgroundParametersReading();
        }

        private OutputTabBase CreateOutput(
            NgfcDevice device,
            ref byte outputIndex,
            OutputConfiguration outputConfiguration,
            INgfcParameterServices parameterServices,
            Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator,
            IMessageBoxService messageBoxService)
        {
            switch (outputConfiguration)
            {
                case OutputConfiguration.Deactivated:
                    return new DeactivatedOutputTab(device, outputIndex, outputConfiguration);
                case OutputConfiguration.Blind:
                    return new BlindShutterOutputTab(device, outputIndex, outputConfiguration, parameterServices, eventAggregator, messageBoxService, false);
                case OutputConfiguration.Shutter:
                    return new BlindShutterOutputTab(device, outputIndex, outputConfiguration, parameterServices, eventAggregator, messageBoxService, true);
                case OutputConfiguration.Switch:
                    return new SwitchOutputTab(device, outputIndex, outputConfiguration, parameterServices, eventAggregator, messageBoxService);
                default:
                    // An unrecognized configuration aborts the whole constructor, so no tab list
                    // is produced.
                    throw new ArgumentException($"Invalid output configuration: {outputConfiguration}");
            }
        }

        /// <summary>
        /// With failure set, StopSession is skipped; the device disconnect and ClearServices run in
        /// both cases, in that order.
        /// </summary>
        public void OnDisconnect(bool failure = false)
        {
            _device.OnDisconnect();

            if (!failure)
            {
                _parameterServices.StopSession();
            }

            _parameterServices.ClearServices();
        }
    }
}
