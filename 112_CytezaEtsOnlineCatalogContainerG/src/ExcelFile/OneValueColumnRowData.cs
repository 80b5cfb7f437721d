/*
 * Row data for key-block sheets with one value column; the value cell is stored and decides
 * whether the row is empty.
 */
#region Using Directives


#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Row definition for sheets that contain a keyed row and exactly one value in each row
    /// </summary>
    public class OneValueColumnRowData : RowData
    {
        public string Value;

        public override void Populate(Column column, string value)
        {
            // Every non-key column overwrites Value, so on a sheet with several value columns the
            // last one read would win.
            Value = value;
        }

        public override bool IsEmpty()
        {
            return string.IsNullOrEmpty(Value);
        }
    }
}
