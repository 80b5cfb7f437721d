/*
 * A product shown in a catalog: a bus device from the catalog (DeviceModel) or a load of the
 * power library (LoadModel), with the texts the catalog searches and filters on.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    using Toolkit;

    public class CatalogProductViewModel : NotifyPropertyChangedBase
    {
        private bool isVisible = true;
        private string smallLabel;
        private BitmapSource iconMediumSource;
        private ImageSource image;

        /// <summary>
        /// An entry that is neither a catalog product nor a load (a solution, a scene ...): the
        /// subclass fills its texts.
        /// </summary>
        protected CatalogProductViewModel()
        {
        }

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

        public CatalogProduct DeviceModel { get; protected set; }
        public Product LoadModel { get; }
        public string Model { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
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
        public bool IsThirdPartyDevice { get; protected set; }
        public bool IsScene { get; protected set; }

        /// <summary>
        /// When the entry was made (a saved solution's date).
        /// </summary>
        public string DateOfCreation { get; protected set; }

        /// <summary>
        /// The second line of the entry's caption (a description, a scene number ...).
        /// </summary>
        public string SmallLabel
        {
            get => smallLabel;
            set => RaiseAndSetIfChanged(ref smallLabel, value);
        }

        /// <summary>
        /// The entry's icon and picture, and the size the icon is shown at.
        /// </summary>
        public BitmapSource IconMediumSource
        {
            get => iconMediumSource;
            set => RaiseAndSetIfChanged(ref iconMediumSource, value);
        }

        public ImageSource Image
        {
            get => image;
            set => RaiseAndSetIfChanged(ref image, value);
        }

        public int IconDisplaySize { get; set; }

        private IProductImageHelper imageHelper;

        /// <summary>
        /// The application's product picture helper (a subclass may set the one it resolved).
        /// </summary>
        protected IProductImageHelper productImageHelper
        {
            get => imageHelper ?? DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            set => imageHelper = value;
        }
        public double GhostRectWidth { get; set; }
        public double GhostRectHeight { get; set; }
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public double MarginTop { get; set; }
        public double MarginBottom { get; set; }

        /// <summary>
        /// The products a solution holds, as text; a single product lists none.
        /// </summary>
        public virtual string ProductList => string.Empty;

        /// <summary>
        /// A solution the manufacturer ships (it cannot be deleted); only solutions can be.
        /// </summary>
        public virtual bool IsZallanex => false;

        /// <summary>
        /// Whether the edit, delete and export buttons of a solution are offered.
        /// </summary>
        public virtual bool SolutionButtonsEnabled => IsSolution;

        /// <summary>
        /// Whether the application is the integrator version (third-party devices may be edited).
        /// </summary>
        public virtual bool IsIntegrator => false;

        /// <summary>
        /// Whether the buttons of a third-party device's tool are offered.
        /// </summary>
        public virtual bool ThirdPartyToolButtonsEnabled => IsThirdPartyDevice;

        public bool IsVisible
        {
            get => isVisible;
            set => RaiseAndSetIfChanged(ref isVisible, value);
        }
    }
}
