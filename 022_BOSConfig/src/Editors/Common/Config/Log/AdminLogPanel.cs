/*
 * Shows admin log entries in a four-column grid (Time, User, Type, Message) and decides which
 * entries match a search string over user, type and message. GenerateColumns gives each column a
 * Name, and SetRow looks cells up by those same names, so the columns must exist before any row is
 * filled.
 */
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Log
{
    public class AdminLogPanel : BaseLogPanel
    {
        public AdminLogPanel(CultureInfo userCulture) :
            base(userCulture)
        {
        }

        public override string TableName => AdminLog.TableName;

        public override bool EnableSearch => true;

        public override void GenerateColumns()
        {
            // Every column turns off sorting, and each Name is the key SetRow uses to find its
            // cell.
            var timeColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = "Time",
                Name = "Time",
                Width = 150,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            var userColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = "User",
                Name = "User",
                Width = 100,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            var typeColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = "Type",
                Name = "Type",
                Width = 100,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            // Message takes whatever width the three fixed-width columns leave.
            var messageColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = "Message",
                Name = "Message",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
            Grid.Columns.AddRange(timeColumn, userColumn, typeColumn, messageColumn);
        }

        public override void SetRow(LogDataCommon data, DataGridViewRow theRow)
        {
            // A direct cast throws InvalidCastException for any other record type, whereas
            // CheckFilter lets such records through.
            var log = (AdminLog)data;
            // The row keeps the whole record in Tag, not just the four shown values.
            theRow.Tag = log;
            theRow.Cells["Time"].Value = log.Time;
            theRow.Cells["User"].Value = log.User;
            theRow.Cells["Type"].Value = log.SourceType;
            theRow.Cells["Message"].Value = log.Message;
        }

        public override bool CheckFilter(LogDataCommon data, string searchString)
        {
            // A fresh filter is built and the search string parsed on every call, limited to the
            // keys user, type and message.
            var search = new SearchFilter();
            search.SetSearchCriteria(searchString, new List<string>()
            {
                "user",
                "type",
                "message"
            });

            // Records that are not AdminLog always pass, so they are never hidden by a search.
            if (data is not AdminLog log)
            {
                return true;
            }

            // These keys must match the ones given to SetSearchCriteria; SourceType is compared
            // through its string form.
            var logValues = new List<SearchFilterColumnDetails>()
            {
                new SearchFilterColumnDetails("user", log.User),
                new SearchFilterColumnDetails("type", log.SourceType.ToString()),
                new SearchFilterColumnDetails("message", log.Message)
            };

            return search.FilterMatch(logValues);
        }
    }
}
