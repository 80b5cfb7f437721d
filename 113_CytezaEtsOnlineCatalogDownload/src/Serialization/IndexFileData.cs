/*
 * Plain serializable records that describe a manufacturer's catalog index: a header with
 * manufacturer, language and version, then its entries, a tree of sections and market lists.
 * Sections nest through ChildSections and refer to entries both by an id list and by full entry
 * objects. Markets and sections keep per-language text as TranslationData pairs, while entries use
 * IndexFileEntryLanguageData records. The two flag enums are bit masks that can be combined, while
 * CatalogLifeType holds a single value.
 */
using System;
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.Download.Serialization
{
    [Serializable]
    public class IndexFileData
    {
        public ushort ManufacturerId { get; set; }

        public string ManufacturerName { get; set; }

        public string DefaultLanguage { get; set; }

        /// <summary>
        /// UInt64, the same type as the ulong currentVersion taken by
        /// IExportClient.HasNewerIndexFile.
        /// </summary>
        public UInt64 Version { get; set; }

        public List<IndexFileEntryData> Entries { get; set; }

        public List<IndexFileSectionData> Sections { get; set; }

        public List<MarketData> Markets { get; set; }

        public List<IndexFileMarketData> IndexFileMarkets { get; set; }

    }

    /// <summary>
    /// Serialized form of Market. The translation dictionary becomes a list of Language/Text pairs,
    /// so order is kept, but nothing here rejects a duplicate language.
    /// </summary>
    [Serializable]
    public class MarketData
    {
        public String Id { get; set; }
        public String DefaultName { get; set; }
        public List<String> CatalogIds { get; set; }
        public List<TranslationData> Translations { get; set; }
    }

    [Serializable]
    public class MarketFileData
    {
        public int Version { get; set; }
        public List<MarketData> Markets { get; set; }
    }

    [Serializable]
    public class TranslationData
    {
        public String Language { get; set; }
        public String Text { get; set; }
    }

    [Serializable]
    public class IndexFileSectionData
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string DefaultLanguage { get; set; }

        /// <summary>
        /// Each child is itself a section, so the tree can be of any depth, and a serializer's
        /// recursion limit bounds how deep it can be read.
        /// </summary>
        public List<IndexFileSectionData> ChildSections { get; set; }

        public List<string> IndexFileEntrieIds { get; set; }


        public List<IndexFileEntryData> IndexFileEntries { get; set; }

        public List<TranslationData> Translations { get; set; }

        public Int32 NonRegRelevantDataVersion { get; set; }

    }

    /// <summary>
    /// Holds one language's versions of the entry texts whose names match fields on
    /// IndexFileEntryData, plus ProductText.
    /// </summary>
    [Serializable]
    public class IndexFileEntryTranslationData
    {
        public string ProductText { get; set; }

        public string ProductDescription { get; set; }

        public string CatalogItemName { get; set; }


        public string ApplicationProgramName { get; set; }


        public string ProductAttributeColor { get; set; }


        public string ProductAttributeSeries { get; set; }

    }

    [Serializable]
    public class IndexFileEntryLanguageData
    {
        public string Language { get; set; }

        public IndexFileEntryTranslationData Translation { get; set; }
    }

    [Serializable]
    public class IndexFileEntryData
    {
        public string Id { get; set; }
        public byte[] ApplicationIdentifier { get; set; }

        public string ManufacturerName { get; set; }

        public string CatalogItemName { get; set; }

        public string ProductName { get; set; }

        public string OrderNumber { get; set; }

        public IEnumerable<string> MediumTypeIds { get; set; }

        public string ApplicationProgramName { get; set; }

        public Boolean DownloadInfoIncomplete { get; set; }

        public Boolean NoDownloadWithoutPlugin { get; set; }

        public Boolean RequiresExternalSoftware { get; set; }

        public UInt16 FingerPrint { get; set; }

        public Boolean IsRailMounted { get; set; }


        public string ProductAttributeColor { get; set; }
        
        public string ProductAttributeSeries { get; set; }

        public float WidthInMillimeter { get; set; }

        public float BusCurrent { get; set; }

        public string ProductDefaultLanguage { get; set; }

        public string ProductDescription { get; set; }

        public List<IndexFileEntryLanguageData> Translations { get; set; }

        public String SchemaVersion { get; set; }
       
        public String CatalogItemDefaultLanguage { get; set; }

        public SecurityInformation SecurityInfo { get; set; }

        public Int32 PlugInInformation { get; set; }

        public Int32 NonRegistrationRelevantDataVersion { get; set; }

        public String ReplacesVersion { get; set; }

        /// <summary>
        /// Flags value: an entry with a picture and technical documentation stores HasPicture |
        /// HasTechnicalDoc = 1 + 8 = 9, and a single bit is tested with (value &amp; flag) != 0.
        /// </summary>
        public AdditionalCatalogInformation AdditionalCatalogInfo { get; set; }

        public CatalogInfos.CatalogLifeType CatalogLifeType { get; set; }
    }

    [Flags]
    [Serializable]
    public enum AdditionalCatalogInformation
    {
        None = 0,
        HasPicture = 1,
        HasDescription = 2,
        HasComment = 4,
        HasTechnicalDoc = 8,
        IsBlocked = 16
    }

    [Serializable]
    [Flags]
    public enum SecurityInformation
    {
        None = 0,
        SupportsSecurity = 1
    }


    /// <summary>
    /// Unlike MarketData, carries a plain Languages list of strings instead of Language/Text
    /// translation pairs.
    /// </summary>
    [Serializable]
    public class IndexFileMarketData
    {
        public String DefaultName { get; set; }
        public String Id { get; set; }

        public List<String> CatalogIds { get; set; }

        public List<String> Languages { get; set; }
    }
}


namespace Cyteza.Ets.OnlineCatalog.Download.CatalogInfos
{
    /// <summary>
    /// Not a Flags enum, so an entry has exactly one of these values. 0 (Default) is what a newly
    /// created IndexFileEntryData holds.
    /// </summary>
    public enum CatalogLifeType
    {
        Default = 0,
        NewProduct = 1,
        EndOfLife = 2
    }
}
