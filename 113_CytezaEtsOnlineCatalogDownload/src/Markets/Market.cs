/*
 * Holds one sales market: an id, a default name, a language-to-text translation map and a list of
 * catalog item ids. Each public constructor fills any collection it is not given with a new empty
 * one. The internal constructor and SerializationData convert to and from MarketData, turning the
 * dictionary into a list of TranslationData pairs and back for JSON.
 */
using System.Collections.Generic;
using Cyteza.Ets.OnlineCatalog.Download.Serialization;

namespace Cyteza.Ets.OnlineCatalog.Download.Markets
{
    public class Market
    {
        private readonly string _defaultName;
        private IDictionary<string, string> _translations;
        private IList<string> _catalogItems;
        private string _id;

        /// <summary>
        /// For a market with id "de", default name "Germany" and three catalog items this gives
        /// "Market 'Germany' (de), 3 cat items".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Market '{0}' ({1}), {2} cat items",
                                 _defaultName, _id, _catalogItems.Count);
        }

        public string Id { get { return _id; } }

        public string DefaultName { get { return _defaultName; } }

        public IDictionary<string, string> Translations { get { return _translations; } }

        public IList<string> CatalogItems { get { return _catalogItems; } }

        public Market(string id, string defaultName)
        {
            _id = id;
            _defaultName = defaultName;
            _translations = new Dictionary<string, string>();
            _catalogItems = new List<string>();
        }

        public Market(string id, string defaultName, IDictionary<string, string> translations)
        {
            _id = id;
            _defaultName = defaultName;
            _translations = translations;
            _catalogItems = new List<string>();
        }

        public Market(string id, string defaultName, IList<string> catalogItems)
        {
            _id = id;
            _defaultName = defaultName;
            _translations = new Dictionary<string, string>();
            _catalogItems = catalogItems;
        }

        /// <summary>
        /// Stores the given collections by reference, so later changes made through the caller's
        /// objects show up in this market and in its saved data.
        /// </summary>
        public Market(string id, string defaultName, IDictionary<string, string> translations, IList<string> catalogItems)
        {
            _id = id;
            _defaultName = defaultName;
            _translations = translations;
            _catalogItems = catalogItems;
        }

        /// <summary>
        /// Copies the ids and translation pairs into fresh collections. CatalogIds and Translations
        /// must be non-null, and a language that appears twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        internal Market(MarketData data)
        {
            _id = data.Id;
            _defaultName = data.DefaultName;
            _catalogItems = new List<string>();
            foreach (var catalogId in data.CatalogIds)
            {
                _catalogItems.Add(catalogId);
            }
            _translations = new Dictionary<string, string>();
            foreach (var translation in data.Translations)
            {
                _translations.Add(translation.Language, translation.Text);
            }
        }

        /// <summary>
        /// Builds a new MarketData on every read and copies the items and translations into it, so
        /// the returned object shares no collections with the market.
        /// </summary>
        internal MarketData SerializationData
        {
            get
            {
                var serializationData = new MarketData {DefaultName = _defaultName, Id = _id, CatalogIds = new List<string>(), Translations = new List<TranslationData>()};
                foreach (var catalogId in CatalogItems)
                {
                    serializationData.CatalogIds.Add(catalogId);
                }
                foreach (var keyValuePair in Translations)
                {
                    serializationData.Translations.Add(new TranslationData{Language = keyValuePair.Key, Text = keyValuePair.Value});
                }
                return serializationData;
            }
        }
    }
}
