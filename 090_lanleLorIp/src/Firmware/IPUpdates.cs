/*
 * Builds the firmware groups from the provider once, in the constructor. There is one group per
 * distinct designated device type, named by the Description of that enum value, and each group
 * holds that type's firmware ordered by EcuVersion, highest first. FirmwareCategories is a
 * deferred LINQ query, so every enumeration runs it again and creates new FirmwareCategory
 * objects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Utils;

namespace lanleLor.Ip.Firmware
{
    public class IPUpdates : INotifyPropertyChanged
    {
        private IEnumerable<FirmwareCategory> _firmwareCategories;

        public event PropertyChangedEventHandler PropertyChanged;

        public IFirmwareProvider FirmwareProvider { get; }

        public IPUpdates(IFirmwareProvider firmwareProvider)
        {
            FirmwareProvider = firmwareProvider;
            // Without a firmware list, FirmwareCategories stays null rather than empty.
            if (firmwareProvider.AvailableFirmwares == null)
            {
                return;
            }

            var categoryTypes = firmwareProvider.AvailableFirmwares.Select(f => f.DesignatedDeviceType);
            // Firmware for device types A, A and B gives two groups, with A's two entries ordered
            // highest EcuVersion first. Distinct uses the default equality of the device type
            // values.
            FirmwareCategories =
                categoryTypes.Distinct()
                    .Select(
                        d =>
                            new FirmwareCategory(
                                ReflectionUtils.ExtractAttributeFromEnumValue<DescriptionAttribute>(d)
                                    .Description,
                                firmwareProvider.AvailableFirmwares.Where(f => f.DesignatedDeviceType == d)
                                    .OrderByDescending(f => f.EcuVersion, Comparer<string>.Create(CompareVersions))));
        }

        internal static int CompareVersions(string a, string b)
        {
            if (a == null || b == null)
            {
                return string.CompareOrdinal(a, b);
            }

            var partsA = a.Split('.');
            var partsB = b.Split('.');
            for (int i = 0; i < partsA.Length && i < partsB.Length; i++)
            {
                long numA, numB;
                int c = long.TryParse(partsA[i], out numA) && long.TryParse(partsB[i], out numB)
                    ? numA.CompareTo(numB)
                    : string.CompareOrdinal(partsA[i], partsB[i]);
                if (c != 0)
                {
                    return c;
                }
            }

            return partsA.Length.CompareTo(partsB.Length);
        }

        public IEnumerable<FirmwareCategory> FirmwareCategories
        {
            get
            {
                return _firmwareCategories;
            }
            set
            {
                _firmwareCategories = value;
                OnPropertyChanged("FirmwareCategories");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Raised only when a handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
