/*
 * Log panel for the users log table, showing time, user, type and message per row. The search text
 * can target the user, type and message fields, and data of other log types always passes the
 * filter.
 */
using System.Collections.Generic;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;

namespace BOSConfig.Editors.Common.Config.Log;

public class UsersLogPanel : BaseLogPanel
{
    #region Log functions

    public UsersLogPanel(System.Globalization.CultureInfo userCulture) : base(userCulture)
    {
    }

    public override string TableName => UsersLog.TableName;

    public override bool EnableSearch => true;

    public override void GenerateColumns()
    {
        var time = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Time", Name = "Time", Width = 150, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
        // The column's Name "User" is the key SetRow uses for this cell.
        var device = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "User", Name = "User", Width = 100, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
        var type = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Type", Name = "Type", Width = 100, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
        var message = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Message", Name = "Message", AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };

        Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { time, device, type, message });
    }

    public override void SetRow(LogDataCommon data, System.Windows.Forms.DataGridViewRow theRow)
    {
        // A hard cast: data that is not a UsersLog throws here, while CheckFilter lets it through.
        var thisData = ((UsersLog)data);

        theRow.Tag = thisData;

        theRow.Cells["Time"].Value = thisData.Time;
        theRow.Cells["User"].Value = thisData.User;
        theRow.Cells["Type"].Value = thisData.SourceType;
        theRow.Cells["Message"].Value = thisData.Message;
    }

    public override bool CheckFilter(LogDataCommon data, string searchString)
    {
        var filter = new SearchFilter();

        filter.SetSearchCriteria(searchString, new List<string> { "user", "type", "message" });

        if (data is not UsersLog userLog)
        {
            return true;
        }

        var columnDetails = new List<SearchFilterColumnDetails>
        {
            new("user", userLog.User),
            new("type", userLog.SourceType.ToString()),
            new("message", userLog.Message)
        };

        return filter.FilterMatch(columnDetails);
    }

    #endregion
}
