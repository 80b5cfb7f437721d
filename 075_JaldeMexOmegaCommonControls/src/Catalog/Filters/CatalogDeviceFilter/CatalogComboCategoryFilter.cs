/*
 * Builds category combo entries from the catalog's own " / "-separated category strings, with
 * "All" first and each name only once. It then filters products by the selected name and records
 * that name as active. A null catalog is logged and yields only the "All" entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NLog;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogDeviceFilter
{
    public class CatalogComboCategoryFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
        {
            ObservableCollection<CatalogComboItem> categories = new ObservableCollection<CatalogComboItem>() { new CatalogComboItem() { Tag = "All", Label = Resources.Resources_Controls.cmbAllCategories } };

            if (catalog == null)
            {
                Logger.Error("InitFilterPossibleItems : a not-null catalog is necessary to init filter possible items");
                return categories;
            }

            foreach (var p in catalog)
            {
                // For example, "Lighting / Dimmer" gives "Lighting" and "Dimmer"; the separator
                // must match exactly, spaces included.
                foreach (var c in p.Categories.Split(new string[] { " / " }, System.StringSplitOptions.None))
                {
                    // This is break, not continue: the first empty or "-" segment ends this
                    // product's list, so "- / Dimmer" adds nothing.
                    if (string.IsNullOrEmpty(c) || c == "-")
                    {
                        break;
                    }

                    var newCat = new CatalogComboItem() { Tag = c, Label = c };

                    // The linear search keeps the first occurrence of each name, in the order the
                    // products are met.
                    if (categories.FirstOrDefault(cat => cat.Tag == newCat.Tag) == null)
                    {
                        categories.Add(newCat);
                    }
                }
            }

            return categories;
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            if (SelectedItem.Tag != "All")
            {
                // This is an exact test on each " / "-separated name of Categories, evaluated lazily
                // against whatever SelectedItem holds at enumeration time.
                catalog = catalog.Where(p => p.Categories.Split(new string[] { " / " }, System.StringSplitOptions.None).Contains(SelectedItem.Tag));

                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label });
            }

            return catalog;
        }
    }
}
