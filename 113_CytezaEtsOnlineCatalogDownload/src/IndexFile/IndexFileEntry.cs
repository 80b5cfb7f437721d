/*
 * Holds one catalogue index entry: a flat record of a device's manufacturer, product, hardware and
 * application data, plus texts for each language. It is built either from the catalogue info
 * objects (ManufacturerInfo, ProductInfo, Hardware2ProgramInfo, ApplicationProgramInfo) or from a
 * deserialised IndexFileEntryData. SerializationData turns it back into a fresh data object.
 * IndexFileSection sets Section when it adds the entry, and AdditionalCatalogInfo and
 * LifeCycleType stay writable after construction. Every other field is fixed once a constructor
 * has run.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    using System;
    using System.Collections.Generic;
    using Ets.OnlineCatalog.Download.CatalogInfos;
    using Ets.OnlineCatalog.Download.Serialization;

    public class IndexFileEntry
    {
        /// <summary>
        /// Both constructors overwrite this field. The static fallback is initialised before any
        /// instance exists, so it can be read here even though it is declared at the end of the
        /// class.
        /// </summary>
        private readonly System.Version _schemaVersion = SReplaceMissingVersion;
        private readonly string _id;
        private readonly ApplicationIdentifier _applicationIdentifier;
        private readonly string _manufacturerName;
        private readonly string _catalogItemName;
        private readonly string _productName;
        private readonly string _orderNumber;
        /// <summary>
        /// The public constructor always gives this a list owned by the entry: a copy of the
        /// source, or an empty list when the source is null.
        /// </summary>
        private readonly IEnumerable<string> _mediumTypeIds;
        private readonly string _applicationProgramName;
        private readonly bool _downloadInfoIncomplete;
        private readonly bool _noDownloadWithoutPlugin;
        private readonly bool _requiresExternalSoftware;
        private readonly ushort _fingerPrint;
        private readonly bool _isRailMounted;
        private readonly string _productAttributeColor;
        private readonly string _productAttributeSeries;
        private readonly float _widthInMillimeter;
        private readonly float _busCurrent;
        private readonly string _productDefaultLanguage;
        private readonly string _productDescription;
        /// <summary>
        /// Back-reference to the containing section, and the one field that changes when an entry
        /// is placed. IndexFileSection.AddIndexFileEntry assigns it through the internal setter.
        /// </summary>
        private IndexFileSection _section;
        private CatalogLifeType _catalogLifeType;
        private readonly SecurityInformation _securityInfo;
        /// <summary>
        /// The public constructor only produces 0 or 1 here. It is 1 only when the application
        /// program reports a plug-in.
        /// </summary>
        private readonly int _plugInInformation;
        /// <summary>
        /// In the public constructor this becomes the higher of the catalogue's version and the
        /// application program's version, through the Math.Max below.
        /// </summary>
        private readonly int _nonRegistrationRelevantDataVersion;
        private readonly string _replacesVersions;
        private AdditionalCatalogInformation _additionalCatalogInfo;
        /// <summary>
        /// Keyed by language. The public constructor stores the caller's dictionary itself, while
        /// the data constructor builds a new one.
        /// </summary>
        private readonly IDictionary<string, Translations> _translations;
        private readonly string _catalogItemDefaultLanguage;

        public Version SchemaVersion
        {
            get { return _schemaVersion; }
        }

        public IndexFileSection Section
        {
            get { return _section; }
            // Internal, so only this assembly can re-home an entry, as
            // IndexFileSection.AddIndexFileEntry does.
            internal set { _section = value; }
        }

        public string Id
        {
            get { return _id; }
        }

        public ApplicationIdentifier ApplicationIdentifier
        {
            get { return _applicationIdentifier; }
        }

        public string ManufacturerName
        {
            get { return _manufacturerName; }
        }

        public string CatalogItemName
        {
            get { return _catalogItemName; }
        }

        public string CatalogItemDefaultLanguage
        {
            get { return _catalogItemDefaultLanguage; }
        }

        public string ProductName
        {
            get { return _productName; }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
        }

        public IEnumerable<string> MediumTypeIds
        {
            get { return _mediumTypeIds; }
        }

        public string ApplicationProgramName
        {
            get { return _applicationProgramName; }
        }

        public bool RequiresExternalSoftware
        {
            get { return _requiresExternalSoftware; }
        }

        public ushort FingerPrint
        {
            get { return _fingerPrint; }
        }

        public bool NoDownloadWithoutPlugin
        {
            get { return _noDownloadWithoutPlugin; }
        }

        public bool DownloadInfoIncomplete
        {
            get { return _downloadInfoIncomplete; }
        }

        public bool IsRailMounted
        {
            get { return _isRailMounted; }
        }

        public string ProductAttributeColor
        {
            get { return _productAttributeColor; }
        }

        public string ProductAttributeSeries
        {
            get { return _productAttributeSeries; }
        }

        public float WidthInMillimeter
        {
            get { return _widthInMillimeter; }
        }

        public float BusCurrent
        {
            get { return _busCurrent; }
        }

        public string ProductDefaultLanguage
        {
            get { return _productDefaultLanguage; }
        }

        public string ProductDescription
        {
            get { return _productDescription; }
        }

        public SecurityInformation SecurityInfo
        {
            get { return _securityInfo; }
        }

        public int PlugInInformation
        {
            get { return _plugInInformation; }
        }

        public int NonRegistrationRelevantDataVersion
        {
            get { return _nonRegistrationRelevantDataVersion; }
        }

        public string ReplacesVersions
        {
            get { return _replacesVersions; }
        }

        /// <summary>
        /// Writable after construction, unlike most fields. The public constructor starts it at
        /// None, and the data constructor takes it from the data.
        /// </summary>
        public AdditionalCatalogInformation AdditionalCatalogInfo
        {
            get { return _additionalCatalogInfo; }
            set { _additionalCatalogInfo = value; }
        }

        /// <summary>
        /// Also writable after construction. It starts at Default in the public constructor.
        /// </summary>
        public CatalogLifeType LifeCycleType
        {
            get { return _catalogLifeType; }
            set { _catalogLifeType = value; }
        }

        public IDictionary<string, Translations> Translations
        {
            get { return _translations; }
        }

        /// <summary>
        /// manufacturerInfo, productInfo and hardware2ProgramInfo are dereferenced unconditionally
        /// and must not be null. applicationProgramInfo may be null; then the program fields keep
        /// their defaults (null name, false flags, fingerprint 0). translations should not be null,
        /// because SerializationData enumerates it.
        /// </summary>
        public IndexFileEntry(string id, ManufacturerInfo manufacturerInfo, Hardware2ProgramInfo hardware2ProgramInfo,
                              ApplicationProgramInfo applicationProgramInfo, string catalogItemName,
                              int catalogNonRegistrationRelevantDataVersion, ProductInfo productInfo,
                              IDictionary<string, Translations> translations, Version schemaVersion,
                              string catalogItemDefaultLanguage)
        {
            _id = id;
            _schemaVersion = schemaVersion;

            _catalogItemDefaultLanguage = catalogItemDefaultLanguage;

            // Defaults for the values that depend on the application. The block further down
            // overwrites them only when applicationProgramInfo is present.
            _securityInfo = SecurityInformation.None;
            _plugInInformation = 0;

            _nonRegistrationRelevantDataVersion = catalogNonRegistrationRelevantDataVersion;

            _replacesVersions = null;

            _additionalCatalogInfo = AdditionalCatalogInformation.None;

            _catalogLifeType = CatalogLifeType.Default;

            // Without an application program, the identifier still carries the manufacturer id,
            // with application number and version both 0.
            if (applicationProgramInfo == null)
            {
                _applicationIdentifier = new ApplicationIdentifier(manufacturerInfo.Id, 0, 0);
            }
            else
            {
                _applicationIdentifier = new ApplicationIdentifier(manufacturerInfo.Id,
                                                                   applicationProgramInfo.ApplicationNumber,
                                                                   applicationProgramInfo.Version);
            }
            _manufacturerName = manufacturerInfo.Name;
            _catalogItemName = catalogItemName;
            _productName = productInfo.ProductName;
            _orderNumber = productInfo.OrderNumber;
            _isRailMounted = productInfo.RailMounted;
            _productAttributeColor = productInfo.AttributesColor;
            _productAttributeSeries = productInfo.AttributesSeries;
            _widthInMillimeter = productInfo.WidthInMillimeter;
            _productDefaultLanguage = productInfo.DefaultLanguage;
            _productDescription = productInfo.ProductDescription;

            // Copied into a new list so that later changes to the source collection do not reach
            // this entry. A null source becomes an empty list rather than null.
            _mediumTypeIds = hardware2ProgramInfo.MediumTypeIds != null
                                 ? new List<string>(hardware2ProgramInfo.MediumTypeIds)
                                 : new List<string>();

            _busCurrent = hardware2ProgramInfo.BusCurrent;
            _noDownloadWithoutPlugin = hardware2ProgramInfo.NoDownloadWithoutPlugin;

            if (applicationProgramInfo != null)
            {
                _applicationProgramName = applicationProgramInfo.Name;
                _requiresExternalSoftware = applicationProgramInfo.RequiresExternalSoftware;
                _fingerPrint = applicationProgramInfo.FingerPrint;
                _downloadInfoIncomplete = applicationProgramInfo.DownloadInfoIncomplete;
                _replacesVersions = applicationProgramInfo.ReplacesVersions;
                // Keeps the larger of the two versions. For example, catalogue 3 and application 5
                // give 5, and catalogue 7 and application 5 give 7.
                _nonRegistrationRelevantDataVersion = Math.Max(_nonRegistrationRelevantDataVersion,
                                                               applicationProgramInfo.NonRegRelevantDataVersion);
                // Only two outcomes are produced here: SupportsSecurity when the program supports security,
                // otherwise None.
                _securityInfo = applicationProgramInfo.SupportsSecurity
                                    ? SecurityInformation.SupportsSecurity
                                    : SecurityInformation.None;
                _plugInInformation = applicationProgramInfo.HasPlugIn ? 1 : 0;
            }

            _translations = translations;
        }

        /// <summary>
        /// Rebuilds an entry from its serialised form field by field. Section stays null here,
        /// because SerializationData does not write it.
        /// </summary>
        internal IndexFileEntry(IndexFileEntryData data)
        {
            _id = data.Id;
            // The identifier travels as bytes. SerializationData produces them with AsBytes, and
            // they are turned back into an object here.
            _applicationIdentifier = ApplicationIdentifier.FromByteArray(data.ApplicationIdentifier);
            _manufacturerName = data.ManufacturerName;
            _catalogItemName = data.CatalogItemName;
            _productName = data.ProductName;
            _orderNumber = data.OrderNumber;
            _isRailMounted = data.IsRailMounted;
            _productAttributeColor = data.ProductAttributeColor;
            _productAttributeSeries = data.ProductAttributeSeries;
            _widthInMillimeter = data.WidthInMillimeter;
            _productDefaultLanguage = data.ProductDefaultLanguage;
            _productDescription = data.ProductDescription;
            _mediumTypeIds = data.MediumTypeIds;
            _busCurrent = data.BusCurrent;
            _noDownloadWithoutPlugin = data.NoDownloadWithoutPlugin;
            _applicationProgramName = data.ApplicationProgramName;
            _requiresExternalSoftware = data.RequiresExternalSoftware;
            _fingerPrint = data.FingerPrint;
            _downloadInfoIncomplete = data.DownloadInfoIncomplete;
            // A null or empty version string falls back to 1.1, so an entry whose version was null
            // when serialised reads back as 1.1. Any other text must parse as a Version, or
            // Version.Parse throws.
            _schemaVersion = string.IsNullOrEmpty(data.SchemaVersion) ? SReplaceMissingVersion : Version.Parse(data.SchemaVersion);
            _catalogItemDefaultLanguage = data.CatalogItemDefaultLanguage;
            _securityInfo = data.SecurityInfo;
            _plugInInformation = data.PlugInInformation;
            _nonRegistrationRelevantDataVersion = data.NonRegistrationRelevantDataVersion;
            _replacesVersions = data.ReplacesVersion;
            _additionalCatalogInfo = data.AdditionalCatalogInfo;
            _catalogLifeType = data.CatalogLifeType;

            // Translations are rebuilt in a new dictionary keyed by language. Two items with the
            // same language make Dictionary.Add throw ArgumentException.
            _translations = new Dictionary<string, Translations>();
            foreach (IndexFileEntryLanguageData t in data.Translations)
            {
                _translations.Add(t.Language, new Translations(t.Translation));
            }
        }

        /// <summary>
        /// Builds a new data object on every read. The dictionary of translations is flattened into
        /// a list of language/translation pairs.
        /// </summary>
        internal IndexFileEntryData SerializationData
        {
            get
            {
                var result = new IndexFileEntryData()
                                 {
                                     ApplicationIdentifier = _applicationIdentifier.AsBytes,
                                     ApplicationProgramName = _applicationProgramName,
                                     OrderNumber = _orderNumber,
                                     ManufacturerName = _manufacturerName,
                                     IsRailMounted = _isRailMounted,
                                     ProductDescription = _productDescription,
                                     NoDownloadWithoutPlugin = _noDownloadWithoutPlugin,
                                     ProductName = _productName,
                                     CatalogItemName = _catalogItemName,
                                     RequiresExternalSoftware = _requiresExternalSoftware,
                                     BusCurrent = _busCurrent,
                                     FingerPrint = _fingerPrint,
                                     DownloadInfoIncomplete = _downloadInfoIncomplete,
                                     ProductAttributeColor = _productAttributeColor,
                                     ProductAttributeSeries = _productAttributeSeries,
                                     Id = _id,
                                     SchemaVersion = _schemaVersion != null ? _schemaVersion.ToString() : null,
                                     ProductDefaultLanguage = _productDefaultLanguage,
                                     WidthInMillimeter = _widthInMillimeter,
                                     MediumTypeIds = _mediumTypeIds,
                                     Translations = new List<IndexFileEntryLanguageData>(),
                                     CatalogItemDefaultLanguage = _catalogItemDefaultLanguage,
                                     SecurityInfo = _securityInfo,
                                     PlugInInformation = _plugInInformation,
                                     NonRegistrationRelevantDataVersion = _nonRegistrationRelevantDataVersion,
                                     ReplacesVersion = _replacesVersions,
                                     AdditionalCatalogInfo = _additionalCatalogInfo,
                                     CatalogLifeType = _catalogLifeType
                                 };
                // Each dictionary pair becomes one IndexFileEntryLanguageData, in enumeration
                // order. Its six texts are copied into a new IndexFileEntryTranslationData instead
                // of reusing the wrapped data object.
                foreach (KeyValuePair<string, Translations> translation in _translations)
                {
                    result.Translations.Add(new IndexFileEntryLanguageData()
                                                {
                                                    Language = translation.Key,
                                                    Translation = new IndexFileEntryTranslationData()
                                                                                           {
                                                                                               ApplicationProgramName =
                                                                                                   translation.Value.ApplicationProgramName,
                                                                                               CatalogItemName =
                                                                                                   translation.Value.CatalogItemName,
                                                                                               ProductAttributeColor =
                                                                                                   translation.Value.ProductAttributeColor,
                                                                                               ProductAttributeSeries =
                                                                                                   translation.Value.ProductAttributeSeries,
                                                                                               ProductDescription =
                                                                                                   translation.Value.ProductDescription,
                                                                                               ProductText =
                                                                                                   translation.Value.
                                                                                                   ProductText
                                                                                           }
                                                });
                }

                return result;
            }
        }

        /// <summary>
        /// Version assumed when none was recorded. The field initializer uses it, and so does the
        /// data constructor for a null or empty string.
        /// </summary>
        private static readonly Version SReplaceMissingVersion = new Version(1,1);
    }
}
