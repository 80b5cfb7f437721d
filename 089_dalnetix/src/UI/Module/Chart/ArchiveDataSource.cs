/*
 * Turns a chart period into an archive request and turns the archive replies into chart data.
 * RequestData maps the DataSourceType to an ArchiveRequestInfo. loadArchive then calls
 * CQuadEnvironment._item.getArchiv for the IDs of all archives registered through AppendArchive,
 * with a per-archive callback chosen by period type and onArchiveComplete as the final callback.
 * Each per-archive callback finds its DataSet and configuration by the archive ID it receives as
 * key, refills the set, and raises OnDataValue per value, then OnData, then OnCurrentValue.
 * Archives must be appended before RequestData, since archiveConfigs supplies both the requested
 * IDs and the lookups in the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace dalnetix.UI.Module.Chart
{
    /// <summary>
    /// Parameters for one archive request: a period type letter ("H", "D" or "W"), the time span
    /// passed to getArchiv, and the number of buckets.
    /// </summary>
    public sealed class ArchiveRequestInfo
    {
        int timeSpan = 1440;
        private int count = 1;
        private string type = "D";
        private bool liveBar;
        public ArchiveRequestInfo(int tspan, int cnt, bool liveBar)
        {
            timeSpan = tspan;
            count = cnt;
            this.liveBar = liveBar;
        }
        public ArchiveRequestInfo(string type, int tspan, int cnt, bool liveBar)
        {
            timeSpan = tspan;
            count = cnt;
            this.liveBar = liveBar;
            this.type = type;
        }
        public int TimeSpan
        {
            get { return timeSpan; }
        }
        public int Count
        {
            get
            {
                return GetCount();
            }
        }
        public string Type
        {
            get
            {
                return type;
            }
        }

        public bool LiveBar { get { return liveBar; } }

        /// <summary>
        /// A live bar adds one bucket to the requested count, so bar_7d asks for 7 + 1 = 8 days.
        /// </summary>
        private int GetCount()
        {
            int countOffset = 0;
            if (liveBar) countOffset++;
            return count + countOffset;
        }
    }
    /// <summary>
    /// Links an archive ID to a KoID, to the chart layer its values go to, and to how each bucket
    /// is reduced to one number; CurrentValue starts at 0.
    /// </summary>
    public sealed class ArchiveDataSetConfiguration
    {
        private int archiveID;
        private int koID;
        private ARCHIVE_AGGREGATION aggregationType;

        public ArchiveDataSetConfiguration(int aid, int kid)
        {
            archiveID = aid;
            koID = kid;
            CurrentValue = new DataValue(0d);
        }
        public int AchiveID
        {
            get { return archiveID; }
        }
        public int KoID
        {
            get { return koID; }
        }
        public int Layer
        {
            get;
            set;
        }
        public ARCHIVE_AGGREGATION AggregationType
        {
            get { return aggregationType; }
            set
            {
                aggregationType = value;
            }
        }
        public DataValue CurrentValue
        {
            get;
            set;
        }
    }
    public class ArchiveDataSource : DataSource
    {
        /// <summary>
        /// Registered archives in append order; the request ID array and the callback lookups both
        /// come from this list.
        /// </summary>
        List<ArchiveDataSetConfiguration> archiveConfigs;
        public ArchiveDataSource()
        {
            archiveConfigs = new List<ArchiveDataSetConfiguration>();
        }
        /// <summary>
        /// The DataSet is keyed by the archive ID, which is the key the archive callbacks later
        /// pass to GetDataSet.
        /// </summary>
        public void AppendArchive(ArchiveDataSetConfiguration ac)
        {
            archiveConfigs.Add(ac);
            DataSet ds = new DataSet(ac.AchiveID);
            AppendDataSet(ds);
        }

        public override void RequestData(DataSourceType type)
        {
            // Resolved before base.RequestData runs; loadArchive then only issues a call for type
            // "H", "D" or "W".
            ArchiveRequestInfo req = GetRequestType(type);
            base.RequestData(type);
            loadArchive(GetArchiveIDs(), req.TimeSpan, req.Count, req.Type);

        }
        private void loadArchive(int[] _id, int _timespan, int _count, String type)
        {
            // Copies the IDs and pairs each with a count of 2 in a parallel array of the same
            // length.
            int[] id = new int[_id.Length];
            int[] count = new int[_id.Length];

            for (var i = 0; i < _id.Length; i++)
            {
                id[i] = _id[i];
                count[i] = 2;
            }
            if (type == "D")
            {
                // Daily: _count days ending today, so with 8 the start is midnight seven days ago.
                CQuadEnvironment._item.getArchiv(GetStartDate(_count), _timespan, _count, id, count, onArchiveItemCompleteDay, onArchiveComplete);
            }
            else if (type == "W")
            {
                // Weekly: the earlier full weeks as days plus the days so far of the current week.
                // With _count 53 and 3 days this week, 52 * 7 + 3 = 367 days, starting at midnight
                // 366 days ago.
                int weeks = (_count - 1) * 7 + DataSource.GetDaysOfCurrentWeek();
                CQuadEnvironment._item.getArchiv(GetStartDate(weeks), _timespan, weeks, id, count, onArchiveItemCompleteWeek, onArchiveComplete);
            }
            else if (type=="H")
            {
                DateTime now = DateTime.Now;
                // Hourly: the current hour truncated to :00, moved back one day.
                DateTime startDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddDays(-1);
                CQuadEnvironment._item.getArchiv(startDate, _timespan, _count, id, count, onArchiveItemCompleteHour, onArchiveComplete);
            }
        }
        /// <summary>
        /// Hourly result: one DataValue per returned bucket, labelled by DataSource.GetHour from
        /// the bucket index and the total count.
        /// </summary>
        private void onArchiveItemCompleteHour(int _key, int[] _count, double[] _sum, double[] _min, double[] _max)
        {
            DataSet dataSet = GetDataSet(_key);
            ArchiveDataSetConfiguration config = GetArchiveConfigurationByArchiveID(_key);
            if (dataSet != null && config != null)
            {
                // Cleared first so a repeated request replaces the previous values rather than
                // appending to them.
                dataSet.Values.Clear();
                for (int i = 0; i < _count.Length; i++)
                {
                    var value = new DataValue(GetAggregationValue(config.AggregationType, _min[i], _max[i], _sum[i], _count[i]), DataSource.GetHour(_count.Length,i,false), DataSource.GetHour(_count.Length, i, true));
                    dataSet.Values.Add(value);
                    CLog.logInfo("Barchart", "Hour: " + value.Value.ToString("0.0"));
                    if (OnDataValue != null) OnDataValue(config.Layer, value);
                }
            }
            // OnData gets the refilled set after the loop; the current value's names are then
            // cleared before it is passed to OnCurrentValue.
            if (OnData != null) OnData(config.Layer, dataSet);
            config.CurrentValue.ShortName = null;
            config.CurrentValue.Name = null;
            if (OnCurrentValue != null) OnCurrentValue(config.Layer, config.CurrentValue);
        }
        /// <summary>
        /// Daily result: same flow as the hourly one, with labels from DataSource.GetWeekDay.
        /// </summary>
        private void onArchiveItemCompleteDay(int _key, int[] _count, double[] _sum, double[] _min, double[] _max)
        {
            DataSet dataSet = GetDataSet(_key);
            ArchiveDataSetConfiguration config = GetArchiveConfigurationByArchiveID(_key);
            if (dataSet != null && config != null)
            {
                dataSet.Values.Clear();
                for (int i = 0; i < _count.Length; i++)
                {
                    var value = new DataValue(GetAggregationValue(config.AggregationType, _min[i], _max[i], _sum[i], _count[i]), DataSource.GetWeekDay(_count.Length, i, false), DataSource.GetWeekDay(_count.Length, i, true));
                    dataSet.Values.Add(value);
                    if (OnDataValue != null) OnDataValue(config.Layer, value);
                }
            }
            if (OnData != null) OnData(config.Layer, dataSet);
            config.CurrentValue.ShortName = null;
            config.CurrentValue.Name = null;
            if (OnCurrentValue != null) OnCurrentValue(config.Layer, config.CurrentValue);
        }
        /// <summary>
        /// Weekly result: folds daily buckets into groups of seven and emits one DataValue per
        /// group, labelled by its calendar week index.
        /// </summary>
        private void onArchiveItemCompleteWeek(int _key, int[] _count, double[] _sum, double[] _min, double[] _max)
        {
            // weekDayCounter counts days in the current group and week accumulates daily
            // aggregates; wMin, wMax, wSum and wCount collect the raw daily figures of the group.
            int weekDayCounter = 1; double week = 0; int weekCounter = 0; double x=0;
            double wMin = double.MaxValue, wMax = double.MinValue, wSum = 0; int wCount = 0;
            DataSet dataSet = GetDataSet(_key);
            ArchiveDataSetConfiguration config = GetArchiveConfigurationByArchiveID(_key);
            if (dataSet != null && config != null)
            {
                dataSet.Values.Clear();
                for (int i = 0; i < _count.Length; i++)
                {

                    x = GetAggregationValue(config.AggregationType, _min[i], _max[i], _sum[i], _count[i]);
                    week += x;
                    // Days with a zero count are left out of the raw figures, so an empty day
                    // cannot pull the weekly min or max.
                    if (_count[i] > 0)
                    {
                        wMin = Math.Min(wMin, _min[i]); wMax = Math.Max(wMax, _max[i]); wSum += _sum[i]; wCount += _count[i];
                    }
                    // A group closes after seven days or at the last bucket, so a trailing partial
                    // week still yields a value; 367 days give 52 full groups plus one of 3.
                    if (weekDayCounter == 7 || i == _count.Length - 1)
                    {
                        // For MIN, MAX and AVERAGE the week is recomputed from the pooled raw
                        // figures. Average sums 10 and 20 over counts 2 and 3 give 30 / 5 = 6, not
                        // the mean of the daily averages. Other aggregations keep the sum of the
                        // daily values.
                        if (config.AggregationType == ARCHIVE_AGGREGATION.MIN || config.AggregationType == ARCHIVE_AGGREGATION.MAX || config.AggregationType == ARCHIVE_AGGREGATION.AVERAGE)
                            week = wCount == 0 ? 0 : GetAggregationValue(config.AggregationType, wMin, wMax, wSum, wCount);

                        var value = new DataValue(week, DataSource.GetCalenderWeek(weekCounter, false), DataSource.GetCalenderWeek(weekCounter, true));
                        dataSet.Values.Add(value);
                        if (OnDataValue != null) OnDataValue(config.Layer, value);
                        // weekDayCounter goes to 0 here and is raised to 1 below, so the next
                        // group again counts from 1.
                        weekDayCounter = 0; week = 0; weekCounter++;
                        wMin = double.MaxValue; wMax = double.MinValue; wSum = 0; wCount = 0;
                    }
                    weekDayCounter++;
                }
            }
            if (OnData != null) OnData(config.Layer, dataSet);
            config.CurrentValue.ShortName = null;
            config.CurrentValue.Name = null;
            if (OnCurrentValue != null) OnCurrentValue(config.Layer, config.CurrentValue);
        }
        /// <summary>
        /// Raised once the archive call reports completion of the whole request.
        /// </summary>
        protected virtual void onArchiveComplete()
        {
            if (OnRequestComplete != null) OnRequestComplete();
        }
        /// <summary>
        /// Maps each bar period to its request: 24 hourly buckets of 60, 7 or 28 daily buckets of
        /// 1440, or 52 weeks built from daily buckets; each adds a live bar.
        /// </summary>
        private ArchiveRequestInfo GetRequestType(DataSourceType type)
        {
            switch (type)
            {
                case DataSourceType.bar_24h:
                    return new ArchiveRequestInfo("H", 60, 24, true);
                case DataSourceType.bar_7d:
                    return new ArchiveRequestInfo("D", 1440, 7, true);
                case DataSourceType.bar_28d:
                    return new ArchiveRequestInfo("D", 1440, 28, true);
                case DataSourceType.bar_52w:
                    return new ArchiveRequestInfo("W", 1440, 52, true);
                default:
                    return null;
            }
        }
        /// <summary>
        /// The third argument is a sum. AVERAGE divides it by count and gives 0 when count is 0,
        /// MIN and MAX return their bound, and any other aggregation returns max.
        /// </summary>
        private double GetAggregationValue(ARCHIVE_AGGREGATION agg, double min, double max, double average, int count)
        {
            switch (agg)
            {
                case ARCHIVE_AGGREGATION.MIN:
                    return min;
                case ARCHIVE_AGGREGATION.MAX:
                    return max;
                case ARCHIVE_AGGREGATION.AVERAGE:
                    if (count == 0) return 0;
                    return average / count;
                default:
                    return max;
            }
        }
        /// <summary>
        /// Midnight of the day _days - 1 days before today, so the range spans _days calendar days
        /// including today; 1 gives today's midnight.
        /// </summary>
        private DateTime GetStartDate(int _days)
        {
            var date = DateTime.Now;
            DateTime startDate = DateTime.Now;
            startDate = date.AddDays(-1 * (_days - 1));
            return new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
        }
        private int[] GetArchiveIDs()
        {
            int[] ids = new int[archiveConfigs.Count];
            for (int i = 0; i < archiveConfigs.Count; i++)
            {
                ids[i] = archiveConfigs[i].AchiveID;
            }
            return ids;
        }
        /// <summary>
        /// Linear search returning the first config with that archive ID, or null.
        /// </summary>
        private ArchiveDataSetConfiguration GetArchiveConfigurationByArchiveID(int id)
        {

            foreach (var config in archiveConfigs)
            {
                if (config.AchiveID == id) return config;
            }
            return null;
        }
        /// <summary>
        /// Same search by KoID; returns null when no archive is registered for it.
        /// </summary>
        public ArchiveDataSetConfiguration GetArchiveConfigurationByKoID(int id)
        {
            foreach (var config in archiveConfigs)
            {
                if (config.KoID == id) return config;
            }
            return null;
        }

    }
}
