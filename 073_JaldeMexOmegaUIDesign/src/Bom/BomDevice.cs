/*
 * Shows one installed bus device as a bill-of-materials row and lets the user narrow its catalog
 * references step by step: range, then design, then colour, then finition (a reference id). Each
 * Selected setter raises PropertyChanged, and the class's own handler then rebuilds the next list
 * and selects its first entry, so a single change cascades down the chain. When a finition is set,
 * the matching reference is written to the device, saved and its image reloaded.
 * UpdateConfiguration fills every list at once from the device's current reference, and ApplyColor
 * switches to a reference of a given colour; both run while the handler is not attached.
 */
using NLog;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.AppPreferences;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Services.AppSettings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using JaldeMex.Omega.Services;
using AppSettings = JaldeMex.Omega.AppPreferences.AppSettings;

namespace JaldeMex.Omega.UI.Design.Bom
{
    /// <summary>
    /// Classe représentant un produit (driver, entrée/sortie digitale, actionneur, affecteur)
    /// </summary>
    public class BomDevice : NotifyPropertyChangedBase
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        protected static int id = 0;

        #region Properties

        private ObservableCollection<string> rangesCollection;
        private string selectedRange;

        private ObservableCollection<string> designsCollection;
        private string selectedDesign;

        private ObservableCollection<BomDeviceColorModel> colorsCollection;
        private BomDeviceColorModel selectedColor;

        private ObservableCollection<string> finitionsCollection;
        private string selectedFinition;

        private IProductImageHelper productImageHelper;

        /// <summary>
        /// The device whose Reference is read on load and overwritten whenever a finition or colour
        /// is chosen; each change is saved at once.
        /// </summary>
        public BusDevice CoreBusObject;

