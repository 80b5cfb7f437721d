/*
 * Supplies chart data as sets of numeric values and derives their statistics. DataSet holds a list
 * of DataValue entries plus a current value, and computes average, minimum and maximum on each
 * read. DataSource keeps the sets and exposes callbacks that a subclass fires while filling them.
 * SimulationDataSource fills each set from a built-in two-row table, optionally overridden per
 * value by SimulationData read from XML. It labels each value with an hour, weekday or
 * calendar-week name counted back from now.
 */
using dalnetix.Core.Extension;
using dalnetix.Core.Util;
using System.Collections.Generic;
using System.Xml;

namespace dalnetix.UI.Module.Chart {

    /// <summary>
    /// One bar value with a short label, a longer label and a unit; the three-argument constructor
    /// leaves Unit null, while the one-argument constructor sets all texts to empty strings.
    /// </summary>
    public class DataValue {
        public double Value;
        public string ShortName;
        public string Name;
        public string Unit;

        public DataValue(double val, string sName, string name) {
            Value = val;
            ShortName = sName;
            Name = name;
        }

        public DataValue(double val) {
            Value = val;
            ShortName = "";
            Name = "";
            Unit = "";
        }
    }

    public class DataSet {
        private object tagID;
        private List<DataValue> values;
        private DataValue currentvalue;

        public DataSet(object tag) {
            tagID = tag;
            values = new List<DataValue>();
            // A zero-valued placeholder, so CurrentValue is not null before a caller assigns one.
            currentvalue = new DataValue(0.0);
        }

        public object ID {
            get { return tagID; }
        }

        public List<DataValue> Values {
            get { return values; }
        }
            
        public DataValue CurrentValue {
            get { return currentvalue; }
            set { currentvalue = value; }
        }

        /// <summary>
        /// Recomputed on every read by scanning the whole list.
        /// </summary>
        public double Average {
            get { return GetAverage(); }
        }

        public double Minimum {
            get { return GetMinimum(); }
        }

        public double Maximum {
            get { return GetMaximum(); }
        }

        /// <summary>
        /// Returns the arithmetic mean; for example, 2, 4 and 9 give 15 / 3 = 5. An empty list
        /// gives 0.0 rather than dividing by zero.
        /// </summary>
        private double GetAverage() {
            double sum = 0.0;
            foreach (DataValue dv in values) {
                sum += dv.Value;
            }
            if (values.Count > 0) {
                return sum / values.Count;
            }
            else {
                return 0.0;
            }
        }

        /// <summary>
        /// Starts at double.MaxValue so that any entry is smaller; the count check turns the
        /// empty-list result into 0.0 instead of MaxValue.
        /// </summary>
        private double GetMinimum() {
            double min = double.MaxValue;
            foreach (DataValue dv in values) {
                if (min > dv.Value) {
                    min = dv.Value;
                }
            }
            if (values.Count > 0) {
                return min;
            }
            else {
                return 0.0;
            }
        }
        /// <summary>
        /// Same pattern as the minimum, starting from double.MinValue; an empty list gives 0.0.
        /// </summary>
        private double GetMaximum() {
            double max = double.MinValue;
            foreach (DataValue dv in values) {
                if (max < dv.Value) max = dv.Value;
            }
            if (values.Count > 0) {
                return max;
            }
            else {
                return 0.0;
            }
        }        
    }

    // Data information to request.
    public class DataReuestInfo {
        public object id;
        DataSourceType type;

        public DataReuestInfo() { }
    }

    // a source of DataSet objects
    public abstract class DataSource {
        /// <summary>
        /// Sets are kept in the order appended; SimulationDataSource numbers them from layer 1 in
        /// this order.
        /// </summary>
        protected List<DataSet> datasets;

        public DataSource() {
            datasets = new List<DataSet>();
        }

        /// <summary>
        /// called until all data are received
        /// </summary>
        public DelegateOnData OnData {
            set; get;
        }

        /// <summary>
        /// called when request complete
        /// </summary>
        public DelegateOnRequestComplete OnRequestComplete {
            set; get;
        }

        /// <summary>
        /// called every datavalue
        /// </summary>
        public DelegateOnDataValue OnDataValue {
            set; get;
        }

        public DelegateOnCurrentValue OnCurrentValue {
            set; get;
        }

        /// <summary>
        /// request data
        /// </summary>
        public virtual void RequestData(DataSourceType type) {
        }

        public void AppendDataSet(DataSet ds) {
            datasets.Add(ds);
        }

