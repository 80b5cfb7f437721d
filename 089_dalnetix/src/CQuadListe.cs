/*
 * Builds and runs a paged, scrollable list of rows on a WPF Canvas: background stripes, one
 * CQuadListeLine per visible row, page and line step buttons, back or tree buttons, and an
 * optional scroll bar. A caller first calls show or show_scaled to create the visuals, then
 * setDataList to attach the items and click callbacks. scrollTo then maps the shared top index
 * dataTopPos onto the fixed set of rows, filling each row with the item at that offset or blanking
 * it. A row click returns the row's key, which has dataTopPos added to it before it goes to the
 * caller's callback. clear removes everything that was created and drops the data and callbacks,
 * so show must run again before the list is used again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using dalnetix.UI.Extension;

namespace dalnetix
{
    public class CQuadListe
    {
        public string IconAction { get; set; }
        public string IconActionActive {get; set; }

        /// <summary>
        /// _topLine receives the current top index; _clickLine is a data index, or -1 from the back
        /// button and -2 from the tree-top button.
        /// </summary>
        public delegate void DelegateOnClickCallback(int _topLine, int _clickLine);

        /// <summary>
        /// Looked up while the list is built; scrollTo asks it for each row's background icon name.
        /// When it is null, rows get a null background name.
        /// </summary>
        private CSkinItem mySkinItem = null;
        /// <summary>
        /// One background stripe per visible line, created only when the chosen header has
        /// lineData.
        /// </summary>
        private CIconVector[] aLines = null;
        private CButton btnBack = null;
        private CButton btnPrevPage = null;
        private CButton btnNextPage = null;
        private CButton btnPrevLine = null;
        private CButton btnNextLine = null;
        private CButton btnTreeTop = null;
        private CButton btnTreeBack = null;
        private CPanelScroll scrollBar = null;

        /// <summary>
        /// The item list is shared with the caller, not copied: clear, and setDataList when it is
        /// given a different list, call Clear on it, which empties the caller's own list.
        /// </summary>
        private List<CListeDataItem> dataList = null;
        /// <summary>
        /// The visible row controls. Its Count is the page size that paging and scrollTo use.
        /// </summary>
        private List<CQuadListeLine> rowList = null;
        private DelegateOnClickCallback onLineClickCallback = null;
        private DelegateOnClickCallback onActionClickCallback = null;

        /// <summary>
        /// Set by setDataList. On every scrollTo it is copied to the back and tree buttons,
        /// whatever the scroll position.
        /// </summary>
        private bool canBack;
        /// <summary>
        /// Index in dataList of the item shown in the first row. scrollTo keeps it between 0 and
        /// dataList.Count minus rowList.Count.
        /// </summary>
        private int dataTopPos = 0;

        /// <summary>
        /// The layout shared by every instance. The constructor only copies this reference, so it
        /// must be loaded before instances are created, otherwise listeData is null.
        /// </summary>
        private static CQuadListeData listeDataDefault;
        private CQuadListeData listeData;

        /// <summary>
        /// Builds a fresh layout from the XML. Instances created earlier keep the layout object
        /// they already copied.
        /// </summary>
        public static void loadListeDataDefault(XmlReader _xml)
        {
            listeDataDefault = new CQuadListeData();
            listeDataDefault.onDesignData(_xml);
        }

        public CQuadListe()
        {
            listeData = listeDataDefault;
        }

        public int _topLine
        {
            get
            {
                return dataTopPos;
            }
        }

        /// <summary>
        /// Creates every visual for a list of `lines` rows, with the first row at y = top. Stripes
        /// and rows are placed at top plus i times their offset; with top 40 and an offset of 50,
        /// row 2 lands at 140. Any exception is logged, and the parts built before it stay on the
        /// canvas.
        /// </summary>
        private void show_list(Canvas _display, bool _isTree, CButtonData _dataBtnAction, bool _isFullList, bool _isDoubleLine, int lines, double top)
        {
            double dLineTop = top;

            try
            {
                CQuadListeHeader dataHeader = null;

                if (_isFullList)
                {
                    if (_isDoubleLine)
                    {
                        dataHeader = listeData.dataHeaderFullDouble;
                    }
                    else
                    {
                        dataHeader = listeData.dataHeaderFullSingle;
                    }
                }
                else
                {
                    if (_isDoubleLine)
                    {
                        dataHeader = listeData.dataHeaderSubDouble;
                    }
                    else
                    {
                        dataHeader = listeData.dataHeaderSubSingle;
                    }
                }

                // Rows from an earlier call are not removed here; clear does that.
                rowList = new List<CQuadListeLine>();

                mySkinItem = CSkins.getSkin(2);
                if (dataHeader != null && dataHeader.lineData != null)
                {
                    // create background lines
                    aLines = new CIconVector[lines];
                    for (int i = 0; i < lines; i++)
                    {
                        // Only the stripe's starting y is truncated to an integer; the offset step
                        // is added after that.
                        aLines[i] = new CIconVector(dataHeader.lineData.myIcoBgName, dataHeader.lineData.myLeft, (int)dLineTop + (i * dataHeader.lineData.myOffset), dataHeader.lineData.myWidth, dataHeader.lineData.myHeight);
                        aLines[i].run(_display);
                    }
                }

                if (dataHeader != null && dataHeader.rowData != null)
                {
                    for (int i = 0; i < lines; i++)
                    {
                        CQuadListeLine line = new CQuadListeLine(dataHeader.rowData, i, _dataBtnAction);
                        line.Top(dLineTop + (i * dataHeader.rowData.myOffset));
                        rowList.Add(line);
                        _display.Children.Add(line);
                        // The row index i is the click key. onLineClick and onActionClick add
                        // dataTopPos to it to get the data index.
                        line.setLineClick(new CQuadListeLine.DelegateOnClick(onLineClick), i);
                        line.setActionClick(new CQuadListeLine.DelegateOnClick(onActionClick), i);
                        line.run();
                    }
                }

                // The buttons sit along the bottom edge: the tree-top button's height from the
                // layout is subtracted from the display height. For example, height 480 and button
                // height 60 give 420. A height that does not parse counts as 0.
                double dButtonTop = 0;
                double.TryParse(listeData.dataBtnTreeTop.myHeight, out dButtonTop);
                dButtonTop = _display.Height - dButtonTop;

                //check, if display has height, only then show_scaled method is useable. At the first attempt this method is called, the modalView (_display) has no height
                bool bHasHeight = false;
                if (!double.IsNaN(_display.Height) && !double.IsInfinity(_display.Height)) bHasHeight = true;

                // Tree mode has a top button and a back button, which send -2 and -1 to the line
                // callback. Otherwise a single back button sends -1.
                if (_isTree)
                {
                    btnTreeTop = CButton.create(listeData.dataBtnTreeTop, _display, new CButton.DelegateOnClick(onTop));
                    btnTreeBack = CButton.create(listeData.dataBtnTreeBack, _display, new CButton.DelegateOnClick(onBack));
                    if (bHasHeight)
                    {
                        btnTreeTop.Top(dButtonTop);
                        btnTreeBack.Top(dButtonTop);
                    }
                }
                else
                {
                    btnBack = CButton.create(listeData.dataBtnBack, _display, new CButton.DelegateOnClick(onBack));
                    if (bHasHeight) btnBack.Top(dButtonTop);

                }
                // The page and line buttons are created in every mode. Their enabled state is set
                // later, in scrollTo.
                btnPrevPage = CButton.create(listeData.dataBtnPrevPage, _display, new CButton.DelegateOnClick(onPagePrev));
                btnNextPage = CButton.create(listeData.dataBtnNextPage, _display, new CButton.DelegateOnClick(onPageNext));
                btnPrevLine = CButton.create(listeData.dataBtnPrevLine, _display, new CButton.DelegateOnClick(onLinePrev));
                btnNextLine = CButton.create(listeData.dataBtnNextLine, _display, new CButton.DelegateOnClick(onLineNext));

                if (bHasHeight)
                {
                    btnPrevPage.Top(dButtonTop);
                    btnNextPage.Top(dButtonTop);
                    btnPrevLine.Top(dButtonTop);
                    btnNextLine.Top(dButtonTop);
                }

                // With a known height, the scroll bar is placed from the first line's top using
                // the next-line button's height. Without one, it is built from its layout data
                // alone.
                if (dataHeader != null && dataHeader.dataScrollBar != null)
                {
                    if (bHasHeight)
                    {
                        scrollBar = new CPanelScroll(_display, dLineTop, btnNextLine.Height, dataHeader.dataScrollBar);
                    }
                    else
                    {
                        scrollBar = new CPanelScroll(dataHeader.dataScrollBar);
                    }
                    _display.Children.Add(scrollBar);
                    scrollBar.run();
                }
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Uses the header's own line count and row top, so the number of rows is fixed by the
        /// layout, not by the display size. A missing header, lineData or rowData throws before
        /// anything is created, and the error is only logged.
        /// </summary>
        public void show(Canvas _display, bool _isTree, CButtonData _dataBtnAction, bool _isFullList, bool _isDoubleLine)
        {
            try
            {
                CQuadListeHeader dataHeader = null;

                if (_isFullList)
                {
                    if (_isDoubleLine)
                    {
                        dataHeader = listeData.dataHeaderFullDouble;
                    }
                    else
                    {
                        dataHeader = listeData.dataHeaderFullSingle;
                    }
                }
                else
                {
                    if (_isDoubleLine)
                    {
                        dataHeader = listeData.dataHeaderSubDouble;
                    }
                    else
                    {
                        dataHeader = listeData.dataHeaderSubSingle;
                    }
                }

                show_list(_display, _isTree, _dataBtnAction, _isFullList, _isDoubleLine, dataHeader.lineData.myCount, dataHeader.rowData.myTop);
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }


        /**
         * this function calculates the amount of lines, that fit into 
         * the modalView
         * Be aware, the display needs to have a height, better way is to use the position value
         * under loaded event
         * 
         */
        public void show_scaled(Canvas _display, bool _isTree, CButtonData _dataBtnAction, bool _isFullList, bool _isDoubleLine)
        {
            try
            {
                CQuadListeHeader dataHeader = null;

                //depending on layout the full or sub list head will be selected
                if (_isFullList)
                {
                    if (_isDoubleLine)
                    {
                        dataHeader = listeData.dataHeaderFullDouble;
                    }
                    else
                    {
                        dataHeader = listeData.dataHeaderFullSingle;
                    }
                }
                else
                {
                    if (_isDoubleLine)
                    {
                        dataHeader = listeData.dataHeaderSubDouble;
                    }
                    else
                    {
                        dataHeader = listeData.dataHeaderSubSingle;
                    }
                }
                
                // Stays 0 when the value is missing or not an integer, so the whole display height
                // is then used for lines.
                int k_btn_height = 0;
                
                // in some layouts there is no height for btn_next_page
                int.TryParse(listeData.dataBtnNextPage.myHeight, out k_btn_height);


                // calculate the amount of lines to show
                int iLineCount = (int)((_display.Height - k_btn_height) / dataHeader.lineData.myHeight);

                // Rows start at y 0 here, unlike show, which starts them at the row layout's top.
                show_list(_display, _isTree, _dataBtnAction, _isFullList, _isDoubleLine, iLineCount, 0);
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }
         

        /// <summary>
        /// Takes down everything show created and sets each field to null. Parts that are already
        /// null are skipped, so calling it twice is harmless, and show can rebuild afterwards.
        /// </summary>
        public void clear(Canvas _display)
        {
            try
            {
                if (rowList != null)
                {
                    // This empties the caller's list, not only this instance's reference to it.
                    if (dataList != null)
                    {
                        dataList.Clear();
                        dataList = null;
                    }

                    // Takes rows from the front, Count times. Each row is detached from the canvas
                    // before its own clear unhooks its mouse handlers and releases its children.
                    for (int i = rowList.Count; i > 0; i--)
                    {
                        CQuadListeLine row = rowList[0];
                        rowList.RemoveAt(0);
                        _display.Children.Remove(row);
                        row.clear();
                    }
                    rowList.Clear();
                    rowList = null;
                }

                if (aLines != null)
                {
                    for (int i = 0; i < aLines.Length; i++)
                    {
                        if (aLines[i] != null)
                        {
                            aLines[i].clear();
                            aLines[i] = null;
                        }
                    }
                    aLines = null;
                }
                if (btnBack != null)
                {
                    btnBack.clear();
                    btnBack = null;
                }
                if (btnPrevPage != null)
                {
                    btnPrevPage.clear();
                    btnPrevPage = null;
                }
                if (btnNextPage != null)
                {
                    btnNextPage.clear();
                    btnNextPage = null;
                }
                if (btnPrevLine != null)
                {
                    btnPrevLine.clear();
                    btnPrevLine = null;
                }
                if (btnNextLine != null)
                {
                    btnNextLine.clear();
                    btnNextLine = null;
                }

                if (dataList != null)
                {
                    dataList.Clear();
                    dataList = null;
                }
                if (btnTreeTop != null)
                {
                    btnTreeTop.clear();
                    btnTreeTop = null;
                }
                if (btnTreeBack != null)
                {
                    btnTreeBack.clear();
                    btnTreeBack = null;
                }
                // The scroll bar was added straight to the canvas, so it must be removed from
                // there as well as cleared.
                if (scrollBar != null)
                {
                    scrollBar.clear();
                    _display.Children.Remove(scrollBar);
                    scrollBar = null;
                }

                // After clear, clicks no longer reach the caller's callbacks.
                onLineClickCallback = null;
                onActionClickCallback = null;
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Attaches the items and callbacks, then repaints the rows. A _pos below 0 keeps the
        /// current top, so the caller can refresh without jumping; if the list shrank, scrollTo
        /// still clamps the top. It must follow show or show_scaled; with no rows, scrollTo fails
        /// and only logs the error.
        /// </summary>
        public void setDataList(List<CListeDataItem> _dataList, int _pos, DelegateOnClickCallback _onLineClickCallback, DelegateOnClickCallback _onActionClickCallback, bool _canBack)
        {
            try
            {
                canBack = _canBack;

                // Passing the same list again keeps it. A different list empties the previous one
                // before it is replaced.
                if (dataList != null && dataList != _dataList)
                {
                    dataList.Clear();
                    dataList = null;
                }
                dataList = _dataList;

                if (_pos >= 0)
                    dataTopPos = _pos;

                onLineClickCallback = _onLineClickCallback;
                onActionClickCallback = _onActionClickCallback;

                // A null list leaves the rows showing whatever they held before.
                if (dataList != null)
                {
                    // The scroll bar is sized from the number of visible rows and the total number
                    // of items.
                    if (scrollBar != null)
                        scrollBar.calcSize(rowList.Count, dataList.Count);
                    scrollTo();
                }
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// The index counts into the whole data list, not the visible rows. It returns null at or
        /// past the end.
        /// </summary>
        public CListeDataItem ItemAtIndex(int index)
        {
            if (dataList.Count > index)
                return dataList[index];

            return null;
        }

        /// <summary>
        /// Works on btnBack, which exists only outside tree mode. Disabling also blanks the label.
        /// The next scrollTo sets _active again from canBack.
        /// </summary>
        public void EnableBackButton(bool enable)
        {
            btnBack._active = enable;
            btnBack.IsEnabled = enable;
            btnBack._text = enable ? CTranslate.translate("#back") : string.Empty;
        }

        [Obsolete("Do not use this method, it might be removed!")]
        public void SetBackButtonIcon(string icon)
        {
            if (icon != null)
            {
                btnBack._text = string.Empty;
                btnBack.SetIcons(icon);
            }
        }

        /// <summary>
        /// Turns the row key into a data index: top 20 and row 3 give 23. Clicks on blank rows past
        /// the end of the data are dropped.
        /// </summary>
        private void onLineClick(int _clickKey)
        {
            int index = dataTopPos + _clickKey;
            if (index < dataList.Count)
            {
                if (onLineClickCallback != null)
                {
                    onLineClickCallback(dataTopPos, index);
                }
            }
        }

        /// <summary>
        /// Uses the same index mapping as a row click, but sends the result to the action callback.
        /// </summary>
        private void onActionClick(int _clickKey)
        {
            int index = dataTopPos + _clickKey;
            if (index < dataList.Count)
            {
                if (onActionClickCallback != null)
                {
                    onActionClickCallback(dataTopPos, index);
                }
            }
        }

        /// <summary>
        /// -2 can be told apart from real indices, which are never negative.
        /// </summary>
        private void onTop()
        {
            if (onLineClickCallback != null)
            {
                onLineClickCallback(0, -2);
            }
        }

        /// <summary>
        /// -1 marks back; it is reported with top 0.
        /// </summary>
        private void onBack()
        {
            if (onLineClickCallback != null)
            {
                onLineClickCallback(0, -1);
            }
        }

        /// <summary>
        /// Moves up one page and stops at 0: top 5 with 8 rows goes to 0.
        /// </summary>
        private void onPagePrev()
        {
            dataTopPos -= rowList.Count;
            if (dataTopPos < 0)
                dataTopPos = 0;

            scrollTo();
        }

        private void onLinePrev()
        {
            dataTopPos--;
            if (dataTopPos < 0)
                dataTopPos = 0;

            scrollTo();
        }

        /// <summary>
        /// No clamp here; scrollTo pulls the top back so the last page is full. With 30 items and 8
        /// rows, top 20 becomes 28 and is then clamped to 22.
        /// </summary>
        private void onPageNext()
        {
            dataTopPos += rowList.Count;
            scrollTo();
        }

        private void onLineNext()
        {
            dataTopPos++;
            scrollTo();
        }

        /// <summary>
        /// The upper clamp runs before the lower one, so a list shorter than the page starts at 0:
        /// 5 items and 8 rows give 5 - 8 = -3, which becomes 0. The page button flags are
        /// recomputed from the clamped top.
        /// </summary>
        private void scrollTo()
        {
            try
            {
                if ((dataTopPos + rowList.Count) > dataList.Count)
                {
                    dataTopPos = dataList.Count - rowList.Count;
                }

                if (dataTopPos < 0)
                    dataTopPos = 0;
                
                for (int i = 0; i < rowList.Count; i++)
                {
                    int p = dataTopPos + i;

                    string bgIconName = null;
                    if (mySkinItem != null)
                    {
                        // The background is chosen by the data index p, not the row index i, so it
                        // moves with the items as they scroll.
                        bgIconName = mySkinItem.getIconName(p);
                    }

                    // Rows past the end of the data are blanked and made inactive, so they ignore
                    // presses.
                    if (p < dataList.Count)
                    {
                        rowList[i].setData(true, dataList[p], bgIconName);
                    }
                    else
                    {
                        rowList[i].clearData(bgIconName);
                    }
                }

                // Next is enabled only while items remain below the last row; previous is enabled
                // only when the top is above 0.
                bool bNext = (dataTopPos + rowList.Count) < dataList.Count;
                bool bPrev = dataTopPos > 0;
                btnPrevPage._active = bPrev;
                btnPrevLine._active = bPrev;
                btnNextPage._active = bNext;
                btnNextLine._active = bNext;
                
                if (btnBack != null)
                {
                    btnBack._active = canBack;
                }
                if (btnTreeTop != null)
                {
                    btnTreeTop._active = canBack;
                }
                if (btnTreeBack != null)
                {
                    btnTreeBack._active = canBack;
                }
                // Keeps the scroll bar in step with the clamped top.
                if (scrollBar != null)
                    scrollBar._pos = dataTopPos;
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }

        }
    }

    /// <summary>
    /// A single row: a Canvas holding a background icon, a pressed-state overlay, an optional
    /// action button, up to two texts, and status and action icons. A press shows the overlay, a
    /// release over the row sends the line key, and leaving the row cancels the press.
    /// </summary>
    internal class CQuadListeLine : Canvas
    {
        internal delegate void DelegateOnClick(int _key);

        private DelegateOnClick myOnLineClick = null;
        private DelegateOnClick myOnActionClick = null;
        /// <summary>
        /// Keys sent back to the owner's callbacks. CQuadListe sets both to the row index.
        /// </summary>
        private int myLineClickKey = 0;
        private int myActionClickKey = 0;

        /// <summary>
        /// Set on press and cleared on release or leave. Only a release while it is set counts as a
        /// click.
        /// </summary>
        private bool myIsDown = false;
        private CIconVector myIconDown = null;
        private CIconVector myIconBg = null;

        /// <summary>
        /// False for blank rows, which makes presses do nothing.
        /// </summary>
        private bool myActive = true;
        /// <summary>
        /// Time of the last action-button click. A press on the row within 300 ms of it is ignored.
        /// </summary>
        private DateTime lastActionClick = new DateTime();

        int aktLine;

        private CListeRowData rowData;
        private CButtonData dataBtnAction;

        // Konstruktor setzt Werte auf die Instanzvariablen
        internal CQuadListeLine(CListeRowData _rowData, int _aktLine, CButtonData _dataBtnAction)
        {
            rowData = _rowData;
            aktLine = _aktLine;
            dataBtnAction = _dataBtnAction;

            // Row top plus index times offset: top 10, offset 50 and row 3 give 160.
            int t = rowData.myTop + aktLine * rowData.myOffset;

            this.Width = rowData.myWidth;
            this.Height = rowData.myHeight;
            SetValue(Canvas.LeftProperty, (double)rowData.myLeft);
            SetValue(Canvas.TopProperty, (double)t);
        }

        private CText myText1 = null;
        private CText myText2 = null;
        private CIconVector myIconStatus = null;
        private CIconVector myIconAction = null;
        private CButton myBtnAction = null;

        // Erzeugen der Listen-Einträge
        internal void run()
        {
            try
            {
                // Starts with no icon name; setData and clearData assign the background later.
                myIconBg = CIconVector.create("", rowData.myWidth, rowData.myHeight, this);
                // The pressed overlay stays hidden until the left button goes down on an active
                // row.
                myIconDown = CIconVector.create(rowData.myIconDownName, rowData.myWidth, rowData.myHeight, this);
                myIconDown.Visibility = System.Windows.Visibility.Hidden;
                
                if (dataBtnAction != null)
                {
                    myBtnAction = CButton.create(dataBtnAction, this, new CButton.DelegateOnClick(onActionClick));
                }

                if (rowData.myText1Data != null)
                {
                    // The flag tells the text data whether this row has an action button.
                    myText1 = rowData.myText1Data.createText(dataBtnAction != null);
                    myText1.run(this);
                }

                if (rowData.myText2Data != null)
                {
                    myText2 = rowData.myText2Data.createText(dataBtnAction != null);
                    myText2.run(this);
                }

                if (rowData.myIconStatusData != null)
                {
                    myIconStatus = CIconVector.create(rowData.myIconStatusData, this);
                }

                if (rowData.myIconActionData != null)
                {
                    myIconAction = CIconVector.create(rowData.myIconActionData, this);
                }

                // The handlers are attached last, and clear detaches them.
                this.MouseLeftButtonDown += btn_MouseLeftButtonDown;
                this.MouseLeftButtonUp += btn_MouseLeftButtonUp;
                this.MouseLeave += btn_MouseLeave;
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        internal void clear()
        {
            try
            {
                this.MouseLeftButtonDown -= btn_MouseLeftButtonDown;
                this.MouseLeftButtonUp -= btn_MouseLeftButtonUp;
                this.MouseLeave -= btn_MouseLeave;
                if (myIconBg != null)
                {
                    myIconBg.clear();
                    myIconBg = null;
                }
                if (myIconDown != null)
                {
                    myIconDown.clear();
                    myIconDown = null;
                }
                if (myText1 != null)
                {
                    myText1.clear();
                    myText1 = null;
                }
                if (myText2 != null)
                {
                    myText2.clear();
                    myText2 = null;
                }
                if (myIconStatus != null)
                {
                    myIconStatus.clear();
                    myIconStatus = null;
                }
                if (myIconAction != null)
                {
                    myIconAction.clear();
                    myIconAction = null;
                }
                if (myBtnAction != null)
                {
                    myBtnAction.clear();
                    myBtnAction = null;
                }

                myOnLineClick = null;
                myOnActionClick = null;
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Keeps the previous key, which is 0 unless it was set earlier.
        /// </summary>
        internal void setLineClick(DelegateOnClick _onClick)
        {
            myOnLineClick = _onClick;
        }

        internal void setLineClick(DelegateOnClick _onClick, int _clickKey)
        {
            myOnLineClick = _onClick;
            myLineClickKey = _clickKey;
        }

        internal void setActionClick(DelegateOnClick _onClick)
        {
            myOnActionClick = _onClick;
        }

        internal void setActionClick(DelegateOnClick _onClick, int _clickKey)
        {
            myOnActionClick = _onClick;
            myActionClickKey = _clickKey;
        }

        /// <summary>
        /// Records the time first, so a press that follows right after is suppressed.
        /// </summary>
        private void onActionClick()
        {
            lastActionClick = System.DateTime.Now;
            if (myOnActionClick != null)
            {
                myOnActionClick(myActionClickKey);
            }
        }

        /// <summary>
        /// Leaving while pressed cancels the press, so a release outside the row does not click.
        /// </summary>
        private void btn_MouseLeave(Object sender, EventArgs args)
        {
            try
            {
                if (myIsDown == true)
                {
                    myIconDown.Visibility = System.Windows.Visibility.Hidden;
                    myIsDown = false;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Fires only if the press started on this row and was not cancelled by leaving it.
        /// </summary>
        private void btn_MouseLeftButtonUp(object sender, MouseEventArgs args)
        {
            try
            {
                if (myIsDown == true)
                {
                    myIconDown.Visibility = System.Windows.Visibility.Hidden;
                    myIsDown = false;

                    if (myOnLineClick != null)
                    {
                        myOnLineClick(myLineClickKey);
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        private void btn_MouseLeftButtonDown(object sender, MouseEventArgs args)
        {
            try
            {
                if (myActive == true)
                {
                    // A press within 300 ms after an action click does not arm the row.
                    if ((DateTime.Now - lastActionClick).TotalMilliseconds > 300)
                    {
                        myIconDown.Visibility = System.Windows.Visibility.Visible;
                        myIsDown = true;
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Chooses the highlighted, active or inactive colours and sets both FontColor and
        /// FontColorDay for that state. When _isActive is true, _data must be non-null; scrollTo
        /// always passes true together with an item.
        /// </summary>
        internal void setData(bool _isActive, CListeDataItem _data, string _bgIcon)
        {
            try
            {
                myActive = _isActive;
                // Hides any pressed overlay left over from the row's previous content.
                myIconDown.Visibility = System.Windows.Visibility.Hidden;

                if (myActive == true)
                {
                    if (_data.isHighlighted == true)
                    {
                        if (myText1 != null)
                        {
                            myText1.FontColor = rowData.myText1Data.txtColorHighlighted;
                            myText1.FontColorDay = rowData.myText1Data.txtColorHighlightedDay;
                        }

                        if (myText2 != null)
                        {
                            myText2.FontColor = rowData.myText2Data.txtColorHighlighted;
                            myText2.FontColorDay = rowData.myText2Data.txtColorHighlightedDay;
                        }

                    }
                    else
                    {
                        if (myText1 != null)
                        {
                            myText1.FontColor = rowData.myText1Data.txtColorActive;
                        }
                        if (myText2 != null)
                        {
                            myText2.FontColor = rowData.myText2Data.txtColorActive;
                        }
                        if (myText1 != null)
                        {
                            myText1.FontColorDay = rowData.myText1Data.txtColorActiveDay;
                        }
                        if (myText2 != null)
                        {
                            myText2.FontColorDay = rowData.myText2Data.txtColorActiveDay;
                        }
                    }
                }
                else
                {
                    if (myText1 != null)
                    {
                        myText1.FontColor = rowData.myText1Data.txtColorInactive;
                        myText1.FontColorDay = rowData.myText1Data.txtColorInactiveDay;
                    }
                    if (myText2 != null)
                    {
                        myText2.FontColor = rowData.myText2Data.txtColorInactive;
                        myText2.FontColorDay = rowData.myText2Data.txtColorInactiveDay;
                    }
                }
                if (myText1 != null)
                {
                    myText1._text = _data.myText1;
                }
                if (myText2 != null)
                {
                    myText2._text = _data.myText2;
                }
                if (myIconStatus != null)
                {
                    myIconStatus._icon = _data.myIcon;
                }
                if (myIconAction != null)
                {
                    myIconAction._icon = _data.myActionIcon;
                }
                // The background name comes from scrollTo's skin lookup and may be null.
                myIconBg._icon = _bgIcon;

                // The action button shows only on rows that hold data; clearData hides it.
                if (myBtnAction != null)
                {
                    myBtnAction.Visibility = Visibility.Visible;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Blanks the row: inactive colours, empty texts, no icons, and a hidden action button. The
        /// background icon is still set, so stripes continue past the end of the data.
        /// </summary>
        internal void clearData(string _bgIcon)
        {
            try
            {
                myActive = false;
                myIconDown.Visibility = Visibility.Hidden;

                if (myText1 != null)
                {
                    myText1.FontColor = rowData.myText1Data.txtColorInactive;
                    myText1.FontColorDay = rowData.myText1Data.txtColorInactiveDay;
                    myText1._text = "";
                }
                if (myText2 != null)
                {
                    myText2.FontColor = rowData.myText2Data.txtColorInactive;
                    myText2.FontColorDay = rowData.myText2Data.txtColorInactiveDay;
                    myText2._text = "";
                }
                if (myIconStatus != null)
                {
                    myIconStatus._icon = null;
                }
                if (myIconAction != null)
                {
                    myIconAction._icon = null;
                }
                myIconBg._icon = _bgIcon;

                if (myBtnAction != null)
                {
                    myBtnAction.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

    }
}
