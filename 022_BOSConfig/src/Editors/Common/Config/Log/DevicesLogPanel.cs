/*
 * Log panel for the "Devices" table, showing an icon, time, device and message per row. Before
 * each download, it widens any "message" search terms. It looks up translation items whose text
 * contains every term and appends a "message:<Name>" term to the search text for each one. Lookups
 * use the current UI language, falling back to English, and English items are always added too.
 * Rows are filtered locally by device and message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;

namespace BOSConfig.Editors.Common.Config.Log
{
    public class DevicesLogPanel : BaseLogPanel
    {
        #region Log functions

        public DevicesLogPanel(System.Globalization.CultureInfo userCulture) : base(userCulture)
        {
        }

        public override string TableName => "Devices";

        public override void GenerateColumns()
        {
            var image = new System.Windows.Forms.DataGridViewImageColumn { HeaderText = "", Name = "Image", Width = 25, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var time = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Time", Name = "Time", Width = 150, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var device = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Device", Name = "Device", Width = 200, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var message = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Message", Name = "Message", AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };

            Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { image, time, device, message });
        }

        public override bool EnableSearch => true;

        public override void DownloadData()
        {
            // The current search text is parsed again so that ColumnFilters reflects it before the
            // message terms are read from it.
            CurrentFilter.SetSearchCriteria(CurrentFilter.SearchText, new() { "device", "message" });

            var messageQueryList = CurrentFilter.ColumnFilters.Where(x => x.ColumnName == "message").Select(x => x.ColumnValue).ToList();

            if (messageQueryList.Count > 0)
            {
                // The invariant culture reports "iv" as its two-letter name, and that case is
                // treated as English.
                var searchLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

                if (searchLanguage == "iv")
                {
                    searchLanguage = "en";
                }

                // This also falls back to English when Translations is null or has no table for
                // the language.
                if (NamespaceBrowser.Translations?.FirstOrDefault(x => x.Language == searchLanguage) == null)
                {
                    searchLanguage = "en";
                }

                AddSearchQueries(messageQueryList, searchLanguage);

                // For a non-English language, English items are searched as well. For example,
                // with German, a term matching one German item and one English item appends two
                // "message:" terms.
                if (searchLanguage != "en")
                {
                    AddSearchQueries(messageQueryList, "en");
                }
            }

            base.DownloadData();
        }

        private void AddSearchQueries(List<string> messageQueryList, string lang)
        {
            var translationTable = NamespaceBrowser.Translations?.FirstOrDefault(x => x.Language == lang);

            if (translationTable != null)
            {
                // An item matches only if its lowercased Text contains every query term. The terms
                // are compared as given, without being lowercased themselves.
                var translationItems = translationTable
                    .Items
                    .Where(x => messageQueryList.All(searchQuery => x.Text.ToLower().Contains(searchQuery))).ToList();

                if (translationItems.Count > 0)
                {
                    foreach (var translationItem in translationItems)
                    {
                        // For example, a matching item named X appends " message:X" to the search
                        // text.
                        CurrentFilter.SearchText += $" message:{translationItem.Name}";
                    }
                }
            }
        }

        public override void SetRow(LogDataCommon data, System.Windows.Forms.DataGridViewRow theRow)
        {
            var thisData = ((DevicesLog)data);

            theRow.Tag = thisData;

            // The icon is chosen by message type. Any other type leaves the Image cell empty.
            if (thisData.Type == MessageType.Information)
            {
                theRow.Cells["Image"].Value = alertBmp;
            }

            if (thisData.Type == MessageType.Event)
            {
                theRow.Cells["Image"].Value = eventBmp;
            }

            if (thisData.Type == MessageType.Error)
            {
                theRow.Cells["Image"].Value = errorBmp;
            }

            theRow.Cells["Time"].Value = thisData.Time;
            theRow.Cells["Device"].Value = thisData.Device;
            theRow.Cells["Message"].Value = thisData.Message;
        }

        public override bool CheckFilter(LogDataCommon data, string searchString)
        {
            var filter = new SearchFilter();

            filter.SetSearchCriteria(searchString, new List<string> { "device", "message" });

            // Data that is not a DevicesLog passes the filter.
            if (data is not DevicesLog multiRoomLog)
            {
                return true;
            }

            var columnDetails = new List<SearchFilterColumnDetails>
            {
                new("device", multiRoomLog.Device),
                new("message", multiRoomLog.Message)
            };

            return filter.FilterMatch(columnDetails);
        }

        #endregion
    }
}
