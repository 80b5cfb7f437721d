/*
 * Describes one market: an id, a default name, and two string lists holding catalogue item ids and
 * languages. It converts to and from IndexFileMarketData, copying both lists in each direction.
 * The public constructors, by contrast, keep the caller's lists themselves.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ets.OnlineCatalog.Download.Serialization;

    public class IndexFileMarket
    {
        private readonly string _defaultName;
        private readonly string _id;

        /// <summary>
        /// Debug text. For example, id MK1 with default name North and three catalogue items gives
        /// "IdxFileMarket North (MK1), cat items = 3". It throws if the catalogue list was passed
        /// as null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("IdxFileMarket {0} ({1}), cat items = {2}", _defaultName, _id, _catalogItems.Count);
        }

        public string Id
        {
            get { return _id; }
        }

        public string DefaultName
        {
            get { return _defaultName; }
        }

        public IList<string> CatalogItems
        {
            get { return _catalogItems; }
        }

        public List<string> Languages
        {
            get { return _languages; }
        }

        /// <summary>
        /// Every constructor replaces these initial lists.
        /// </summary>
        private readonly IList<string> _catalogItems = new List<string>();
        private readonly List<string> _languages = new List<string>();

        public IndexFileMarket(string id, string defaultName)
            : this(id, defaultName, new List<string>(), new List<string>())
        {
        }

        /// <summary>
        /// Stores both lists by reference, so the caller and the market see each other's changes.
        /// </summary>
        public IndexFileMarket(string id, string defaultName, IList<string> catalogItems, List<string> languages)
        {
            _id = id;
            _defaultName = defaultName;
            _catalogItems = catalogItems;
            _languages = languages;
        }

        /// <summary>
        /// ToList copies the data's sequences. A null sequence makes ToList throw
        /// ArgumentNullException.
        /// </summary>
        internal IndexFileMarket(IndexFileMarketData data)
        {
            _id = data.Id;
            _defaultName = data.DefaultName;
            _catalogItems = data.CatalogIds.ToList();
            _languages = data.Languages.ToList();
        }

        internal IndexFileMarketData SerializationData
        {
            get
            {
                var result = new IndexFileMarketData()
                                 {
                                     DefaultName = _defaultName,
                                     Id = _id,
                                     CatalogIds = CatalogItems.ToList(),
                                     Languages = Languages.ToList()
                                 };
                return result;
            }
        }
    }
}
