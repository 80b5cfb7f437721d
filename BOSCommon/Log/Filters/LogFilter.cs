using System.Globalization;

namespace BOSCommon.Log.Filters
{
    /// <summary>
    /// Which lines of a log table a client asks for: lines before EndTime, matching SearchText (words such as
    /// "device:Kitchen" or "message:failed", or plain words matched anywhere), newest first, one page of Limit
    /// lines (CurrentPage counts from 0).
    /// </summary>
    [Serializable]
    public class LogFilter
    {
        public LogFilter()
            : this(CultureInfo.CurrentCulture)
        {
        }

        public LogFilter(CultureInfo userCulture)
        {
            UserCulture = userCulture;
        }

        public CultureInfo UserCulture { get; set; }
        public DateTime EndTime { get; set; } = DateTime.MaxValue;
        public string SearchText { get; set; }
        public int CurrentPage { get; set; }
        public int Limit { get; set; } = 50;
    }
}
