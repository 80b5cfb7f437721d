/*
 * Shows one or two data series as a bar chart over selectable periods (24h, 7d, 28d, 52w), with a
 * period selector, bar-by-bar navigation, value labels, legends and optional min/max/average
 * statistics. Layout comes from static design data that LoadDesignData reads once and every
 * instance shares; per-chart settings come from the XML handed to the constructor. The expected
 * order is LoadDesignData, then construction, then Start (which creates the BarChartDetail), then
 * show, which builds the controls and calls ReDrawChart to request data from the DataSource.
 * DataSource callbacks and the reload timer are marshalled onto the frame's Dispatcher, where they
 * fill bars, labels and statistics. clear tears the controls down again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using dalnetix.UI.Frame;
using System.Xml;
using System.Timers;

namespace dalnetix.UI.Module.Chart
{
    public class BarChartFrame : CChildFrame
    {

        /// <summary>
        /// Frame geometry read from the design XML by LoadDesignData. It is static, so every
        /// instance shares one layout; Start passes myLeft and myTop to the chart.
        /// </summary>
        static double myWidth = 0;
        static double myHeight = 0;
        static int myLeft = 0;
        static int myTop = 0;

        /// <summary>
        /// Design data for the child controls, shared by all instances. Each stays null until
        /// LoadDesignData meets the matching element, and show skips any control whose data is
        /// still null.
        /// </summary>
        static CIconVectorData icoBackground_Data = null;
        static CButtonData btnBlank_Data = null;
        static CButtonData btnLeft_Data = null;
        static CButtonData btnRight_Data = null;
        static CButtonData btnBack_Data = null;
        static CIconVectorData icoBrandData = null;
        static CTextData lblTimestampData = null;
        static CIconVectorData icoSerial1Data = null;
        static CTextData lblValue1Data = null;
        static CIconVectorData icoSerial2Data = null;
        static CTextData lblValue2Data = null;
        static ChartStatisticInfoData statisticInfoData = null;
        static ChartLegendData legend1Data = null;
        static ChartLegendData legend2Data = null;

        /// <summary>
        /// Shared Y-axis design data. ReDrawChart writes this instance's units into it before every
        /// draw, so whichever instance redraws last sets the units.
        /// </summary>
        static ChartYAxisData myAxisYData = null;
        /// <summary>
        /// Reload timer. Init creates it disabled with a one-hour interval. ReDrawChart stops it,
        /// sets a period-specific interval and restarts it. clear stops it.
        /// </summary>
        private Timer myReloadTimer;

        /// <summary>
        /// Every chart_detail element from the design XML, in document order. LoadDesignData only
        /// appends, so each further call adds more entries.
        /// </summary>
        private static List<BarChartDetailData> myChartDetailsAll = new List<BarChartDetailData>();
        /// <summary>
        /// The enabled subset of myChartDetailsAll, in the same order, rebuilt by SetEnableChart.
        /// myChartNo indexes into this list, not into the full one.
        /// </summary>
        private List<BarChartDetailData> myChartDetails = new List<BarChartDetailData>();
        private int myChartNo;
        private string myLabel1 = "";
        private string myLabel2 = "";

        /// <summary>
        /// Set in Start. True only for a two-series layout whose units or maximum values differ.
        /// </summary>
        private bool myNeed2YAxis;
        private bool mySingleMode;

        private SimulationData simulationData;
        private LAYOUT_TYPE myLayerType;

        /// <summary>
        /// The layout as an integer. It is compared with 0 and with LAYER_1 when deciding which
        /// labels and series-2 controls to build.
        /// </summary>
        private int LayerType
        {
            get
            {
                return (int)myLayerType;
            }
        }

        private Action<int> onClose;

        private BarChartDetail myChart;

        private CIconVector icoBackground;

        private CQuadSubControl myChartSelect;

        private CButton btnBlank;
        private CButton btnLeft;
        private CButton btnRight;
        private CButton btnBack;

        private CIconVector icoBrand;
        private CText lblTimestamp;

        private CIconVector icoSerial1;
        private CText lblValue1;

        private CIconVector icoSerial2;
        private CText lblValue2;

        /// <summary>
        /// Latest live value per series. Index 0 is series 1 and index 1 is series 2, from the
        /// layer number the DataSource reports minus one.
        /// </summary>
        private double[] currentValue = new double[2];
        /// <summary>
        /// Added to the live value in DrawValue. ReDrawChart resets both to 0, and nothing else
        /// shown here changes them.
        /// </summary>
        private double myOffsetValue1;
        private double myOffsetValue2;

        private bool myEnableChart_24h;
        private bool myEnableChart_7d;
        private bool myEnableChart_28d;
        private bool myEnableChart_52w;

        private ChartStaticticInfo statisticInfo;
        /// <summary>
        /// Running statistics. min starts at double.MaxValue and max at double.MinValue, so the
        /// first value replaces both. The average fields hold a plain sum until ConfirmStatistics
        /// divides it.
        /// </summary>
        private double min1;
        private double max1;
        private double average1;
        private double min2;
        private double max2;
        private double average2;

        private ChartLegend legend1;
        private ChartLegend legend2;

        /// <summary>
        /// Maximum values as read from XML. ReDrawChart restores MaxValue1/2 from these on every
        /// redraw, because the 52w period multiplies them.
        /// </summary>
        private int baseMaxValue1;
        private int baseMaxValue2;

        #region Properties

        private DataSource dataSource;

        /// <summary>
        /// Assigning a source hooks all four of its callbacks to this frame, replacing any handlers
        /// that source already had. Assigning null throws when the first callback is set.
        /// </summary>
        public DataSource DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
                dataSource.OnData = this.onDataChanged;
                dataSource.OnRequestComplete = this.onRequestComplete;
                dataSource.OnCurrentValue = this.onCurrentValue;
                dataSource.OnDataValue = this.onDataValue;
            }
        }

        public string Title { get; set; }

        public string IconNameSerial1 { get; set; }
        public string IconNameSerial2 { get; set; }

        public BAR_COLOR BarColor { get; set; }

        public bool UseStatisticInfo { get; set; }

        public string Unit1 { get; set; }
        public string Unit2 { get; set; }

        public int MaxValue1 { get; set; }
        public int MaxValue2 { get; set; }

        /// <summary>
        /// Each of the four period setters stores its flag and then rebuilds myChartDetails from
        /// all four current flags, so the order in which they are set does not matter.
        /// </summary>
        public bool EnableChart_24h
        {
            get
            {
                return myEnableChart_24h;
            }
            set
            {
                myEnableChart_24h = value;
                this.SetEnableChart("24h", value);
            }
        }
        public bool EnableChart_7d
        {
            get
            {
                return myEnableChart_7d;
            }
            set
            {
                myEnableChart_7d = value;
                this.SetEnableChart("7d", value);
            }
        }
        public bool EnableChart_28d
        {
            get
            {
                return myEnableChart_28d;
            }
            set
            {
                myEnableChart_28d = value;
                this.SetEnableChart("28d", value);
            }
        }

        public bool EnableChart_52w
        {
            get
            {
                return myEnableChart_52w;
            }
            set
            {
                myEnableChart_52w = value;
                this.SetEnableChart("52w", value);
            }
        }

        /// <summary>
        /// Numeric format strings for series 1 and 2. Both default to "F1", so 12.345 is shown as
        /// "12.3".
        /// </summary>
        public string DatumFormat { get; set; }
        public string DatumFormat2 { get; set; }
        #endregion

        /// <summary>
        /// Called by onClickBack with 0.
        /// </summary>
        public Action<int> OnClose
        {
            get
            {
                return onClose;
            }
            set
            {
                onClose = value;
            }
        }

        public SimulationData SimulationData
        {
            get
            {
                return simulationData;
            }
            set
            {
                simulationData = value;
            }
        }

        /// <summary>
        /// All constructors funnel into Init. The SimulationData overloads store that data first.
        /// </summary>
        public BarChartFrame(XmlReader xml, LAYOUT_TYPE type, bool singleMode)
        {
            this.Init(xml, type, singleMode, null);
        }

        public BarChartFrame(XmlReader xml, LAYOUT_TYPE type, bool singleMode, string l10nPrefix)
        {
            this.Init(xml, type, singleMode, l10nPrefix);
        }

        public BarChartFrame(XmlReader xml, LAYOUT_TYPE type, bool singleMode, SimulationData simulationData)
        {
            this.simulationData = simulationData;
            this.Init(xml, type, singleMode, null);
        }

        public BarChartFrame(XmlReader xml, LAYOUT_TYPE type, bool singleMode, SimulationData simulationData, string l10nPrefix)
        {
            this.simulationData = simulationData;
            this.Init(xml, type, singleMode, l10nPrefix);
        }

        /// <summary>
        /// The DataSource is assigned after Init, so the XML has been applied before the callbacks
        /// are hooked.
        /// </summary>
        public BarChartFrame(DataSource datasource, XmlReader xml, LAYOUT_TYPE type, bool singleMode) : this(xml, type, singleMode)
        {
            DataSource = datasource;
        }

        /// <summary>
        /// Any layout other than LAYER_BOTH or LAYER_1 is normalised to LAYER_SINGLE. The four
        /// period setters build myChartDetails from the static list, so LoadDesignData must already
        /// have run or the list stays empty.
        /// </summary>
        private void Init(XmlReader xml, LAYOUT_TYPE type, bool singleMode, string l10nPrefix)
        {
            myLayerType = type;
            if (type != LAYOUT_TYPE.LAYER_BOTH && type != LAYOUT_TYPE.LAYER_1)
            {
                myLayerType = LAYOUT_TYPE.LAYER_SINGLE;
            }
            mySingleMode = singleMode;
            // Created disabled. ReDrawChart starts it, and refreshAction (set below) is what each
            // tick runs.
            myReloadTimer = new Timer();
            myReloadTimer.Interval = 60 * 60 * 1000;
            myReloadTimer.AutoReset = true;
            myReloadTimer.Elapsed += new ElapsedEventHandler(this.onReloadTimer);
            myReloadTimer.Enabled = false;
            // All periods start enabled. loadXmlData may switch some of them off.
            this.EnableChart_24h = true;
            this.EnableChart_7d = true;
            this.EnableChart_28d = true;
            this.EnableChart_52w = true;

            this.DatumFormat = "F1";
            this.DatumFormat2 = "F1";
            if (xml != null)
            {
                this.loadXmlData(xml, l10nPrefix);
            }
            // If the XML disabled every period, 7d is switched back on so at least one period can
            // be offered, provided the design data has a 7d entry.
            if (!(this.EnableChart_24h || this.EnableChart_28d || this.EnableChart_52w || this.EnableChart_7d))
            {
                this.EnableChart_7d = true;
            }
            this.Loaded += this.OnLoad;

            // The timer invokes ReDrawChart through this delegate on the Dispatcher.
            refreshAction = ReDrawChart;
        }

        /// <summary>
        /// Reads the instance attributes from the element the reader is positioned on. Attributes
        /// that are missing or fail to parse leave 0, false or null.
        /// </summary>
        private void loadXmlData(XmlReader xml, string l10nPrefix)
        {
            xml.MoveToContent();
            this.Title = xml.GetAttribute("name");
            myLabel1 = xml.GetAttribute("label1");
            myLabel2 = xml.GetAttribute("label2");

            // With localisation on and a prefix given, each non-empty text is replaced by a key
            // built from prefix and id, and the XML text itself is discarded. For example, prefix
            // "p." and id 5 give "p.5.name". A missing id yields 0.
            if(CQuadEnvironment._item.UseL10N && !String.IsNullOrEmpty(l10nPrefix))
            {
                int id;
                int.TryParse(xml.GetAttribute("id"), out id);
                if (!String.IsNullOrEmpty(this.Title))
                {
                    this.Title = l10nPrefix + id + ".name";
                }
                if (!String.IsNullOrEmpty(myLabel1))
                {
                    myLabel1 = l10nPrefix + id + ".chart.label1";
                }
                if (!String.IsNullOrEmpty(myLabel2))
                {
                    myLabel2 = l10nPrefix + id + ".chart.label2";
                }
            }

            // A missing or invalid maxval gives 0. RequestComplete and DrawValue treat MaxValue1
            // == 0 as leaving the range to the chart's one-argument SetMaxValue.
            int val = 0;
            int.TryParse(xml.GetAttribute("maxval1"), out val);
            this.MaxValue1 = val;
            this.baseMaxValue1 = val;
            int.TryParse(xml.GetAttribute("maxval2"), out val);
            this.MaxValue2 = val;
            this.baseMaxValue2 = val;

            this.Unit1 = xml.GetAttribute("unit1");
            this.Unit2 = xml.GetAttribute("unit2");

            string f1 = xml.GetAttribute("format1");
            if (!String.IsNullOrEmpty(f1))
            {
                this.DatumFormat = f1;
            }

            string f2 = xml.GetAttribute("format2");
            if (!String.IsNullOrEmpty(f2))
            {
                this.DatumFormat2 = f2;
            }

            // useStatistics defaults to false when it is missing or not a boolean.
            bool b = false;
            bool.TryParse(xml.GetAttribute("useStatistics"), out b);
            this.UseStatisticInfo = b;

            this.BarColor = ParseBarColor(xml.GetAttribute("colorScheme"));

            // icon1 falls back to the plain icon attribute. icon2 has no fallback.
            this.IconNameSerial1 = xml.GetAttribute("icon1");
            if (String.IsNullOrEmpty(IconNameSerial1))
            {
                this.IconNameSerial1 = xml.GetAttribute("icon");
            }
            this.IconNameSerial2 = xml.GetAttribute("icon2");

            // A period flag is changed only when its attribute parses as a boolean,
            // case-insensitively. Otherwise the flag keeps its current value.
            if (bool.TryParse(xml.GetAttribute("use_chart_24h"), out b))
            {
                this.EnableChart_24h = b;
            }
            if (bool.TryParse(xml.GetAttribute("use_chart_7d"), out b))
            {
                this.EnableChart_7d = b;
            }
            if (bool.TryParse(xml.GetAttribute("use_chart_28d"), out b))
            {
                this.EnableChart_28d = b;
            }
            if (bool.TryParse(xml.GetAttribute("use_chart_52w"), out b))
            {
                this.EnableChart_52w = b;
            }
            // Extension point for subclasses. GetAttribute does not move the reader, so it is
            // still on the same element.
            loadMoreXmlData(xml);
        }

        protected virtual void loadMoreXmlData(XmlReader xml)
        {
        }


        /// <summary>
        /// Case-insensitive. Null, empty and unrecognised names all return YELLOW, and "gray" and
        /// "grey" both map to GRAY.
        /// </summary>
        public static BAR_COLOR ParseBarColor(string color)
        {
            if (String.IsNullOrEmpty(color))
            {
                color = "default";
            }
            switch (color.ToLower())
            {
                case "red":
                    return BAR_COLOR.RED;
                case "green":
                    return BAR_COLOR.GREEN;
                case "blue":
                    return BAR_COLOR.BLUE;
                case "yellow":
                    return BAR_COLOR.YELLOW;
                case "gray":
                case "grey":
                    return BAR_COLOR.GRAY;
            }
            return BAR_COLOR.YELLOW;
        }

        /// <summary>
        /// Case-insensitive. Empty or unknown values return MAX.
        /// </summary>
        protected ARCHIVE_AGGREGATION ParseAggregation(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return ARCHIVE_AGGREGATION.MAX;
            }
            switch (value.ToUpper())
            {
                case "MIN":
                    return ARCHIVE_AGGREGATION.MIN;
                case "MAX":
                    return ARCHIVE_AGGREGATION.MAX;
                case "AVERAGE":
                    return ARCHIVE_AGGREGATION.AVERAGE;
                default:
                    return ARCHIVE_AGGREGATION.MAX;
            }
        }

        /// <summary>
        /// Static loader for the shared design data. Geometry comes from the root attributes, then
        /// every remaining node is read and child elements are dispatched by name, with unknown
        /// names ignored. The loop reads until the reader ends, so the caller should pass a reader
        /// scoped to this section.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            // An empty element is skipped entirely, leaving any earlier design data in place.
            if (!xml.IsEmptyElement)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    // A failed TryParse writes 0, so a missing attribute overwrites any earlier
                    // value.
                    double.TryParse(xml.GetAttribute("width"), out BarChartFrame.myWidth);
                    double.TryParse(xml.GetAttribute("height"), out BarChartFrame.myHeight);
                    int.TryParse(xml.GetAttribute("left"), out BarChartFrame.myLeft);
                    int.TryParse(xml.GetAttribute("top"), out BarChartFrame.myTop);
                }
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "frame_icons":
                                    break;
                                case "ico_bg":
                                    BarChartFrame.icoBackground_Data = new CIconVectorData(xml);
                                    break;
                                case "btn_blank":
                                    BarChartFrame.btnBlank_Data = new CButtonData(xml);
                                    break;
                                case "btn_left":
                                    BarChartFrame.btnLeft_Data = new CButtonData(xml);
                                    break;
                                case "btn_right":
                                    BarChartFrame.btnRight_Data = new CButtonData(xml);
                                    break;
                                case "btn_ok":
                                    BarChartFrame.btnBack_Data = new CButtonData(xml);
                                    break;
                                case "ico_brand":
                                    BarChartFrame.icoBrandData = new CIconVectorData(xml);
                                    break;
                                case "label_timestamp":
                                    BarChartFrame.lblTimestampData = new CTextData(xml);
                                    break;
                                case "label_value1":
                                    BarChartFrame.lblValue1Data = new CTextData(xml);
                                    break;
                                case "label_value2":
                                    BarChartFrame.lblValue2Data = new CTextData(xml);
                                    break;
                                case "ico_serial1":
                                    BarChartFrame.icoSerial1Data = new CIconVectorData(xml);
                                    break;
                                case "ico_serial2":
                                    BarChartFrame.icoSerial2Data = new CIconVectorData(xml);
                                    break;
                                // ReadSubtree hands the legend its own reader. After it is
                                // disposed, the outer reader sits on the end tag, so this
                                // element's children never reach the outer switch.
                                case "legend_s1":
                                    using (XmlReader lxml = xml.ReadSubtree())
                                    {
                                        legend1Data = new ChartLegendData(lxml);
                                    }
                                    break;
                                case "legend_s2":
                                    using (XmlReader lxml = xml.ReadSubtree())
                                    {
                                        legend2Data = new ChartLegendData(lxml);
                                    }
                                    break;
                                case "axis":
                                    using (XmlReader axisxml = xml.ReadSubtree())
                                    {
                                        BarChartFrame.myAxisYData = new ChartYAxisData(axisxml);
                                    }
                                    break;
                                // Appended, not replaced: every chart_detail becomes one
                                // selectable period.
                                case "chart_detail":
                                    BarChartFrame.myChartDetailsAll.Add(new BarChartDetailData(xml));
                                    break;
                                case "statistic":
                                    using (XmlReader lxml = xml.ReadSubtree())
                                    {
                                        statisticInfoData = new ChartStatisticInfoData(lxml);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the frame, moves it to the canvas origin and creates the chart. myNeed2YAxis works
        /// like this: units "kWh"/"kWh" with max 100/100 give false, while max 100/50 gives true.
        /// </summary>
        public override void Start()
        {
            this.Visibility = Visibility.Hidden;
            this.SetValue(Canvas.LeftProperty, 0.0);
            this.SetValue(Canvas.TopProperty, 0.0);

            this.myChart = new BarChartDetail();
            myNeed2YAxis = myLayerType == LAYOUT_TYPE.LAYER_BOTH && (this.Unit1 != this.Unit2 || MaxValue1 != MaxValue2);
            this.myChart.run(this, BarChartFrame.myLeft, BarChartFrame.myTop, myNeed2YAxis);
        }

        /// <summary>
        /// Detaches OnLoad and tears down the controls and the chart content.
        /// </summary>
        public override void Stop()
        {
            this.Loaded -= this.OnLoad;
            this.clear();
        }

        /// <summary>
        /// Reformats the controller texts with the stored live values, then redraws the current
        /// period if the chart is visible.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (this.IsInitialized)
            {
                this.SetControllerValue(GetLayerID(1), currentValue[0]);

                if (myLayerType == LAYOUT_TYPE.LAYER_BOTH)
                {
                    this.SetControllerValue(GetLayerID(2), currentValue[1]);
                }
                if (myChart.IsVisible)
                {
                    this.ReDrawChart(myChartNo);
                }
            }
        }

        /// <summary>
        /// Writes the configured series labels into the controller's two value-label slots, where
        /// they exist.
        /// </summary>
        protected virtual void OnLoad(object sender, RoutedEventArgs args)
        {
            if (this.Controller != null)
            {
                if (this.Controller.ValueLabel[0] != null)
                {
                    this.Controller.ValueLabel[0]._text = myLabel1;
                }
                if (this.Controller.ValueLabel[1] != null)
                {
                    this.Controller.ValueLabel[1]._text = myLabel2;
                }
            }

        }

        /// <summary>
        /// Maps a series number to a chart layer. LAYER_1 keeps the identity; every other layout
        /// swaps 1 and 2, so series 1 is drawn on chart layer 2. Other numbers pass through
        /// unchanged.
        /// </summary>
        private int GetLayerID(int id)
        {
            if (myLayerType != LAYOUT_TYPE.LAYER_1)
            {
                switch (id)
                {
                    case 1:
                        return 2;
                    case 2:
                        return 1;
                }
            }
            return id;
        }

        private void SimulationMode(LAYOUT_TYPE type, int count, string mode)
        {
        }

        /// <summary>
        /// Fills bar i and axis label i from each value of a layer's data set. Each layer's set
        /// rewrites the same axis labels. The statistics average is only correct if that layer's
        /// onDataValue calls arrived first; an empty set divides by zero.
        /// </summary>
        private void DataChanged(int layer, DataSet ds)
        {
            for (int i = 0; i < ds.Values.Count; i++)
            {
                DataValue dataValue = ds.Values[i];
                myChart.SetBarValue(GetLayerID(layer), i, dataValue.Value);
                myChart.SetAxis(i, dataValue.ShortName, dataValue.Name);
            }
            if (this.UseStatisticInfo)
            {
                this.ConfirmStatistics(layer, ds.Values.Count);
            }
        }

        private delegate void dlgDataSetChanged(int layer, DataSet ds);

        /// <summary>
        /// Dispatcher.Invoke runs DataChanged on the UI thread and blocks the caller until it
        /// finishes.
        /// </summary>
        private void onDataChanged(int layer, DataSet ds)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new dlgDataSetChanged(this.DataChanged), layer, ds);
        }

        private delegate void dlgReload();
        /// <summary>
        /// Runs when a request completes. It sets the axis maximum, replaces unused statistic
        /// sentinels with 0, pushes the statistics to the display and redraws the live values. If
        /// MaxValue1 is nonzero, MaxValue2 is passed as it is, even when it is 0.
        /// </summary>
        private void RequestComplete()
        {
            if (MaxValue1 == 0)
            {
                myChart.SetMaxValue(myNeed2YAxis);
            }
            else
            {
                myChart.SetMaxValue(myNeed2YAxis, this.MaxValue1, this.MaxValue2);
            }
            if (this.UseStatisticInfo)
            {
                this.ValidateStatistics();
                this.UpdateStatistic();
            }
            this.DrawValue();
        }

        private void onRequestComplete()
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new dlgReload(this.RequestComplete));
        }

        /// <summary>
        /// Applies a live value to the last bar of the current period. When the source gives no
        /// label, one is taken from the DataSource helpers for that period, with "-"/"---" for
        /// unknown IDs. The value is stored and shown on the controller even while the frame is
        /// hidden. Errors are logged, not rethrown.
        /// </summary>
        private void CurrentValueChanged(int layer, DataValue val)
        {
            try
            {
                if (myChartDetails.Count > 0 && layer <= 2)
                {
                    // The last bar index, taken from series 1's layer-1 design data. For example,
                    // 24 bars give id 23.
                    int id = myChartDetails[myChartNo].myBarLayer1_Data.Count - 1;
                    if(String.IsNullOrEmpty(val.ShortName))
                    {
                        switch (myChartDetails[myChartNo].ID)
                        {
                            case "24h":
                                val.ShortName = DataSource.GetHour(24, id - 1, false);
                                val.Name = DataSource.GetHour(24, id - 1, true);
                                break;
                            case "7d":
                                val.ShortName = DataSource.GetWeekDay(7, id - 1, false);
                                val.Name = DataSource.GetWeekDay(7, id - 1, true);
                                break;
                            case "28d":
                                val.ShortName = DataSource.GetWeekDay(28, id - 1, false);
                                val.Name = DataSource.GetWeekDay(28, id - 1, true);
                                break;
                            case "52w":
                                val.ShortName = DataSource.GetCalenderWeek(id, false);
                                val.Name = DataSource.GetCalenderWeek(id, true);
                                break;
                            default:
                                val.ShortName = "-";
                                val.Name = "---";
                                break;
                        }
                    }
                    if (this.IsVisible)
                    {
                        myChart.SetBarValue(GetLayerID(layer), id, val.Value);
                        myChart.SetAxis(id, val.ShortName, val.Name);
                    }
                    // Stored under the series number, while the bar and controller use the mapped
                    // chart layer.
                    currentValue[layer - 1] = val.Value;
                    this.SetControllerValue(GetLayerID(layer), val.Value);
                    this.DrawValue();
                }

            }
            catch (Exception e)
            {
                CLog.logError("BarChartFrame", e);
            }
        }

        /// <summary>
        /// Takes a chart layer that is already mapped. Both branches put series 1 into
        /// ValueString[0] and series 2 into ValueString[1]. For example, in LAYER_BOTH, series 1
        /// with value 3.14159 maps to layer 2 and lands in slot 0 as "3.1 " followed by Unit1.
        /// </summary>
        private void SetControllerValue(int layer, double value)
        {
            if (myLayerType == LAYOUT_TYPE.LAYER_1)
            {
                if (layer == 1)
                {
                    if (this.Controller != null)
                    {
                        this.Controller.ValueString[0]._text = value.ToString(DatumFormat) + " " + Unit1;
                    }
                }
                else
                {
                    if (this.Controller != null)
                    {
                        this.Controller.ValueString[1]._text = value.ToString(DatumFormat2) + " " + Unit2;
                    }
                }
            }
            else
            {
                if (layer == 1)
                {
                    if (this.Controller != null)
                    {
                        this.Controller.ValueString[1]._text = value.ToString(DatumFormat2) + " " + Unit2;
                    }
                }
                else
                {
                    if (this.Controller != null)
                    {
                        this.Controller.ValueString[0]._text = value.ToString(DatumFormat) + " " + Unit1;
                    }
                }
            }
        }

        private delegate void dlgDataValueChanged(int layer, DataValue val);

        public void onCurrentValue(int layer, DataValue val)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new dlgDataValueChanged(this.CurrentValueChanged), layer, val);
        }

        /// <summary>
        /// Feeds one archived value into the statistics for its series.
        /// </summary>
        private void DataValueChanged(int layer, DataValue val)
        {
            if (this.UseStatisticInfo)
            {
                this.AppendStatistic(layer, val.Value);
            }
        }
        public void onDataValue(int layer, DataValue val)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new dlgDataValueChanged(this.DataValueChanged), layer, val);
        }

        /// <summary>
        /// Sentinels make the first appended value become both min and max. The sums restart from
        /// 0.
        /// </summary>
        private void InitializeStatistics()
        {
            min1 = double.MaxValue;
            min2 = double.MaxValue;
            max1 = double.MinValue;
            max2 = double.MinValue;
            average1 = 0;
            average2 = 0;
        }

        /// <summary>
        /// Turns the accumulated sum into an average by dividing by the number of values. Any
        /// series other than 1 is treated as series 2.
        /// </summary>
        private void ConfirmStatistics(int series, int cnt)
        {
            if (series == 1)
            {
                average1 /= cnt;
            }
            else
            {
                average2 /= cnt;
            }
        }

        /// <summary>
        /// A sentinel that is still in place means no value arrived for that series, so 0 is shown
        /// instead.
        /// </summary>
        private void ValidateStatistics()
        {
            if (min1 == double.MaxValue)
            {
                min1 = 0;
            }
            if (max1 == double.MinValue)
            {
                max1 = 0;
            }
            if (min2 == double.MaxValue)
            {
                min2 = 0;
            }
            if (max2 == double.MinValue)
            {
                max2 = 0;
            }
        }

        /// <summary>
        /// Any series other than 1 counts as series 2. For example, the values 4, 2 and 6 give min
        /// 2, max 6 and sum 12, and ConfirmStatistics with count 3 then yields an average of 4.
        /// </summary>
        private void AppendStatistic(int series, double value)
        {
            if (series == 1)
            {
                if (max1 < value)
                {
                    max1 = value;
                }
                if (min1 > value)
                {
                    min1 = value;
                }
                average1 += value;
            }
            else
            {
                if (max2 < value)
                {
                    max2 = value;
                }
                if (min2 > value)
                {
                    min2 = value;
                }
                average2 += value;
            }

        }

        public void show()
        {
            this.show(0);
        }

        /// <summary>
        /// Builds the selector and every control that has design data, then draws the chosen period
        /// if Start has created the chart.
        /// </summary>
        public void show(int position)
        {
            this.myChartSelect = new CQuadSubControl();
            this.myChartNo = position;
            myChartSelect.run(this.onPrevChart, this.onNextChart);
            try
            {
                // The selector reads "Title [period]". With three periods and position 0, left is
                // inactive and right is active. A position outside the list is logged, but the
                // selector is still added.
                myChartSelect._text = string.Format("{0} [{1}]", CTranslate.translate(Title), CTranslate.translate(myChartDetails[myChartNo].Name));

                myChartSelect._leftActive = myChartNo > 0;
                myChartSelect._rightActive = (myChartDetails.Count - 1 > myChartNo);
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
            this.Children.Add(myChartSelect);
            if (icoBackground_Data != null)
            {
                icoBackground = new CIconVector(icoBackground_Data);
                icoBackground.run(this);
            }

            if (btnBlank_Data != null)
            {
                btnBlank = new CButton(btnBlank_Data);
                btnBlank.run(this, null);
            }

            if (btnLeft_Data != null)
            {
                btnLeft = new CButton(btnLeft_Data);
                btnLeft.run(this, onClickLeft, true);
            }

            if (btnRight_Data != null)
            {
                btnRight = new CButton(btnRight_Data);
                btnRight.run(this, onClickRight, true);
            }
            if (btnBack_Data != null)
            {
                btnBack = new CButton(btnBack_Data);
                btnBack.run(this, onClickBack);
                // The back button is inactive in single mode.
                btnBack._active = !mySingleMode;
            }
            #region icoBrand
            if (icoBrandData != null)
            {
                icoBrand = new CIconVector(icoBrandData);
                icoBrand.run(this);
            }
            #endregion

            #region lblTitle
            if (lblTimestampData != null)
            {
                lblTimestamp = new CText(lblTimestampData);
                lblTimestamp.run(this);
            }
            #endregion

            #region icoSerial1
            if (icoSerial1Data != null)
            {
                icoSerial1 = new CIconVector(icoSerial1Data);
                icoSerial1._icon = String.IsNullOrEmpty(IconNameSerial1) ? icoSerial1Data._icon : IconNameSerial1;
                icoSerial1.run(this);
            }
            #endregion

            #region lblValue1
            if (lblValue1Data != null)
            {
                // When the layout's numeric value is 0, series 1's label uses the label_value2
                // design data.
                if(LayerType == 0)
                    lblValue1 = new CText(lblValue2Data);
                else
                    lblValue1 = new CText(lblValue1Data);

                lblValue1.run(this);
            }
            #endregion

            #region legend1
            if (legend1Data != null)
            {
                legend1 = new ChartLegend(legend1Data);
                // Without an icon name, the legend uses the icon from ico_serial1, so that design
                // data must be loaded in that case.
                legend1.IconName = String.IsNullOrEmpty(IconNameSerial1) ? icoSerial1Data._icon : IconNameSerial1;
                legend1.run(this, this.BarColor, LAYOUT_TYPE.LAYER_1);
            }
            #endregion

            // Series-2 icon, label and legend are built only for layouts other than LAYER_1.
            if (LayerType != (int)LAYOUT_TYPE.LAYER_1)
            {
                #region icoSerial2
                if (icoSerial2Data != null)
                {
                    icoSerial2 = new CIconVector(icoSerial2Data);
                    icoSerial2._icon = String.IsNullOrEmpty(IconNameSerial2) ? icoSerial2Data._icon : IconNameSerial2;
                    icoSerial2.run(this);
                }
                #endregion

                #region lblValue2
                if (lblValue2Data != null)
                {
                    lblValue2 = new CText(lblValue2Data);

                    lblValue2.run(this);
                }
                #endregion

                #region legend2
                if (legend2Data != null)
                {
                    legend2 = new ChartLegend(legend2Data);
                    legend2.IconName = String.IsNullOrEmpty(IconNameSerial2) ? icoSerial2Data._icon : IconNameSerial2;
                    legend2.run(this, this.BarColor, LAYOUT_TYPE.LAYER_2);
                }
                #endregion
            }
            if (UseStatisticInfo)
            {
                // The statistics control is built with whatever statistic design data was loaded,
                // which may be null.
                statisticInfo = new ChartStaticticInfo(statisticInfoData, myLayerType);
                statisticInfo.Unit1 = Unit1;
                statisticInfo.Unit2 = Unit2;
                statisticInfo.DatumFormat1 = DatumFormat;
                statisticInfo.DatumFormat2 = DatumFormat2;
                statisticInfo.run(this);
            }

            // myChart exists only after Start. Without it nothing is drawn.
            if (myChart != null)
            {
                this.ReDrawChart(position);
            }
        }

        /// <summary>
        /// Stops the timer and clears and releases every control show created, so show can build
        /// them again. The chart is cleared but kept for reuse.
        /// </summary>
        public void clear()
        {
            if (myReloadTimer != null && myReloadTimer.Enabled)
            {
                myReloadTimer.Stop();
            }

            if (this.myChartSelect != null)
            {
                myChartSelect.clear();
                this.Children.Remove(myChartSelect);
                myChartSelect = null;
            }

            if (this.icoBackground != null)
            {
                this.icoBackground.clear();
                this.icoBackground = null;
            }
            if (btnBlank != null)
            {
                this.btnBlank.clear();
                this.btnBlank = null;
            }
            if (this.btnLeft != null)
            {
                this.btnLeft.clear();
                this.btnLeft = null;
            }
            if (this.btnRight != null)
            {
                this.btnRight.clear();
                this.btnRight = null;
            }
            if (this.btnBack != null)
            {
                this.btnBack.clear();
                this.btnBack = null;
            }

            if (this.icoBrand != null)
            {
                this.icoBrand.clear();
                this.icoBrand = null;
            }
            if (this.lblTimestamp != null)
            {
                this.lblTimestamp.clear();
                this.lblTimestamp = null;
            }
            if (this.icoSerial1 != null)
            {
                this.icoSerial1.clear();
                this.icoSerial1 = null;
            }
            if (this.lblValue1 != null)
            {
                this.lblValue1.clear();
                this.lblValue1 = null;
            }
            if (this.icoSerial2 != null)
            {
                this.icoSerial2.clear();
                this.icoSerial2 = null;
            }
            if (this.lblValue2 != null)
            {
                this.lblValue2.clear();
                this.lblValue2 = null;
            }
            if (legend1 != null)
            {
                this.legend1.clear();
                this.legend1 = null;
            }
            if (legend2 != null)
            {
                this.legend2.clear();
                this.legend2 = null;
            }
            if (this.myChart != null)
            {
                this.myChart.clear();
            }
            if (statisticInfo != null)
            {
                statisticInfo.clear();
                statisticInfo = null;
            }
        }

        /// <summary>
        /// Redraws one period and requests its data. The timer is stopped first so a tick cannot
        /// overlap the redraw, and the finally block restarts it even when the redraw fails.
        /// </summary>
        private void ReDrawChart(int selectedChartNo)
        {
            myReloadTimer.Stop();
            try
            {
                myChart.clear();
                // The units are written into the shared axis data right before show, because other
                // instances may have changed them.
                myAxisYData.Unit1 = Unit1;
                myAxisYData.Unit2 = Unit2;
                myChart.show(LayerType, myChartDetails[selectedChartNo], BarColor, BarChartFrame.myAxisYData, myNeed2YAxis);
                if (this.IsVisible)
                {
                    myChartSelect._text = string.Format("{0} [{1}]", CTranslate.translate(Title), CTranslate.translate(myChartDetails[selectedChartNo].Name));
                    // The selection goes to the last bar, so right is disabled and left enabled.
                    btnRight._active = false;
                    btnLeft._active = true;
                }


                myChart.SetSelectedBar(LayerType, myChartDetails[selectedChartNo].myBarLayer1_Data.Count - 1);
                myOffsetValue1 = 0;
                myOffsetValue2 = 0;
                if (DataSource == null)
                {
                    CLog.logError(0, "BarChartFrame.ReDrawChart", "No DataSource assigned!");
                }
                else
                {
                    // Statistics restart before the request, so the values it delivers accumulate
                    // from scratch.
                    if (UseStatisticInfo)
                    {
                        InitializeStatistics();
                    }
                    // The maximums are restored from the XML values for each period. For 52w they
                    // are multiplied by 7, so maxval1 50 becomes 350. Unknown IDs request 28d data
                    // and keep the current maximums.
                    switch (myChartDetails[selectedChartNo].ID)
                    {
                        case "24h":
                            MaxValue1 = baseMaxValue1;
                            MaxValue2 = baseMaxValue2;
                            DataSource.RequestData(DataSourceType.bar_24h);
                            break;
                        case "7d":
                            MaxValue1 = baseMaxValue1;
                            MaxValue2 = baseMaxValue2;
                            DataSource.RequestData(DataSourceType.bar_7d);
                            break;
                        case "28d":
                            MaxValue1 = baseMaxValue1;
                            MaxValue2 = baseMaxValue2;
                            DataSource.RequestData(DataSourceType.bar_28d);
                            break;
                        case "52w":
                            MaxValue1 = baseMaxValue1*7;
                            MaxValue2 = baseMaxValue2*7;
                            DataSource.RequestData(DataSourceType.bar_52w);
                            break;
                        default:
                            DataSource.RequestData(DataSourceType.bar_28d);
                            break;
                    }
                }
                // Reload intervals are 600000 ms for 24h, 3600000 ms for 7d and 86400000 ms for
                // 28d and 52w. Any other ID keeps the previous interval.
                switch (myChartDetails[selectedChartNo].ID)
                {
                    case "24h":
                        myReloadTimer.Interval = 10 * 60 * 1000; // 10 Min.
                        break;
                    case "7d":
                        myReloadTimer.Interval = 1000 * 60 * 60;
                        break;
                    case "28d":
                        myReloadTimer.Interval = 1000 * 60 * 60 * 24; // ein Tag
                        break;
                    case "52w":
                        myReloadTimer.Interval = 1000 * 60 * 60 * 24; // ein Tag
                        break;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
            finally
            {
                myReloadTimer.Start();
            }
        }

        /// <summary>
        /// Tells the owner to close, passing 0. Subclasses may override it.
        /// </summary>
        protected virtual void onClickBack()
        {
            if (onClose != null)
            {
                onClose(0);
            }
        }

        /// <summary>
        /// Runs only once series 1's label exists. It rewrites the last bar of each series with the
        /// live value plus offset, then labels the selected bar, which may not be the last one.
        /// lblValue1 shows chart layer 1, which holds series 2 outside LAYER_1, so it uses
        /// Unit2/DatumFormat2 there. lblTimestamp must exist too.
        /// </summary>
        private void DrawValue()
        {
            if (lblValue1 != null)
            {
                myChart.SetBarValue(GetLayerID(1), myChartDetails[myChartNo].myBarLayer1_Data.Count - 1, currentValue[0] + myOffsetValue1);
                string unit = Unit1;
                string dformat = DatumFormat;
                if (GetLayerID(1) != 1)
                {
                    unit = Unit2;
                    dformat = DatumFormat2;
                }
                lblValue1._text = myChart.GetSelectedValue(1).ToString(dformat) + " " + unit;

                if (LayerType != (int)LAYOUT_TYPE.LAYER_1)
                {
                    myChart.SetBarValue(GetLayerID(2), myChartDetails[myChartNo].myBarLayer2_Data.Count - 1, currentValue[1] + myOffsetValue2);
                    unit = Unit2;
                    dformat = DatumFormat2;
                    if (GetLayerID(2) != 2)
                    {
                        unit = Unit1;
                        dformat = DatumFormat;
                    }
                    lblValue2._text = myChart.GetSelectedValue(2).ToString(dformat) + " " + unit;
                }
                lblTimestamp._text = myChart.GetSelectedTimestamp();

                // With automatic scaling, the range is recomputed after the last bar changes.
                try
                {
                    if (MaxValue1 == 0)
                    {
                        myChart.SetMaxValue(myNeed2YAxis);
                    }
                }
                catch (Exception e)
                {
                    CLog.logError(this.GetType().FullName, e);
                }
            }
        }

        /// <summary>
        /// Series 2 statistics are shown only in the two-series layout.
        /// </summary>
        private void UpdateStatistic()
        {
            if (statisticInfo != null)
            {
                statisticInfo.MinValue1 = min1;
                statisticInfo.MaxValue1 = max1;
                statisticInfo.AverageValue1 = average1;
                if (myLayerType == LAYOUT_TYPE.LAYER_BOTH)
                {
                    statisticInfo.MinValue2 = min2;
                    statisticInfo.MaxValue2 = max2;
                    statisticInfo.AverageValue2 = average2;
                }
            }
        }

        /// <summary>
        /// Moves the selection one bar left. SetSelectedBar's result becomes the left button's
        /// state, and right is re-enabled because a step left always leaves room to its right.
        /// </summary>
        private void onClickLeft()
        {
            try
            {
                btnRight._active = true;
                btnLeft._active = myChart.SetSelectedBar(LayerType, myChart.SelectedBar - 1);
                this.DrawValue();
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Mirror of onClickLeft. SetSelectedBar's result decides whether right stays active.
        /// </summary>
        private void onClickRight()
        {
            try
            {
                btnLeft._active = true;
                btnRight._active = myChart.SetSelectedBar(LayerType, myChart.SelectedBar + 1);
                this.DrawValue();
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Steps back one period and redraws it. With three periods, moving from 1 to 0 disables
        /// left and keeps right active.
        /// </summary>
        private void onPrevChart()
        {
            try
            {
                myChartNo--;
                myChartSelect._leftActive = myChartNo > 0;
                myChartSelect._rightActive = true;
                ReDrawChart(myChartNo);
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Steps forward one period. With three periods, moving from 1 to 2 disables right.
        /// </summary>
        private void onNextChart()
        {
            try
            {
                myChartNo++;
                myChartSelect._rightActive = (myChartDetails.Count - 1 > myChartNo);
                myChartSelect._leftActive = true;

                ReDrawChart(myChartNo);
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Rebuilds myChartDetails from the current four flags rather than from its arguments,
        /// keeping myChartDetailsAll's order. Entries with any other ID are dropped, and duplicate
        /// IDs are all kept.
        /// </summary>
        private void SetEnableChart(string p, bool value)
        {
            myChartDetails.Clear();
            foreach (BarChartDetailData itm in myChartDetailsAll)
            {
                string id = itm.ID;
                switch (id)
                {
                    case "24h":
                        if (!EnableChart_24h) continue;
                        myChartDetails.Add(itm);
                        break;
                    case "7d":
                        if (!EnableChart_7d) continue;
                        myChartDetails.Add(itm);
                        break;
                    case "28d":
                        if (!EnableChart_28d) continue;
                        myChartDetails.Add(itm);
                        break;
                    case "52w":
                        if (!EnableChart_52w) continue;
                        myChartDetails.Add(itm);
                        break;
                }
            }
        }

        private Action<int> refreshAction;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the redraw is marshalled
        /// to the Dispatcher. Failures are logged and the timer keeps running.
        /// </summary>
        private void onReloadTimer(object source, ElapsedEventArgs args)
        {
            try
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, refreshAction, myChartNo);
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

    }
}
