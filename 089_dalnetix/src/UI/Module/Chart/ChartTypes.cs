namespace dalnetix.UI.Module.Chart
{
    /// <summary>
    /// Series a bar chart shows: one series alone (single axis), the first, the second, or both.
    /// </summary>
    public enum LAYOUT_TYPE
    {
        LAYER_SINGLE = 0,
        SINGLE_AXIS = LAYER_SINGLE,
        LAYER_1 = 1,
        LAYER_2 = 2,
        LAYER_BOTH = 3
    }

    public enum BAR_COLOR
    {
        YELLOW = 0,
        RED = 1,
        GREEN = 2,
        BLUE = 3,
        GRAY = 4
    }

    /// <summary>
    /// Period of a bar chart: 24 hours (hourly bars), 7 days, 28 days (daily bars), 52 weeks.
    /// </summary>
    public enum DataSourceType
    {
        bar_24h = 0,
        bar_7d = 1,
        bar_28d = 2,
        bar_52w = 3
    }

    /// <summary>
    /// Which value of an archive block a bar shows.
    /// </summary>
    public enum ARCHIVE_AGGREGATION
    {
        MAX = 0,
        MIN = 1,
        AVERAGE = 2
    }

    public delegate void DelegateOnData(int layer, DataSet dataSet);
    public delegate void DelegateOnRequestComplete();
    public delegate void DelegateOnDataValue(int layer, DataValue value);
    public delegate void DelegateOnCurrentValue(int layer, DataValue value);
}
