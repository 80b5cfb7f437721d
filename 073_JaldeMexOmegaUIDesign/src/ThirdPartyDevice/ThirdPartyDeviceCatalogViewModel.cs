/*
 * Catalog view model limited to third-party wall-mounted products, each wrapped in a
 * ThirdPartyDeviceCatalogProductViewModel linked to the parent DesignViewModel. After the base
 * constructor runs, the product list is rebuilt in natural label order and copied into
 * AllProducts.
 */
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using Welsaria.Omega.Core.Library.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.ThirdPartyDevice
{
    public class ThirdPartyDeviceCatalogViewModel : CatalogViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThirdPartyDeviceCatalogViewModel"/> class.
        /// </summary>
        /// <param name="installation">The installation.</param>
        public ThirdPartyDeviceCatalogViewModel(Installation installation, DesignViewModel parent)
            : base(installation)
        {
            designViewModel = parent;

            base.Products.Clear();

            ((List<object>)this.comparerHelper.NaturalSort(productViewModels, "Label")).ForEach(s => { base.Products.Add(s as CatalogProductViewModel); });
            base.AllProducts = base.Products.ToList();
        }

        /// <summary>
        /// Field initializers run before the base constructor, so comparerHelper is already set for
        /// any override the base constructor calls.
        /// </summary>
        private IStringComparerHelper comparerHelper = DIHelper.GetRequiredService<IStringComparerHelper>() as IStringComparerHelper;
        private readonly DesignViewModel designViewModel;
        private IEnumerable<ThirdPartyDeviceCatalogProductViewModel> productViewModels;

        public override void InitializeProducts()
        {
            // Keeps only products flagged IsThirdParty with Wall mounting, and the filters are
            // built from this same set.
            this.CoreCatalogProducts = LibraryManager.Catalog.Where(c => c.IsThirdParty && c.Mounting == Welsaria.Omega.Core.Library.Products.Mounting.Wall);
            this.productViewModels = this.CoreCatalogProducts.Select(p => new ThirdPartyDeviceCatalogProductViewModel(p, this.designViewModel));
        }

        /// <summary>
        /// Initializes the filters.
        /// </summary>
        protected override void InitializeFilters()
        {
            this.ComboFilters = CatalogFilterHelper.GetCatalogThirdPartyDeviceComboFilters(this.CoreCatalogProducts);
        }
    }
}
