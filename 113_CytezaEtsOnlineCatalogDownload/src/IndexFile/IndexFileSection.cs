/*
 * Forms the tree of sections in an index file. Each section has a parent link, child sections,
 * names translated by language, and a list of entry ids. The owning IndexFile holds the entries
 * themselves; a section stores only ids and resolves them lazily against that file's Entries into
 * a cached list, which the removal methods clear. The tree converts recursively to
 * IndexFileSectionData and back, and Write emits it depth-first to a BinaryWriter.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Ets.OnlineCatalog.Download.Serialization;

    public class IndexFileSection
    {
        private readonly string _id;
        private readonly string _name;
        private readonly string _defaultLanguage;
        /// <summary>
        /// Lazy cache filled by IndexFileEntries. Null means it must be rebuilt on the next read.
        /// </summary>
        private List<IndexFileEntry> _indexFileEntries;
        private readonly List<IndexFileSection> _childSections = new List<IndexFileSection>();
        private readonly IndexFileSection _parentSection;
        private readonly IDictionary<string, string> _translations;
        /// <summary>
        /// May hold the same id twice, since AddIndexFileEntry does not check for duplicates.
        /// </summary>
        private readonly List<string> _indexFileEntryIds = new List<string>();
        private readonly IndexFile _indexFile;
        private readonly int _nonRegRelevantDataVersion;

        public override string ToString()
        {
            return string.Format("'{0}' ({1}), Path={2}", Name, Id, Path);
        }

        public string Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Built from ancestor names only, nearest parent last, and never includes this section's
        /// own name. A root gives \. A section whose parent A sits under root R gives \R\A.
        /// </summary>
        public string Path
        {
            get
            {
                var sb = new StringBuilder();
                if (_parentSection == null)
                {
                    sb.Append(@"\");
                }
                else
                {
                    for (IndexFileSection s = _parentSection; s != null; s = s.ParentSection)
                    {
                        sb.Insert(0, @"\" + s.Name);
                    }
                }
                return sb.ToString();
            }
        }

        public IDictionary<string, string> Translations
        {
            get { return _translations; }
        }

        public IEnumerable<IndexFileSection> ChildSections
        {
            get { return _childSections; }
        }

        public IndexFileSection ParentSection
        {
            get { return _parentSection; }
        }

        /// <summary>
        /// Resolves ids against the index file's Entries on first read and caches the result. The
        /// order follows Entries, not the id list, and ids with no matching entry are silently
        /// dropped. Each entry costs a linear search of the id list.
        /// </summary>
        public IEnumerable<IndexFileEntry> IndexFileEntries
        {
            get
            {
                return _indexFileEntries ??
                       (_indexFileEntries =
                        new List<IndexFileEntry>(from entry in _indexFile.Entries
                                                 where _indexFileEntryIds.Contains(entry.Id)
                                                 select entry));
            }
        }

        public IndexFileSection(string id, string name, string defaultLanguage, IndexFile indexFile,
                                IndexFileSection parentSection, IDictionary<string, string> translations,
                                int nonRegRelevantDataVersion)
        {
            _id = id;
            _name = name;
            _defaultLanguage = defaultLanguage;
            _indexFile = indexFile;
            _parentSection = parentSection;
            _translations = translations;
            _nonRegRelevantDataVersion = nonRegRelevantDataVersion;
        }

        /// <summary>
        /// Returns null for both a missing and an empty language, so callers need to test only for
        /// null.
        /// </summary>
        public string DefaultLanguage
        {
            get
            {
                if (!string.IsNullOrEmpty(_defaultLanguage))
                {
                    return _defaultLanguage;
                }
                return null;
            }
        }

        /// <summary>
        /// Recursive: each child contributes its own SerializationData, so the whole subtree below
        /// this section is captured.
        /// </summary>
        public IndexFileSectionData SerializationData
        {
            get
            {
                var result = new IndexFileSectionData()
                                 {
                                     DefaultLanguage = _defaultLanguage,
                                     Id = _id,
                                     Name = _name,
                                     IndexFileEntrieIds = _indexFileEntryIds,
                                     ChildSections = new List<IndexFileSectionData>(),
                                     Translations = new List<TranslationData>(),
                                     NonRegRelevantDataVersion = NonRegRelevantDataVersion
                                 };
                foreach (IndexFileSection t in ChildSections)
                {
                    result.ChildSections.Add(t.SerializationData);
                }
                foreach (KeyValuePair<string, string> translation in Translations)
                {
                    result.Translations.Add(new TranslationData() { Language = translation.Key, Text = translation.Value });
                }
                return result;
            }
        }

        public int NonRegRelevantDataVersion
        {
            get { return _nonRegRelevantDataVersion; }
        }

        /// <summary>
        /// Only entry ids and child sections count. A section that has translations but neither of
        /// those is still empty.
        /// </summary>
        public bool Empty
        {
            get { return !_indexFileEntryIds.Any() && !_childSections.Any(); }
        }

        /// <summary>
        /// Recreates the subtree from data and passes this section as parent to each child, so
        /// parent links and Path work after loading. Duplicate translation languages make
        /// Dictionary.Add throw, and null collections in the data throw when they are enumerated.
        /// </summary>
        internal IndexFileSection(IndexFileSectionData data, IndexFile indexFile, IndexFileSection parentSection)
        {
            _id = data.Id;
            _parentSection = parentSection;
            _indexFile = indexFile;
            _name = data.Name;
            _defaultLanguage = data.DefaultLanguage;
            _translations = new Dictionary<string, string>();
            _childSections = new List<IndexFileSection>();
            _indexFileEntryIds = new List<string>();
            _nonRegRelevantDataVersion = data.NonRegRelevantDataVersion;

            foreach (string id in data.IndexFileEntrieIds)
            {
                _indexFileEntryIds.Add(id);
            }
            foreach (TranslationData translationData in data.Translations)
            {
                _translations.Add(translationData.Language, translationData.Text);
            }
            foreach (IndexFileSectionData childSectionData in data.ChildSections)
            {
                _childSections.Add(new IndexFileSection(childSectionData, _indexFile, this));
            }
        }

        /// <summary>
        /// A reader must follow this fixed order: id, name, child count, each child's whole
        /// subtree, entry id count, the ids, translation count, then language/text pairs. Strings
        /// use BinaryWriter's length-prefixed form, and counts are written as 4-byte ints.
        /// </summary>
        internal void Write(BinaryWriter writer)
        {
            writer.Write(_id);
            writer.Write(_name);
            writer.Write(_childSections.Count);
            foreach (IndexFileSection childSection in _childSections)
            {
                childSection.Write(writer);
            }
            writer.Write(_indexFileEntryIds.Count);
            foreach (string entryId in _indexFileEntryIds)
            {
                writer.Write(entryId);
            }
            writer.Write(_translations.Count);
            foreach (KeyValuePair<string, string> pair in _translations)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value);
            }
        }

        /// <summary>
        /// The new child shares this section's index file and gets this section as its parent.
        /// </summary>
        public IndexFileSection AddChildSection(string id, string name, string defaultLanguage,
                                                IDictionary<string, string> translation, int nonRegRelevantDataVersion)
        {
            IndexFileSection childSection =
                new IndexFileSection(id, name, defaultLanguage, _indexFile, this, translation, nonRegRelevantDataVersion);
            _childSections.Add(childSection);
            return childSection;
        }

        /// <summary>
        /// Removes only the first occurrence of the entry's id, and throws
        /// ArgumentOutOfRangeException when the id is absent. Clearing the cache makes
        /// IndexFileEntries recompute.
        /// </summary>
        public void RemoveIndexFileEntryFromSection(IndexFileEntry entry)
        {
            int entryIdx = _indexFileEntryIds.IndexOf(entry.Id);
            if (entryIdx < 0)
            {
                throw new ArgumentOutOfRangeException("entry");
            }
            _indexFileEntryIds.RemoveAt(entryIdx);
            _indexFileEntries = null;
        }

        /// <summary>
        /// Does nothing when the section is not a child. The removed child keeps its parent
        /// reference.
        /// </summary>
        public void RemoveChildSection(IndexFileSection childSection)
        {
            _childSections.Remove(childSection);
        }

        /// <summary>
        /// The index file is told first, then the entry's Section is set and its id recorded.
        /// IndexFileEntries can find the entry only through the index file's Entries.
        /// </summary>
        public void AddIndexFileEntry(IndexFileEntry entry)
        {
            _indexFile.InternalAddEntry(entry);
            entry.Section = this;
            _indexFileEntryIds.Add(entry.Id);
            _indexFileEntries = null;
        }

        /// <summary>
        /// ToList takes a snapshot so that ids can be removed from the list being filtered. Every
        /// occurrence is in the snapshot, so duplicated ids are all removed.
        /// </summary>
        public void RemoveDeletedIndexFileEntries(Predicate<string> existsId)
        {
            _indexFileEntryIds.Where(e => !existsId(e)).ToList().ForEach(e => _indexFileEntryIds.Remove(e));
            _indexFileEntries = null;
        }
    }
}