        /// <summary>
        /// Linear search that compares IDs as int, so both the stored ID and tagID must be boxed
        /// ints, or the unboxing cast throws InvalidCastException. Returns the first match, or
        /// null.
        /// </summary>
        public DataSet GetDataSet(object tagID) {
            foreach (DataSet ds in datasets) {
                if ((int)ds.ID == (int)tagID) {
                    return ds;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps today to a Monday-based index, from Monday 0 through Sunday 6.
        /// </summary>
        public static int GetDaysOfCurrentWeek() {
            int dayOfWeek = 0;
            switch (System.DateTime.Now.DayOfWeek) {
                case System.DayOfWeek.Monday: dayOfWeek = 0; break;
                case System.DayOfWeek.Tuesday: dayOfWeek = 1; break;
                case System.DayOfWeek.Wednesday: dayOfWeek = 2; break;
                case System.DayOfWeek.Thursday: dayOfWeek = 3; break;
                case System.DayOfWeek.Friday: dayOfWeek = 4; break;
                case System.DayOfWeek.Saturday: dayOfWeek = 5; break;
                case System.DayOfWeek.Sunday: dayOfWeek = 6; break;
            }
            return dayOfWeek;
        }

        /// <summary>
        /// Returns the hour that lies _range - _hour - 1 hours before now. Example: _range 24 and
        /// _hour 22 give one hour back, so at 14:35 the short form is "13". The detailed form
        /// prefixes the date, formatted with the translated "#formatHeaderDate" pattern, and
        /// appends ":00".
        /// </summary>
        public static string GetHour(int _range, int _hour, bool _detail) {
            System.DateTime dateTime = System.DateTime.Now;
            dateTime = dateTime.AddHours(-1 * (_range - _hour - 1));
            if(_detail) return dateTime.Date.ToString(CTranslate.translate("#formatHeaderDate")) + "  " + dateTime.TimeOfDay.Hours.ToString() + ":00";
            else return dateTime.TimeOfDay.Hours.ToString();
        }

        /// <summary>
        /// Same offset scheme in days: the day _range - _day - 1 days back is returned either as a
        /// date in the translated format or as a translated weekday abbreviation.
        /// </summary>
        public static string GetWeekDay(int _range, int _day, bool _detail) {
            System.DateTime now = System.DateTime.Now;
            System.DateTime dateTime = System.DateTime.Now;
            dateTime = now.AddDays(-1 * (_range - _day - 1));
            if(_detail) return dateTime.Date.ToString(CTranslate.translate("#formatHeaderDate"));
            else {
                switch (dateTime.DayOfWeek) {
                    case System.DayOfWeek.Monday: return CTranslate.translate("#mo");
                    case System.DayOfWeek.Tuesday: return CTranslate.translate("#tu");
                    case System.DayOfWeek.Wednesday: return CTranslate.translate("#we");
                    case System.DayOfWeek.Thursday: return CTranslate.translate("#th");
                    case System.DayOfWeek.Friday: return CTranslate.translate("#fr");
                    case System.DayOfWeek.Saturday: return CTranslate.translate("#sa");
                    case System.DayOfWeek.Sunday: return CTranslate.translate("#su");
                    default: return "?";
                }
            }
        }

        /// <summary>
        /// Adds no to the current calendar week and wraps past 52 by subtracting 52. Example:
        /// current week 40 and no 20 give 60, wrapped to 8, and because 8 is not greater than 20
        /// the year stays. With week 10 and no 5, kw is 15, which is greater than 5, so the year is
        /// reduced by one. The detailed form is the translated abbreviation, the week and the year
        /// separated by " / ".
        /// </summary>
        public static string GetCalenderWeek(int no, bool _detail) {
            int kw = 0;
            int year = System.DateTime.Now.Year;
            kw = DateUtils.GetCalendarWeek(System.DateTime.Now).Week;
            kw += no;
            if (kw > 52) kw -= 52;
            if (kw > no) year -= 1;
            if (_detail) return CTranslate.translate("#week.abbreviation") + " " + kw.ToString() + " / "+year.ToString();
            else return kw.ToString();
        }
    }

    internal class SimulationSerial {
        public DataSourceType DSType;
        public int Layer;
        public List<double> data;

        public SimulationSerial(XmlReader xml) {
            data = new List<double>();
            LoadXML(xml);
        }

        /// <summary>
        /// Layer defaults to 0 when missing or not an integer. The data attribute is a
        /// semicolon-separated list, and entries that fail double.TryParse are skipped, so later
        /// values shift to lower indexes.
        /// </summary>
        private void LoadXML(XmlReader xml) {
            DSType = EnumExtensions.Parse<DataSourceType>(DSType, xml.GetAttribute("type"));
            // layer
            if (!int.TryParse(xml.GetAttribute("layer"), out Layer)) {
                Layer = 0;
            }

            // datas
            string[] _data = xml.GetAttribute("data").Split(';');
            data.Clear();
            foreach (string str in _data) {
                double val = 0;
                if (double.TryParse(str, out val))
                    data.Add(val);
            }
        }

    }

    public class SimulationData {
        private List<SimulationSerial> series;

        public SimulationData(XmlReader _xml) {
            series = new List<SimulationSerial>();
            LoadData(_xml);
        }

        /// <summary>
        /// Scans every remaining node of the reader and keeps each "serial" element as one series,
        /// in document order.
        /// </summary>
        private void LoadData(XmlReader xml){
            series.Clear();
            xml.MoveToContent();

            // contents
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (xml.Name) {
                            case "serial":
                                SimulationSerial serial = new SimulationSerial(xml);
                                series.Add(serial);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the value at index no of the first series matching both type and layer. It
        /// returns def_value when no series matches or when no is outside 0..Count-1; for example,
        /// a series with 5 values asked for no 7 returns def_value.
        /// </summary>
        public double GetValue(DataSourceType type, int layer, int no, double def_value) {
            SimulationSerial ss = GetSimulationSerial(type, layer);
            if (ss != null) {                
                if (no >= 0 && ss.data.Count > no) {
                    return ss.data[no];
                }
                else return def_value;
            }
            else return def_value;
        }

        private SimulationSerial GetSimulationSerial(DataSourceType type, int layer) {
            foreach (SimulationSerial ss in series) {
                if (ss.DSType == type && ss.Layer == layer) return ss;
            }
            return null;
        }
    }

    public class SimulationDataSource : DataSource {
        private SimulationData simulationData;
        /// <summary>
        /// One configuration per appended archive; RequestData looks them up by layer.
        /// </summary>
        private List<ArchiveDataSetConfiguration> archiveConfigs;

        // simulation data for two layers with 52 values each
        static double[,] data = new double[,]{
        {90,  95,  100, 94, 90, 85, 80, 85, 78, 75, 70, 71, 55,
        52,  40,  33,  28, 22, 19, 20, 16, 12,  9,  3,  8,  5,  8, 19, 22, 36, 30, 32, 24, 44,
        45,  49,  61,  55 ,54, 52, 66, 67, 78, 80, 84, 86, 89, 92, 93, 92, 96,  92 },
        {5,   6,   5,   7,  9, 12, 18, 15, 20, 26, 25, 30, 41,
        39,  48,  42,  50, 58, 65, 60, 65, 70, 73, 75, 78, 80, 79, 74, 70, 65, 78, 66, 55, 59,
        62,  45,  44,  31, 35, 29, 27, 25, 24, 20, 18, 11,  7,  8,  3,  4,  8,   3 }
        };

        public SimulationData SimulationData {
            get { return simulationData; }
            set { simulationData = value; }
        }

        public SimulationDataSource() {
            archiveConfigs = new List<ArchiveDataSetConfiguration>();
        }

        /// <summary>
        /// Each archive also gets an empty DataSet keyed by its archive ID, so the set order
        /// matches the order of AppendArchive calls.
        /// </summary>
        public void AppendArchive(ArchiveDataSetConfiguration ac) {
            archiveConfigs.Add(ac);

            DataSet dataSet = new DataSet(ac.AchiveID);
            AppendDataSet(dataSet);
        }

        /// <summary>
        /// Walks the sets in order, giving the first set layer 1, the second layer 2 and so on. For
        /// each set it fills the values for the requested period, then fires OnData and
        /// OnRequestComplete, so OnRequestComplete fires once per set. A type not listed leaves the
        /// set unchanged but still fires the callbacks.
        /// </summary>
        public override void RequestData(DataSourceType type) {
            int layer = 1;
            foreach (DataSet ds in datasets)
            {
                switch (type) {
                    case DataSourceType.bar_24h:
                        RequestSimulationData24h(ds, layer, 24);
                        break;
                    case DataSourceType.bar_7d:
                        RequestSimulationData7d(ds, layer, 7);
                        break;
                    case DataSourceType.bar_28d:
                        RequestSimulationData28d(ds, layer, 28);
                        break;
                    case DataSourceType.bar_52w:
                        RequestSimulationData52w(ds, layer, 52);
                        break;
                }

                if(OnData != null) {
                    OnData(layer, ds);
                }

                if (OnRequestComplete != null) {
                    OnRequestComplete();
                }

                // Needs an archive configuration whose Layer equals the current layer; both names
                // of its current value are cleared before it is passed to OnCurrentValue.
                ArchiveDataSetConfiguration asc = GetArchiveConfigurationByLayer(layer);
                asc.CurrentValue.ShortName = null;
                asc.CurrentValue.Name = null;

                if (OnCurrentValue != null) {
                    OnCurrentValue(layer, asc.CurrentValue);
                }

                layer++;
            } /* foreach */
        }


        /// <summary>
        /// Built-in values come from row layer - 1 of the static table, which has two rows of 52
        /// values, so only layers 1 and 2 and counts up to 52 are covered. Passing i - 1 to GetHour
        /// places entry i count - i hours back: with count 24, entry 0 is 24 hours ago and entry 23
        /// is one hour ago. A SimulationData series for bar_24h and this layer replaces the value
        /// wherever it has an entry for index i.
        /// </summary>
        public void RequestSimulationData24h(DataSet ds, int layer, int count) {
            ds.Values.Clear();

            for (int i = 0; i < count; i++) {
                DataValue val = new DataValue(data[layer - 1, i], GetHour(count, i - 1, false), GetHour(count, i - 1, true));

                //check more simulation data
                if (SimulationData != null) {
                    val.Value = SimulationData.GetValue(DataSourceType.bar_24h, layer, i, val.Value);
                }

                ds.Values.Add(val);
                if (OnDataValue != null) {
                    OnDataValue(layer, val);
                }                
            }
        }

        /// <summary>
        /// Same scheme in days: entry i lies count - i days back, so with count 7 entry 6 is
        /// yesterday.
        /// </summary>
        public void RequestSimulationData7d(DataSet ds, int layer, int count) {
            ds.Values.Clear();

            for (int i = 0; i < count; i++) {
                DataValue val = new DataValue(data[layer - 1, i], GetWeekDay(count, i - 1, false), GetWeekDay(count, i - 1, true));

                //check more simulation data
                if (SimulationData != null) {
                    val.Value = SimulationData.GetValue(DataSourceType.bar_7d, layer, i, val.Value);
                }

                ds.Values.Add(val);
                if (OnDataValue != null) {
                    OnDataValue(layer, val);
                }
            }
        }

        /// <summary>
        /// Same as the 7-day fill, with 28 entries and bar_28d overrides.
        /// </summary>
        public void RequestSimulationData28d(DataSet ds, int layer, int count) {
            ds.Values.Clear();

            for (int i = 0; i < count; i++) {
                DataValue val = new DataValue(data[layer - 1, i], GetWeekDay(count, i - 1, false), GetWeekDay(count, i - 1, true));

                //check more simulation data
                if (SimulationData != null) {
                    val.Value = SimulationData.GetValue(DataSourceType.bar_28d, layer, i, val.Value);
                }

                ds.Values.Add(val);
                if (OnDataValue != null) {
                    OnDataValue(layer, val);
                }
            }
        }

        /// <summary>
        /// Labels entry i with the current calendar week plus i, wrapped as in GetCalenderWeek; all
        /// 52 columns of the table row are used.
        /// </summary>
        public void RequestSimulationData52w(DataSet ds, int layer, int count) {
            ds.Values.Clear();

            for (int i = 0; i < count; i++) {
                DataValue val = new DataValue(data[layer - 1, i], GetCalenderWeek(i, false), GetCalenderWeek(i, true));

                //check more simulation data
                if (SimulationData != null) {
                    val.Value = SimulationData.GetValue(DataSourceType.bar_52w, layer, i, val.Value);
                }

                ds.Values.Add(val);
                if (OnDataValue != null) {
                    OnDataValue(layer, val);
                }
            }
        }

        /// <summary>
        /// Returns the first configuration with a matching KoID, or null.
        /// </summary>
        public ArchiveDataSetConfiguration GetArchiveConfigurationByKoID(int id) {
            foreach (ArchiveDataSetConfiguration asc in archiveConfigs) {
                if (asc.KoID == id) {
                    return asc;
                }
            }
            return null;
        }

        private ArchiveDataSetConfiguration GetArchiveConfigurationByLayer(int id) {
            foreach (ArchiveDataSetConfiguration asc in archiveConfigs) {
                if (asc.Layer == id) return asc;
            }
            return null;
        }
    }
}
