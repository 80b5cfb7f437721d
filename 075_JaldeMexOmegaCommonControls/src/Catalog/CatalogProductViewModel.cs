/*
 * A product shown in a catalog: a bus device from the catalog (DeviceModel) or a load of the
 * power library (LoadModel), with the texts the catalog searches and filters on.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    using Toolkit;

    public class CatalogProductViewModel : NotifyPropertyChangedBase
    {
        private bool isVisible = true;

        public CatalogProductViewModel(Product product)
        {
            LoadModel = product;
            Model = product?.Model;
            Label = LocalizationManager.Label(product);
            Description = LocalizationManager.Description(product);
            BusType = product?.BusType ?? BusType.None;
            Range = product?.References.FirstOrDefault()?.Range;
        }

        public CatalogProductViewModel(CatalogProduct product)
        {
            DeviceModel = product;
            Model = product?.Model;
            Label = LocalizationManager.Label(product);
            Description = LocalizationManager.Description(product);
            BusType = product?.BusType ?? BusType.None;
            Categories = string.Join(" / ", (product?.Categories ?? new List<string>())
                .Select(id => LibraryManager.Categories.FirstOrDefault(c => c.Id == id)?.Label() ?? id));
            IsDeprecated = product?.IsDeprecated ?? false;
            Range = product?.References.FirstOrDefault()?.Range;
        }

        public CatalogProduct DeviceModel { get; }
        public Product LoadModel { get; }
        public string Model { get; protected set; }
        public string Label { get; protected set; }
        public string Description { get; protected set; }
        public string Range { get; protected set; }
        public BusType BusType { get; }
        /// <summary>
        /// The labels of the product's categories, separated by " / ".
        /// </summary>
        public string Categories { get; protected set; } = string.Empty;
        public bool IsDeprecated { get; }
        public bool IsBusDevice => DeviceModel != null;

        /// <summary>
        /// Set by the solution products of the design catalog.
        /// </summary>
        public bool IsSolution { get; protected set; }
        public double GhostRectWidth { get; set; }
        public double GhostRectHeight { get; set; }
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public double MarginTop { get; set; }
        public double MarginBottom { get; set; }

        public bool IsVisible
        {
            get => isVisible;
            set => RaiseAndSetIfChanged(ref isVisible, value);
        }
    }
}
