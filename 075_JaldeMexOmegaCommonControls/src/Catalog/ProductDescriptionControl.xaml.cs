/*
 * Fills a set of display properties from one catalog product so the view can bind to them. When
 * the control is loaded, UpdateProduct reads Product and writes the label, model, description,
 * manufacturer, image, colour text, range text, category text and app version into private
 * dependency properties. No property-changed callback is registered for Product, so a new value is
 * only shown at the next Loaded event. Text fields that end up empty are shown as "-". The image
 * comes from an IProductImageHelper taken from DIHelper in the constructor, so that service has to
 * be available before the control is created.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products.SMode;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    /// <summary>
    /// Interaction logic for ProductDescriptionControl.xaml
    /// </summary>
    public partial class ProductDescriptionControl : UserControl
    {
        /// <summary>
        /// The only public input of the control; every other property below is derived from it in
        /// UpdateProduct.
        /// </summary>
        public static readonly DependencyProperty ProductProperty = DependencyProperty.Register(nameof(Product), typeof(CatalogProduct), typeof(ProductDescriptionControl));
        /// <summary>
        /// The derived values are dependency properties, so bindings on them are notified each time
        /// UpdateProduct writes a new value.
        /// </summary>
        private static readonly DependencyProperty LabelProperty = DependencyProperty.Register(nameof(Label), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty ModelProperty = DependencyProperty.Register(nameof(Model), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty ManufacturerProperty = DependencyProperty.Register(nameof(Manufacturer), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty ImageProperty = DependencyProperty.Register(nameof(Image), typeof(BitmapImage), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty ColorsProperty = DependencyProperty.Register(nameof(Colors), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty CategoriesProperty = DependencyProperty.Register(nameof(Categories), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty RangeProperty = DependencyProperty.Register(nameof(Range), typeof(string), typeof(ProductDescriptionControl));
        private static readonly DependencyProperty AppVersionProperty = DependencyProperty.Register(nameof(AppVersion), typeof(string), typeof(ProductDescriptionControl));

        private IProductImageHelper productImageHelper;

        public CatalogProduct Product
        {
            get { return (CatalogProduct)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }

        private string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        private string Model
        {
            get { return (string)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        private string Manufacturer
        {
            get { return (string)GetValue(ManufacturerProperty); }
            set { SetValue(ManufacturerProperty, value); }
        }

        private BitmapImage Image
        {
            get { return (BitmapImage)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        private string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        private string Colors
        {
            get { return (string)GetValue(ColorsProperty); }
            set { SetValue(ColorsProperty, value); }
        }

        private string Categories
        {
            get { return (string)GetValue(CategoriesProperty); }
            set { SetValue(CategoriesProperty, value); }
        }

        private string Range
        {
            get { return (string)GetValue(RangeProperty); }
            set { SetValue(RangeProperty, value); }
        }

        private string AppVersion
        {
            get { return (string)GetValue(AppVersionProperty); }
            set { SetValue(AppVersionProperty, value); }
        }

        public ProductDescriptionControl()
        {
            InitializeComponent();

            // Resolved once per control instance and reused by LoadImage for every update.
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;

            // Runs on every Loaded event, so the display is rebuilt each time the control enters
            // the visual tree, using whatever Product holds at that moment.
            Loaded += (o, e) => UpdateProduct();
        }

        private void UpdateProduct()
        {
            // With no product, the derived properties keep the values they already had.
            if (Product == null)
                return;

            Label = LocalizationManager.Label(Product);
            Model = Product.Model;
            Description = LocalizationManager.Description(Product);
            // The manufacturer is taken from the first reference only; First throws if References
            // is empty.
            Manufacturer = Product.References?.First().Manufacturer;
            Image = LoadImage(Product);
            UpdateColorsRange();
            UpdateCategories();

            // Only products whose Extension is an SModeCatalogEntry carry an app version; all
            // others show "-".
            if (Product.Extension is SModeCatalogEntry entry)
                AppVersion = entry.AppVersion;
            else
                AppVersion = "-";
        }

        /// <summary>
        /// Prefers the reference flagged IsTemplate and falls back to the first one, so First
        /// throws when the product has no references at all.
        /// </summary>
        private BitmapImage LoadImage(CatalogProduct device)
        {
            // Check if the device has a template reference.
            var templateReference = device.References.FirstOrDefault(r => r.IsTemplate);
            // If no template reference is found, use the first reference.
            templateReference = templateReference ?? device.References.First();
            // Load the image using the product image helper.
            return productImageHelper.LoadImage(templateReference);
        }

        /// <summary>
        /// Builds two texts from the references sorted by Range: Colors groups models by range, one
        /// range per line, and Range lists the distinct ranges joined by " / ". A new range starts
        /// a line "Range : ", and later references of the same range are appended after ", ". For
        /// example, references A (range R1, White), B (R1, Black) and C (R2, White) give "R1 : A
        /// (White), B (Black)\nR2 : C (White)" and "R1 / R2".
        /// </summary>
        private void UpdateColorsRange()
        {
            string colorLabel = string.Empty;
            string rangeLabel = string.Empty;
            var ranges = new System.Collections.Generic.List<string>();

            // OrderBy is stable, so references of the same range keep their original order;
            // references with a null range sort first.
            System.Collections.Generic.List<Welsaria.Omega.Core.Library.Products.ProductReference> sortedReferences = Product.References.OrderBy(o => o.Range).ToList();
            string lastRange = string.Empty;
            foreach (var reference in sortedReferences)
            {
                // A reference with a null range never starts a group: it is appended to the
                // current line after a comma, or starts the text if nothing was written yet.
                if (reference.Range != null && reference.Range != lastRange)
                {
                    lastRange = reference.Range;
                    if (string.Empty == colorLabel)
                        colorLabel += lastRange + " : ";
                    else
                        colorLabel += "\n" + lastRange + " : ";
                }
                else if (string.Empty != colorLabel)
                    colorLabel += ", ";

                colorLabel += reference.Model;
                if (LocalizationManager.Color(reference) != null)
                    colorLabel += " (" + LocalizationManager.Color(reference).Trim() + ")";

                if (reference.Range != null)
                {
                    // Keeps the first-seen order, which after sorting is alphabetical, and skips
                    // duplicates.
                    if (!ranges.Contains(reference.Range))
                        ranges.Add(reference.Range);
                }
            }
            foreach (var range in ranges)
            {
                if (rangeLabel != string.Empty)
                    rangeLabel += " / ";

                rangeLabel += range;
            }
            // Empty results are shown as "-" rather than left blank.
            Colors = colorLabel == string.Empty ? "-" : colorLabel;
            Range = rangeLabel == string.Empty ? "-" : rangeLabel;
        }

        /// <summary>
        /// Maps each category id of the product to its label from LibraryManager.Categories, in the
        /// product's own order, joined by " / "; ids with no matching category are skipped. For
        /// example, ids [c1, x, c2] where x is unknown give "Label1 / Label2", and no known id at
        /// all gives "-".
        /// </summary>
        private void UpdateCategories()
        {
            var categories = Welsaria.Omega.Core.Library.Catalog.LibraryManager.Categories;
            var productCategories = Product.Categories;

            string label = string.Empty;

            foreach (var productCat in productCategories)
            {
                if (categories.FirstOrDefault(c => c.Id == productCat) != null)
                {
                    if (string.Empty != label)
                        label += " / ";

                    label += categories.FirstOrDefault(c => c.Id == productCat)?.Label();
                }
            }

            Categories = label == string.Empty ? "-" : label;
        }

    }
}
