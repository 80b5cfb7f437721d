using System.Globalization;

namespace BOSCommon.Log.Filters
{
    /// <summary>
    /// Which lines of a log table a client asks for: lines up to EndTime, matching SearchText (a SearchFilter's
    /// words), newest first, one page of Limit lines (CurrentPage, from 1; 0 is the first page too).
    /// </summary>
    [Serializable]
    public class LogFilter : SearchFilter
    {
        public LogFilter()
            : this(CultureInfo.CurrentCulture)
        {
        }

        public LogFilter(CultureInfo userCulture)
        {
            UserCulture = userCulture;
        }

        /// <param name="dateChecked">When set, only lines up to the end of the given day.</param>
        public LogFilter(bool dateChecked, DateTime date, string searchText, int currentPage, CultureInfo userCulture)
            : this(userCulture)
        {
            EndTime = dateChecked ? date.Date.AddDays(1).AddTicks(-1) : DateTime.MaxValue;
            SearchText = searchText;
            CurrentPage = currentPage;
        }

        public CultureInfo UserCulture { get; set; }
        public DateTime EndTime { get; set; } = DateTime.MaxValue;
        public string SearchText { get; set; }
        public int CurrentPage { get; set; }
        public int Limit { get; set; } = 50;
    }
}
