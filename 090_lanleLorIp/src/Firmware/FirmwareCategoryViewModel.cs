/*
 * Holds one firmware category name as a bindable property that raises a change notification
 * whenever it is set. Two instances are equal, and hash alike, exactly when their category strings
 * match.
 */
using System;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareCategoryViewModel : ViewModelBase
    {
        private string _category;

        public FirmwareCategoryViewModel(
            string category,
            DeviceType deviceType,
            IFirmwareProvider firmwareProvider)
        {
            Category = category;
        }

        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                OnPropertyChanged(nameof(Category));
            }
        }

        protected bool Equals(FirmwareCategoryViewModel other)
        {
            return string.Equals(_category, other._category);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance, even with the same category.
            if (obj.GetType() != GetType()) return false;
            return Equals((FirmwareCategoryViewModel)obj);
        }

        public override int GetHashCode()
        {
            // A null category hashes to 0, which agrees with Equals treating two null categories
            // as equal.
            return (_category != null ? _category.GetHashCode() : 0);
        }
    }
}
