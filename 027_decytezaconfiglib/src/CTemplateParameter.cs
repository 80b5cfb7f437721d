/*
 * Builds one template parameter from its XML element and answers what a dialog asks of it. The
 * constructor hands the element's subtree to LoadData, which reads the attributes into the private
 * fields, translating display strings through CTranslate.Lng, and then collects dependency and
 * entry child elements into the two public lists. Several getters derive their result on each
 * call: Text appends the numeric range, DefaultValue appends .xaml for icons, and the slot methods
 * read a default starting with '$' as a reference of the form $slot.property. Both lists must
 * exist before LoadData runs, since it only appends to them.
 */
using de.cyteza.config_lib.Addons.Symbol;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace de.cyteza.config_lib
{
    /// <summary>
    /// Model einer <see cref="CTemplateParameter"/>-Schablone
    /// </summary>
    public class CTemplateParameter
    {
        /// <summary>
        /// Fixed key from the constructor; GetAssignedItemSet joins it with iconSet to build the
        /// icon-set lookup key.
        /// </summary>
        private string internalID = string.Empty;
        private string id = string.Empty;
        private string group = string.Empty;
        private string text = string.Empty;
        private string shortHelp = string.Empty;
        private string paramType = string.Empty;
        private string defaultValue = string.Empty;
        /// <summary>
        /// Taken raw from default_on_hidden without translation, so it is null when the attribute
        /// is absent.
        /// </summary>
        private string defaultValueOnHidden = string.Empty;
        /// <summary>
        /// The bounds only count when hasRangeMin or hasRangeMax is set; otherwise 0 is just the
        /// initial value.
        /// </summary>
        private double minValue = 0;
        private double maxValue = 0;
        private bool hasRangeMin = false;
        private bool hasRangeMax = false;
        /// <summary>
        /// Only TEXT parameters can end up true; see LoadData.
        /// </summary>
        private bool useL10N = false;
        /// <summary>
        /// Starts as "0" and is replaced by the iconset attribute only when no categories are
        /// parsed, so a parameter with categories keeps "0".
        /// </summary>
        private string iconSet = "0";
        private bool onlyVisibleIfHasTimer = false;
        /// <summary>
        /// Stays null unless used_on_subtemplate is present and non-empty, so users of
        /// UsedSubTemplate must handle null.
        /// </summary>
        private List<int> usedSubTemplates;

        /// <summary>
        /// Die Symbolbereich, für den ein Parameter verwendet wird
        /// </summary>
        public SymbolScope Scope
        {
            // Template unless the scope attribute names another SymbolScope member, matched
            // without regard to case.
            get; private set;
        } = SymbolScope.Template;

        /// <summary>
        /// Sichtbar?
        /// </summary>
        public bool isVisible = true;
        
        /// <summary>
        /// Initialisiert eine neue Instanz
        /// </summary>
        /// <param name="internalID">Der (unveränderbare) Schlüssel</param>
        /// <param name="xml">Der XML-Reader</param>
        public CTemplateParameter(string internalID, XmlReader xml)
        {
            this.internalID = internalID;

            // Both lists are created before LoadData, which only appends dependency and entry
            // elements to them.
            this.dependencyList = new List<CDependencyParameter>();
            this.entryList = new List<CListEntry>();

            // The subtree confines LoadData to this parameter's element; disposing it leaves the
            // caller's reader on the element's end tag, ready for the next sibling.
            using (XmlReader sr = xml.ReadSubtree())
            {
                this.LoadData(sr);
            }
        }

        #region Properties

        /// <summary>
        /// Der anzuzeigende Text
        /// </summary>
        public string Text
        {
            // Returns the stored text with the numeric range appended when a min or max attribute
            // was given; the setter stores the plain text.
            get { return this.GetText(); }
            set { this.text = value; }
        }

        /// <summary>
        /// Die Kurzhilfe
        /// </summary>
        public string ShortHelp
        {
            get { return this.shortHelp; }
            set { this.shortHelp = value; }
        }

        /// <summary>
        /// Die ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Die Gruppe
        /// </summary>
        public string Group
        {
            get { return group; }
            set { group = value; }
        }

        /// <summary>
        /// Der Datentyp
        /// </summary>
        public string ParamType
        {
            get { return paramType; }
            set
            {
                paramType = value;
            }
        }

        /// <summary>
        /// Die Symbolkategorien, welche auf die Schablonen angendet werden sollen
        /// </summary>
        public SymbolCategoryEntity[] Categories
        {
            get;
            private set;
        }

        /// <summary>
        /// Soll eine Verwendung von <see cref="CTranslate"/> erfolgen?
        /// </summary>
        public bool UseL10N
        {
            get { return useL10N; }
        }

        /// <summary>
        /// Eine Auflistung aller gültigen Einträge (als Array&lt;string&gt;)
        /// </summary>
        public string[] ListEntries
        {
            get { return this.GetListEntries(); }
        }

        /// <summary>
        /// Eine Auflistung aller gültigen Einträge (als Array&lt;string&gt;)
        /// </summary>
        /// <returns></returns>
        private string[] GetListEntries()
        {
            // Builds a fresh array on each call, one ToString result per entry in list order; an
            // empty entryList gives an empty array.
            string[] strings = new string[entryList.Count];

            for (int i = 0; i < entryList.Count; i++)
            {
                strings[i] = entryList[i].ToString();
            }
            
            return strings;
        }

        /// <summary>
        /// Kann (in Abhängkeit vom Typen) bearbeitet werden
        /// </summary>
        public bool IsEnabled
        {
            // False exactly when HasAssignedSlot is true, that is, when the stored default starts
            // with '$'.
            get { return !this.HasAssignedSlot(); }
        }

        /// <summary>
        /// Ist der Parameter nur bei Vorhandensein eines Timers anzuzeigen?
        /// </summary>
        public bool OnlyVisibleIfHasTimer
        {
            get { return this.onlyVisibleIfHasTimer; }
        }
        
        /// <summary>
        /// Eine Auflistung aller Subschablonen, für welche der Paramter verwendet wird
        /// </summary>
        public List<int> UsedSubTemplate
        {
            get { return this.usedSubTemplates; }
        }

        /// <summary>
        /// Der im Dialog anzuzeigende Datentypen
        /// </summary>
        public string ParamTypeString
        {
            // The translation key comes from the lower-cased type, e.g. SELECT gives
            // "#qtpl.param_select".
            get { return CTranslate.Lng.Translate("#qtpl.param_" + this.paramType.ToLower()); }
        }

        /// <summary>
        /// Der Paramtertypenname im QuViewer-Kontext
        /// </summary>
        public string ParamTypeName()
        {
            // Maps the upper-cased type to a value name; TEXT and any unlisted type both give
            // "Value".
            switch (this.ParamType)
            {
                case "INTEGER":
                    return "IntValue";
                case "FLOAT":
                    return "FloatValue";
                case "BOOLEAN":
                    return "BoolValue";
                case "TEXT":
                    return "Value";
                case "ICON":
                    return "Icon";
                case "SELECT":
                    return "ListValue";
                default:
                    return "Value";
            }
        }
        
        /// <summary>
        /// Der Minimalwert
        /// </summary>
        public double MinValue
        {
            get { return minValue; }
        }

        /// <summary>
        /// Der Maximalwert
        /// </summary>
        public double MaxValue
        {
            get { return maxValue; }
        }

        /// <summary>
        /// Der Default
        /// </summary>
        public string DefaultValue
        {
            get { return this.GetDefaultValue(); }
        }
        
        /// <summary>
        /// Der Default, wenn der Parameter nicht angezeigt wird
        /// </summary>
        public string DefaultValueOnHidden
        {
            get { return this.defaultValueOnHidden; }
        }

        /// <summary>
        /// Ob Abhängigkeiten vorliegen
        /// </summary>
        public bool HasDependencies
        {
            // True once LoadData has added at least one dependency element that has an id.
            get { return (this.dependencyList.Count > 0); }
        }

        /// <summary>
        /// Eine Auflistung von Parameter, von dem dieser abhängig ist
        /// </summary>
        public List<CDependencyParameter> dependencyList;

        /// <summary>
        /// Eine Auflistung von Listeneinträgen
        /// </summary>
        public List<CListEntry> entryList;

        /// <summary>
        /// Zeigt an, ob der Parameter mit einem logischen Steckplatz verknüpft ist
        /// </summary>
        /// <returns></returns>
        public bool HasAssignedSlot()
        {
            // Checks the stored, translated default, not the .xaml-adjusted one; e.g.
            // "$Dimmer.max" counts as assigned, an empty or null default does not.
            if (!String.IsNullOrEmpty(this.defaultValue) && this.defaultValue[0] == '$')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gibt den Namen es logischen Steckplatzes zurück, mit welchem der Parameter verknüpft ist,
        /// oder null, falls keine Verknüpfung besteht.
        /// </summary>
        /// <returns></returns>
        public string GetAssignedSlot()
        {
            if (this.HasAssignedSlot())
            {
                try
                {
                    // Takes the text before the first dot and drops the leading '$': "$Dimmer.max"
                    // gives "Dimmer", and a bare "$Dimmer" also gives "Dimmer".
                    return defaultValue.Split('.')[0].Substring(1);
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt die Eigenschaft an, von welcher der Parameter abhängt.
        /// </summary>
        /// <returns></returns>
        public SlotProperty GetAssignedSlotProperty()
        {
            if (this.HasAssignedSlot())
            {
                try
                {
                    // Only the second dot-separated part matters, compared lower-cased:
                    // "$Dimmer.MAX" gives Max; with no dot the index fails and the catch returns
                    // Unknown, as does any unlisted word.
                    switch (defaultValue.Split('.')[1].ToLower())
                    {
                        case "init":
                            return SlotProperty.Init;
                        case "min":
                            return SlotProperty.Min;
                        case "max":
                            return SlotProperty.Max;
                        case "steps":
                            return SlotProperty.Steps;
                        case "list":
                            return SlotProperty.List;
                        default:
                            return SlotProperty.Unknown;
                    }
                }
                catch
                {
                    return SlotProperty.Unknown;
                }
            }
            else
            {
                return SlotProperty.Unknown;
            }
        }

        /// <summary>
        /// Ruft den Itemstring für ein Icon ab, falls der Icon-Parameter verwendet wird, und gibt diesen zurück.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAssignedItemSet()
        {
            // With the initial iconSet and internalID "p1" the key is "p1:0"; the result is
            // whatever CIconSet._item returns for that key.
            return CIconSet._item.GetIconSet(this.internalID + ":" + this.iconSet);
        }
        #endregion 

        /// <summary>
        /// Lädt die Daten der Schablone
        /// </summary>
        /// <param name="xml">Der <see cref="XmlReader"/> der Schablone</param>
        private void LoadData(XmlReader xml)
        {
            // Moves from the subtree reader's start onto the parameter element so the attribute
            // reads below see its attributes.
            xml.MoveToContent();

            id = xml.GetAttribute("id");
            group = xml.GetAttribute("group");

            string tmp = xml.GetAttribute("text");

            // Text and help are translated only when present; absent ones keep the empty string.
            if (tmp != null)
            {
                this.text = CTranslate.Lng.Translate(tmp);
            }

            tmp = xml.GetAttribute("help");

            if (tmp != null)
            {
                this.shortHelp = CTranslate.Lng.Translate(tmp);
            }

            // A missing type attribute makes this call throw, because GetAttribute returns null;
            // upper-casing lets every later comparison with TEXT, ICON and the rest ignore the
            // case used in the XML.
            paramType = xml.GetAttribute("type").ToUpper();

            if (!string.IsNullOrEmpty(xml.GetAttribute("min")))
            {
                // Tries the invariant culture first, then the current one, so "1.5" and, under a
                // culture with a decimal comma, "1,5" both give 1.5; if both fail the bound is 0
                // but hasRangeMin is still set, because the flag depends only on the attribute
                // being non-empty.
                if (!double.TryParse(xml.GetAttribute("min"), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out this.minValue))
                {
                    double.TryParse(xml.GetAttribute("min"), NumberStyles.Float, NumberFormatInfo.CurrentInfo, out this.minValue);
                }
                
                this.hasRangeMin = true;
            }

            if (!string.IsNullOrEmpty(xml.GetAttribute("max")))
            {
                // Same two-step parse as for min, applied to the upper bound.
                if (!double.TryParse(xml.GetAttribute("max"), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out this.maxValue))
                {
                    double.TryParse(xml.GetAttribute("max"), NumberStyles.Float, NumberFormatInfo.CurrentInfo, out this.maxValue);
                }
                
                this.hasRangeMax = true;
            }

            string tmpdef = xml.GetAttribute("default");

            // The default passes through the translator before storage, so HasAssignedSlot, the
            // slot methods and GetDefaultValue all work on the translated text.
            this.defaultValue = CTranslate.Lng.Translate(tmpdef);
            this.defaultValueOnHidden = xml.GetAttribute("default_on_hidden");
            
            // Only TEXT parameters use localization: they default to true, and a useL10N attribute
            // changes that only when it parses as a boolean, e.g. "false" gives false while "no"
            // leaves true; every other type stays false.
            if (this.paramType == "TEXT")
            {
                this.useL10N = true;

                string tmp3 = xml.GetAttribute("useL10N");

                if (!String.IsNullOrEmpty(tmp3))
                {
                    if (!Boolean.TryParse(tmp3, out this.useL10N))
                    {
                        this.useL10N = true;
                    }
                }
            }

            string scopeString = xml.GetAttribute("scope");

            // Parsing ignores case, so "template" matches; an unknown or empty scope leaves the
            // initial Template.
            if (!String.IsNullOrEmpty(scopeString) && Enum.TryParse<SymbolScope>(scopeString, true, out SymbolScope scopeEnum))
            {
                this.Scope = scopeEnum;
            }

            // When ParseCategories returns null the iconset attribute is read instead; if that
            // attribute is missing too, iconSet becomes null, replacing the initial "0".
            this.Categories = SymbolCategoriesModel.ParseCategories(xml.GetAttribute("categories"));
            
            if (this.Categories == null)
            {
                this.iconSet = xml.GetAttribute("iconset");
            }

            // bool.TryParse accepts only true or false in any letter case; anything else,
            // including a missing attribute, falls back to visible.
            if (!bool.TryParse(xml.GetAttribute("visible"), out this.isVisible))
            {
                this.isVisible = true;
            }
            
            // A missing or unparsable only_with_timer gives false.
            if (!bool.TryParse(xml.GetAttribute("only_with_timer"), out this.onlyVisibleIfHasTimer))
            {
                this.onlyVisibleIfHasTimer = false;
            }

            string tmp2 = xml.GetAttribute("used_on_subtemplate");

            if (!String.IsNullOrEmpty(tmp2))
            {
                // Semicolon-separated integers; parts that are not integers are skipped, so
                // "1;x;3" gives [1, 3] and "x" gives an empty list rather than null.
                string[] templates = tmp2.Split(';');

                int index = 0;
                this.usedSubTemplates = new List<int>();

                foreach (string t in templates)
                {
                    if (Int32.TryParse(t, out index))
                    {
                        this.usedSubTemplates.Add(index);
                    }
                }
            }

            // Visits every element below the parameter element at any depth; only dependency and
            // entry are used, all others are passed over.
            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    switch (xml.Name)
                    {
                        case "dependency":
                            {
                                string visualize_on = xml.GetAttribute("visible_on");
                                string visualize_selection = xml.GetAttribute("visible_selection");

                                // Without visible_selection the dependency is boolean: visible_on
                                // defaults to true when missing or unparsable and follow is passed
                                // along; with it, the selection string is passed instead. In both
                                // branches an element without id is skipped, and combine_and and
                                // combine_or are copied as given.
                                if (String.IsNullOrEmpty(visualize_selection))
                                {
                                    bool visualize = true;

                                    if (!bool.TryParse(visualize_on, out visualize))
                                    {
                                        visualize = true;
                                    }

                                    string id = xml.GetAttribute("id");

                                    if (!String.IsNullOrEmpty(id))
                                    {
                                        CDependencyParameter tmpOP = new CDependencyParameter(id, visualize, xml.GetAttribute("follow"));
                                        tmpOP.CombineAnd = xml.GetAttribute("combine_and");
                                        tmpOP.CombineOr = xml.GetAttribute("combine_or");
                                        dependencyList.Add(tmpOP);
                                    }
                                }
                                else
                                {
                                    string id = xml.GetAttribute("id");

                                    if (!String.IsNullOrEmpty(id))
                                    {
                                        CDependencyParameter tmpOP = new CDependencyParameter(id, visualize_selection);
                                        tmpOP.CombineAnd = xml.GetAttribute("combine_and");
                                        tmpOP.CombineOr = xml.GetAttribute("combine_or");
                                        dependencyList.Add(tmpOP);
                                    }
                                }
                                break;
                            }
                        case "entry":
                            {
                                int id = 0;
                                // A missing or non-numeric id leaves 0, because TryParse writes 0
                                // on failure; the name is translated before the entry is stored.
                                Int32.TryParse(xml.GetAttribute("id"), out id);

                                this.entryList.Add(new CListEntry(id, CTranslate.Lng.Translate(xml.GetAttribute("name"))));

                                break;
                            }
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Ruft den (korrekt formatierten) Default-Wert ab, lokalisiert diesen bei Bedarf
        /// und gibt diesen zurück.
        /// </summary>
        /// <returns></returns>
        private string GetDefaultValue()
        {
            // ICON defaults get a .xaml suffix unless they already have one, e.g. "lamp" gives
            // "lamp.xaml"; other types and empty defaults come back unchanged.
            if (this.ParamType == "ICON" && !String.IsNullOrEmpty(defaultValue))
            {
                if (defaultValue.EndsWith(".xaml"))
                {
                    return defaultValue;
                }
                else
                {
                    return defaultValue + ".xaml";
                }   
            }
            return defaultValue;
        }

        /// <summary>
        /// Ruft den (korrekt formatierten) Anzeigetext ab, lokalisiert diesen bei Bedarf
        /// und gibt diesen zurück.
        /// </summary>
        /// <returns></returns>
        private string GetText()
        {
            // Example: text "Brightness" with min 0 and max 100 gives "Brightness (0..100)"; with
            // only max 100 it gives "Brightness (..100)". The numbers are formatted with the
            // current culture.
            if (this.hasRangeMin || this.hasRangeMax)
            {
                return this.text + " (" + (this.hasRangeMin ? this.minValue.ToString() : "") + ".." + (this.hasRangeMax ? this.maxValue.ToString() : "") + ")";
            }
            else
            {
                return this.text;
            }
        }

    }
}
