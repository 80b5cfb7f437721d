/*
 * Builds an XML-configured bar chart view and keeps its bars scaled to data. ChartAxisXData,
 * BarChartData and BarChartDetailData read attributes from an XmlReader, and BarChartDetailData
 * walks its element's children to build three bar layers and the x axis. BarChart_BarIconData
 * derives icon file names from a bar color. BarChartDetail, a Canvas, is attached with run, built
 * by show for a layer mode, filled through SetBarValue and SetAxis, rescaled by SetMaxValue (which
 * shows each value as a clip from the bar's top) and torn down by clear. show allocates the value,
 * timestamp and bar arrays, so it must precede every other call except run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
namespace dalnetix.UI.Module.Chart {
	/// <summary>
	/// X-axis settings: label count, spacing for one or two Y axes, how many slots to skip between
	/// labels, and the label template. Missing or non-numeric attributes leave the number at 0.
	/// </summary>
	internal class ChartAxisXData {
		internal int Count;
		internal int Space1, Space2;
		internal int Ignore;
		internal CTextData LabelData;
		public ChartAxisXData(XmlReader _xml)
		{
			loadXmlData(_xml);
		}
		void loadXmlData(XmlReader _xml)
		{
			Int32.TryParse(_xml.GetAttribute("count"), out Count);
			Int32.TryParse(_xml.GetAttribute("space1"), out Space1);
			Int32.TryParse(_xml.GetAttribute("space2"), out Space2);
			Int32.TryParse(_xml.GetAttribute("ignore"), out Ignore);
            
            // The label template is read from the same reader position as the attributes above.
            LabelData = new CTextData(_xml);
		}
	}
	/// <summary>
	/// Icon file names for one bar set, built from a fixed prefix, a color word and a suffix per
	/// layer and state.
	/// </summary>
	internal class BarChart_BarIconData {
		const string B_NAME = "barchart_";
		internal string icon = "";
		internal string icon_active = "";
		internal string icon_neutral = "";

        internal string icon_layer1 = "";
        internal string icon_layer1_active = "";

        internal string icon_layer2 = "";
        internal string icon_layer2_active = "";

        internal BarChart_BarIconData()
        {
            // The neutral icon has no color; the other six names are set through BarColor, yellow
            // by default.
            icon_neutral = B_NAME + "ico_neutral.xaml";
            BarColor = BAR_COLOR.YELLOW;
            
        }
        internal BAR_COLOR BarColor
        {
            set { SetBarColor(value); }
        }
        /// <summary>
        /// Unknown colors fall back to "yellow".
        /// </summary>
        static string GetColorPrefix(BAR_COLOR _color)
        {
            switch (_color)
            {
                case BAR_COLOR.RED: return "red";
                case BAR_COLOR.GREEN: return "green";
                case BAR_COLOR.BLUE: return "blue";
                case BAR_COLOR.YELLOW: return "yellow";
                case BAR_COLOR.GRAY: return "gray";
                default: return "yellow";
            }
        }
        /// <summary>
        /// For GREEN this gives "barchart_green.xaml", "barchart_green_active.xaml",
        /// "barchart_green_layer1.xaml" and so on up to "barchart_green_layer2_active.xaml".
        /// </summary>
        void SetBarColor(BAR_COLOR value)
        {
            String prefix = GetColorPrefix(value);
            icon = B_NAME + prefix + ".xaml";
            icon_active = B_NAME + prefix + "_active.xaml";
            icon_layer1 = B_NAME + prefix + "_layer1.xaml";
            icon_layer1_active = B_NAME + prefix + "_layer1_active.xaml";
            icon_layer2 = B_NAME + prefix + "_layer2.xaml";
            icon_layer2_active = B_NAME +prefix+ "_layer2_active.xaml";
        }

        /// <summary>
        /// LAYER_1 maps to the plain icon, LAYER_2 to the _layer1 icon, and every other layout to
        /// the _layer2 icon.
        /// </summary>
        internal static string GetLegendIconName(BAR_COLOR _color, LAYOUT_TYPE _layout)
        {
            switch (_layout)
            {
                case LAYOUT_TYPE.LAYER_1: return B_NAME + GetColorPrefix(_color) + ".xaml";
                case LAYOUT_TYPE.LAYER_2: return B_NAME + GetColorPrefix(_color) + "_layer1.xaml";
                default: return B_NAME + GetColorPrefix(_color) + "_layer2.xaml";

            }
        }
	}
	/// <summary>
	/// One bar layer: bar count, spacing for one or two Y axes, the full pixel height used for
	/// scaling, and the bar template; icon names start yellow.
	/// </summary>
	internal class BarChartData {
        internal CIconVectorData bar_Data;
		internal BarChart_BarIconData icon_Data;
		internal int Count;
		internal int Space1;
		internal int Space2;
		internal int FullHeight;


		public BarChartData(XmlReader _xml)
		{
			icon_Data = new BarChart_BarIconData();
			loadXmlData(_xml);
		}

		private void loadXmlData(XmlReader _xml)
		{
			Int32.TryParse(_xml.GetAttribute("count"), out Count);
			Int32.TryParse(_xml.GetAttribute("space1"), out Space1);
			Int32.TryParse(_xml.GetAttribute("space2"), out Space2);
			Int32.TryParse(_xml.GetAttribute("height"), out FullHeight);
			bar_Data = new CIconVectorData(_xml);
		}
	}

	/// <summary>
	/// Chart definition read from one element: name, time span, period type, id, three bar layers
	/// and the x axis.
	/// </summary>
	internal class BarChartDetailData {
		internal string Name
		{
			get { return myName; }
		}
        internal string ID
        {
            get;
            set;
        }
		internal int TimeSpan
		{
			get { return myTimeSpan; }
		}
		internal string Type
		{
			get { return myType; }
		}
		string myName = "";
		int myTimeSpan = 1440;
		string myType = "D";

        internal BarChartData myBarLayer0_Data;
		internal BarChartData myBarLayer1_Data;
        internal BarChartData myBarLayer2_Data;
		internal ChartAxisXData myChartAxisXData;


		internal BarChartDetailData(XmlReader _xml)
		{
			loadXmlData(_xml);
		}

		private void loadXmlData(XmlReader _xml)
		{
            // An empty element keeps the defaults and leaves the layers and axis null; the reader
            // is not advanced.
            if (_xml.IsEmptyElement == false)
            {
                String curElementName = _xml.Name;
                myName = _xml.GetAttribute("name") ?? myName;
                // A missing or non-numeric timespan sets the time span to 0, since TryParse writes
                // 0 on failure. Name and type keep their defaults when absent.
                Int32.TryParse(_xml.GetAttribute("timespan"), out myTimeSpan);
                myType = _xml.GetAttribute("type") ?? myType;
                ID = _xml.GetAttribute("id");
                // Reads forward until the end tag with this element's name, so the reader is left
                // on that end tag.
                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement)
                    {
                        if (_xml.Name == curElementName)
                            break;
                    }
                    else if (_xml.NodeType == XmlNodeType.Element)
                    {
                        switch (_xml.Name)
                        {
                            case "bar":
                                {
                                    // All three layers are built from the same bar element, so
                                    // they share count, spacing, height and template.
                                    myBarLayer0_Data = new BarChartData(_xml);
                                    myBarLayer1_Data = new BarChartData(_xml);
                                    myBarLayer2_Data = new BarChartData(_xml);
                                }
                                break;
                            case "axis_x":
                                {
                                    myChartAxisXData = new ChartAxisXData(_xml);
                                }
                                break;
                        }
                    }
                }
            }
		}
	}
	/// <summary>
	/// Canvas that draws up to three rows of bar icons plus x labels and an optional Y axis. With
	/// _layer 0 or 1 only layer 1 bars are drawn. With 2 or more, layer 0 bars form a neutral
	/// background and layer 2 bars are added on top.
	/// </summary>
	internal class BarChartDetail : Canvas {
		BarChartDetailData myData = null;
		ChartYAxis myAxisY;
		Canvas myDisplay;
        CIconVector[] bars0 = null;
        CIconVector[] bars1 = null;
        CIconVector[] bars2 = null;
		CText[] labels = null;
        BarChart_BarIconData iconData1 = null;
        BarChart_BarIconData iconData2 = null;
		/// <summary>
		/// The selected index starts at the last bar in show; myLastSelectedBar at -1 means no icon
		/// needs restoring yet.
		/// </summary>
		int mySelectedBar = 0;
		int myLastSelectedBar = -1;
        bool myNeed2YAxis = false;
        double[] myValues_1 = null;
        double[] myValues_2 = null;
		String[] myTimestamps = null;
		String[] myTimestampsFull = null;
		double myMaxValue1 = 0;
        double myMaxValue2 = 0;

		internal int SelectedBar
		{
			get { return mySelectedBar; }
		}
		internal BarChartDetail()
		{

		}
        /// <summary>
        /// Adds this canvas to the parent and places it at the given offset; the flag is kept for
        /// the Y axis built in show.
        /// </summary>
        internal void run(Canvas _canvas, int _left, int _top, bool _need2YAxis)
		{
			myDisplay = _canvas;
			myDisplay.Children.Add(this);
            myNeed2YAxis = _need2YAxis;
            SetValue(Canvas.LeftProperty, (double)_left);
            SetValue(Canvas.TopProperty, (double)_top);
		}
        internal void show(int _layer,BarChartDetailData _data, BAR_COLOR _color, ChartYAxisData _yAxisData, bool _need2YAxis)
		{
			myData = _data;
            // Arrays are sized from the layer counts read from XML; values and timestamps follow
            // layer 1, and labels follow the axis count.
            bars0 = new CIconVector[myData.myBarLayer0_Data.Count];
            bars1 = new CIconVector[myData.myBarLayer1_Data.Count];
            bars2 = new CIconVector[myData.myBarLayer2_Data.Count];
			labels = new CText[myData.myChartAxisXData.Count];
            myValues_1 = new double[myData.myBarLayer1_Data.Count];
            myValues_2 = new double[myData.myBarLayer2_Data.Count];
			myTimestamps = new String[myData.myBarLayer1_Data.Count];
			myTimestampsFull = new String[myData.myBarLayer1_Data.Count];
			mySelectedBar = myData.myBarLayer1_Data.Count - 1;
			int offsetX = 0;
			// All three layer icon sets and the two selection sets get the same color, so names
			// taken from any of them match.
			myData.myBarLayer0_Data.icon_Data.BarColor = _color;
            myData.myBarLayer1_Data.icon_Data.BarColor = _color;
            myData.myBarLayer2_Data.icon_Data.BarColor = _color;
			iconData1 = new BarChart_BarIconData();
            iconData1.BarColor = _color;
            iconData2 = new BarChart_BarIconData();
            iconData2.BarColor = _color;
            if (_yAxisData != null)
			{
				myAxisY = new ChartYAxis(_yAxisData, myNeed2YAxis);
				myAxisY.run(this);
			}
			if (myData.myChartAxisXData.LabelData != null)
			{
				int offsetCounter = 0;
				// Space2 replaces Space1 when a second Y axis is shown, and each item is shifted
				// by the spacing times its index.
				offsetX = myData.myChartAxisXData.Space1;
                if (_need2YAxis)
                {
                    offsetX = myData.myChartAxisXData.Space2;
                }
				// Walks from the last slot back and places a label every Ignore + 1 slots,
				// starting at the last. With Count 8 and Ignore 1, labels go to 7, 5, 3 and 1 and
				// the rest stay null.
				for (int i = myData.myChartAxisXData.Count - 1; i >= 0; i--)
				{
                    if (offsetCounter == 0)
                    {
                        labels[i] = new CText(myData.myChartAxisXData.LabelData);
                        labels[i]._left += offsetX*i;
                        labels[i].run(this);
                        offsetCounter = myData.myChartAxisXData.Ignore+1;
                    }
                    offsetCounter--;
				}
			}
			if (_layer>=2 && _data.myBarLayer0_Data.bar_Data != null)
            {
                offsetX = myData.myBarLayer0_Data.Space1;
                if (_need2YAxis)
                {
                     offsetX = myData.myBarLayer0_Data.Space2;
                }
                for (int i = 0; i < myData.myBarLayer0_Data.Count; i++)
				{
                    bars0[i] = new CIconVector(myData.myBarLayer0_Data.bar_Data);
                    bars0[i]._icon = myData.myBarLayer0_Data.icon_Data.icon_neutral;
                    bars0[i]._left += offsetX * i;
                    bars0[i].run(this);
                    // Each bar starts with _clipTop at its own Height; SetBar later lowers it in
                    // proportion to the value.
                    bars0[i]._clipTop = (int)bars0[i].Height;
				}
            }
            if (_data.myBarLayer1_Data.bar_Data != null)
            {
                offsetX = myData.myBarLayer1_Data.Space1;
                if (_need2YAxis)
                {
                    offsetX = myData.myBarLayer1_Data.Space2;
                }
                for (int i = 0; i < myData.myBarLayer1_Data.Count; i++)
                {
                    bars1[i] = new CIconVector(myData.myBarLayer1_Data.bar_Data);
                    // Layer mode 0 uses the plain icon and any other mode the layer 1 icon,
                    // matching the names SetSelectedBar swaps.
                    if (_layer==0)
                    {
                        bars1[i]._icon = myData.myBarLayer1_Data.icon_Data.icon;
                    }
                    else
                    {
                        bars1[i]._icon = myData.myBarLayer1_Data.icon_Data.icon_layer1;
                    }
                    bars1[i]._left += offsetX * i;
                    bars1[i].run(this);
                    bars1[i]._clipTop = (int)bars1[i].Height;
                }
            }
            if (_layer >= 2)
            {
                offsetX = myData.myBarLayer2_Data.Space1;
                if (_need2YAxis)
                {
                     offsetX = myData.myBarLayer2_Data.Space2;
                }
                if (_data.myBarLayer2_Data.bar_Data != null)
                {
                    for (int i = 0; i < myData.myBarLayer2_Data.Count; i++)
                    {
                        bars2[i] = new CIconVector(myData.myBarLayer2_Data.bar_Data);
                        // The layer 2 icon name is taken from layer 1's icon set, which carries
                        // the same color.
                        bars2[i]._icon = myData.myBarLayer1_Data.icon_Data.icon_layer2;
                        bars2[i]._left += offsetX * i;
                        bars2[i].run(this);
                        bars2[i]._clipTop = (int)bars2[i].Height;
                    }
                }
            }
			// Marks the last bar as selected, giving it the active icon.
			SetSelectedBar(_layer,mySelectedBar);
		}

		/// <summary>
		/// Removes the Y axis, bars and labels, passing over null entries such as bars of layers
		/// not drawn or skipped label slots. Setting myData to null makes SetBar and SetAxis do
		/// nothing afterwards.
		/// </summary>
		internal void clear()
		{
			if (myAxisY!=null)
			{
				myAxisY.clear();
				myAxisY = null;
			}
			if (myData!=null)
			{
                for (int i = 0; i < myData.myBarLayer0_Data.Count; i++)
                {
                    if (bars0[i] != null)
                    {
                        bars0[i].clear();
                        bars0[i] = null;
                    }
                }
				for (int i = 0; i < myData.myBarLayer1_Data.Count; i++)
				{
					if (bars1[i] != null)
					{
						bars1[i].clear();
						bars1[i] = null;
					}
				}
                for (int i = 0; i < myData.myBarLayer2_Data.Count; i++)
                {
                    if (bars2[i] != null)
                    {
                        bars2[i].clear();
                        bars2[i] = null;
                    }
                }
				for (int i = 0; i < myData.myChartAxisXData.Count; i++)
				{
					if (labels[i] != null)
					{
						labels[i].clear();
						labels[i] = null;
					}
				}
				myData = null;
			}
		}

		/// <summary>
		/// Out-of-range indexes change nothing. Otherwise the previous bar gets its normal icon
		/// back and the new one gets the active icon, in layer 1 and, for mode 2 or more, also in
		/// layer 2.
		/// </summary>
		internal bool SetSelectedBar(int _layer, int value)
		{
			if (value >= 0 && value < myData.myBarLayer1_Data.Count)
			{
				mySelectedBar = value;
                String icon1 = iconData1.icon_layer1;
                String icon1_active = iconData1.icon_layer1_active;
                if (_layer == 0)
                {
                    icon1 = iconData1.icon;
                    icon1_active = iconData1.icon_active;
                }
                String icon2 = iconData2.icon_layer2;
                String icon2_active = iconData2.icon_layer2_active;
				if (myLastSelectedBar >= 0 && myLastSelectedBar < myData.myBarLayer1_Data.Count)
				{
                    bars1[myLastSelectedBar]._icon = icon1;
				}
                bars1[value]._icon = icon1_active;
                if (_layer >= 2)
                {
                    if (myLastSelectedBar >= 0 && myLastSelectedBar < myData.myBarLayer2_Data.Count)
                    {
                        bars2[myLastSelectedBar]._icon = icon2;
                    }
                    bars2[value]._icon = icon2_active;
                }
				myLastSelectedBar = value;
			}
			// True only when the selection is neither the first nor the last bar; with 8 bars,
			// indexes 1 to 6. It reflects the current selection even when value was rejected.
			return (mySelectedBar > 0 && mySelectedBar < myData.myBarLayer1_Data.Count - 1);
		}

		/// <summary>
		/// The percent is clamped to 0..100 and turned into a top clip of the layer's FullHeight:
		/// with FullHeight 120 and 25 percent the clip is 90. A clip at or above the bar's Height
		/// is set to Height - 3.
		/// </summary>
		void SetBar(int _layer, int _no, double _percent)
		{
			if (_percent > 100)
            {
				_percent = 100;
            }
			if (_percent < 0)
            {
				_percent = 0;
            }
            // Layers below 2 clip layer 1 bars; layer 2 or more clips the layer 0 and layer 2 bars
            // by the same percent.
            if (_layer < 2)
            {
                if (myData != null && _no < myData.myBarLayer1_Data.Count && _no >= 0)
                {
                    if (bars1[_no] != null)
                    {
                        bars1[_no]._clipTop = (int)((100.0 - _percent) * myData.myBarLayer1_Data.FullHeight / 100.0);
                        if (bars1[_no]._clipTop >= bars1[_no].Height)
                        {
                            bars1[_no]._clipTop = (int)(bars1[_no].Height - 3.0);
                        }
                    }
                }
            }
            else
            {
                if (myData != null && _no < myData.myBarLayer0_Data.Count && _no >= 0)
                {
                    if (bars0[_no] != null)
                    {
                        bars0[_no]._clipTop = (int)((100.0 - _percent) * myData.myBarLayer0_Data.FullHeight / 100.0);
                        if (bars0[_no]._clipTop >= bars0[_no].Height)
                        {
                            bars0[_no]._clipTop = (int)(bars0[_no].Height - 3.0);
                        }
                    }
                }
                if (myData != null && _no < myData.myBarLayer2_Data.Count && _no >= 0)
                {
                    if (bars2[_no] != null)
                    {
                        bars2[_no]._clipTop = (int)((100.0 - _percent) * myData.myBarLayer2_Data.FullHeight / 100.0);
                        if (bars2[_no]._clipTop >= bars2[_no].Height)
                        {
                            bars2[_no]._clipTop = (int)(bars2[_no].Height - 3.0);
                        }
                    }
                }
            }
		}

		internal void SetBarValue(int _layer,int _no, double _value)
		{
			try
			{
				// Nothing is stored until show has allocated both value arrays with at least one
				// entry.
				if (myValues_1 != null && myValues_1.Length > 0 && myValues_2!=null && myValues_2.Length > 0)
                {
                    if (_layer < 2)
                    {
                        myValues_1[_no] = _value;
                    }
                    else
                    {
                        myValues_2[_no] = _value;
                    }
                    // Layer 1 values scale against myMaxValue1 and layer 2 values against
                    // myMaxValue2, but only while myMaxValue1 is positive; otherwise the bar goes
                    // to 0.
                    if (myMaxValue1 > 0)
                    {
                        if (_layer < 2)
                        {
                            SetBar(_layer, _no, _value * 100.0 / myMaxValue1);
                        }
                        else
                        {
                            SetBar(_layer, _no, myMaxValue2 > 0 ? _value * 100.0 / myMaxValue2 : 0.0);
                        }
                    }
                    else
                    {
                        SetBar(_layer, _no, 0.0);
                    }
                }
			}
			catch(Exception e)
			{
				// Exceptions, such as an index outside the value arrays, are logged instead of
				// thrown.
				CLog.logError(GetType().FullName,e);
			}
		}
		internal void SetAxis(int _no, String _text, String _fulltext)
		{
			// The index is checked against the axis count, while the timestamp arrays follow layer
			// 1's count. A write past them is logged and the label is still updated.
			if (myData != null && _no < myData.myChartAxisXData.Count && _no >= 0)
			{
				try
				{
					myTimestamps[_no] = _text;
					myTimestampsFull[_no] = _fulltext;
				}
				catch(Exception e)
				{
					CLog.logError(GetType().FullName, e);
				}
				// Only slots that got a label in show display text; the timestamps are kept for
				// every index.
				if (labels[_no]!=null)
                {
                    labels[_no]._text = _text;
                }
			}
		}
		/// <summary>
		/// With one axis both maxima take _val1; with two, each layer uses its own. All stored
		/// values are then rescaled, layer 1 through SetBar(1) and layer 2 through SetBar(2), and
		/// the Y axis labels show the maxima without decimals.
		/// </summary>
		internal void SetMaxValue(bool _has2Axis, double _val1, double _val2)
		{
			myMaxValue1 = _val1;
			myMaxValue2 = _val1;
			if (_has2Axis)
			{
				myMaxValue1 = _val1;
				myMaxValue2 = _val2;
			}
			for (int i = 0; i < myValues_1.Length; i++)
			{
				if (myMaxValue1 > 0)
                {
                    SetBar(1, i, myValues_1[i] * 100.0 / myMaxValue1);
                }
				else
                {
					SetBar(1, i, 0);
                }
			}
            for (int i = 0; i < myValues_2.Length; i++)
            {
                if (myMaxValue2 > 0)
                {
                    SetBar(2, i, myValues_2[i] * 100.0 / myMaxValue2);
                }
                else
                {
                    SetBar(2, i, 0);
                }
            }
			if (_has2Axis && myAxisY != null)
			{
                myAxisY.lblMaxValue1._text = myMaxValue1.ToString("0");
                myAxisY.lblMaxValue2._text = myMaxValue2.ToString("0");
			}
			else if (myAxisY != null)
            {
				myAxisY.lblMaxValue1._text = myMaxValue1.ToString("0");
            }
		}
		/// <summary>
		/// Maxima start at 0, so negative values never raise them. With one axis the larger of the
		/// two is used for both: maxima 40 and 60 give 60.
		/// </summary>
		internal void SetMaxValue(bool _has2Axis)
		{
			double maxval1 = 0;
			double maxval2 = 0;
			for (int i = 0; i < myValues_1.Length; i++)
			{
				if (myValues_1[i] > maxval1)
                {
					maxval1 = myValues_1[i];
                }
			}
			for (int i = 0; i < myValues_2.Length; i++)
			{
				if (myValues_2[i] > maxval2)
				{
					maxval2 = myValues_2[i];
				}
			}
			if (_has2Axis)
			{
				SetMaxValue(_has2Axis, maxval1, maxval2);
			}
			else
			{
				double a = maxval1;
				if (maxval2 > a) a = maxval2;
				SetMaxValue(_has2Axis, a, 0);
			}
		}
		/// <summary>
		/// Reads the selected bar's value from layer 2 for mode 2 or more, and from layer 1
		/// otherwise.
		/// </summary>
		internal double GetSelectedValue(int _layer)
		{
            if (_layer >= 2)
            {
                return myValues_2[mySelectedBar];
            }
            return myValues_1[mySelectedBar];
		}
		/// <summary>
		/// The full timestamp given to SetAxis for the selected bar; null if that slot was never
		/// set.
		/// </summary>
		internal String GetSelectedTimestamp()
		{
			return myTimestampsFull[mySelectedBar];
		}
	}
}
