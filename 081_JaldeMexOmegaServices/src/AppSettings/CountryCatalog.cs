/*
 * Restricts the shared LibraryManager catalog to the product ids allowed for one region, through a
 * lazily created singleton. The allowed ids come from an AES-encrypted JSON file that maps region
 * names to id arrays. That file is read into a static dictionary, together with a normalised
 * catalog version string. Initialize installs a filter predicate on LibraryManager and builds
 * ceiling, DIN and power views from it. ReloadCatalogFromFile replaces the instance and forces
 * that rebuild, and Dispose removes the filter. The views are LINQ Where queries, so they are
 * re-evaluated every time they are enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.AppPreferences;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Configuration.GodMode;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.Services.AppSettings
{
    public class CountryCatalog
    {
        #region Singleton

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private static CountryCatalog instance;

        /// <summary>
        /// Maps a region name, as given by RegionCode.ToString(), to its allowed product ids. It is
        /// static, so every instance shares it, and it stays null while the catalog file has never
        /// been found.
        /// </summary>
        private static Dictionary<string, string[]> countryCatalog;

        /// <summary>
        /// Normalised to three dot-separated parts by GetCatalogVersionFromString. It is "0.0.0"
        /// when the version file cannot be read or parsed, and IsCountryCatalogLoaded treats that
        /// as not loaded.
        /// </summary>
        private static string catalogVersion;

        private CountryCatalog() { }

        #endregion Singleton

        public static CountryCatalog Instance
        {
            get
            {
                // CatalogAmbient starts null, so the first Initialize call always rebuilds the
                // views, whatever region it asks for.
                if (instance == null)
                {
                    instance = new CountryCatalog { CatalogAmbient = null, CatalogPower = null, CatalogLocalization = RegionCode.Europe };
                    LoadCatalogFromFile();
                }

                return instance;
            }
        }

        public IEnumerable<CatalogProduct> CatalogAmbient { get; private set; }

        public IEnumerable<CatalogProduct> CatalogDIN { get; private set; }

        public IEnumerable<CatalogProduct> CatalogDINWithoutObsolete
        {
            get
            {
                // Keeps a product only when none of its references is deprecated. A product with
                // no references is kept, because All is true on an empty sequence.
                return this.CatalogDIN.Where(p => p.References.All(r => !r.IsDeprecated));
            }
        }

        public RegionCode CatalogLocalization { get; private set; }

        public string CatalogVersion
        {
            get { return CountryCatalog.catalogVersion; }
        }

        public IEnumerable<Product> CatalogPower { get; private set; }

        #region public methods

        /// <summary>
        /// Rebuilds only when the region changes, the views were never built, or reload is true. If
        /// the dictionary is null or has no entry for the region name, the indexer below throws
        /// before any filter is set, after CatalogLocalization has already been changed.
        /// </summary>
        public static void Initialize(RegionCode catalog = RegionCode.Europe, Boolean reload = false)
        {
            // Applying the filter to use only some defined products
            if (Instance.CatalogLocalization != catalog || Instance.CatalogAmbient == null || reload)
            {
                Instance.CatalogLocalization = catalog;
                var products = CountryCatalog.countryCatalog[Instance.CatalogLocalization.ToString()];

                logger.Info("Initialize catalog for country {0}", catalog);

                // Third-party products always pass. For example, with ids ["A","B"] for the
                // region, a product "C" that is not third-party is hidden, while a third-party
                // product with any id stays.
                Predicate<CatalogProduct> productPredicate = (prod) => prod.IsThirdParty || products.Contains(prod.Id);

                // With ShowAllCatalogProducts set, no filter is installed here, so the ambient and
                // DIN views span the whole library. CatalogPower is still limited to the region
                // ids below.
                if (!GodMode.Settings.ShowAllCatalogProducts)
                {
                    LibraryManager.SetCatalogFilter(productPredicate);
                }

                // Keeps ceiling-mounted products that are not wireless, taken from the catalog
                // after filtering.
                Instance.CatalogAmbient = LibraryManager.Catalog.Where(product => product.Mounting == Mounting.Ceiling && product.BusType != BusType.Wireless);

                logger.Info("CatalogAmbient countains {0} products", Instance.CatalogAmbient.Count());

                foreach (var catalogProduct in Instance.CatalogAmbient)
                {
                    logger.Info("\tlabel=" + catalogProduct.Model + ", model=" + catalogProduct.Model);
                }

                Instance.CatalogDIN = LibraryManager.Catalog.Where(product => product.Mounting == Mounting.DIN_Distribution);

                logger.Info("CatalogDIN countains {0} products", Instance.CatalogDIN.Count());

                // Power products are matched directly against the region ids instead of through
                // the LibraryManager filter, and third-party status plays no part here.
                Instance.CatalogPower = LibraryManager.PowerProducts.Where(p => products.Contains(p.Id));

                logger.Info("CatalogPower countains {0} products", Instance.CatalogPower.Count());
            }
        }

        public static void Dispose()
        {
            // The filter is removed before the instance is dropped. The next Instance access then
            // builds a new instance and reads the file again.
            LibraryManager.SetCatalogFilter(null);

            instance = null;
        }

        public static void ReloadCatalogFromFile(RegionCode catalog = RegionCode.Europe)
        {
            // The fresh instance is assigned before Initialize, so the rebuild runs on it. Its
            // null CatalogAmbient would force the rebuild even without reload set to true.
            instance = new CountryCatalog { CatalogAmbient = null, CatalogPower = null, CatalogLocalization = catalog };
            LoadCatalogFromFile();
            Initialize(catalog, true);
        }

        /// <summary>
        /// Returns false when the version is null or is the "0.0.0" fallback. It also returns false
        /// when accessing Instance throws, for example when decrypting or parsing the catalog file
        /// fails during the first load.
        /// </summary>
        public static Boolean IsCountryCatalogLoaded()
        {
            try
            {
                if (Instance.CatalogVersion == null || Instance.CatalogVersion == "0.0.0")
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
         
            return true;
        }

        #endregion public methods

        #region private methods

        private static void LoadCatalogFromFile()
        {
            var ConfigSettings = DIHelper.GetRequiredService<IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;
            var filePath = Path.Combine(ConfigSettings.CountryCatalogFolderPath, ConfigSettings.CountryCatalogFileName);

            // A missing file leaves countryCatalog and catalogVersion unchanged, so on a first
            // load the version stays null.
            if (!File.Exists(filePath))
            {
                return;
            }

            using (var reader = new StreamReader(filePath))
            {
                String contents = reader.ReadToEnd();

                reader.Close();

                string key = ConfigSettings.GlobalAESKey;

                // If decryption or JSON parsing fails, the exception leaves this method before
                // anything is assigned, so the previous dictionary and version stay in place.
                countryCatalog = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(AESEncrypteDecrypte.DecrypteStringWithPassword(contents, key));

                // The version file is read from the general catalog folder, not from the country
                // catalog folder.
                catalogVersion = GetCatalogVersion(Path.Combine(ConfigSettings.CatalogFolderPath, ConfigSettings.CatalogVersionFileName));
            }
        }

        private static string GetCatalogVersion(string filePath)
        {
            try
            {
                return GetCatalogVersionFromString(File.ReadAllText(filePath));
            }
            catch (Exception)
            {
                return "0.0.0";
            }
        }

        private static string GetCatalogVersionFromString(string fileText)
        {
            try
            {
                // Takes the text after the first colon, trimmed. For example, "Version: 4.2" gives
                // "4.2", which is padded to "0.4.2", and "7" becomes "0.0.7". Text without a colon
                // makes the index throw, which yields "0.0.0".
                string version = fileText.Split(':')[1].Trim();

                switch (version.Split('.').Length)
                {
                    case 1:
                        return "0.0." + version;
                    case 2:
                        return "0." + version;
                    default:
                        return version;
                }
            }
            catch (Exception)
            {
                return "0.0.0";
            }
        }

        #endregion private methods
    }
}
