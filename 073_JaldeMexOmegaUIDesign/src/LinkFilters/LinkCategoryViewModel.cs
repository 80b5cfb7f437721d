/*
 * Wraps a BusinessCategory as a checkable filter entry, keeping its display text and its key.
 * Every entry starts checked, and a change notification for IsChecked goes out only when the value
 * really changes.
 */
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.LinkFilters
{
    public class LinkCategoryViewModel : NotifyPropertyChangedBase
    {
        private bool isChecked;

        public LinkCategoryViewModel(BusinessCategory category)
        {
            IsChecked = true;
            Category = category.ToString();
            CategoryId = category.ToKey();
        }

        public string CategoryId { get; }

        public string Category{ get; }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Assigning the current value again raises no PropertyChanged, so bound views are
                // not refreshed for nothing.
                if (value != isChecked)
                {
                    isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }
    }
}