        private ImageSource icon;
        public ImageSource Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }

        private string model;
        public string Model
        {
            get { return model; }
            set { model = value; OnPropertyChanged("Model"); }
        }

        public string DroppedLoadName { get; }
        public string ParentName { get; private set; }
        public string Label { get; private set; }

        public ObservableCollection<string> RangesCollection
        {
            get { return rangesCollection; }
            set
            {
                rangesCollection = value;
                OnPropertyChanged("RangesCollection");
            }
        }

        public string SelectedRange
        {
            get { return selectedRange; }
            set
            {
                // The setters have no equality check, so assigning the same value still raises
                // PropertyChanged and reruns the cascade for the next step.
                selectedRange = value;
                OnPropertyChanged("SelectedRange");
            }
        }

        public ObservableCollection<string> DesignsCollection
        {
            get { return designsCollection; }
            set
            {
                designsCollection = value;
                OnPropertyChanged("DesignsCollection");
            }
        }

        public string SelectedDesign
        {
            get { return selectedDesign; }
            set
            {
                selectedDesign = value;
                OnPropertyChanged("SelectedDesign");
            }
        }

        public ObservableCollection<BomDeviceColorModel> ColorsCollection
        {
            get { return colorsCollection; }
            set
            {
                colorsCollection = value;
                OnPropertyChanged("ColorsCollection");
            }
        }

        public BomDeviceColorModel SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                OnPropertyChanged("SelectedColor");
            }
        }

        public ObservableCollection<string> FinitionsCollection
        {
            get { return finitionsCollection; }
            set
            {
                finitionsCollection = value;
                OnPropertyChanged("FinitionsCollection");
            }
        }

        public string SelectedFinition
        {
            get { return selectedFinition; }
            set
            {
                selectedFinition = value;
                OnPropertyChanged("SelectedFinition");
            }
        }

        #endregion

        #region Constructors & Initialization

        /// <summary>
        /// Constructeur de la classe BomDevice
        /// </summary>
        public BomDevice(BusDevice bus)
        {
            // Resolved once per row and used only by UpdateIcon.
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;

            var coreProduct = bus.CatalogProduct;
            CoreBusObject = bus;
            DroppedLoadName = bus.Name;

            Model = coreProduct.Model;
            Label = LocalizationManager.Label(coreProduct);
            var domain = bus.Domain;
            if (domain != null)
            {
                // Example: a short path "Floor 1 - Kitchen" and a device named "Lamp" give "Floor
                // 1 - Kitchen - Lamp". ParentName stays null when the device has no domain.
                ParentName = domain.GetShortPath(true, " - ") + " - " + DroppedLoadName;
            }

            // Runs before the handler is attached, so the initial selection neither cascades nor
            // saves, except when a device with no reference adopts one inside UpdateConfiguration.
            UpdateConfiguration();
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Modification d'une propriété
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each case drives the next step of the chain. Because every Update method ends by
            // assigning the next Selected property, a range change ends with a new reference
            // saved.
            switch (e.PropertyName)
            {
                case "SelectedRange":
                    UpdateDesign();
                    break;
                case "SelectedDesign":
                    UpdateColors();
                    break;
                case "SelectedColor":
                    UpdateFinitions();
                    break;
                case "SelectedFinition":
                    // On définit la nouvelle référence
                    var newRef = CoreBusObject.CatalogProduct.References.FirstOrDefault(r => r.Id == SelectedFinition);
                    CoreBusObject.Reference = newRef;
                    CoreBusObject.Save();
                    UpdateIcon();
                    break;
            }
        }

        private void UpdateDesign()
        {
            // Outside Brazil the design list is not rebuilt on a range change; the current
            // SelectedDesign is kept and used to filter colours.
            if (CountryCatalog.Instance.CatalogLocalization != AppSettings.RegionCode.Brazil)
            {
                // Normal behavior - jump to UpdateColor
                UpdateColors();
                return;
            }

            // Brazil specific behavior
            var refDesigns = new ObservableCollection<string>();

            // Brazil: designs are the assortments of references in the selected range, kept
            // sorted, and selecting the first one triggers UpdateColors through the handler.
            foreach (var item in CoreBusObject.CatalogProduct.References.Where(r => r.Range == SelectedRange).Distinct().Select(r => r.Assortment))
            {
                refDesigns.AddSorted(item);
            }

            DesignsCollection = new ObservableCollection<string>(refDesigns);
            SelectedDesign = DesignsCollection.FirstOrDefault();
        }

        private void UpdateColors()
        {
            // Mise à jour des couleurs
            var refColors = new ObservableCollection<BomDeviceColorModel>();

            // Produces one colour entry per en-US key among the references that match both the
            // range and the design.
            foreach (var item in CoreBusObject.CatalogProduct.References
                                            .Where(r => r.Range == SelectedRange && r.Assortment == SelectedDesign)
                                            .Select(r => new BomDeviceColorModel(r))
                                            .DistinctBy(c => c.Key))
            {
                refColors.AddSorted(item);
            }

            // Keeps the user's colour across a range or design change when it still exists.
            // Example: white selected, new design offers white and graphite, so white stays.
            // Otherwise the first sorted colour is taken, or null if there is none.
            var previousColorKey = SelectedColor?.Key;
            ColorsCollection = new ObservableCollection<BomDeviceColorModel>(refColors);

            var modelColor = ColorsCollection.FirstOrDefault(c => c.Key == previousColorKey);
            SelectedColor = modelColor ?? ColorsCollection.FirstOrDefault();
        }

        private void UpdateFinitions()
        {
            // A null colour, meaning no references for this range and design, stops the chain
            // here, so the previous finitions and reference stay.
            if (SelectedColor == null)
            {
                return;
            }

            // Mise à jour des finitions
            var refFinitions = new ObservableCollection<string>();
            // Colours are matched on the localized value, not on the en-US key.
            foreach (var item in CoreBusObject.CatalogProduct.References.Where(r => r.Range == SelectedRange && r.Assortment == SelectedDesign && r.Color() == SelectedColor.LocValue).Distinct().Select(r => r.Id))
            {
                refFinitions.AddSorted(item);
            }

            FinitionsCollection = new ObservableCollection<string>(refFinitions);
            // Assigning the first id triggers the save in the handler.
            SelectedFinition = FinitionsCollection.FirstOrDefault();
        }

        private void UpdateIcon()
        {
            // Falls back to the product's first reference when the device has none, so an image is
            // shown whenever the product has references.
            var productRef = CoreBusObject.Reference ?? CoreBusObject.CatalogProduct.References.FirstOrDefault();
            Icon = productImageHelper.LoadImage(productRef);
        }

        /// <summary>
        /// Rebuilds all four lists from the catalog and the device's saved reference. It takes the
        /// saved range, design and colour when a reference exists, and the first sorted option
        /// otherwise. Lists are gathered locally and published at the end, so each bound collection
        /// is replaced once.
        /// </summary>
        private void UpdateConfiguration()
        {
            var refRanges = new List<string>();
            var refDesigns = new List<string>();
            var refColors = new List<BomDeviceColorModel>();
            var refFinitions = new List<string>();

            // Cleared first so that choices left from a previous reference do not filter the new
            // lists.
            SelectedRange = null;
            SelectedDesign = null;
            SelectedColor = null;

            string firstRef = string.Empty;
            var selectedReference = CoreBusObject.Reference;
            var sortedRanges = new List<string>();
            foreach (var range in CoreBusObject.CatalogProduct.References.Select(r => r.Range).Distinct())
            {
                sortedRanges.AddSorted(range);
            }
            // References are grouped by range, and only the group matching SelectedRange is
            // expanded into designs, colours and finitions.
            foreach (var rangeGroup in CoreBusObject.CatalogProduct.References.GroupBy(r => r.Range, r => r))
            {
                refRanges.AddSorted(rangeGroup.Key);
                if (firstRef == string.Empty)
                {
                    SelectedRange = selectedReference != null
                        ? selectedReference.Range
                        : sortedRanges.FirstOrDefault();
                    firstRef = SelectedRange;
                }

                if (rangeGroup.Key == SelectedRange)
                {
                    foreach (var designGroup in rangeGroup.GroupBy(r => r.Assortment, r => r))
                    {
                        refDesigns.AddSorted(designGroup.Key);
                    }
                    // With a saved reference, its design must be among the range's designs,
                    // because First throws when nothing matches; the same holds for its colour
                    // below.
                    SelectedDesign = selectedReference != null
                        ? refDesigns.First(d => d == selectedReference.Assortment)
                        : refDesigns.FirstOrDefault();

                    // An empty design matches every reference in the range.
                    foreach (var colorGroup in rangeGroup.Where(c => string.IsNullOrEmpty(SelectedDesign) || c.Assortment == SelectedDesign).GroupBy(r => r.Color(), r => r))
                    {
                        refColors.AddSorted(new BomDeviceColorModel(colorGroup.First()));
                    }
                    SelectedColor = selectedReference != null
                        ? refColors.First(c => c.LocValue == selectedReference.Color())
                        : refColors.FirstOrDefault();

                    if (SelectedColor != null)
                    {
                        // Finitions are the ids of references sharing the selected design and
                        // colour. Without a saved reference, the first match is adopted as the
                        // device's reference and saved at once.
                        foreach (var prod in rangeGroup)
                        {
                            if (prod.Assortment != SelectedDesign || prod.Color() != SelectedColor.LocValue)
                            {
                                continue;
                            }
                            if (selectedReference == null)
                            {
                                // Accepte Ref.
                                selectedReference = prod;
                                CoreBusObject.Reference = selectedReference;
                                CoreBusObject.Save();
                            }
                            refFinitions.AddSorted(prod.Id);
                        }
                        // Null when no reference matched the design and colour.
                        SelectedFinition = selectedReference?.Id;
                    }
                }
            }

            // Runs before the lists are published, using the reference that may just have been
            // adopted above.
            UpdateIcon();

            RangesCollection = new ObservableCollection<string>(refRanges);
            DesignsCollection = new ObservableCollection<string>(refDesigns);
            ColorsCollection = new ObservableCollection<BomDeviceColorModel>(refColors);
            FinitionsCollection = new ObservableCollection<string>(refFinitions);
        }

        /// <summary>
        /// Change le produit actif pour un produit de la même couleur
        /// </summary>
        /// <param name="color">Couleur vers laquelle le produit doit basculer</param>
        public void ApplyColor(BomDeviceColor color)
        {
            // colorKey is the fixed English name; it is matched against each colour model's en-US
            // Key.
            var colorKey = color.ToKey();
            var previousLocale = LocalizationManager.Locale.Current;
            // The locale is forced to en-US while colours are read and grouped, and the finally
            // block restores it on every exit, including the early returns.
            LocalizationManager.Locale.Current = "en-US";

            try
            {
                // Only copy when color changed
                if (SelectedColor?.Key != null && SelectedColor.Key.ContainsIgnoreCase(colorKey))
                {
                    return;
                }

                var refColors = from c in CoreBusObject.CatalogProduct.References
                                where c.Color() != null && c.Range == SelectedRange && c.Assortment == SelectedDesign
                                group c by new BomDeviceColorModel(c) into g
                                select g;

                var groups = refColors as IList<IGrouping<BomDeviceColorModel, ProductReference>> ?? refColors.ToList();
                if (!groups.Any())
                {
                    return;
                }

                // Takes the first colour group whose key contains the requested key, then that
                // group's first reference. When no group matches, the device is left unchanged.
                var group = groups.FirstOrDefault(c => c.Key.Key.ContainsIgnoreCase(colorKey));
                var productReference = group?.ToList().First();

                if (productReference == null)
                {
                    return;
                }
                
                // New color replace and save
                CoreBusObject.Reference = productReference;
                CoreBusObject.Save();
            }
            finally
            {
                LocalizationManager.Locale.Current = previousLocale;
            }

            // Reached only after a new reference was saved. The handler is detached while the
            // lists are rebuilt, so the Selected assignments neither rerun the cascade nor save
            // again.
            PropertyChanged -= OnPropertyChanged;
            UpdateConfiguration();
            PropertyChanged += OnPropertyChanged;
        } 
        #endregion
    }

    /// <summary>
    /// Fixed set of colours a device can be switched to; the private constructor allows no others.
    /// ToKey gives the English key used for matching, and ToString gives the localized label.
    /// </summary>
    public sealed class BomDeviceColor
    {
        public static readonly BomDeviceColor White = new BomDeviceColor("white", Design.Resources.Resources_Design.txtBomColorWhite);
        public static readonly BomDeviceColor Anthracite = new BomDeviceColor("anthracite", Design.Resources.Resources_Design.txtBomColorAnthracite);
        public static readonly BomDeviceColor Graphite = new BomDeviceColor("graphite", Design.Resources.Resources_Design.txtBomColorGraphite);
        public static readonly BomDeviceColor Aluminium = new BomDeviceColor("aluminium", Design.Resources.Resources_Design.txtBomColorAluminium);

        private readonly string localKey;
        private readonly string defaultKey;

        private BomDeviceColor(string defaultKey, string localKey)
        {
            this.defaultKey = defaultKey;
            this.localKey = localKey;
        }

        public override string ToString()
        {
            return localKey;
        }

        public string ToKey()
        {
            return defaultKey;
        }
    }

    /// <summary>
    /// Colour option built from one reference. Key is the en-US "color" localization and stays null
    /// when the reference has no en-US entry. LocValue is the reference's Color() value, shown to
    /// the user.
    /// </summary>
    public class BomDeviceColorModel : IComparable
    {
        public string Key { get; set; }
        public string LocValue { get; set; }
        public IStringComparerHelper comparerHelper;
        public BomDeviceColorModel(ProductReference productRef)
        {
            comparerHelper = DIHelper.GetRequiredService<IStringComparerHelper>() as IStringComparerHelper;

            if (productRef.Localizations.TryGetValue("en-US", out var val))
            {
                Key = val["color"];
            }

            LocValue = productRef.Color();
        }

        public override string ToString()
        {
            return LocValue;
        }

        /// <summary>
        /// Orders colours by Key using a digit-aware string comparison; obj must be a
        /// BomDeviceColorModel, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            BomDeviceColorModel comp = (BomDeviceColorModel)obj;
            return comparerHelper.CompareStringsWithDigit(Key, comp.Key);
        }
    }

    /// <inheritdoc />
    internal class BusFunctionGroupAddressComparer : IEqualityComparer<GroupAddress>
    {
        /// <summary>
        /// Two group addresses are equal when both DatapointId and Address match.
        /// </summary>
        public bool Equals(GroupAddress x, GroupAddress y)
        {
            return x.DatapointId == y.DatapointId && x.Address == y.Address;
        }

        public int GetHashCode(GroupAddress obj)
        {
            // The anonymous type hashes the same two fields, so addresses that are equal always
            // get equal hashes.
            return new { obj.DatapointId, obj.Address }.GetHashCode();
        }
    }
}
