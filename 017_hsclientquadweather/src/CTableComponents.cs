/*
 * Builds a paging navigator and weather-station display tiles on WPF canvases from XML layout
 * data. CNavigatorData and CStationItemData read attributes and named child elements from an
 * XmlReader positioned on their element. The matching Canvas classes take that data in their
 * constructor, create child controls in run() and release them in clear(). CNavigator keeps a
 * scroll position over itemCount entries and reports each change through a callback. CStationItem
 * and its subclasses build a header plus one to three value and title texts. CStationItemContent
 * and CStationItemValue hold per-item values, turn numeric or text data-point updates into display
 * strings and write them into an attached CText.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Selsatia.Common.Core.Extension;
using dalnetix;
using dalnetix.UI;


namespace hs_client_quad_weather {

    ////////////////////////////////////////////////////////////////
    //
    // CNavigatorData

    internal class CNavigatorData {
        /// <summary>
        /// Position and size in canvas units, copied by CNavigator.loadData onto its own Width,
        /// Height and Canvas.Left/Top; each stays 0 when its attribute is absent.
        /// </summary>
        internal int myTop   = 0;
        internal int myLeft  = 0;
        internal int myWidth  = 0;
        internal int myHeight = 0;
        /// <summary>
        /// Number of entries moved by one line step; CNavigator also uses it as a modulo divisor,
        /// so a step_width of 0 makes those expressions throw DivideByZeroException.
        /// </summary>
        internal int myStepWidth = 1;

        internal CButtonData dataBtnBlank = null;
        internal CButtonData dataBtnPrevPage = null;
        internal CButtonData dataBtnNextPage = null;
        internal CButtonData dataBtnPrevLine = null;
        internal CButtonData dataBtnNextLine = null;

        /// <summary>
        /// Number of entries visible at once, and also the size of a page step; it stays 0 when the
        /// frames attribute is missing, and that 0 replaces CNavigator's default of 6.
        /// </summary>
        internal int myFrames;

        /// <summary>
        /// The reader must be positioned on the navigator element; construction reads its
        /// attributes and then advances the reader through its children.
        /// </summary>
        internal CNavigatorData(XmlReader _xml) {
            loadXMLData(_xml);
        }

        private void loadXMLData(XmlReader _xml) {
            string val = null;

            // Each attribute is optional, but a present value that is not an integer makes
            // int.Parse throw FormatException, which is not caught here.
            val = _xml.GetAttribute("top");
            if (val != null) this.myTop = int.Parse(val);

            val = _xml.GetAttribute("left");
            if (val != null) this.myLeft = int.Parse(val);

            val = _xml.GetAttribute("width");
            if (val != null) this.myWidth = int.Parse(val);

            val = _xml.GetAttribute("height");
            if (val != null) this.myHeight = int.Parse(val);

            val = _xml.GetAttribute("step_width");
            if (val != null) this.myStepWidth = int.Parse(val);

            val = _xml.GetAttribute("frames");
            if (val != null) this.myFrames = int.Parse(val);


            // An empty element has no end tag, so reading on would run past it into the following
            // XML; this check leaves the reader on the element.
            if (!_xml.IsEmptyElement) {
                // The element's name is kept so the loop stops at its own end tag; children are
                // matched only by name, and unknown names are skipped.
                string se = _xml.Name;

                while (_xml.Read()) {
                    if ((_xml.NodeType == XmlNodeType.EndElement) && (_xml.Name == se))
                        break;

                    if (_xml.NodeType == XmlNodeType.Element) {
                        switch (_xml.Name) {
                            case "btn_blank": {
                                // The button data constructor receives the reader positioned on
                                // the child element; a repeated child name replaces the earlier
                                // button data.
                                this.dataBtnBlank = new CButtonData(_xml);
                                break;
                            }
                            case "btn_prev_page": {
                                this.dataBtnPrevPage = new CButtonData(_xml);
                                break;
                            }
                            case "btn_next_page": {
                                this.dataBtnNextPage = new CButtonData(_xml);
                                break;
                            }
                            case "btn_prev_line": {
                                this.dataBtnPrevLine = new CButtonData(_xml);
                                break;
                            }
                            case "btn_next_line": {
                                this.dataBtnNextLine = new CButtonData(_xml);
                                break;
                            }
                        }

                    }
                }

            }
        }
    }

    ////////////////////////////////////////////////////////////////
    //
    // CNavigator

    internal class CNavigator : Canvas {
        /// <summary>
        /// Callback signature used to report the new first visible entry index after a navigation
        /// step.
        /// </summary>
        public delegate void DelegateOnChange(int position);

        internal CButton btnBlank = null;
        internal CButton btnLinePrev = null;
        internal CButton btnLineNext = null;
        internal CButton btnPagePrev = null;
        internal CButton btnPageNext = null;

        private CNavigatorData myData = null;

        /// <summary>
        /// Total number of entries being scrolled; set it before run, because run ends with
        /// EnableButtons, which compares it against frames and the position.
        /// </summary>
        public int itemCount;

        private DelegateOnChange myOnChange = null;

        /// <summary>
        /// Index of the first visible entry; starts at 0 and is changed only by the four navigation
        /// handlers.
        /// </summary>
        private int myPosition = 0;

        public int stepWidth = 1;
        public int frames = 6;

        /// <summary>
        /// Geometry and step sizes are taken from the data at once, but buttons are built only by
        /// run.
        /// </summary>
        public CNavigator(CNavigatorData _data) {
            loadData(_data);
        }

        private void loadData(CNavigatorData _data) {
            this.myData = _data;
            this.frames = this.myData.myFrames;
            this.stepWidth = this.myData.myStepWidth;

            this.Width = this.myData.myWidth;
            this.Height = this.myData.myHeight;

            // Canvas.Left and Canvas.Top are attached properties read by a parent Canvas, so they
            // position the navigator only when it sits inside one.
            this.SetValue(Canvas.LeftProperty, (double)this.myData.myLeft);
            this.SetValue(Canvas.TopProperty, (double)this.myData.myTop);
        }

        /// <summary>
        /// Creates one CButton for each button described in the data and passes this canvas and the
        /// matching handler to its run, then sets each button's active state; exceptions are logged
        /// rather than thrown.
        /// </summary>
        public void run(DelegateOnChange onChange) {
            try {
                this.myOnChange = onChange;

                if (this.myData.dataBtnBlank != null) {
                    this.btnBlank = new CButton(this.myData.dataBtnBlank);
                    // The blank button gets a handler that does nothing, and EnableButtons always
                    // marks it inactive.
                    this.btnBlank.run(this, onDummy);
                }

                if (this.myData.dataBtnPrevPage != null) {
                    this.btnPagePrev = new CButton(this.myData.dataBtnPrevPage);
                    this.btnPagePrev.run(this, onPagePrev);
                }

                if (this.myData.dataBtnNextPage != null) {
                    this.btnPageNext = new CButton(this.myData.dataBtnNextPage);
                    this.btnPageNext.run(this, onPageNext);
                }

                if (this.myData.dataBtnPrevLine != null) {
                    this.btnLinePrev = new CButton(this.myData.dataBtnPrevLine);
                    this.btnLinePrev.run(this, onLinePrev);
                }

                if (this.myData.dataBtnNextLine != null) {
                    this.btnLineNext = new CButton(this.myData.dataBtnNextLine);
                    this.btnLineNext.run(this, onLineNext);
                }

                this.EnableButtons();
            } catch(Exception _e) {
                CLog.logError(_e.ToString());
            }
        }

        /// <summary>
        /// Clears and drops every button that run created; calling it again does nothing more,
        /// since each field is null-checked and then nulled.
        /// </summary>
        public void clear() {
            try {
                if (this.btnBlank != null) {
                    this.btnBlank.clear();
                    this.btnBlank = null;
                }

                if (this.btnPagePrev != null) {
                    this.btnPagePrev.clear();
                    this.btnPagePrev = null;
                }

                if (this.btnPageNext != null) {
                    this.btnPageNext.clear();
                    this.btnPageNext = null;
                }

                if (this.btnLineNext != null) {
                    this.btnLineNext.clear();
                    this.btnLineNext = null;
                }

                if (this.btnLinePrev != null) {
                    this.btnLinePrev.clear();
                    this.btnLinePrev = null;
                }

            } catch(Exception _e) {
                CLog.logError(_e.ToString());
            }
        }

        /// <summary>
        /// Both previous buttons share one condition and both next buttons share another; all four
        /// stay inactive while itemCount does not exceed frames. Example with itemCount 10, frames
        /// 6, stepWidth 1: previous is active once position is at least 1, next while position is
        /// below 10 - 6 + 10 % 1 = 4.
        /// </summary>
        private void EnableButtons() {
            if (this.btnBlank != null) this.btnBlank._active = false;
            if (this.btnLinePrev != null) this.btnLinePrev._active = ((this.itemCount > this.frames) && (this.myPosition >= this.stepWidth));
            if (this.btnPagePrev != null) this.btnPagePrev._active = ((this.itemCount > this.frames) && (this.myPosition >= this.stepWidth));
            if (this.btnLineNext != null) this.btnLineNext._active = ((this.itemCount > this.frames) && (this.myPosition < this.itemCount - this.frames + this.itemCount % this.stepWidth));
            if (this.btnPageNext != null) this.btnPageNext._active = ((this.itemCount > this.frames) && (this.myPosition < this.itemCount - this.frames + this.itemCount % this.stepWidth));
        }

        /// <summary>
        /// Moves back by stepWidth and clamps at 0; the callback fires only if the position really
        /// changed, so a press at position 0 reports nothing.
        /// </summary>
        private void onLinePrev() {
            int curPos = this.myPosition;

            this.myPosition-= this.stepWidth;
            if (this.myPosition < 0)
                this.myPosition = 0;

            if (this.myPosition != curPos) {
                this.EnableButtons();

                if (this.myOnChange != null)
                        this.myOnChange(this.myPosition);
            }
        }

        private void onLineNext() {
            int curPos = this.myPosition;

            // A line step is taken only when its target does not exceed itemCount - frames + 1 +
            // itemCount % stepWidth; otherwise the position stays and nothing is reported. Example
            // with itemCount 10, frames 6, stepWidth 3: the bound is 10 - 6 + 1 + 1 = 6, so a step
            // from 3 to 6 is allowed.
            if (this.myPosition + this.stepWidth <= this.itemCount - this.frames + 1 + this.itemCount % this.stepWidth)
                this.myPosition+= this.stepWidth;

            if (this.myPosition != curPos) {
                this.EnableButtons();

                if (this.myOnChange != null)
                        this.myOnChange(this.myPosition);
            }
        }

        /// <summary>
        /// Moves back by a whole page of frames entries and clamps at 0; from position 4 with
        /// frames 6 the result is -2, which becomes 0.
        /// </summary>
        private void onPagePrev() {
            int curPos = this.myPosition;

            this.myPosition-= this.frames;
            if (this.myPosition < 0)
                this.myPosition = 0;

            if (this.myPosition != curPos) {
                this.EnableButtons();

                if (this.myOnChange != null)
                        this.myOnChange(this.myPosition);
            }
        }

        private void onPageNext() {
            int curPos = this.myPosition;

            // If a full page stays within the limit, the position moves by frames; otherwise it
            // jumps straight to itemCount - frames + itemCount % stepWidth. Example with itemCount
            // 10, frames 6, stepWidth 1 at position 0: 0 + 6 exceeds 4, so the position becomes 4.
            if (this.myPosition + this.frames <= this.itemCount - this.frames + this.itemCount % this.stepWidth)
                this.myPosition+= this.frames;
            else this.myPosition = this.itemCount - this.frames + this.itemCount % this.stepWidth;

            if (this.myPosition != curPos) {
                this.EnableButtons();

                if (this.myOnChange != null)
                        this.myOnChange(this.myPosition);
            }
        }

        private void onDummy() {
        }
    }

    ////////////////////////////////////////////////////////////////
    //
    // CStationItemData

    internal class CStationItemData {
        /// <summary>
        /// Layout data for one station tile, filled from child elements; fields whose element is
        /// absent stay null, and the tile classes then skip the matching control.
        /// </summary>
        internal CTextData myHeaderCaptionData = null;
        internal CIconVectorData myHeaderIconData = null;

        internal CTextData myValueData = null;
        internal CTextData myValue1Data = null;
        internal CTextData myValue2Data = null;
        internal CTextData myValue3Data = null;

        internal CTextData myTitle1Data = null;
        internal CTextData myTitle2Data = null;
        internal CTextData myTitle3Data = null;

        internal CIconVectorData mySeperator1Data = null;
        internal CIconVectorData mySeperator2Data = null;

        /// <summary>
        /// Leaves every field null; loadXMLData can fill it from a reader afterwards.
        /// </summary>
        internal CStationItemData() {

        }


        internal CStationItemData(XmlReader _xml) {
            loadXMLData(_xml);
        }


        /// <summary>
        /// Reads child elements of the current element by name until its own end tag; unknown
        /// children are ignored, and for a repeated name the last one wins.
        /// </summary>
        internal void loadXMLData(XmlReader _xml) {
                if (!_xml.IsEmptyElement) {
                    string se = _xml.Name;

                    while (_xml.Read()) {
                        if ((_xml.NodeType == XmlNodeType.EndElement) && (_xml.Name == se))
                            break;

                        if (_xml.NodeType == XmlNodeType.Element) {
                            switch (_xml.Name) {
                                case "txt_header": {
                                    this.myHeaderCaptionData = new CTextData(_xml);
                                    break;
                                }
                                case "ico_header": {
                                    this.myHeaderIconData = new CIconVectorData(_xml);
                                    break;
                                }


                                case "txt_value": {
                                    this.myValueData = new CTextData(_xml);
                                    break;
                                }
                                case "txt_value1": {
                                    this.myValue1Data = new CTextData(_xml);
                                    break;
                                }
                                case "txt_value2": {
                                    this.myValue2Data = new CTextData(_xml);
                                    break;
                                }
                                case "txt_title1": {
                                    this.myTitle1Data = new CTextData(_xml);
                                    break;
                                }
                                case "txt_title2": {
                                    this.myTitle2Data = new CTextData(_xml);
                                    break;
                                }

                                case "txt_value3": {
                                    this.myValue3Data = new CTextData(_xml);
                                    break;
                                }
                                case "txt_title3": {
                                    this.myTitle3Data = new CTextData(_xml);
                                    break;
                                }
                                case "ico_seperator1": {
                                    this.mySeperator1Data = new CIconVectorData(_xml);
                                    break;
                                }
                                case "ico_seperator2": {
                                    this.mySeperator2Data = new CIconVectorData(_xml);
                                    break;
                                }
                            }
                        }
                    }
                }
        }
    }

    /// <summary>
    /// Abstract tile: run builds the header caption and icon, then calls runMore for the subclass's
    /// value controls; clear calls clearMore first and then removes the header.
    /// </summary>
    abstract class CStationItem : Canvas {

        private CStationItemData myData = null;

        internal CText myHeaderCaption = null;
        private CIconVector myHeaderIcon = null;

        /// <summary>
        /// Header Text
        /// </summary>
        public string HeaderCaption {
            // Write-only: the text goes straight to the caption control, so a value set before
            // run, or when no txt_header element was given, is dropped.
            set { this.SetHeaderCaption(value); }
        }

        /// <summary>
        /// Header Icon
        /// </summary>
        public string HeaderIcon {
            set { this.SetHeaderIcon(value); }
        }

        internal string myVal1 = null;
        /// <summary>
        /// The getter returns the last value passed in, even if no control shows it; the setter
        /// hands the work to the subclass through SetValue1.
        /// </summary>
        public string Value1 {
            get { return this.myVal1; }
            set { this.SetValue1(value); }
        }
        /// <summary>
        /// Read when Value1 is set, so it must be assigned before the value for the unit to appear.
        /// </summary>
        public string Unit1 = null;

        internal abstract void SetValue1(string val);
        
        public CStationItem(CStationItemData _data) {
            this.loadData(_data);
        }

        /// <summary>
        /// The data field is private, so each subclass keeps its own reference in a field of the
        /// same name for use in its runMore.
        /// </summary>
        private void loadData(CStationItemData _data) {
            this.myData = _data;
        }

        /// <summary>
        /// Header controls are created only for data present in the layout; any exception,
        /// including one from runMore, is logged and leaves the tile partly built.
        /// </summary>
        public virtual void run() {
            try {
                if (this.myData.myHeaderCaptionData != null) {
                    this.myHeaderCaption = new CText(this.myData.myHeaderCaptionData);
                    this.myHeaderCaption.run(this);
                }

                if (this.myData.myHeaderIconData != null) {
                    this.myHeaderIcon = new CIconVector(this.myData.myHeaderIconData);
                    this.myHeaderIcon.run(this);
                }

                this.runMore();
            } catch(Exception _e) {
                CLog.logError(_e.ToString());
            }
        }

        /// <summary>
        /// Subclass controls are cleared before the header; since exceptions are logged, a failure
        /// in clearMore skips the header cleanup.
        /// </summary>
        public virtual void clear() {
            try {
                this.clearMore();

                if (this.myHeaderCaption != null) {
                    this.myHeaderCaption.clear();
                    this.myHeaderCaption = null;
                }

                if (this.myHeaderIcon != null) {
                    this.myHeaderIcon.clear();
                    this.myHeaderIcon = null;
                }
            } catch(Exception _e) {
                CLog.logError(_e.ToString());
            }
        }


        internal abstract void runMore();
        internal abstract void clearMore();

        private void SetHeaderCaption(string value) {
            if (this.myHeaderCaption != null)
                this.myHeaderCaption._text = value;
        }

        private void SetHeaderIcon(string value) {
            if (this.myHeaderIcon != null)
                this.myHeaderIcon._icon = value;
        }
    }

    /// <summary>
    /// Tile with a single value text, built from the txt_value element.
    /// </summary>
    class CStationItem1 : CStationItem {

        private CStationItemData myData = null;

        internal CText myValue1 = null;


        public CStationItem1(CStationItemData _data) : base(_data){
            this.loadData(_data);
        }

        private void loadData(CStationItemData _data) {
            this.myData = _data;
        }

        internal override void runMore() {

            if (this.myData.myValueData != null) {
                this.myValue1 = new CText(this.myData.myValueData);
                this.myValue1.run(this);
            }
        }

        internal override void clearMore() {

            if (this.myValue1 != null) {
                this.myValue1.clear();
                this.myValue1 = null;
            }
        }

        /// <summary>
        /// Stores the raw value and, once the control exists, shows it followed by a space and
        /// Unit1; a null Unit1 concatenates as empty, so 12 with no unit shows "12 ".
        /// </summary>
        internal override void SetValue1(string val) {
            this.myVal1 = val;
            if (this.myValue1 != null)
                this.myValue1._text = this.myVal1 + " " + this.Unit1;
         
        }
    }

    /// <summary>
    /// Tile with two value texts and two titles; its runMore replaces the inherited one without
    /// calling it.
    /// </summary>
    class CStationItem2 : CStationItem1 {

        private CStationItemData myData = null;

        internal CText myValue2 = null;
        internal CText myTitle1 = null;
        internal CText myTitle2 = null;
        internal CIconVector mySeperator1 = null;

        private string myVal2 = null;
        public string Value2 {
            get { return this.myVal2; }
            set { this.SetValue2(value); }
        }
        public string Unit2 = null;

        /// <summary>
        /// Title to myValue1
        /// </summary>
        public string Title1 {
            set { this.SetTitle1(value); }
        }

        /// <summary>
        /// Title to myValue2
        /// </summary>
        public string Title2 {
            set { this.SetTitle2(value); }
        }


        public CStationItem2(CStationItemData _data) : base(_data) {
            this.loadData(_data);
        }

        private void loadData(CStationItemData _data) {
            this.myData = _data;
        }

        /// <summary>
        /// Fills the inherited myValue1 from txt_value2, myValue2 from txt_value3, the two titles
        /// from txt_title2 and txt_title3, and the separator from ico_seperator2.
        /// </summary>
        internal override void runMore() {

            if (this.myData.myValue2Data != null) {
                this.myValue1 = new CText(this.myData.myValue2Data);
                this.myValue1.run(this);
            }

            if (this.myData.myValue3Data != null) {
                this.myValue2 = new CText(this.myData.myValue3Data);
                this.myValue2.run(this);
            }

            if (this.myData.myTitle2Data != null) {
                this.myTitle1 = new CText(this.myData.myTitle2Data);
                this.myTitle1.run(this);
            }

            if (this.myData.myTitle3Data != null) {
                this.myTitle2 = new CText(this.myData.myTitle3Data);
                this.myTitle2.run(this);
            }

            if (this.myData.mySeperator2Data != null) {
                this.mySeperator1 = new CIconVector(this.myData.mySeperator2Data);
                this.mySeperator1.run(this);
            }
        }

        /// <summary>
        /// Clears every control its runMore can create, including the inherited myValue1, so it
        /// does not call the base clearMore.
        /// </summary>
        internal override void clearMore() {
            if (this.myValue1 != null) {
                this.myValue1.clear();
                this.myValue1 = null;
            }

            if (this.myValue2 != null) {
                this.myValue2.clear();
                this.myValue2 = null;
            }

            if (this.myTitle1 != null) {
                this.myTitle1.clear();
                this.myTitle1 = null;
            }

            if (this.myTitle2 != null) {
                this.myTitle2.clear();
                this.myTitle2 = null;
            }


            if (this.mySeperator1 != null) {
                this.mySeperator1.clear();
                this.mySeperator1 = null;
            }
        }

        private void SetValue2(string val) {
            this.myVal2 = val;
            if (this.myValue2 != null)
                this.myValue2._text = this.myVal2 + " " + this.Unit2;
        }

        private void SetTitle1(string val) {
            // Writes to the control directly, so it requires run to have created myTitle1 from
            // title data first.
            this.myTitle1._text = val;
        }

        private void SetTitle2(string val) {
            this.myTitle2._text = val;
        }
    }

    /// <summary>
    /// Tile with three value texts, three titles and two separators, built from txt_value1 to
    /// txt_value3, txt_title1 to txt_title3 and both separator elements.
    /// </summary>
    class CStationItem3 : CStationItem2 {

        private CStationItemData myData = null;

        internal CText myValue3 = null;
        internal CText myTitle3 = null;
        internal CIconVector mySeperator2 = null;

        private string myVal3 = null;
        public string Value3 {
            get { return this.myVal3; }
            set { this.SetValue3(value); }
        }

        public string Unit3 = null;

        /// <summary>
        /// Title to myValue3
        /// </summary>
        public string Title3 {
            set { this.SetTitle3(value); }
        }

        public CStationItem3(CStationItemData _data) : base(_data) {
            this.loadData(_data);
        }

        private void loadData(CStationItemData _data) {
            this.myData = _data;
        }

        /// <summary>
        /// Does not call the base runMore, so the fields shared with CStationItem2 are set here
        /// from the 1-numbered data.
        /// </summary>
        internal override void runMore() {
            if (this.myData.myValue1Data != null) {
                this.myValue1 = new CText(this.myData.myValue1Data);
                this.myValue1.run(this);
            }

            if (this.myData.myValue2Data != null) {
                this.myValue2 = new CText(this.myData.myValue2Data);
                this.myValue2.run(this);
            }

            if (this.myData.myValue3Data != null) {
                this.myValue3 = new CText(this.myData.myValue3Data);
                this.myValue3.run(this);
            }

            if (this.myData.myTitle1Data != null) {
                this.myTitle1 = new CText(this.myData.myTitle1Data);
                this.myTitle1.run(this);
            }

            if (this.myData.myTitle2Data != null) {
                this.myTitle2 = new CText(this.myData.myTitle2Data);
                this.myTitle2.run(this);
            }

            if (this.myData.myTitle3Data != null) {
                this.myTitle3 = new CText(this.myData.myTitle3Data);
                this.myTitle3.run(this);
            }
            if (this.myData.mySeperator1Data != null) {
                this.mySeperator1 = new CIconVector(this.myData.mySeperator1Data);
                this.mySeperator1.run(this);
            }

            if (this.myData.mySeperator2Data != null) {
                this.mySeperator2 = new CIconVector(this.myData.mySeperator2Data);
                this.mySeperator2.run(this);
            }
        }

        internal override void clearMore() {
            // The base clearMore releases the inherited values, titles and first separator; this
            // method then releases the three controls it adds.
            base.clearMore();

            if (this.myValue3 != null) {
                this.myValue3.clear();
                this.myValue3 = null;
            }

            if (this.myTitle3 != null) {
                this.myTitle3.clear();
                this.myTitle3 = null;
            }

            if (this.mySeperator2 != null) {
                this.mySeperator2.clear();
                this.mySeperator2 = null;
            }
        }

        private void SetValue3(string val) {
            this.myVal3 = val;
            if (this.myValue3 != null)
                this.myValue3._text = this.myVal3 + " " + this.Unit3;
        }

        private void SetTitle3(string val) {
            this.myTitle3._text = val;
        }
    }

    /// <summary>
    /// One displayed value of a station item: the data point it listens to, its format and unit,
    /// and the latest numeric and text values received.
    /// </summary>
    public class CStationItemValue {
        /// <summary>
        /// Data point id compared against the tag id in onDPTChanged; 0 when the dpt attribute is
        /// missing.
        /// </summary>
        public int DPT = 0;
        public string Title = null;
        public string Unit = null;
        public string DPTValue {
            get { return GetDPTValue(); }
        }
        private double myValue = 0;
        private string myTextValue = "";

        /// <summary>
        /// Text control updated on each matching change and by Synchronize; it is assigned from
        /// outside, and while it is null updates only store the values.
        /// </summary>
        public CText myDisplayText = null;

        private string DisplayFormat = null;

        /// <summary>
        /// With localisation on, a non-empty title is replaced by a key built from prefix, item id
        /// and value position; prefix "w.", item 3 and position 1 give "w.3.1.title".
        /// </summary>
        public CStationItemValue(XmlReader xml, string l10nPrefix, int itemID, int valuePosition) {
            string val = null;

            val = xml.GetAttribute("dpt");
            if (val != null) DPT = int.Parse(val);

            Title = xml.GetAttribute("title");
            Unit  = xml.GetAttribute("unit");

            DisplayFormat = xml.GetAttribute("format");

            if (CQuadEnvironment._item.UseL10N)
            {
                if (!String.IsNullOrEmpty(Title))
                {
                    Title = l10nPrefix + itemID + "." + valuePosition + ".title";
                }

                // The unit is replaced by a ".value" key only for BOOLEAN values, and only when
                // the IsNotL10NKey extension returns true for it.
                if ((!String.IsNullOrEmpty(DisplayFormat)) && DisplayFormat == "BOOLEAN"
                    && Unit.IsNotL10NKey())
                {
                    Unit = l10nPrefix + itemID + "." + valuePosition + ".value";
                }
            }
        }

        /// <summary>
        /// Builds the display text according to DisplayFormat; any exception, such as a null unit
        /// or a bad format string, makes the result "?".
        /// </summary>
        private string GetDPTValue() {
            string Text = null;
            try {
                switch (this.DisplayFormat)
                {
                    case "BOOLEAN":
                        var unitText = CQuadEnvironment._item.UseL10N ? CTranslate.translate(Unit) : Unit;
                        // A BOOLEAN unit holds two texts separated by '/': the first is shown for
                        // values above 0 and the second for 0 or below, so a unit without a slash
                        // fails only when the second text is needed.
                        var unitSplit = unitText.Split('/');
                        Text = myValue > 0 ? unitSplit[0] : unitSplit[1];
                        break;
                    case "TEXT":
                        Text = myTextValue;
                        break;
                    default:
                        // Any other format, including none, is a numeric format string for
                        // double.ToString; format "0.0" and value 21.46 give 21.5, with the
                        // current culture's decimal separator, followed by a space and the unit.
                        Text = myValue.ToString(DisplayFormat) + " " + Unit;
                        break;
                }
            } catch {
                Text = "?";
            }
            return Text;
        }

        /// <summary>
        /// Changes for other data points are ignored; a match stores both values before the display
        /// update, so DPTValue reflects them even if there is no control or its update fails.
        /// </summary>
        public void onDPTChanged(int _tagId, double _numValue, string _textValue) {
            if (_tagId == DPT) {
                this.myValue = _numValue;
                this.myTextValue = _textValue;

                try {
					if (this.myDisplayText != null) {
						// TEXT shows the incoming text directly, the same string DPTValue returns
						// for TEXT.
						if (this.DisplayFormat == "TEXT") {
							this.myDisplayText._text = _textValue;
						} else {
							this.myDisplayText._text = this.DPTValue;
						}
					}
                } catch (Exception e) {
                    CLog.logError("PlugIn WERTANZEIGE: Exception=" + e.ToString());
                }
            }

        }

    }

    /// <summary>
    /// One station item read from XML: caption, icon and an ordered list of CStationItemValue built
    /// from its value children.
    /// </summary>
    class CStationItemContent {
        /// <summary>
        /// Number of value entries read, so content with two value elements has type 2.
        /// </summary>
        public int ContentType {
            get { return GetContentType(); }
        }
        public string Icon = null;
        public string Caption = null;
        public System.Collections.Generic.List<CStationItemValue> myValueList;

        /// <summary>
        /// Holds only the most recently created value during parsing; the list holds all of them.
        /// </summary>
        private CStationItemValue myVal = null;

        public CStationItemContent(XmlReader xml, string l10nPrefix) {
            myValueList = new System.Collections.Generic.List<CStationItemValue>();
            loadXMLData(xml, l10nPrefix);
        }

        private void loadXMLData(XmlReader xml, string l10nPrefix) {
            int itemID = 0;
            // TryParse leaves itemID at 0 when the id attribute is missing or not an integer, so
            // such items share localisation keys.
            int.TryParse(xml.GetAttribute("id"), out itemID);

            Caption = xml.GetAttribute("caption");
            // With localisation on, a non-empty caption becomes prefix + id + ".caption", for
            // example "w.3.caption".
            if (CQuadEnvironment._item.UseL10N && !String.IsNullOrEmpty(Caption))
            {
                Caption = l10nPrefix + itemID + ".caption";
            }

            Icon = xml.GetAttribute("icon");

            if (!xml.IsEmptyElement) {
                String se = xml.Name;
                // Counts value children from 0 in document order; this position goes into each
                // value's localisation keys.
                var valuePosition = 0;
                while (xml.Read()) {
                    if ((xml.NodeType == XmlNodeType.EndElement) && (xml.Name == se))
                        break;

                    if (xml.NodeType == XmlNodeType.Element) {
                        String name = xml.Name;
                        switch (name) {
                            case "value": {
                                myVal = new CStationItemValue(xml, l10nPrefix, itemID, valuePosition++);
                                myValueList.Add(myVal);
                                break;
                            }
                        }
                    }
                }
            }
        }

        private int GetContentType() {
            return myValueList.Count;
        }

        /// <summary>
        /// Rewrites every attached display text from the values already stored, without waiting for
        /// a new data point change; values with no display text are skipped.
        /// </summary>
        internal void Synchronize() {
            foreach (CStationItemValue value in myValueList) {
                if (value.myDisplayText != null) {
                    value.myDisplayText._text = value.DPTValue;
                }
            }
        }
    }
}
