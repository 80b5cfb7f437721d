/*
 * Loads the locally stored firmware images in the background and keeps only those for one device
 * type, ordered newest first. It preselects the first image and exposes the list and the selection
 * to the user interface through change notifications. Every selection, including the preselection,
 * is passed to a caller-supplied check.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
    public class FirmwaresForDeviceType : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Called with each value assigned to SelectedFirmware, null included.
        /// </summary>
        private readonly Action<IFirmware> _firmwareSelectionValidateAction;
        private IFirmware _selectedFirmware;
        private IEnumerable<IFirmware> _availableFirmwares;

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public string Header { get; }

        public DeviceType DeviceType { get; }

        public IEnumerable<IFirmware> AvailableFirmwares
        {
            get { return _availableFirmwares; }
            private set
            {
                _availableFirmwares = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AvailableFirmwares)));
            }
        }

        public IFirmware SelectedFirmware
        {
            get { return _selectedFirmware; }
            set
            {
                _selectedFirmware = value;
                _firmwareSelectionValidateAction(_selectedFirmware);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedFirmware)));
            }
        }

        public Boolean MoreThanOneFirmwareWithSameVersionAvaialable { get; private set; }

        public FirmwaresForDeviceType(DeviceType deviceType, IFirmwareProvider firmwareProvider, Action<IFirmware> validateActionAfterFirmwareSelection, BrandingMode brandingMode)
        {
            DeviceType = deviceType;
            Initialize(firmwareProvider);
            _firmwareSelectionValidateAction = validateActionAfterFirmwareSelection;
            // Localized text for the key "AvailableFirmwares", followed by the device description
            // for the branding mode in parentheses.
            Header = LocalizableStrings.Instance.GetString("AvailableFirmwares") + " (" + deviceType.GetDesrciption(brandingMode) + ")";
        }

        /// <summary>
        /// Being async void, this returns to the constructor at the first await, so
        /// AvailableFirmwares stays null until the local list arrives.
        /// </summary>
        private async void Initialize(IFirmwareProvider firmwareProvider)
        {
            var firmwares = await firmwareProvider.GetLocalList();
            // Runtime version decides first; equal runtimes fall back to the controller version,
            // so runtime 2 with controller 1 sorts before runtime 1 with controller 5.
            AvailableFirmwares = firmwares.Where(f => f.DesignatedDeviceType == DeviceType).OrderByDescending(f => f.RuntimeVersion, Comparer<string>.Create(IPUpdates.CompareVersions)).ThenByDescending(f => f.EcuVersion, Comparer<string>.Create(IPUpdates.CompareVersions)).ToArray();
            // An empty result leaves the selection null and runs no check.
            if (AvailableFirmwares.Any())
            {
                SelectedFirmware = AvailableFirmwares.First();
            }
            var groups = AvailableFirmwares.GroupBy(f => f.Name);
            // Names A, A, B give true; all distinct names give false.
            MoreThanOneFirmwareWithSameVersionAvaialable = groups.Any(g => g.Count() > 1);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MoreThanOneFirmwareWithSameVersionAvaialable)));
        }
    }
}
