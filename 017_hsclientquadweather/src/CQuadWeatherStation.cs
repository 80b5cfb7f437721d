/*
 * Shows a paged grid of weather station tiles on a canvas and binds each tile's values to live
 * data point tags. onDesignData stores layout templates (background, navigator, scroll bar, item
 * geometry) in static fields shared by every instance. onProjectData builds one
 * CStationItemContent per station_item element. run keeps the canvas and registers a tag callback
 * per value. show then builds the controls and the first page. The navigator callback rebuilds the
 * page at a new start index and moves the scroll bar to match. clear removes the controls, and
 * onHaltPlugin releases the tags registered by run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Controls;
using System.Text.RegularExpressions;


namespace hs_client_quad_weather
{
    public class CQuadWeatherStation : dalnetix.ILocalizableQuadContent
    {
        /// <summary>
        /// One entry per station_item parsed by onProjectData, appended in document order; that
        /// order is the display and paging order.
        /// </summary>
        private List<CStationItemContent> myStationItemContentList;

        // environment
        static private dalnetix.CIconVectorData myBackgroundData;
        /// <summary>
        /// Static, so every instance shares these; each onDesignData call overwrites what an
        /// earlier call stored.
        /// </summary>
        static private CNavigatorData myNavigatorData;
        static private dalnetix.CPanelScrollData myScrollBarData;

        /// <summary>
        /// Panel geometry of the tile area, in pixels; when design data has several station_item
        /// elements, the last one read wins.
        /// </summary>
        private int myPanel_left;
        private int myPanel_top;
        private int myPanel_width;
        private int myPanel_height;
        /// <summary>
        /// Template handed to every tile constructor in showStationItems, whatever its content
        /// type.
        /// </summary>
        static private CStationItemData tmpItemData;

        // runtime
        private List<CStationItem> myStationItemList;
        /// <summary>
        /// Stays null when design data has no navigator element, and showStationItems then reserves
        /// no height for it.
        /// </summary>
        private CNavigator myNavigator;
        private dalnetix.CPanelScroll myScrollBar;

        // quad_environment
        private string myTitel;
        private int myId;

        private dalnetix.CIconVector myBackground;

        /// <summary>
        /// Set by run; GetLeft and GetTop return 0 while it is still null.
        /// </summary>
        private Canvas myDisplay;
        string l10nPrefix;

        /// <summary>
        /// Taken as the plugin being on screen: the background control exists and is visible, so
        /// culture changes are ignored before show and after clear.
        /// </summary>
        private bool pluginIsVisible
        {
            get
            {
                return myBackground != null && myBackground.IsVisible;
            }
        }


        public CQuadWeatherStation()
        {
            // environment
            myStationItemContentList = new List<CStationItemContent>();
        }

        public void init(int id, string title)
        {
            myId = id;
            myTitel = title;
            // Strips a trailing "title" to form the localization prefix, e.g. "weather_title"
            // becomes "weather_"; a title without that ending is kept unchanged.
            l10nPrefix = Regex.Replace(myTitel, "(^.*)title$", "$1"); // remove redundant "title" string
        }

        public int _id { get { return myId; } set { myId = value; } }

        public string _title { get { return myTitel; } set { myTitel = value; } }

        public void onBroadcast(string _msg, string _value) { }
        public void onAbortAction() { }
        public void onSetConfigState(bool _state) { }

        /// <summary>
        /// Subscribes every value of every content entry to its DPT tag. One try block wraps both
        /// loops, so a failing registration logs the error and skips all values after it.
        /// </summary>
        private void RegisterDPT()
        {
            try
            {
                foreach (CStationItemContent itemContent in myStationItemContentList)
                {
                    foreach (CStationItemValue itemValue in itemContent.myValueList)
                    {
                        dalnetix.CQuadEnvironment._item.registerTag(itemValue.DPT, new dalnetix.CQuadEnvironment.DelegateOnTagChanged(itemValue.onDPTChanged));
                    }
                }
            }
            catch (Exception e)
            {
                dalnetix.CLog.logError(e.Message);
            }
        }

        private void ReleaseDPT()
        {
            try
            {
                foreach (CStationItemContent itemContent in myStationItemContentList)
                {
                    foreach (CStationItemValue itemValue in itemContent.myValueList)
                    {
                        // A fresh delegate over the same value object and method compares equal to
                        // the one passed in RegisterDPT, which lets it identify that subscription.
                        dalnetix.CQuadEnvironment._item.releaseTag(itemValue.DPT, new dalnetix.CQuadEnvironment.DelegateOnTagChanged(itemValue.onDPTChanged));
                    }
                }
            }
            catch (Exception e)
            {
                dalnetix.CLog.logError(e.Message);
            }
        }

        // ########## quad_content - interface ################################################################################################
        public void onDesignData(byte[] _data)
        {
            // Reads the design document's root and dispatches on direct and nested element names;
            // unknown elements are skipped.
            XmlReader reader = XmlReader.Create(new MemoryStream(_data));
            reader.MoveToContent();

            if (reader.IsEmptyElement == false)
            {
                String parentname = reader.Name;
                while (reader.Read())
                {
                    // Stops at the closing tag of the root, so content after the root is not read.
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentname) break;
                    else if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "ico_bg":
                                myBackgroundData = new dalnetix.CIconVectorData(reader);
                                break;

                            case "navigator":
                                myNavigatorData = new CNavigatorData(reader);
                                break;

                            case "scroll":
                                myScrollBarData = new dalnetix.CPanelScrollData(reader);
                                break;

                            case "station_item":
                                // There is no try here, so a missing or non-numeric attribute
                                // makes int.Parse throw out of onDesignData.
                                myPanel_top = int.Parse(reader.GetAttribute("top"));
                                myPanel_left = int.Parse(reader.GetAttribute("left"));
                                myPanel_width = int.Parse(reader.GetAttribute("width"));
                                myPanel_height = int.Parse(reader.GetAttribute("height"));
                                tmpItemData = new CStationItemData(reader);
                                break;

                            default: break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the content list from project data, localized with the prefix computed in init,
        /// so init must run before this.
        /// </summary>
        public void onProjectData(byte[] _data)
        {
            XmlReader reader = XmlReader.Create(new MemoryStream(_data));
            reader.MoveToContent();

            if (reader.IsEmptyElement == false)
            {
                String parentname = reader.Name;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentname) break;
                    else if (reader.NodeType == XmlNodeType.Element)
                    {
                        String name = reader.Name;
                        switch (name)
                        {
                            case "station_item":
                                try
                                {
                                    // A malformed station_item is logged and dropped, and the
                                    // remaining items are still read.
                                    CStationItemContent itemContent = new CStationItemContent(reader, l10nPrefix);
                                    myStationItemContentList.Add(itemContent);
                                }
                                catch (Exception e)
                                {
                                    dalnetix.CLog.logError(e.ToString());
                                }
                                break;

                            default: break;
                        }
                    }
                }
            }
        }

        public void onUserDefData(byte[] _data)
        {
            try
            {
                // Null or empty user data is a valid "nothing to apply" case and returns silently.
                if (_data == null || _data.Length == 0)
                    return;

                XmlReader reader = XmlReader.Create(new MemoryStream(_data));
                if (reader != null)
                {
                    reader.MoveToContent();

                    if (reader.IsEmptyElement == false)
                    {
                        String parentname = reader.Name;
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentname) break;
                            else if (reader.NodeType == XmlNodeType.Element)
                            {
                                String name = reader.Name;
                                // No element names are handled yet, so the loop only walks to the
                                // end of the root.
                                switch (name)
                                {
                                    default: break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                dalnetix.CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Must precede show, because show and showStationItems add children to this canvas.
        /// </summary>
        public void run(Canvas _display)
        {
            myDisplay = _display;

            RegisterDPT();
        }

        /// <summary>
        /// Counterpart of the RegisterDPT call in run.
        /// </summary>
        public void onHaltPlugin()
        {
            ReleaseDPT();
        }

        private void showStationItems(int pos)
        {
            CStationItem stationItem;
            int i = 0;
            double navigatorHeight = 0;

            if (myNavigator != null)
                navigatorHeight = myNavigator.Height;

            // A page holds at most six tiles, starting at content index pos; the loop stops early
            // at the end of the list.
            for (int index = pos; index < pos + 6; index++)
            {
                if (index >= myStationItemContentList.Count)
                    break;

                CStationItemContent itemContent = myStationItemContentList[index];
                stationItem = null;
                // Slot number 1 to 6 within the page, used by GetLeft and GetTop to place the
                // tile.
                i++;

                // ContentType selects a tile holding one, two or three values.
                switch (itemContent.ContentType)
                {
                    case 1:
                        stationItem = new CStationItem1(tmpItemData);
                        (stationItem as CStationItem1).run();
                        break;

                    case 2:
                        stationItem = new CStationItem2(tmpItemData);
                        (stationItem as CStationItem2).run();
                        break;

                    case 3:
                        stationItem = new CStationItem3(tmpItemData);
                        (stationItem as CStationItem3).run();
                        break;
                }

                myStationItemList.Add(stationItem);
                stationItem.Width = myPanel_width / 2;
                // Three rows share the panel height left after the navigator; each tile is half
                // the panel width.
                stationItem.Height = (myPanel_height - navigatorHeight) / 3;
                stationItem.SetValue(Canvas.LeftProperty, GetLeft(i));
                stationItem.SetValue(Canvas.TopProperty, GetTop(i));

                stationItem.HeaderCaption = itemContent.Caption;
                stationItem.HeaderIcon = itemContent.Icon;

                stationItem.Unit1 = itemContent.myValueList[0].Unit;
                stationItem.Value1 = itemContent.myValueList[0].DPTValue;
                // Gives the value object the tile's text element before Synchronize runs.
                itemContent.myValueList[0].myDisplayText = (stationItem as CStationItem1).myValue1;

                // The checks are cumulative: type 2 also gets the first-value fields, and type 3
                // gets all three, matching myValueList having at least that many entries.
                if (itemContent.ContentType > 1)
                {
                    (stationItem as CStationItem2).Unit1 = itemContent.myValueList[0].Unit;
                    (stationItem as CStationItem2).Unit2 = itemContent.myValueList[1].Unit;
                    (stationItem as CStationItem2).Title1 = itemContent.myValueList[0].Title;
                    (stationItem as CStationItem2).Title2 = itemContent.myValueList[1].Title;
                    (stationItem as CStationItem2).Value2 = itemContent.myValueList[1].DPTValue;
                    itemContent.myValueList[1].myDisplayText = (stationItem as CStationItem2).myValue2;
                }
                if (itemContent.ContentType > 2)
                {
                    (stationItem as CStationItem3).Unit3 = itemContent.myValueList[2].Unit;
                    (stationItem as CStationItem3).Title3 = itemContent.myValueList[2].Title;
                    (stationItem as CStationItem3).Value3 = itemContent.myValueList[2].DPTValue;
                    itemContent.myValueList[2].myDisplayText = (stationItem as CStationItem3).myValue3;
                }

                // Pushes the current values into the tile controls just linked above.
                itemContent.Synchronize();

                myDisplay.Children.Add(stationItem);
            }
        }

        /// <summary>
        /// Adds the background first, then the navigator and scroll bar, and finally the tiles,
        /// which is also their stacking order on the canvas. The _pos argument is not used; the
        /// page always starts at index 0.
        /// </summary>
        public void show(int _pos)
        {
            try
            {
                myStationItemList = new List<CStationItem>();

                // background
                if (myBackgroundData != null)
                {
                    myBackground = new dalnetix.CIconVector(myBackgroundData);
                    myDisplay.Children.Add(myBackground);
                    myBackground.run();
                }

                // navigator
                if (myNavigatorData != null)
                {
                    myNavigator = new CNavigator(myNavigatorData);
                    myNavigator.itemCount = myStationItemContentList.Count;
                    myDisplay.Children.Add(myNavigator);
                    myNavigator.run(onNavigatorChange);
                }

                // scrollbar
                if (myScrollBarData != null)
                {
                    myScrollBar = new dalnetix.CPanelScroll(myScrollBarData);
                    myDisplay.Children.Add(myScrollBar);
                    myScrollBar.run();
                    // Three visible rows over ceil(count / 2) total rows, e.g. 7 items give 3 + 1
                    // = 4 rows.
                    myScrollBar.calcSize(3, myStationItemContentList.Count / 2 + myStationItemContentList.Count % 2);
                }

                showStationItems(0);
            }
            catch (Exception e)
            {
                dalnetix.CLog.logError(e.ToString());
                // Any failure while building removes whatever was already added, so a partial
                // layout is not left on the canvas.
                clear();
            }
        }

        /// <summary>
        /// Removes each control from the canvas after letting it clean up. Content, static design
        /// data and tag registrations are left in place.
        /// </summary>
        public void clear()
        {
            try
            {
                if (myBackground != null)
                {
                    myBackground.clear();
                    myDisplay.Children.Remove(myBackground);
                    myBackground = null;
                }
                if (myNavigator != null)
                {
                    myNavigator.clear();
                    myDisplay.Children.Remove(myNavigator);
                    myNavigator = null;
                }
                if (myScrollBar != null)
                {
                    myScrollBar.clear();
                    myDisplay.Children.Remove(myScrollBar);
                    myScrollBar = null;
                }

                clearStationItems();

                // Dropped here; show allocates a new list before building again.
                myStationItemList = null;
            }
            catch (Exception e)
            {
                dalnetix.CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Empties the existing list rather than replacing it, so onNavigatorChange can refill it
        /// in showStationItems.
        /// </summary>
        private void clearStationItems()
        {
            if (myStationItemList != null)
            {
                foreach (CStationItem item in myStationItemList)
                {
                    item.clear();
                    myDisplay.Children.Remove(item);
                }
                myStationItemList.Clear();
            }
        }

        // ########## onCultureChanged - interface ################################################################################################
        public void OnCultureChanged(Selsatia.Common.L10N.CultureEventArgs args)
        {
            // Re-applies every content entry, which refreshes any tiles currently linked to them.
            if (pluginIsVisible)
            {
                foreach (CStationItemContent itemContent in myStationItemContentList)
                {
                    itemContent.Synchronize();
                }
            }
        }

        // helper

        private double GetLeft(int pos)
        {
            if (myDisplay == null)
                return 0;

            // Odd slots go to the left column and even slots to the right. For example, with left
            // 10 and width 400, slot 1 gives 10 and slot 2 gives 10 + 200 = 210.
            return myPanel_left + myPanel_width / 2 * (1 - pos % 2);
        }

        private double GetTop(int pos)
        {
            if (myDisplay == null)
                return 0;

            // Slots pair up into rows: (pos - 1) / 2 maps slots 1–2 to row 0, 3–4 to row 1 and 5–6
            // to row 2. With top 0 and height 300, slot 5 sits at 100 × 2 = 200.
            return myPanel_top + myPanel_height / 3 * ((pos - 1) / 2);
        }

        /// <summary>
        /// pos is the first content index of the new page; the scroll bar counts rows of two, so
        /// index 6 gives row 3.
        /// </summary>
        private void onNavigatorChange(int pos)
        {
            clearStationItems();
            showStationItems(pos);
            if (myScrollBar != null)
                myScrollBar._pos = pos / 2;
        }


    }
}
