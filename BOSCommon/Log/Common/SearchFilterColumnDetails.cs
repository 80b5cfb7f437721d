namespace BOSCommon.Log.Common
{
    /// <summary>One column of a row as a search filter sees it: its name and its text.</summary>
    [Serializable]
    public class SearchFilterColumnDetails
    {
        public SearchFilterColumnDetails(string columnName, string columnValue)
        {
            ColumnName = columnName;
            ColumnValue = columnValue;
        }

        public string ColumnName { get; }
        public string ColumnValue { get; }
    }
}
