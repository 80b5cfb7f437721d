/*
 * An in-memory index for one manufacturer: header values plus entries keyed by id, sections,
 * markets and index file markets. Load reads UTF-8 JSON into IndexFileData and the private
 * constructor turns each data record into a model object. Save reverses this through
 * SerializationData. The header values are readonly, so a new version means a new instance.
 * Markets are changed through methods that find them by id; entries are added only through
 * InternalAddEntry.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.Download.Serialization;

using System.Web.Script.Serialization;
using System.Linq;
using System.Collections.Generic;
using Cyteza.Ets.OnlineCatalog.Download.Markets;
using System;
using System.Text;

namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class IndexFile
    {
        private readonly ushort _manufacturerId;
        private readonly string _manufacturerName;
        private readonly string _defaultLanguage;
        private readonly ulong _version;
        private readonly Dictionary<string, IndexFileEntry> _entries;
        private readonly List<IndexFileSection> _sections;
        private readonly List<Markets.Market> _markets;
        private readonly List<IndexFileMarket> _indexFileMarkets;

        /// <summary>
        /// Every collection in data must be non-null or the loops throw; a repeated entry id throws
        /// ArgumentException from the dictionary.
        /// </summary>
        private IndexFile(IndexFileData data)
        {
            _manufacturerId = data.ManufacturerId;
            _manufacturerName = data.ManufacturerName;
            _defaultLanguage = data.DefaultLanguage;
            _version = data.Version;
            _entries = new Dictionary<string, IndexFileEntry>();
            _sections = new List<IndexFileSection>();
            _markets = new List<Markets.Market>();
            foreach(var entry in data.Entries)
            {
                _entries.Add(entry.Id, new IndexFileEntry(entry));
            }
            foreach(var section in data.Sections)
            {
                // Each loaded section is given this index file and null as its third argument, as
                // AddSection does.
                _sections.Add(new IndexFileSection(section, this, null));
            }
            foreach(var market in data.Markets)
            {
                _markets.Add(new Markets.Market(market));
            }
            _indexFileMarkets = data.IndexFileMarkets.Select(market => new IndexFileMarket(market)).ToList();
        }

        public IEnumerable<IndexFileSection> Sections
        {
            get
            {
                return _sections;
            }
        }

        public IEnumerable<Markets.Market> Markets
        {
            get
            {
                return _markets;
            }
        }

        public IEnumerable<IndexFileMarket> IndexFileMarkets
        {
            get
            {
                return _indexFileMarkets;
            }
        }

        public ushort ManufacturerId
        {
            get { return _manufacturerId; }
        }

        public ulong Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Unlike the market methods, sections are not checked for duplicate ids.
        /// </summary>
        public IndexFileSection AddSection(string id, string name, string defaultLanguage, IDictionary<string,string> translations)
        {
            var section = new IndexFileSection(id, name, defaultLanguage, this, null, translations);
            _sections.Add(section);
            return section;
        }

        /// <summary>
        /// Each AddMarket overload refuses an id that is already present, using the linear scan in
        /// FindMarketWithTheSameId.
        /// </summary>
        public Markets.Market AddMarket(string id, string defaultName, IDictionary<string,string> translations, IList<string> catalogItems)
        {
            if(FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var market = new Markets.Market(id, defaultName, translations, catalogItems);
            _markets.Add(market);
            return market;
        }

        private bool FindMarketWithTheSameId(string id)
        {
            // Compares ids with string equality, which is ordinal and case-sensitive.
            return _markets.Any(market => market.Id == id);
        }

        public Markets.Market AddMarket(string id, string defaultName,IList<string> catalogItems)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var market = new Markets.Market(id, defaultName, catalogItems);
            _markets.Add(market);
            return market;
        }

        public Markets.Market AddMarket(string id, string defaultName, IDictionary<string,string> translations)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var market = new Markets.Market(id, defaultName, translations);
            _markets.Add(market);
            return market;
        }

        public Markets.Market AddMarket(string id, string defaultName)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var market = new Markets.Market(id, defaultName);
            _markets.Add(market);
            return market;
        }

        public void DeleteMarket(string marketId)
        {
            // Breaking right after Remove keeps the loop from going on over a list it has just
            // changed, which would throw InvalidOperationException; only the first match is
            // removed and an unknown id does nothing.
            foreach (var market in _markets)
            {
                if (market.Id == marketId)
                {
                    _markets.Remove(market);
                    break;
                }
            }
        }

        public void DeleteAllMarkets()
        {
            // A predicate that is always true empties the list.
            _markets.RemoveAll(any => true);
        }

        /// <summary>
        /// An unknown market id is ignored without error.
        /// </summary>
        public void AddCatalogItemToMarket(string marketId, string catalogItem)
        {
            foreach(var market in _markets)
            {
                if(market.Id == marketId)
                {
                    market.CatalogItems.Add(catalogItem);
                    break;
                }
            }
        }

        /// <summary>
        /// As above, a market id that matches no market leaves everything unchanged.
        /// </summary>
        public void AddTranslationToMarket(string marketId, string languageIdentifier, string translation)
        {
            foreach (var market in _markets)
            {
                if (market.Id == marketId)
                {
                    market.Translations.Add(languageIdentifier, translation);
                    break;
                }
            }
        }
        /// <summary>
        /// Starts with every collection empty, ready for the Add methods.
        /// </summary>
        public IndexFile(ushort manufacturerId, string manufacturerName, string defaultLanguage, ulong version)
        {
            _manufacturerId = manufacturerId;
            _manufacturerName = manufacturerName;
            _defaultLanguage = defaultLanguage;
            _version = version;
            _entries = new Dictionary<string, IndexFileEntry>();
            _sections = new List<IndexFileSection>();
            _markets = new List<Markets.Market>();
            _indexFileMarkets = new List<IndexFileMarket>();
        }

        public string DefaultLanguage
        {
            get
            {
                // An empty stored language is reported as null; the stored value is kept, so Save
                // writes it back unchanged.
                return string.IsNullOrEmpty(_defaultLanguage) ? null : _defaultLanguage;
            }
        }

        internal void InternalAddEntry(IndexFileEntry entry)
        {
            // A second entry with an existing id throws ArgumentException.
            _entries.Add(entry.Id, entry);
        }

        public IEnumerable<IndexFileEntry> Entries
        {
            get
            {
                // Dictionary value order is not guaranteed to follow insertion order.
                return _entries.Values;
            }
        }

        public string ManufacturerName
        {
            get { return _manufacturerName; }
        }

        public static IndexFile Load(FileInfo filename)
        {
            using (var inputStream = new FileStream(filename.FullName, FileMode.Open, FileAccess.Read))
            {
                return Load(inputStream);
            }
        }

        public static IndexFile Load(Stream stream)
        {
            // Disposing the reader also closes the caller's stream.
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                // The limit is 8388608 characters, 8 × 1024 × 1024; the serializer rejects longer
                // JSON.
                var serializer = new JavaScriptSerializer{ MaxJsonLength = 8388608};
                var indexFileData = serializer.Deserialize<IndexFileData>(reader.ReadToEnd());
                return new IndexFile(indexFileData);
            }
        }

        public void Save(FileInfo filename)
        {
            using (var outputStream = new FileStream(filename.FullName, FileMode.Create, FileAccess.Write))
            {
                Save(outputStream);
            }
        }

        public void Save(Stream stream)
        {
            // The writer is not disposed, so the caller's stream stays open, and Flush is needed
            // to push the buffered text out. Encoding.UTF8 writes a byte-order mark, which the
            // reader in Load accepts.
            var writer = new StreamWriter(stream, Encoding.UTF8);
            var serializer = new JavaScriptSerializer{ MaxJsonLength = 8388608};
            writer.Write(serializer.Serialize(SerializationData));
            writer.Flush();
        }


        /// <summary>
        /// Builds a fresh data snapshot on every read, so later changes to the model never touch an
        /// earlier snapshot.
        /// </summary>
        private IndexFileData SerializationData
        {
            get
            {
                var data = new IndexFileData
                               {
                                   DefaultLanguage = _defaultLanguage,
                                   ManufacturerId = _manufacturerId,
                                   ManufacturerName = _manufacturerName,
                                   Version = _version,
                                   Entries = new List<IndexFileEntryData>(),
                                   Markets = new List<MarketData>(),
                                   Sections = new List<IndexFileSectionData>(),
                                   IndexFileMarkets = new List<IndexFileMarketData>()
                               };
                foreach(var entry in _entries.Values)
                {
                    data.Entries.Add(entry.SerializationData);
                }
                foreach(var section in _sections)
                {
                    data.Sections.Add(section.SerializationData);
                }
                foreach(var market in _markets)
                {
                    data.Markets.Add(market.SerializationData);
                }
                foreach (var indexFileMarket in _indexFileMarkets)
                {
                    data.IndexFileMarkets.Add(indexFileMarket.SerializationData);
                }
                return data;
            }
        }

        public IEnumerable<string> GetAllCatalogItemIds()
        {
            // A deferred query, so entries added after the call appear when it is enumerated.
            return from entry in Entries select entry.Id;
        }

        public IndexFileEntry GetEntryById(string id)
        {
            // An unknown id throws KeyNotFoundException.
            return _entries[id];
        }

        public void AddIndexFileMarket(IndexFileMarket indexFileMarket)
        {
            // No duplicate check is made here, unlike for markets.
            _indexFileMarkets.Add(indexFileMarket);
        }

        public void DeleteAllIndexFileMarkets()
        {
            _indexFileMarkets.RemoveAll(any => true);
        }
    }
}
