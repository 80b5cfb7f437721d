/*
 * Tab container holding TabItemViewModel entries and the current selection. Setting SelectedItem
 * calls the OnSelectedItemChanged hook, which is empty here, with the old and new items, then
 * stores the new item and notifies.
 */
using System.Collections.Generic;
using Extension.NGFC.Devices;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    public class TabViewModel : TabItemViewModelBase
    {
        protected NgfcDevice Device { get; }

        public List<TabItemViewModel> Items { get; protected set; }

        private TabItemViewModel _selectedItem;

        public TabItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The hook runs before the field changes, so inside it SelectedItem still returns
                // the old item.
                OnSelectedItemChanged(_selectedItem, value);

                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public virtual void OnSelectedItemChanged(TabItemViewModel oldItem, TabItemViewModel newItem)
        {
        }

        public TabViewModel(NgfcDevice device)
        {
            Device = device;
        }
    }
}
