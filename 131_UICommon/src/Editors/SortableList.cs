using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace UICommon.Editors
{
    /// <summary>A list a grid shows and sorts by a column (the property a column is bound to).</summary>
    public class SortableList<T> : BindingList<T>
    {
        private bool mSorted;
        private PropertyDescriptor mSortProperty;
        private ListSortDirection mSortDirection;

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => mSorted;
        protected override PropertyDescriptor SortPropertyCore => mSortProperty;
        protected override ListSortDirection SortDirectionCore => mSortDirection;

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            var items = direction == ListSortDirection.Ascending
                ? Items.OrderBy(i => property.GetValue(i)).ToList()
                : Items.OrderByDescending(i => property.GetValue(i)).ToList();
            RaiseListChangedEvents = false;
            ClearItems();
            foreach (var item in items) Add(item);
            RaiseListChangedEvents = true;
            mSorted = true;
            mSortProperty = property;
            mSortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            mSorted = false;
            mSortProperty = null;
        }
    }
}
