/*
 * Defines the contract every catalog filter follows. InitFilter builds its state from the catalog,
 * ResetFilter returns it to the neutral state, and FilterCatalog narrows a product sequence.
 * Filters derive from NotifyPropertyChangedBase so that their selection state can drive bindings.
 * When a FilterCatalog call narrows the catalog, it records itself in the activated list it is
 * given, and that list is how the active filters get listed.
 */
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    using Toolkit;
    public abstract class CatalogFilter<T> : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Initializes the filter with the given catalog.
        /// </summary>
        /// <param name="catalog">The catalog to initialize the filter with.</param>
        /// <param name="installation">The installation to initialize the filter with.</param>
        public abstract void InitFilter(IEnumerable<T> catalog, Installation installation = null);
        
        /// <summary>
        /// Returns the filter to its neutral state without rebuilding it from a catalog.
        /// </summary>
        public abstract void ResetFilter();

        /// <summary>
        /// Filters a collection of products based on the active filters and activations.
        /// </summary>
        /// <param name="catalog">All products to filter.</param>
        /// <param name="activatedFiltersList">Filter activated collection. This function adds itself to the list if the filter has a value.</param>
        /// <returns>  A filtered collection based on the active filters.</returns>
        public abstract IEnumerable<T> FilterCatalog(IEnumerable<T> catalog, ObservableCollection<FilterActivated<T>> activatedFiltersList);
    }
}
