/*
 * Base for on/off catalog filters. A checkbox binds to IsChecked, and both InitFilter and
 * ResetFilter clear it, so a checkbox filter always starts and resets inactive whatever the
 * catalog holds.
 */
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    public abstract class CatalogCheckboxFilter<T> : CatalogFilter<T>
    {
        protected bool isChecked;

        /// <summary>
        /// Raises PropertyChanged only on an actual change, so setting the same value does not
        /// notify bindings.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (value != isChecked)
                {
                    isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }

        /// <summary>
        /// Read-only text for the checkbox, computed by the subclass each time it is read.
        /// </summary>
        public string FilterLabel { get { return getFilterLabel(); } }

        public abstract string getFilterLabel();

        public override void InitFilter(IEnumerable<T> catalog, Installation installation)
        {
            IsChecked = false;
        }

        public override void ResetFilter()
        {
            IsChecked = false;
        }

        public abstract override IEnumerable<T> FilterCatalog(IEnumerable<T> catalog, ObservableCollection<FilterActivated<T>> activatedFiltersList);
    }

}
