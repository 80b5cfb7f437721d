/*
 * Keeps an in-memory list of markets and reads or writes it as one UTF-8 JSON document through
 * JavaScriptSerializer. Load parses the text into MarketFileData, and the data constructor turns
 * each MarketData into a Market; Save takes the opposite path through SerializationData. A market
 * is added only if its id is not already present, while the delete and edit helpers look markets
 * up by default name and act on the first match. Version passes through both directions unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Cyteza.Ets.OnlineCatalog.Download.Serialization;

namespace Cyteza.Ets.OnlineCatalog.Download.Markets
{
    public class MarketFile
    {
        private readonly List<Market> _markets = new List<Market>();

        public MarketFile() { }

        /// <summary>
        /// Rebuilds every market from data.Markets in order. data.Markets must not be null, and
        /// duplicate ids in the data are kept because this path skips the AddMarket check.
        /// </summary>
        public MarketFile(MarketFileData data)
        {
            _markets = new List<Market>();
            foreach (var market in data.Markets)
            {
                _markets.Add(new Market(market));
            }
            Version = data.Version;
        }

        public IEnumerable<Market> Markets { get { return _markets; } }

        /// <summary>
        /// Each AddMarket overload rejects an id already in the list with ArgumentException before
        /// it creates the market, so ids added this way stay unique.
        /// </summary>
        public Market AddMarket(string id, string defaultName, IDictionary<string, string> translations,
                                IList<string> catalogItems)
        {
            if(FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var newMarket = new Market(id, defaultName, translations, catalogItems);
            _markets.Add(newMarket);
            return newMarket;
        }

        /// <summary>
        /// Compares with string ==, which is ordinal and case-sensitive, so "de" and "DE" count as
        /// different ids.
        /// </summary>
        private bool FindMarketWithTheSameId(string id)
        {
            return _markets.Any(market => market.Id == id);
        }

        public Market AddMarket(string id, string defaultName, IList<string> catalogItems)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }
            var newMarket = new Market(id, defaultName, catalogItems);
            _markets.Add(newMarket);
            return newMarket;
        }

        public Market AddMarket(string id, string defaultName, IDictionary<string, string> translations)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }
            var newMarket = new Market(id, defaultName, translations);
            _markets.Add(newMarket);
            return newMarket;
        }

        public Market AddMarket(string id, string defaultName)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }
            var newMarket = new Market(id, defaultName);
            _markets.Add(newMarket);
            return newMarket;
        }

        /// <summary>
        /// Removes only the first market whose default name matches and does nothing if none does.
        /// The break right after Remove ends the foreach before the changed List enumerator would
        /// throw InvalidOperationException.
        /// </summary>
        public void DeleteMarket(string defaultName)
        {
            foreach (var market in _markets)
            {
                if (market.DefaultName == defaultName)
                {
                    _markets.Remove(market);
                    break;
                }
            }
        }

        public void AddCatalogItemToMarket(string defaultName, string catalogItem)
        {
            foreach (Market market in _markets)
            {
                if (market.DefaultName == defaultName)
                {
                    market.CatalogItems.Add(catalogItem);
                    break;
                }
            }
        }

        /// <summary>
        /// If the market still holds the Dictionary its constructor created, Add throws
        /// ArgumentException when a translation for that language identifier already exists.
        /// </summary>
        public void AddTranslationToMarket(string defaultName, string languageIdentifier, string translation)
        {
            foreach (Market market in _markets)
            {
                if (market.DefaultName == defaultName)
                {
                    market.Translations.Add(languageIdentifier, translation);
                    break;
                }
            }
        }

        public static MarketFile Load(FileInfo filename)
        {
            using (var file = new FileStream(filename.FullName, FileMode.Open, FileAccess.Read))
            {
                return Load(file);
            }
        }

        /// <summary>
        /// Reads the whole stream as UTF-8 and closes it when the reader is disposed. The
        /// serializer limits are raised so that large files and deep nesting are accepted.
        /// </summary>
        public static MarketFile Load(Stream stream)
        {
            using (var textReader = new StreamReader(stream, Encoding.UTF8))
            {
                var js = new JavaScriptSerializer{MaxJsonLength = int.MaxValue, RecursionLimit = 1024};
                var data = textReader.ReadToEnd();
                MarketFileData volumeData = js.Deserialize<MarketFileData>(data);
                return new MarketFile(volumeData);
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file and truncates it first.
        /// </summary>
        public void Save(FileInfo filename)
        {
            using (var file = new FileStream(filename.FullName, FileMode.Create, FileAccess.Write))
            {
                Save(file);
            }
        }

        /// <summary>
        /// The writer is flushed but not disposed, so the stream stays open and positioned after
        /// the JSON, and the caller closes it.
        /// </summary>
        public void Save(Stream stream)
        {
            var streamWriter = new StreamWriter(stream, Encoding.UTF8);
            var js = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 1024 };
            streamWriter.Write(js.Serialize(SerializationData));
            streamWriter.Flush();
        }

        private MarketFileData SerializationData
        {
            get
            {
                var serializationData = new MarketFileData{Markets = new List<MarketData>(), Version = Version};
                foreach (var serializationMarket in _markets)
                {
                    serializationData.Markets.Add(serializationMarket.SerializationData);
                }
                return serializationData;
            }
        }

        /// <summary>
        /// Is 0 for a file created empty; otherwise it is the value read by Load, and Save writes
        /// it back unchanged.
        /// </summary>
        public int Version { get; set; }
    }
}
