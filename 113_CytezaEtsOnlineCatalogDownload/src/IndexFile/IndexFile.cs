/*
 * Holds a manufacturer's catalog index in memory as entries keyed by id, a tree of sections, and
 * two separate market lists, and converts it to and from the IndexFileData transfer objects that
 * JavaScriptSerializer reads and writes as UTF-8 JSON. Every save and every merge goes through
 * SerializationData, which builds a fresh transfer graph from the live objects; the data
 * constructor rebuilds live objects from such a graph. Merge combines two of these graphs and
 * constructs a new index from the result. The two filter methods edit this instance in place,
 * removing entries, pruning section trees and trimming market item lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Cyteza.Ets.OnlineCatalog.Download.Markets;
using Cyteza.Ets.OnlineCatalog.Download.Serialization;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;

namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class IndexFile
    {
	    private readonly ushort _manufacturerId;
        private readonly string _manufacturerName;
        private readonly string _defaultLanguage;
        private ulong _version;

		/// <summary>
		/// Keyed by entry id, so two entries with the same id cannot coexist; any path that adds a
		/// duplicate throws from Dictionary.Add.
		/// </summary>
		private readonly Dictionary<string, IndexFileEntry> _entries;
        private readonly List<IndexFileSection> _sections;
        private readonly List<Market> _markets;
        /// <summary>
        /// A second market collection, kept apart from _markets; both are serialized and both are
        /// filtered.
        /// </summary>
        private readonly List<IndexFileMarket> _indexFileMarkets;

        public override string ToString()
        {
            return string.Format("IdxFile v={2}, manuf {0} ({1})", this._manufacturerName, this._manufacturerId, this._version);
        }
        
        public IndexFile(IndexFileData data)
        {
			this._manufacturerId = data.ManufacturerId;
			this._manufacturerName = data.ManufacturerName;
			this._defaultLanguage = data.DefaultLanguage;
			this._version = data.Version;

            this._entries = new Dictionary<string, IndexFileEntry>();
            foreach (var dataEntry in data.Entries) {
                // A duplicate entry id in the data throws ArgumentException here, so loading or
                // merging fails as a whole.
                this._entries.Add(dataEntry.Id, new IndexFileEntry(dataEntry));
			}

            this._sections = new List<IndexFileSection>();
            foreach (var dataSection in data.Sections) {
                // Each section receives this index as its owner.
                this._sections.Add(new IndexFileSection(dataSection, this, null));
			}

            this._markets = new List<Market>();
            foreach (var dataMarket in data.Markets) {
                this._markets.Add(new Market(dataMarket));
			}

            this._indexFileMarkets = (from market in data.IndexFileMarkets
                                    select new IndexFileMarket(market)).ToList();
        }
        public IndexFile Merge(IndexFile other)
        {
            // The other file has to have the same manufacturer id (not checked here)
            // So we only update the list of entries and the list of sections.

            var thisData = this.SerializationData;
            // Each access builds a new transfer graph, so the merge below can change these objects
            // without touching either live index.
            var otherData = other.SerializationData;

            // Entries are appended, not deduplicated: an id present in both files makes the
            // constructor call below throw.
            thisData.Entries = thisData.Entries.Concat(otherData.Entries).ToList();

            // Markets, index file markets, version and manufacturer data come only from this file;
            // the other file contributes entries and sections.
            RecursivelyMergeChildSections(thisData.Sections, otherData.Sections);
            return new IndexFile(thisData);
        }

        private static void RecursivelyMergeChildSections(IList<IndexFileSectionData> sections, IEnumerable<IndexFileSectionData> otherSections)
        {
            foreach (var otherSection in otherSections)
            {
                // Sections are matched by id at each tree level. For example, if both files have a
                // top-level section "S1", their entry id lists are joined and their children are
                // merged recursively. A section "S2" found only in the other file is attached as
                // it is, with its whole subtree.
                var s = sections.FirstOrDefault(section => section.Id == otherSection.Id);
                if (s != null)
                {
                    s.IndexFileEntrieIds = s.IndexFileEntrieIds.Concat(otherSection.IndexFileEntrieIds).ToList();

                    // Null child lists are replaced with empty ones, so the recursive call can
                    // enumerate and add to both sides.
                    s.ChildSections = s.ChildSections ?? new List<IndexFileSectionData>();
                    otherSection.ChildSections = otherSection.ChildSections ?? new List<IndexFileSectionData>();
                    
                    RecursivelyMergeChildSections(s.ChildSections, otherSection.ChildSections);
                }
                else
                {
                    sections.Add(otherSection);
                }
            }
        }
        public IEnumerable<IndexFileSection> Sections { get { return this._sections; } }

        public IEnumerable<Market> Markets { get { return this._markets; } }

        public IEnumerable<IndexFileMarket> IndexFileMarkets { get { return this._indexFileMarkets; } }

	    public ushort ManufacturerId { get { return this._manufacturerId; } }
		
		public ulong Version { 
			get { return this._version; }
			set { this._version = value; }
		}
		
        public IndexFileSection AddSection(string id, string name, string defaultLanguage, IDictionary<string, string> translations, int nonRegRelevantDataVersion)
        {
            // The null argument makes this a top-level section; it is stored in _sections with
            // this index as owner.
            var section = new IndexFileSection(id, name, defaultLanguage, this, null, translations, nonRegRelevantDataVersion);
            this._sections.Add(section);
            return section;
        }

        public Market AddMarket(string id, string defaultName, IDictionary<string, string> translations, IList<string> catalogItems)
        {
            // All four AddMarket overloads reject an id that is already present with
            // ArgumentException, so market ids stay unique in this list.
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }
            var newMarket = new Market(id, defaultName, translations, catalogItems);
            this._markets.Add(newMarket);
            return newMarket;
        }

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
            this._markets.Add(newMarket);
            return newMarket;
        }

        public Market AddMarket(string id, string defaultName, IDictionary<string, string> translations)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var newMarket = new Market(id, defaultName, translations);
            this._markets.Add(newMarket);
            return newMarket;
        }

        public Market AddMarket(string id, string defaultName)
        {
            if (FindMarketWithTheSameId(id))
            {
                throw new ArgumentException("Market already exists", "id");
            }

            var newMarket = new Market(id, defaultName);
            this._markets.Add(newMarket);
            return newMarket;
        }

        public void DeleteMarket(string marketId)
        {
			foreach (var market in this._markets) {
                if (market.Id != marketId) continue;
                // Removing from the list being enumerated would make the next iteration throw, so
                // the loop stops right after the removal. An unknown id leaves the list unchanged.
                this._markets.Remove(market);
                break;
			}
			
        }

        public void DeleteAllMarkets()
        {
            this._markets.RemoveAll(any => true);
        }

        public void AddCatalogItemToMarket(string marketId, string catalogItem)
        {
            foreach (var market in this._markets)
            {
                // Only the first market with a matching id is changed, and an unknown id is
                // ignored without error; AddTranslationToMarket behaves the same way.
                if (market.Id != marketId) continue;

                market.CatalogItems.Add(catalogItem);
                break;
            }
        }

        public void AddTranslationToMarket(string marketId, string languageIdentifier, string translation)
        {
            foreach (var market in this._markets)
            {
                if (market.Id != marketId) continue;

                market.Translations.Add(languageIdentifier, translation);
                break;
            }
        }
        
        public IndexFile(ushort manufacturerId, string manufacturerName, string defaultLanguage,
                            ulong version)
		{
            this._manufacturerId = manufacturerId;
            this._manufacturerName = manufacturerName;
            this._defaultLanguage = defaultLanguage;
            _version = version;

			this._entries = new Dictionary<string, IndexFileEntry>();
			this._sections = new List<IndexFileSection>();
            this._markets = new List<Market>();
            this._indexFileMarkets = new List<IndexFileMarket>();
		}

        private void Clear()
        {
			this._entries.Clear();
            this._sections.Clear();
            this._markets.Clear();
            this._indexFileMarkets.Clear();
        }
        
        public string DefaultLanguage
		{
			get {
			    // An empty language string is reported as null, so callers only need to test for
			    // null.
			    if (!string.IsNullOrEmpty(this._defaultLanguage)) {
			        return this._defaultLanguage;
			    }

			    return null;
			}
		}
		
	    internal void InternalAddEntry(IndexFileEntry entry) {
		    this._entries.Add(entry.Id, entry);
	    }
		
	    public IEnumerable<IndexFileEntry> Entries { get { return _entries.Values; } }
		
	    public string ManufacturerName { get { return this._manufacturerName; } }
		
        #region Load/Save
		public static IndexFile Load(FileInfo filename)
		{
			using (var file = new FileStream(filename.FullName, FileMode.Open, FileAccess.Read)) {
				// The stream is disposed here through the StreamReader inside Load(Stream).
				return Load(file);
			}
		}
		
		public static IndexFile Load(Stream stream)
		{
			// Disposing the reader also closes the stream that was passed in, so the caller cannot
			// use it after Load returns.
			using (var r = new StreamReader(stream, Encoding.UTF8)) {
                // Both limits are raised above the serializer's defaults, so a large index file
                // and deeply nested section trees can be read.
                var ser = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 1024 };
                var content = r.ReadToEnd();

                var dto = ser.Deserialize<IndexFileData>(content);

                return new IndexFile(dto);
			}
		}
		
		public void Save(FileInfo filename)
		{
			// FileMode.Create overwrites an existing file and truncates it.
			using (var file = new FileStream(filename.FullName, FileMode.Create, FileAccess.Write)) {
				Save(file);
			}
		}
		
		public void Save(Stream stream)
		{
			// The writer is flushed but not disposed, which leaves the caller's stream open;
			// without the Flush the buffered JSON might never reach the stream.
			var w = new StreamWriter(stream, Encoding.UTF8);
            var ser = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 1024 };
			w.Write(ser.Serialize(this.SerializationData));
			w.Flush();
		}
        private IndexFileData SerializationData
        {
            get
            {
                var result = new IndexFileData
                {
                    DefaultLanguage = this._defaultLanguage,
                    ManufacturerId = this._manufacturerId,
                    ManufacturerName = this._manufacturerName,
                    Version = this._version,
                    Entries = new List<IndexFileEntryData>(),
                    Markets = new List<MarketData>(),
                    Sections = new List<IndexFileSectionData>(),
                    IndexFileMarkets = new List<IndexFileMarketData>()
                };

                // Entries are written in the dictionary's enumeration order, which may differ from
                // the order in the loaded file.
                foreach (var entry in this._entries.Values)
                    result.Entries.Add(entry.SerializationData);

                foreach (var section in this._sections)
                    result.Sections.Add(section.SerializationData);

                foreach (var market in this._markets)
                    result.Markets.Add(market.SerializationData);

                foreach (var indexFileMarket in this._indexFileMarkets)
                    result.IndexFileMarkets.Add(indexFileMarket.SerializationData);

                return result;
            }
		}
        #endregion

        public IEnumerable<string> GetAllCatalogItemIds()
        {
            // This is evaluated lazily, so it reflects the entries as they are when it is
            // enumerated.
            return Entries.Select(entry => entry.Id);
        }

        public IndexFileEntry GetEntryById(string id)
        {
            // An unknown id throws KeyNotFoundException, and UpdateCatalogInfo passes that
            // exception on to its caller.
            return this._entries[id];
        }

        public void AddIndexFileMarket(IndexFileMarket indexFileMarket)
        {
            this._indexFileMarkets.Add(indexFileMarket);
        }

        public void DeleteAllIndexFileMarkets()
        {
            _indexFileMarkets.RemoveAll(any => true);
        }

        public void UpdateCatalogInfo(string catalogItemId, CatalogLifeType lifeType)
        {
            GetEntryById(catalogItemId).LifeCycleType = lifeType;
        }

	    public IndexFile FilterByItemsWithPlugin() {
            // The ids collected here are the entries whose PlugInInformation is None; these are
            // the ones that are kept, and all other entries are removed. For example, with entry A
            // set to None and entry B set to any other value, this list is [A], B is removed, and
            // B's id is also removed from every section and market item list.
            var catalogItemsWithoutPlugin = Entries.Where(entry => entry.PlugInInformation == CatalogPlugInInformation.None).Select(entry => entry.Id).ToList();
	        var catItemIdsToRemove = Entries.Select(entry => entry.Id).Except(catalogItemsWithoutPlugin).ToList();

            // The instance is changed in place, and the same object is returned.
            catItemIdsToRemove.ForEach(id => _entries.Remove(id));
            Sections.ToList().ForEach(section => CleanUpSection((id => catalogItemsWithoutPlugin.Contains(id)), section));
            // Each distinct unlisted item is located with IndexOf and removed by position; the
            // ToList copies keep the lists from changing while they are being enumerated.
            Markets.ToList().ForEach(market => market.CatalogItems.Except(catalogItemsWithoutPlugin).ToList().ForEach(catalogItem => market.CatalogItems.RemoveAt(market.CatalogItems.IndexOf(catalogItem))));
            IndexFileMarkets.ToList().ForEach(market => market.CatalogItems.Except(catalogItemsWithoutPlugin).ToList().ForEach(catalogItem => market.CatalogItems.RemoveAt(market.CatalogItems.IndexOf(catalogItem))));

			return this;
		}

        public void FilterByMarket(string marketId)
        {
            var market = _markets.FirstOrDefault(m => m.Id == marketId);
            if (market != null)
            {
                this._markets.Clear();
                this._markets.Add(market);

                // Repeated catalog item ids in the chosen market make ToDictionary throw
                // ArgumentException.
                var catItemIds = market.CatalogItems.ToDictionary(c => c);
                // The keys are copied to an array first, because removing from the dictionary
                // while enumerating its live key collection would throw.
                foreach (var catId in this._entries.Keys.ToArray())
                {
                    if (!catItemIds.ContainsKey(catId))
                    {
                        this._entries.Remove(catId);
                    }
                }
                
                Sections.ToList().ForEach(section => CleanUpSection((id => catItemIds.ContainsKey(id)), section));

                // Index file markets are matched on the same id as the kept market, and every
                // other one is removed.
                this._indexFileMarkets.Where(m => m.Id != market.Id).ToList().ForEach(m => this._indexFileMarkets.Remove(m));
            }
            else
            {
                // An unknown market id empties all entries, sections and both market lists, while
                // the manufacturer data and the version stay.
                Clear();
            }
        }

        private void CleanUpSection(Predicate<string> existsId, IndexFileSection section)
        {
            section.RemoveDeletedIndexFileEntries(existsId);

            // The children are copied before recursing because RemoveChildSection changes the
            // section's collection. Children are cleaned first, so a child whose entire subtree
            // lost its entries is Empty by the time it is checked and is then removed. Top-level
            // sections are never removed here, even when they end up empty.
            var childSections = section.ChildSections.ToList();
            childSections.ForEach(s => CleanUpSection(existsId, s));
            childSections.Where(s => s.Empty).ToList().ForEach(section.RemoveChildSection);
        }
    }
}
