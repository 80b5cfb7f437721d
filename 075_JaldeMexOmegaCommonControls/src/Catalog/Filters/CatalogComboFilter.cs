/*
 * Base for drop-down catalog filters. InitFilter asks the subclass for the possible items, stores
 * them in PossibleItems and selects the first one, and ResetFilter selects the first one again, so
 * the first item is the one a fresh or reset filter shows. InitFilter has to run before
 * ResetFilter, because PossibleItems is null until then, and First throws if the subclass returns
 * no items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    public abstract class CatalogComboFilter<T> : CatalogFilter<T>
    {
        protected CatalogComboItem selectedItem;

        public ObservableCollection<CatalogComboItem> PossibleItems { get; set; }

        protected ObservableCollection<CatalogComboItem> possibleItems;

        public CatalogComboItem SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // Compares references, so selecting a different CatalogComboItem instance with the
                // same Tag still raises a notification.
                if (value != SelectedItem)
                {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        public override void InitFilter(IEnumerable<T> catalog, Installation installation = null)
        {
            PossibleItems = new ObservableCollection<CatalogComboItem>(InitFilterPossibleItems(catalog, installation));
            // The first item becomes the default selection; in the virtual device category filter
            // this is the "All" entry, which applies no filtering.
            SelectedItem = PossibleItems.First();
        }

        public override void ResetFilter()
        {
            SelectedItem = PossibleItems.First();
        }

        /// <param name="catalog">the catalog to create the combo's possible items from</param>
        /// <returns>An enumerable of combo items of the filter.</returns>
        public abstract IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<T> catalog, Installation installation = null);

        public abstract override IEnumerable<T> FilterCatalog(IEnumerable<T> catalog, ObservableCollection<FilterActivated<T>> activatedFiltersList);
    }
}
