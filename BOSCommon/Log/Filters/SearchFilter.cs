using System.Globalization;
using BOSCommon.Log.Common;

namespace BOSCommon.Log.Filters
{
    /// <summary>
    /// A search in a list (logs, values). The search text holds words and column:word pairs; a word must occur in
    /// some column, a column:word pair in that column (several pairs for one column: any of them). Case is ignored.
    /// </summary>
    [Serializable]
    public class SearchFilter
    {
        public const string HelpText =
            "Type words to find rows that contain all of them.\n" +
            "column:word finds rows whose column contains the word (for example message:error); " +
            "several words for one column find rows with any of them.\n" +
            "Put text with spaces in quotes.";

        /// <summary>The column:word pairs of the last search text.</summary>
        public List<SearchFilterColumnDetails> ColumnFilters { get; private set; } = new List<SearchFilterColumnDetails>();

        /// <summary>The words of the last search text that name no column.</summary>
        public List<string> Words { get; private set; } = new List<string>();

        public void SetSearchCriteria(string searchText, List<string> columnNames)
        {
            ColumnFilters = new List<SearchFilterColumnDetails>();
            Words = new List<string>();
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(searchText ?? "", "(\\w+:)?(\"[^\"]*\"|\\S+)"))
            {
                var column = match.Groups[1].Value.TrimEnd(':').ToLower(CultureInfo.InvariantCulture);
                var word = match.Groups[2].Value.Trim('"').ToLower(CultureInfo.CurrentCulture);
                if (column.Length > 0 && columnNames.Contains(column))
                    ColumnFilters.Add(new SearchFilterColumnDetails(column, word));
                else
                    Words.Add(match.Value.Trim('"').ToLower(CultureInfo.CurrentCulture));
            }
        }

        public bool FilterMatch(List<SearchFilterColumnDetails> columns)
        {
            bool Contains(SearchFilterColumnDetails column, string word) =>
                column.ColumnValue != null && column.ColumnValue.ToLower(CultureInfo.CurrentCulture).Contains(word);

            if (!Words.All(word => columns.Any(column => Contains(column, word)))) return false;
            return ColumnFilters.GroupBy(f => f.ColumnName).All(criteria =>
                columns.Where(c => c.ColumnName == criteria.Key).Any(c => criteria.Any(f => Contains(c, f.ColumnValue))));
        }
    }
}
