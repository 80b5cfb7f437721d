/*
 * Keeps an in-memory index of symbol identifiers and their category assignments per symbol scope,
 * loaded from and saved to a SymbolCategories.xml file in a scope folder. ReadCategories streams
 * the icon elements of that file, parses each categories attribute with ParseCategories and
 * records the result through ProcessSymbol into two maps that Initialize always creates together:
 * symbol id to category entities, and master category to the set of subcategory names seen. Join,
 * AddRange, SetSymbolCategories and the removal methods edit only the symbol map, while the
 * per-scope category queries read the second map, so it reflects only what was read from files.
 * WriteCategories writes one scope's symbol map back to XML under basePath, using CategoryAsString
 * as the inverse of ParseCategories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Selsatia.Common.Core.Extension;

namespace de.cyteza.config_lib.Addons.Symbol
{
    public sealed class SymbolCategoriesModel
    {
        /// <summary>
        /// File name that ReadCategories looks for in a scope folder and that WriteCategories
        /// writes.
        /// </summary>
        public const string CategoryFile = "SymbolCategories.xml";
        /// <summary>
        /// Written as the default xmlns of the root icons element; ReadCategories matches elements
        /// by name only and does not check it.
        /// </summary>
        public const string XmlNamespace = "http://www.symbols.example/xml/qc";

        /// <summary>
        /// Grammar checked only when validation is requested: one or more groups, optionally
        /// separated by semicolons, each a master name from the fixed list, optionally followed by
        /// a colon and comma-separated subcategory names of at least two word characters that start
        /// with an uppercase letter and do not begin with All. Lights:Ceiling,Wall;Status matches,
        /// while Lights:all fails on the lowercase letter.
        /// </summary>
        private const string CategoriesPattern = @"^(;?(None|Alarm|Building|Device|General|HeatingAirCondition|Household|Lights|Misc|Multimedia|Notifications|Outside|Status|Switch|Weather|WindowCovering)(:(?!All)[A-Z]\w+(,(?!All)[A-Z]\w+)*)?)+$";

        /// <summary>
        /// Every value of SymbolCategory, filled once in the constructor; the parameterless
        /// GetCategories hands out this same array instance, so changes made by a caller are seen
        /// by all later callers.
        /// </summary>
        private SymbolCategory[] categoriesArray;

        /// <summary>
        /// Gets potential categories based on symbol scopes.
        /// <para>symbol-scope [ category [ sub-categories ] ]</para>
        /// </summary>
        private IDictionary<SymbolScope, IDictionary<SymbolCategory, HashSet<string>>> categories;

        /// <summary>
        /// Gets the symbols and their categories.
        /// <para>symbol-scope [ symbol [ categories mapped to enum ] ]</para>
        /// </summary>
        private IDictionary<SymbolScope, IDictionary<string, SymbolCategoryEntity[]>> symbols;

        /// <summary>
        /// Root folder under which WriteCategories places the per-scope subfolder; reading does not
        /// use it.
        /// </summary>
        private string basePath;

        /// <summary>
        /// Starts both outer maps with room for one scope.
        /// </summary>
        public SymbolCategoriesModel(string basePath)
            : this(basePath, 1)
        {
        }

        /// <summary>
        /// capacity only sizes the two outer dictionaries keyed by scope; they grow as more scopes
        /// are initialised.
        /// </summary>
        public SymbolCategoriesModel(string basePath, int capacity)
        {
            this.basePath = basePath;
            this.symbols = new Dictionary<SymbolScope, IDictionary<string, SymbolCategoryEntity[]>>(capacity);
            this.categories = new Dictionary<SymbolScope, IDictionary<SymbolCategory, HashSet<string>>>(capacity);
            this.categoriesArray = (SymbolCategory[])Enum.GetValues(typeof(SymbolCategory));
        }

        private IDictionary<SymbolScope, IDictionary<SymbolCategory, System.Collections.Generic.HashSet<string>>> Categories
        {
            get { return categories; }
        }

        private IDictionary<SymbolScope, IDictionary<string, SymbolCategoryEntity[]>> Symbols
        {
            get { return symbols; }
        }

        internal string BasePath
        {
            get { return basePath; }
        }

        /// <summary>
        /// Returns true exactly when the file exists, even if no icon element in it is usable. A
        /// scope of None is replaced by the scope named by the folder's last segment, so reading a
        /// folder named menu fills the Menu scope. With validate set, a categories attribute that
        /// fails the pattern is only logged and the symbol is still parsed and stored.
        /// </summary>
        public bool ReadCategories(string directory, SymbolScope scope = SymbolScope.None, bool validate = false)
        {
            var hasCategories = false;
            var catFile = System.IO.Path.Combine(directory, CategoryFile);

            // The assignment makes the existence test both the guard and the return value.
            if (hasCategories = System.IO.File.Exists(catFile))
            {
                if (scope == SymbolScope.None)
                {
                    scope = ConvertToScope(directory);
                }
                // Must precede ProcessSymbol, which indexes symbols[scope] and categories[scope]
                // directly; a scope that already exists keeps its entries, so a second read adds
                // to them.
                Initialize(scope);

                using (var reader = XmlReader.Create(catFile))
                {
                    // MoveToContent stops on the root element and Read then moves past it, so only
                    // descendant icon elements, at any depth, are examined.
                    reader.MoveToContent();
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            var element = reader.Name;
                            if (element == "icon")
                            {
                                var id = reader.GetAttribute("id");
                                // GetAttribute gives null when the attribute is absent;
                                // ParseCategories then returns null and the symbol is stored with
                                // null categories.
                                var cat = reader.GetAttribute("categories");
                                if (!string.IsNullOrEmpty(id))
                                {
                                    if (validate)
                                    {
                                        ValidateCategories(cat);
                                    }
                                    var casted = ParseCategories(cat);
                                    ProcessSymbol(scope, id, casted);
                                }
                                else
                                {
                                    // An icon without an id is logged and skipped; reading
                                    // continues with the next element.
                                    CLog.Error.Log("Missing symbol identifier [id].");
                                }
                            }
                        }
                    }
                }
            }

            return hasCategories;
        }

        /// <summary>
        /// Creates both inner maps for a scope on first use; testing symbols alone relies on the
        /// two maps always gaining a scope together.
        /// </summary>
        private void Initialize(SymbolScope scope)
        {
            if (!symbols.ContainsKey(scope))
            {
                symbols[scope] = new Dictionary<string, SymbolCategoryEntity[]>();
                categories[scope] = new Dictionary<SymbolCategory, HashSet<string>>();
            }
        }

        private static void ValidateCategories(string cats)
        {
            // Null is turned into an empty string, which the pattern rejects because it needs at
            // least one group, so a missing attribute is logged as invalid when validating.
            var valid = Regex.IsMatch(cats ?? string.Empty, CategoriesPattern, RegexOptions.Compiled);

            if (!valid)
            {
                CLog.Error.Log(string.Format("Categories [{0}] invalid.", cats));
            }
        }

        /// <summary>
        /// Stores the parsed entities under id and adds each master category with its subcategory
        /// names to the scope's category index. A duplicate id makes Add throw; the error is
        /// logged, the first entry is kept, and the duplicate's categories are still merged into
        /// the index. Null categories add nothing to the index.
        /// </summary>
        private void ProcessSymbol(SymbolScope scope, string id, SymbolCategoryEntity[] categories)
        {
            try
            {
                symbols[scope].Add(id, categories);
            }
            catch (Exception)
            {
                CLog.Error.Log("Can't add Symbol (maybe duplicated) " + id + " / " + categories);
            }
            foreach (var entity in categories ?? new SymbolCategoryEntity[0])
            {
                // A master with no subcategories still gets an empty set, so GetCategories(scope)
                // lists it.
                if (!this.categories[scope].ContainsKey(entity.Master))
                {
                    this.categories[scope].Add(entity.Master, new HashSet<string>());
                }
                var subs = entity.SubCategories;
                if (subs != null)
                {
                    foreach (var sub in subs)
                    {
                        // The set drops subcategory names repeated across symbols.
                        this.categories[scope][entity.Master].Add(sub);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a categories attribute into one entity per semicolon-separated group; null or
        /// empty input yields null. For Lights:Ceiling,Wall;Status the result is Lights with
        /// subcategories Ceiling and Wall, then Status with null subcategories. Text after a second
        /// colon in a group is ignored, and a trailing semicolon adds an entity for the empty
        /// group.
        /// </summary>
        public static SymbolCategoryEntity[] ParseCategories(string cat)
        {
            SymbolCategoryEntity[] entities = null;

            if (!string.IsNullOrEmpty(cat))
            {
                var categories = default(string[]);
                categories = cat.Split(';');
                if (categories != null)
                {
                    entities = new SymbolCategoryEntity[categories.Length];
                    var split = default(string[]);
                    for (int i = 0; i < categories.Length; i++)
                    {
                        split = categories[i].Split(':');
                        var team = SymbolCategory.None;
                        var sub = default(string[]);
                        // The result of TryParse is ignored; on failure the out value is
                        // default(SymbolCategory), not necessarily the None set above. Matching is
                        // case-sensitive and also accepts numeric text.
                        Enum.TryParse(split[0], out team);
                        if (split.Length > 1)
                        {
                            sub = split[1].Split(',');
                        }
                        entities[i] = new SymbolCategoryEntity(team, sub);
                    }
                }
            }
            return entities;
        }

        /// <summary>
        /// Splits like ParseCategories but keeps only the master name of each group and drops
        /// subcategories. A group whose name fails to parse leaves its slot at the enum's default
        /// value, so the array length always equals the number of groups.
        /// </summary>
        public static SymbolCategory[] ParseMasterCategories(string cat)
        {
            SymbolCategory[] result = null;
            if (!string.IsNullOrEmpty(cat))
            {
                var temp = cat.Split(';');
                if (temp != null)
                {
                    result = new SymbolCategory[temp.Length];
                    for (int i = 0; i < temp.Length; i++)
                    {
                        var category = SymbolCategory.None;
                        if (Enum.TryParse(temp[i].Split(':')[0], out category))
                        {
                            result[i] = category;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Overwrites basePath\&lt;scope in lowercase&gt;\SymbolCategories.xml with one icon
        /// element per symbol of the scope. The scope must already have been read or added,
        /// otherwise the symbols[scope] lookup throws, and the target folder must already exist.
        /// </summary>
        public void WriteCategories(SymbolScope scope)
        {
            using (var writer = new XmlTextWriter(System.IO.Path.Combine(basePath, scope.ToString().ToLower(), CategoryFile), Encoding.UTF8))
            {
                writer.Namespaces = true;
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("icons");
                writer.WriteAttributeString("xmlns", XmlNamespace);
                foreach (var symbol in symbols[scope])
                {
                    writer.WriteStartElement("icon");
                    writer.WriteAttributeString("id", symbol.Key);
                    // Null categories are written as an empty attribute, which ParseCategories
                    // reads back as null.
                    writer.WriteAttributeString("categories", CategoryAsString(symbol.Value));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Parses the last path segment ignoring case; for C:\data\preview\menu the name menu gives
        /// SymbolScope.Menu. An unknown name leaves default(SymbolScope).
        /// </summary>
        public static SymbolScope ConvertToScope(string directory)
        {
            var dir = new DirectoryInfo(directory);
            var scope = SymbolScope.None;
            Enum.TryParse(dir.Name, true, out scope);
            return scope;
        }

        public SymbolCategory[] GetCategories()
        {
            return categoriesArray;
        }

        /// <summary>
        /// Lists only masters recorded through ReadCategories for that scope; a scope never
        /// initialised yields an empty array.
        /// </summary>
        public SymbolCategory[] GetCategories(SymbolScope scope)
        {
            if (!categories.ContainsKey(scope) || categories[scope] == null)
            {
                return new SymbolCategory[0];
            }
            return categories[scope].Keys.ToArray();
        }

        /// <summary>
        /// An unrecorded scope or master yields an empty array; the order of the names follows the
        /// HashSet and is not defined.
        /// </summary>
        public string[] GetSubCategories(SymbolScope scope, SymbolCategory category)
        {
            if (!categories.ContainsKey(scope)
                || !categories[scope].ContainsKey(category))
            {
                return new string[0];
            }
            return categories[scope][category].ToArray();
        }

        /// <summary>
        /// An unknown scope or identifier returns SymbolCategoryEntity.DefaultCategories rather
        /// than null; a symbol stored with null categories returns null.
        /// </summary>
        public SymbolCategoryEntity[] GetSymbolCategories(SymbolScope scope, string identifier)
        {
            SymbolCategoryEntity[] entity = null;
            if (!symbols.ContainsKey(scope)
                || symbols[scope] == null
                || !symbols[scope].TryGetValue(identifier, out entity))
            {
                return SymbolCategoryEntity.DefaultCategories;
            }
            return entity;
        }

        /// <summary>
        /// Replaces the entry only for an id already present in an initialised scope; any other
        /// call does nothing, and the category index is left as it was.
        /// </summary>
        public void SetSymbolCategories(SymbolScope scope, string identifier, SymbolCategoryEntity[] categories)
        {
            if (identifier != null && symbols.ContainsKey(scope) && symbols[scope].ContainsKey(identifier))
            {
                symbols[scope][identifier] = categories;
            }
        }

        /// <summary>
        /// Copies every scope of other into this model through AddRange, replacing entries with the
        /// same id; other's category index is not copied.
        /// </summary>
        internal void Join(SymbolCategoriesModel other)
        {
            if (other != null)
            {
                foreach (var key in other.symbols.Keys)
                {
                    AddRange(key, other.symbols[key]);
                }
            }
        }

        /// <summary>
        /// Registers each path's file name without extension as a symbol with default categories,
        /// overwriting existing entries; icons\lamp_on.png gives the id lamp_on, and paths with the
        /// same base name collapse to one id.
        /// </summary>
        internal void Join(SymbolScope scope, string[] symbolNames)
        {
            if (symbolNames != null)
            {
                Initialize(scope);
                foreach (var file in symbolNames)
                {
                    var symbol = System.IO.Path.GetFileNameWithoutExtension(file);
                    symbols[scope][symbol] = SymbolCategoryEntity.DefaultCategories;
                }
            }
        }

        /// <summary>
        /// Removes every symbol of the scope whose id starts with the given text, so abc removes
        /// both abc and abc_on; the scope must already be initialised.
        /// </summary>
        internal void Disjoin(SymbolScope scope, string id)
        {
            if (id != null)
            {
                RemoveRange(scope, id);
            }
        }


        /// <summary>
        /// Merges the given entries into the scope, creating it if needed; existing ids are
        /// overwritten and the category index is not changed.
        /// </summary>
        public void AddRange(SymbolScope scope, IDictionary<string, SymbolCategoryEntity[]> symbols)
        {
            if (symbols != null)
            {
                Initialize(scope);
                foreach (var symbol in symbols)
                {
                    this.symbols[scope][symbol.Key] = symbol.Value;
                }
            }
        }

        /// <summary>
        /// Removes the given keys from a scope that must already exist; keys not present are
        /// ignored by Dictionary.Remove.
        /// </summary>
        public void RemoveRange(SymbolScope scope, IDictionary<string, SymbolCategoryEntity[]> symbols)
        {
            if (symbols != null)
            {
                foreach (var symbol in symbols.Keys)
                {
                    this.symbols[scope].Remove(symbol);
                }
            }
        }

        private void RemoveRange(SymbolScope scope, string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // The keys are copied into an array first because removing from the dictionary
                // while enumerating its Keys would throw. StartsWith(string) compares using the
                // current culture.
                var identifiers = this.symbols[scope].Keys.Where(s => s.StartsWith(id)).ToArray();
                foreach (var symbol in identifiers)
                {
                    this.symbols[scope].Remove(symbol);
                }
            }
        }

        /// <summary>
        /// Joins the entity strings with semicolons and no trailing separator: three entities give
        /// a;b;c, and a single entity gives just its own text. Input rejected by IsNotNullOrEmpty
        /// gives an empty string.
        /// </summary>
        public static string CategoryAsString(SymbolCategoryEntity[] categories)
        {
            var sb = new StringBuilder();
            var count = 0;

            if (categories.IsNotNullOrEmpty())
            {
                // Only a size hint of ten characters per entity; the builder grows beyond it when
                // needed.
                sb.Capacity = categories.Length * 10;
                foreach (var item in categories)
                {
                    sb.Append(item.ToString());
                    // Together with the count test, this puts a separator after every item but the
                    // last.
                    if (categories.Length > 1)
                    {
                        if (++count < categories.Length)
                        {
                            sb.Append(';');
                        }
                    }
                }
            }
            return sb.ToString();
        }
    }
}
