/*
 * Chooses which firmware page to show. It shows the full FirmwareViewModel for a Wesa31 sensor
 * whose firmware version is not "0.0", and the not-supported message otherwise. The choice is made
 * in the constructor from the device's ReadDateTimeConf and once more when the device reports a
 * change to that property. After that it stops listening. Entering forwards OnEnter to the current
 * child and shows the firmware help.
 */
using System.Collections.Generic;
using System.ComponentModel;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Calbevio.ViewModels
{
    public class FirmwareViewModelSelector : CalbevioViewModelBase, IChannelAssociatedElement
    {
        private CalbevioViewModelBase _firmwareViewModel;
        private readonly IFirmwareProvider _firmwareProvider;
        private readonly IFirmwareUpdateProgressLogger _firmwareUpdateProgressLogger;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHelpDisplayer _helpDisplayer;

        public FirmwareViewModelSelector(ICalbevioDevice model,
            IFirmwareProvider firmwareProvider,
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger,
            IEventAggregator eventAggregator,
            IHelpDisplayer helpDisplayer) : base(model)
        {
            _firmwareProvider = firmwareProvider;
            _firmwareUpdateProgressLogger = firmwareUpdateProgressLogger;
            _eventAggregator = eventAggregator;
            _helpDisplayer = helpDisplayer;
            // If ReadDateTimeConf is not yet known here, the not-supported page is shown until the
            // property changes.
            FirmwareViewModel = CreateFirmwareUpdateViewModel(model.ReadDateTimeConf);
            Device.PropertyChanged += ModelPropertyChanged;
            Caption = LocalizableStrings.Messages["FirmwareOverview"].ToString();
        }

        public CalbevioViewModelBase FirmwareViewModel
        {
            get => _firmwareViewModel;
            set
            {
                // Raising the change lets the view swap in the new child.
                _firmwareViewModel = value;
                OnPropertyChanged(nameof(FirmwareViewModel));
            }
        }

        public override void Dispose()
        {
            // Removing the handler has no effect if ModelPropertyChanged already detached it.
            Device.PropertyChanged -= ModelPropertyChanged;
        }

        private CalbevioViewModelBase CreateFirmwareUpdateViewModel(ReadDateTimeConf readDateTimeConf)
        {
            // Example: a null ReadDateTimeConf, a non-Wesa31 type or firmware version "0.0" each
            // yield the not-supported page. A Wesa31 with any other version gets the update page.
            if (readDateTimeConf == null || readDateTimeConf.SensorType != AnalogDetectedSensorType.Wesa31 || Device.FirmwareVersion == "0.0")
            {
                return new FirmwareUpdateNotSupportedViewModel(Device);
            }

            return new FirmwareViewModel(Device, _firmwareProvider, _firmwareUpdateProgressLogger, _eventAggregator)
            {
                Caption = LocalizableStrings.Messages["FirmwareOverview"].ToString()
            };
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<ICalbevioDevice>(dev => dev.ReadDateTimeConf))
            {
                FirmwareViewModel = CreateFirmwareUpdateViewModel(Device.ReadDateTimeConf);
                // Detaching after the first ReadDateTimeConf change means the page is chosen at
                // most twice, here and in the constructor.
                Device.PropertyChanged -= ModelPropertyChanged;
            }
        }

        public IEnumerable<byte> GetAssociatedAnalogInputChannels()
        {
            // The firmware overview is tied to no analog input channel.
            return new byte[0];
        }

        public override void OnEnter()
        {
            // Forwards to whichever child is current, so a page swapped in later gets its OnEnter
            // on the next entry.
            FirmwareViewModel.OnEnter();
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpFirmware_{0}.html"));
        }
    }
}
