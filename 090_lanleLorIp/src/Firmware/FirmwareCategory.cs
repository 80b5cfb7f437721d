/*
 * Holds one named group of firmware for binding, passing each property's name to the base class's
 * OnPropertyChanged whenever the group name or the firmware list is replaced. Equality and hashing
 * look only at the category text, so two groups with the same text but different firmware lists
 * count as equal.
 */
using System.Collections.Generic;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareCategory : ViewModelBase
    {
        private string _category;
        private IEnumerable<IFirmware> _availableFirmwares;
        public FirmwareCategory(string category, IEnumerable<IFirmware> availableFirmwares)
        {
            Category = category;
            AvailableFirmwares = availableFirmwares;
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
                OnPropertyChanged("Category");
            }
        }

        public IEnumerable<IFirmware> AvailableFirmwares
        {
            get
            {
                return _availableFirmwares;
            }
            set
            {
                _availableFirmwares = value;
                OnPropertyChanged("AvailableFirmwares");
            }
        }

        /// <summary>
        /// Compares only the category strings, so two groups with null categories are equal.
        /// </summary>
        protected bool Equals(FirmwareCategory other)
        {
            return string.Equals(_category, other._category);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact runtime type match, so a derived category never equals a base one
            // with the same text.
            if (obj.GetType() != GetType()) return false;
            return Equals((FirmwareCategory)obj);
        }

        public override int GetHashCode()
        {
            // A null category hashes to zero, which agrees with Equals treating two nulls as
            // equal.
            return _category?.GetHashCode() ?? 0;
        }
    }
}
