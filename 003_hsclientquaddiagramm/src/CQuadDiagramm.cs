/*
 * Implements the quad-content plugin contract for a chart that can be paged through five archive
 * periods, from hour to year. Design data must arrive before project data: it fills two layouts
 * per period plus shared base data, and reload spans from the project data are written into those
 * layout objects. The project data also supplies the axis choice, lines and two scales. run then
 * subscribes the lines and marks which periods have any archive, and show builds the period views
 * and a paging control. A one-minute one-shot timer reloads the visible period and re-arms itself
 * until clear or onHaltPlugin drops it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Timers;
using System.Xml;

using System.Windows.Controls;

using dalnetix;

namespace hs_client_quad_diagramm
{
    public class CQuadDiagramm : IQuadContent
    {
        /// <summary>
        /// Period indices, shared with CChartLine's archive array and used as the first index of
        /// myChartDataArray.
        /// </summary>
        public const int kChartHour = 0;
        public const int kChartDay = 1;
        public const int kChartWeek = 2;
        public const int kChartMonth = 3;
        public const int kChartYear = 4;

        private CQuadSubControl chartControl;

        private string myTitel;
        private int myId;
        private Canvas myDisplay;

        /// <summary>
        /// Indexed [period][layout]: layout 0 comes from the *_1 elements and layout 1 from *_2. A
        /// slot stays null when its element is absent.
        /// </summary>
        private CChartDesignDataBase[][] myChartDataArray;
        /// <summary>
        /// Index of the period currently shown.
        /// </summary>
        private int aktChart;
        /// <summary>
        /// True for a period when at least one line has a positive archive id for it; filled by
        /// run.
        /// </summary>
        private bool[] myIsValidChart;
        private List<CChartLine> myChartLines;
        private CChartScale[] myChartScale;
        private Timer reloadTimer;
        /// <summary>
        /// Holds the chart's axis attribute minus 1 and serves as the layout index, the second
        /// index of myChartDataArray, everywhere.
        /// </summary>
        private int myAxisCount;
        /// <summary>
        /// Title with a trailing "title" removed; passed to every line to build its localisation
        /// key.
        /// </summary>
        private string l10nPrefix;

        public CQuadDiagramm()
        {
            myChartDataArray = new CChartDesignDataBase[5][];
            for (int i = 0; i < 5; i++)
            {
                myChartDataArray[i] = new CChartDesignDataBase[2];
            }

            myChartScale = new CChartScale[2];

            myIsValidChart = new bool[5];

            myChartLines = new List<CChartLine>();
        }

        public void init(int _id, string _titel)
        {
            myId = _id;
            myTitel = _titel;
            // Strips a final "title", so "chart.title" gives "chart."; a title that does not end
            // in "title" is kept whole.
            l10nPrefix = Regex.Replace(_title, @"(^.*)title$", "$1");
        }

        public int _id
        {
            get { return myId; }
            set { myId = value; }
        }

        public string _title
        {
            get { return myTitel; }
            set { myTitel = value; }
        }

        /// <summary>
        /// Broadcasts, aborts, config state changes and user-defined data are accepted but have no
        /// effect.
        /// </summary>
        public void onBroadcast(string _msg, string _value)
        {
        }

        public void onAbortAction()
        {
        }

        /// <summary>
        /// Close releases the timer, and setting the field to null also stops onTimerElapsed from
        /// restarting it.
        /// </summary>
        public void onHaltPlugin()
        {
            if (!(reloadTimer == null))
            {
                reloadTimer.Close();
                reloadTimer = null;
            }
        }

        public void onSetConfigState(bool _state)
        {
        }

        public void onDesignData(byte[] _data)
        {
            // The reader is shared with the constructors and loaders called below, which read on
            // from its current position.
            MemoryStream ms = new MemoryStream(_data);
            XmlReader xmlReader = XmlReader.Create(ms);
            xmlReader.MoveToContent();
            if (!xmlReader.IsEmptyElement)
            {
                String startTag = xmlReader.Name;
                CChartDesignDataBase data;
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.EndElement)
                        if (xmlReader.Name == startTag)
                            return;

                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case "chart_base_1":
                                // Base data goes to a static loader keyed by layout index, not
                                // into the array.
                                CChartDesignDataBase.loadBaseData(0, xmlReader);
                                break;
                            case "chart_base_2":
                                CChartDesignDataBase.loadBaseData(1, xmlReader);
                                break;
                            case "chart_hour_1":
                                // Layout 0 of each period uses CChartDesignData1 and layout 1 uses
                                // CChartDesignData2. The period index is stored on the object as
                                // well as being its array slot.
                                data = new CChartDesignData1(xmlReader);
                                data._chartType = kChartHour;
                                myChartDataArray[kChartHour][0] = data;
                                break;
                            case "chart_hour_2":
                                data = new CChartDesignData2(xmlReader);
                                data._chartType = kChartHour;
                                myChartDataArray[kChartHour][1] = data;
                                break;
                            case "chart_day_1":
                                data = new CChartDesignData1(xmlReader);
                                data._chartType = kChartDay;
                                myChartDataArray[kChartDay][0] = data;
                                break;
                            case "chart_day_2":
                                data = new CChartDesignData2(xmlReader);
                                data._chartType = kChartDay;
                                myChartDataArray[kChartDay][1] = data;
                                break;
                            case "chart_week_1":
                                data = new CChartDesignData1(xmlReader);
                                data._chartType = kChartWeek;
                                myChartDataArray[kChartWeek][0] = data;
                                break;
                            case "chart_week_2":
                                data = new CChartDesignData2(xmlReader);
                                data._chartType = kChartWeek;
                                myChartDataArray[kChartWeek][1] = data;
                                break;
                            case "chart_month_1":
                                data = new CChartDesignData1(xmlReader);
                                data._chartType = kChartMonth;
                                myChartDataArray[kChartMonth][0] = data;
                                break;
                            case "chart_month_2":
                                data = new CChartDesignData2(xmlReader);
                                data._chartType = kChartMonth;
                                myChartDataArray[kChartMonth][1] = data;
                                break;
                            case "chart_year_1":
                                data = new CChartDesignData1(xmlReader);
                                data._chartType = kChartYear;
                                myChartDataArray[kChartYear][0] = data;
                                break;
                            case "chart_year_2":
                                data = new CChartDesignData2(xmlReader);
                                data._chartType = kChartYear;
                                myChartDataArray[kChartYear][1] = data;
                                break;
                        }
                    }
                }
            }
        }

        public void onProjectData(byte[] _data)
        {
            MemoryStream ms = new MemoryStream(_data);
            XmlReader xmlReader = XmlReader.Create(ms);

            xmlReader.MoveToContent();
            if (!xmlReader.IsEmptyElement)
            {
                String startTag = xmlReader.Name;
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.EndElement)
                        if (xmlReader.Name == startTag)
                            return;

                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        string tagName = xmlReader.Name;
                        switch (tagName)
                        {
                            case "chart":
                                // axis="1" selects layout 0 and axis="2" selects layout 1;
                                // int.Parse throws if the attribute is missing. A chart element
                                // must come before reload, because reload uses this index.
                                myAxisCount = int.Parse(xmlReader.GetAttribute("axis")) - 1;
                                break;
                            case "line":
                                CChartLine line = new CChartLine(xmlReader, l10nPrefix);
                                // Lines keep document order, and their archive ids later decide
                                // which periods are valid.
                                myChartLines.Add(line);
                                break;
                            case "scale_1":
                                myChartScale[0] = new CChartScale(xmlReader);
                                break;
                            case "scale_2":
                                myChartScale[1] = new CChartScale(xmlReader);
                                break;
                            case "reload":
                                // Reload spans are written into existing design objects, so the
                                // chosen layout of each listed period must already have been
                                // filled by onDesignData.
                                onReloadData(xmlReader);
                                break;
                        }
                    }
                }
            }
        }

        private void onReloadData(XmlReader _xml)
        {
            if (!_xml.IsEmptyElement)
            {
                String startTag = _xml.Name;
                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement)
                        if (_xml.Name == startTag)
                            return;

                    if (_xml.NodeType == XmlNodeType.Element)
                    {
                        switch (_xml.Name)
                        {
                            case "archiv_hour":
                                // Only the layout picked by myAxisCount receives the span.
                                myChartDataArray[kChartHour][myAxisCount]._reloadSpan = int.Parse(_xml.GetAttribute("span"));
                                break;
                            case "archiv_day":
                                myChartDataArray[kChartDay][myAxisCount]._reloadSpan = int.Parse(_xml.GetAttribute("span"));
                                break;
                            case "archiv_week":
                                myChartDataArray[kChartWeek][myAxisCount]._reloadSpan = int.Parse(_xml.GetAttribute("span"));
                                break;
                            case "archiv_month":
                                myChartDataArray[kChartMonth][myAxisCount]._reloadSpan = int.Parse(_xml.GetAttribute("span"));
                                break;
                            case "archiv_year":
                                myChartDataArray[kChartYear][myAxisCount]._reloadSpan = int.Parse(_xml.GetAttribute("span"));
                                break;
                        }
                    }
                }
            }
        }

        public void onUserDefData(byte[] _data)
        {
        }

        /// <summary>
        /// Must run before show. It keeps the canvas, lets each line register its tag and ORs the
        /// lines' archive ids into myIsValidChart, so a period is valid if any line has an archive
        /// for it.
        /// </summary>
        public void run(Canvas _display)
        {
            myDisplay = _display;

            foreach (var line in myChartLines)
            {
                line.run();

                for (int i = 0; i < 5; i++)
                {
                    myIsValidChart[i] |= (line._archivId[i] > 0);
                }
            }
        }

        /// <summary>
        /// Returns the nearest valid period after _pos, or -1 at the top or when none follows.
        /// findValidChartDown mirrors this below _pos, and passing 5 to it searches from the end.
        /// </summary>
        private int findValidChartUp(int _pos)
        {
            if (_pos < 4)
            {
                for (int index = _pos + 1; index < 5; index++)
                {
                    if (myIsValidChart[index])
                        return index;
                }
            }

            return -1;
        }
        private int findValidChartDown(int _pos)
        {
            if (_pos > 0)
            {
                for (int index = _pos - 1; index >= 0; index--)
                {
                    if (myIsValidChart[index])
                        return index;
                }
            }

            return -1;
        }

        public void show(int _pos)
        {
            try
            {
                // _pos counts valid periods only. For example, with hour and week invalid, _pos 1
                // skips day (counter 0) and picks month (index 3).
                int counter = -1;
                for (int i = 0; i < 5; i++)
                {
                    if (myIsValidChart[i])
                    {
                        counter++;

                        if (counter == _pos)
                        {
                            aktChart = i;
                            break;
                        }
                    }
                }

                // When _pos is beyond the number of valid periods, the last valid one is used.
                // With no valid period this gives -1, and the indexing below throws into the
                // catch.
                if (counter < _pos)
                    aktChart = findValidChartDown(5);

                // Every valid period that has the chosen layout is run on the canvas; after that,
                // only the current one is shown.
                for (int i = 0; i < myChartDataArray.Length; i++)
                {
                    if (null != myChartDataArray[i][myAxisCount] && myIsValidChart[i])
                        myChartDataArray[i][myAxisCount].run(myDisplay, myChartLines, myChartScale);
                }

                myChartDataArray[aktChart][myAxisCount].show();

                // A new paging control is created on each show. Each arrow is enabled only when a
                // valid period exists in that direction.
                chartControl = new CQuadSubControl();
                myDisplay.Children.Add(chartControl);
                chartControl.run(onLeftClick, onRightClick);
                chartControl._leftActive = findValidChartDown(aktChart) >= 0;
                chartControl._rightActive = findValidChartUp(aktChart) >= 0;
                chartControl._text = myChartDataArray[aktChart][myAxisCount]._title;

                // One-shot 60-second timer; onTimerElapsed restarts it only after its reload
                // finishes, so reloads never overlap.
                reloadTimer = new Timer(60000);
                reloadTimer.AutoReset = false;
                reloadTimer.Elapsed += onTimerElapsed;
                reloadTimer.Start();
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
                // Any failure while building is logged and undone through clear.
                clear();
            }
        }

        private void onTimerElapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                if (null != myChartDataArray[aktChart][myAxisCount])
                    myChartDataArray[aktChart][myAxisCount].onReload();
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
            finally
            {
                // Reads the field once, so after clear or onHaltPlugin has nulled it the timer is
                // not restarted.
                Timer timer = reloadTimer;
                if (timer != null)
                    timer.Start();
            }
        }

        /// <summary>
        /// Tears down the timer, then the paging control, then the period views. Errors from the
        /// first two are swallowed so that a half-built state from a failed show can still be
        /// cleared.
        /// </summary>
        public void clear()
        {
            if (reloadTimer != null)
            {
                try
                {
                    reloadTimer.Stop();
                    reloadTimer.Elapsed -= onTimerElapsed;
                    reloadTimer = null;
                }
                catch
                {
                }
            }

            if (chartControl != null)
            {
                try
                {
                    myDisplay.Children.Remove(chartControl);
                    chartControl.clear();
                }
                catch { }
                finally
                {
                    chartControl = null;
                }
            }

            // Uses the same valid-and-present test as show, so only views that were run get
            // cleared.
            for (int i = 0; i < myChartDataArray.Length; i++)
            {
                if (null != myChartDataArray[i][myAxisCount] && myIsValidChart[i])
                    myChartDataArray[i][myAxisCount].clear();
            }
        }

        /// <summary>
        /// Hides every valid period's view, then shows the current one.
        /// </summary>
        private void showChart()
        {
            for (int i = 0; i < myChartDataArray.Length; i++)
            {
                if (null != myChartDataArray[i][myAxisCount] && myIsValidChart[i])
                    myChartDataArray[i][myAxisCount].hide();
            }

            myChartDataArray[aktChart][myAxisCount].show();
        }

        public void onLeftClick()
        {
            try
            {
                // Moves to the nearest earlier valid period; the control enables the left arrow
                // only when one exists.
                aktChart = findValidChartDown(aktChart);

                setAktChart();
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        public void onRightClick()
        {
            try
            {
                // Moves to the nearest later valid period, mirroring onLeftClick.
                aktChart = findValidChartUp(aktChart);

                setAktChart();
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Updates the arrow states and caption for the new aktChart, then swaps the visible view.
        /// </summary>
        private void setAktChart()
        {
            chartControl._leftActive = findValidChartDown(aktChart) >= 0;
            chartControl._rightActive = findValidChartUp(aktChart) >= 0;
            chartControl._text = myChartDataArray[aktChart][myAxisCount]._title;

            showChart();
        }
    }
}
