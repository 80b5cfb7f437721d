/*
 * Keeps the translation table: one DataTable with an auto-increment "index" key, an "exists" flag,
 * the source "text", and then one column per selected language named by its two-letter ISO code.
 * Strings are refreshed by mark-and-sweep: every row is set to not-exists, the main node
 * re-registers its strings through RegisterTranslationString, which marks or adds rows, and the
 * rows still unmarked are deleted. OnInit registers the node as the server's translator and builds
 * or migrates the table layout. SelectLanguages relies on the first three columns being the fixed
 * ones.
 */
using System;
using System.Globalization;
using System.Data;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Interfaces;
using System.Runtime.CompilerServices;
using DorroFen.Helpers;
using static BOSCommon.Helpers.Instance;

namespace DorroFen
{
    [NodeInfo(DisplayName = "Translations",
        Icon = "Translations.svg",
        Info = "Node containing translation data.",
        ConfigPanel = "General.Config.TranslationsPanel",
        SystemNode = true)]
    [Serializable]
    public class Translations : NodeBase, IConfigurationTranslator
    {
        /// <summary>
        /// Guards the read-then-add in RegisterTranslationString, because DataTable writes are not
        /// thread-safe.
        /// </summary>
        readonly object mTableLock = new object();

        public Translations()
        {
            TranslationData = new System.Data.DataTable();
        }

        public Translations(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }


        [NodeSetting(Hidden = true)]
        public System.Data.DataTable TranslationData { get; set; }

        [NodeFunction(Hidden = true)]
        public void RegisterTranslationString(string path, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            try
            {
                // Single quotes are doubled because the text is placed inside a quoted
                // DataTable.Select filter expression. The row itself stores the original text.
                var newText = text.Replace("'", "''");
                //  Note: Table write operations have to be synchronized! Otherwise it will crash (System.Data is not thread safe)
                lock (mTableLock)
                {
                    //  Find the string inside table.
                    var resultSearch = TranslationData.Select("text = '" + newText + "'");

                    //  If no result was found -> create a new row and add new string
                    if (resultSearch.Length == 0)
                    {
                        var dr = TranslationData.Rows.Add();
                        dr["text"] = text;
                        dr["exists"] = 1;

                        return;
                    }
                    // Only the first matching row is marked, which keeps the row from being swept
                    // by RefreshTranslations.
                    resultSearch[0]["exists"] = 1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        [NodeFunction(Hidden = true)]
        public string GetTranslation(string key, CultureInfo currentCulture)
        {
            return ConfigurationTranslator.GetTranslation(TranslationData, key, currentCulture);
        }

        [NodeFunction(Hidden = true)]
        public DataTable RefreshTranslations()
        {
            // The index and text columns are made writable for the refresh, then locked again at
            // the end so they stay read-only for editors.
            TranslationData.Columns["index"].ReadOnly = false;
            TranslationData.Columns["text"].ReadOnly = false;
            foreach (DataRow existingRow in TranslationData.Rows)
            {
                existingRow["exists"] = 0;
            }

            // Committing the reset before re-registration makes the later Delete calls remove rows
            // outright when AcceptChanges runs again.
            TranslationData.AcceptChanges();

            // The main node calls RegisterTranslationString for each string it uses, setting
            // exists back to 1 on rows still in use and adding new ones.
            Host.MainNode.RegisterTranslations();

            var toDelete = TranslationData.Select("exists = 0");
            foreach (var r in toDelete)
            {
                r.Delete();
            }

            TranslationData.AcceptChanges();

            Host.PropertyChanged("TranslationData", TranslationData);
            TranslationData.Columns["index"].ReadOnly = true;
            TranslationData.Columns["text"].ReadOnly = true;
            return TranslationData;
        }
        [NodeFunction(Hidden = true)]
        public DataTable SelectLanguages(CultureInfo[] selected)
        {
            var columns = TranslationData.Columns;
            // Snapshots the language columns, which are every column after index, exists and text,
            // before any are added. Newly added columns are therefore never candidates for removal
            // in the second loop.
            var languageColumns = new System.Data.DataColumn[columns.Count - 3];

            for (int i = 3; i < columns.Count; i++)
            {
                languageColumns[i - 3] = columns[i];
            }

            // For example, with language columns en and de and a selection of en and fr, this loop
            // adds fr and the next removes de.
            foreach (var language in selected)
            {
                var exists = false;
                foreach (var col in languageColumns)
                {
                    if (language.TwoLetterISOLanguageName == col.ColumnName)
                    {
                        exists = true;
                    }
                }
                if (!exists)
                {
                    TranslationData.Columns.Add(language.TwoLetterISOLanguageName);
                }
            }

            foreach (var col in languageColumns)
            {
                var exists = false;
                foreach (var lang in selected)
                {
                    if (lang.TwoLetterISOLanguageName == col.ColumnName)
                    {
                        exists = true;
                    }
                }
                if (!exists)
                {
                    TranslationData.Columns.Remove(col.ColumnName);
                }
            }
            TranslationData.AcceptChanges();
            Host.PropertyChanged("TranslationData", TranslationData);
            return TranslationData;
        }

        [NodeFunction(Hidden = true)]
        public CultureInfo GetDefaultLanguage()
        {
            return ConfigurationTranslator.GetDefaultLanguage(TranslationData);
        }

        protected override void OnInit()
        {
            base.OnInit();

            // Registers this node as the server-wide translator before the table is checked.
            BOSServerInstance.Translator = this;

            if (TranslationData == null)
            {
                TranslationData = new System.Data.DataTable();
                Host.PropertyChanged("TranslationData", TranslationData);
            }

            // An empty table gets the full fixed layout: an auto-increment int index as primary
            // key, a byte exists flag and a string text column.
            if (TranslationData.Columns.Count == 0)
            {
                TranslationData = new System.Data.DataTable();
                var column = new DataColumn()
                {
                    ColumnName = "index",
                    AutoIncrement = true,
                    DataType = System.Type.GetType("System.Int32"),
                };
                TranslationData.Columns.Add(column);
                TranslationData.PrimaryKey = new DataColumn[] { column };
                TranslationData.Columns.Add("exists", typeof(byte));
                TranslationData.Columns.Add("text", typeof(string));
                Host.PropertyChanged("TranslationData", TranslationData);
                return;
            }

            // Migrates older tables: the "path" column is removed, "exists" is inserted at
            // position 1, and a third column named "en" is renamed "text". This keeps the fixed
            // columns first, as SelectLanguages expects.
            if (TranslationData.Columns["path"] != null)
            {
                TranslationData.Columns.Remove(TranslationData.Columns["path"]);
            }
            if (TranslationData.Columns["exists"] == null)
            {
                TranslationData.Columns.Add("exists", typeof(byte)).SetOrdinal(1);
            }
            if (TranslationData.Columns.Count > 2 && TranslationData.Columns[2].ColumnName == "en")
            {
                TranslationData.Columns[2].ColumnName = "text";
                Host.PropertyChanged("TranslationData", TranslationData);
            }
        }
    }
}
