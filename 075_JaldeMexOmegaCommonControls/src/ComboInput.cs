/*
 * Combo box view model with a notifying selection and an item collection whose reference never
 * changes. Both constructors default to read-only. The constructor that takes items preselects the
 * first one when there is one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.Omega.Common.Controls
{
    public class ComboInput : Input
    {
        #region Secured Member

        protected ComboItem selectedItem;
        protected ObservableCollection<ComboItem> possibleItems;

        #endregion

        #region Public property

        public ComboItem SelectedItem
        {
            get => selectedItem;
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        /// <summary>
        /// Only the collection is exposed; callers add or remove items on it, and the property
        /// always returns the same instance.
        /// </summary>
        public ObservableCollection<ComboItem> PossibleItems => possibleItems;
        #endregion

        #region Constructors

        public ComboInput(string labelValue, string description, bool isReadOnly = true) :
            base(labelValue, description, isReadOnly)
        {
            possibleItems = new ObservableCollection<ComboItem>();
            selectedItem = null;
        }

        public ComboInput(string labelValue, IEnumerable<ComboItem> items, string description, bool isReadOnly = true) :
            base(labelValue, description, isReadOnly)
        {
            // Copies the items into a new collection, so later changes to the source sequence do
            // not appear here.
            possibleItems = new ObservableCollection<ComboItem>(items);
            if (possibleItems.Count > 0)
            {
                SelectedItem = possibleItems[0];
            }
            else
            {
                SelectedItem = null;
            }
        }

        #endregion
    }
}
