/*
 * Shows a single error popup over a display canvas. Its layout comes from an XML design element,
 * the title and body are set on each show call, and a confirm delegate runs when the primary ok
 * key is released. loadDesign must run first to fill the data objects. run then builds the visual
 * tree once and stores the display canvas, and show and hide add and remove this one instance. The
 * body is spread over the body text controls by measuring slices: CalculateText starts the
 * process, onSliceComplete advances the position and alternates between the first two controls,
 * and showPage writes the final slices.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Selsatia.Common.Core.Extension;
using Selsatia.Common.L10N;

namespace dalnetix
{
    public class CAlphaPopupError : Canvas, IPopupBase, ILocalizable
    {
        public delegate void dlgOnConfirm();
        /// <summary>
        /// Backing field for the lazily created single instance returned by _item.
        /// </summary>
        private static CAlphaPopupError myItem;
        private int myTop;
        private int myLeft;
        private int myWidth;
        private int myHeight;
        private String myBgIcon = "";
        private Canvas baseCanvas;
        private CIconVector bgIcon;
        private CPopupClickAreaData clickOkData;
        private CPopupClickArea clickOk;
        private CTextData titleData;
        private CText myTitle;
        private List<CTextData> myBodyListData;
        private List<CText> myBodyList;
        private List<int> sliceList;
        private Canvas displayCanvas;
        /// <summary>
        /// Offset in bodyValue up to which text has been placed during slicing.
        /// </summary>
        private int bodyPos = 0;
        /// <summary>
        /// Index of the body control used for the current measuring pass; it toggles between 0 and
        /// 1.
        /// </summary>
        private int bodyCase = 0;
        /// <summary>
        /// Translated body, cut to at most 1000 characters; every offset in sliceList indexes into
        /// it.
        /// </summary>
        private String bodyValue;
        /// <summary>
        /// Holds the body string only when it is a localization key, so Localize can translate it
        /// again.
        /// </summary>
        private String l10nKey;

        // event ========================================
        private dlgOnConfirm myOnConfirm;

        /// <summary>
        /// Created on first access; because the constructor is private, this is the only way to get
        /// an instance.
        /// </summary>
        public static CAlphaPopupError _item {
            get {
                if (myItem == null) {
                    myItem = new CAlphaPopupError();
                }
                return myItem;
            }
        }

        private CAlphaPopupError()
        {
            myBodyListData = new List<CTextData>();
            myBodyList = new List<CText>();
            sliceList = new List<int>();
        }

        /// <summary>
        /// Reads position, size and background icon from the current element's attributes, then the
        /// title, click_ok and body children; each body element becomes one body text control, in
        /// document order.
        /// </summary>
        public void loadDesign(XmlReader _xml)
        {
            try {
                // int.Parse throws on a missing or non-numeric attribute; the catch below logs it,
                // and the remaining values and children stay unread.
                myTop = int.Parse(_xml.GetAttribute("top"));
                myLeft = int.Parse(_xml.GetAttribute("left"));
                myWidth = int.Parse(_xml.GetAttribute("width"));
                myHeight = int.Parse(_xml.GetAttribute("height"));
                myBgIcon = _xml.GetAttribute("ico");

                if (!_xml.IsEmptyElement) {
                    String nodeName = _xml.Name;
                    // Reads forward until the end tag whose name matches the start element,
                    // leaving the reader on that end tag.
                    while (_xml.Read()) {
                        if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == nodeName) {
                            break;
                        }
                        if (_xml.NodeType == XmlNodeType.Element) {
                            switch (_xml.Name) {
                                case "title":
                                    titleData = new CTextData(_xml);
                                    break;
                                case "click_ok":
                                    clickOkData = new CPopupClickAreaData(_xml);
                                    break;
                                case "body":
                                    CTextData body = new CTextData(_xml);
                                    myBodyListData.Add(body);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        // public methods=======================
        internal void run(Canvas _displayCanvas, int _baseWidth, int _baseHeight)
        {
            // Needs loadDesign first, because titleData, clickOkData and the body data are turned
            // into controls here. The popup itself covers the whole base area at 0,0, while the
            // box of design size sits inside it at the design position.
            try {
                displayCanvas = _displayCanvas;

                Width = _baseWidth;
                Height = _baseHeight;
                SetValue(Canvas.TopProperty, (double)0);
                SetValue(Canvas.LeftProperty, (double)0);
                // A fully transparent brush, unlike no background at all, makes the whole overlay
                // hit-testable, so the mouse handlers receive events over its full area.
                Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                baseCanvas = new Canvas();

                baseCanvas.Width = myWidth;
                baseCanvas.Height = myHeight;
                baseCanvas.SetValue(Canvas.TopProperty, (double)myTop);
                baseCanvas.SetValue(Canvas.LeftProperty, (double)myLeft);
                bgIcon = CIconVector.create(myBgIcon, myWidth, myHeight, baseCanvas);
                myTitle = CText.create(titleData, baseCanvas);
                // Controls are appended in design order, and the slicing and showPage index them
                // by this position.
                foreach (CTextData body in myBodyListData) {
                    CText newBody = CText.create(body, baseCanvas);
                    myBodyList.Add(newBody);
                }
                
                clickOk = CPopupClickArea.create(this, clickOkData, baseCanvas, EButtonId.ok);

                Children.Add(baseCanvas);
                MouseLeftButtonDown += new MouseButtonEventHandler(this_MouseLeftButtonDown);
                MouseLeftButtonUp += new MouseButtonEventHandler(this_MouseLeftButtonUp);
                MouseLeave += new MouseEventHandler(this_MouseLeave);
            }
            catch (Exception ex) {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Does nothing without a display canvas, that is, before run. A second show while already
        /// displayed replaces the texts and callback without adding a second child.
        /// </summary>
        public void show(String title, String body, dlgOnConfirm onConfirm)
        {
            try {
                myOnConfirm = onConfirm;
                if (displayCanvas != null) {
                    if (!displayCanvas.Children.Contains(this)) {
                        displayCanvas.Children.Add(this);
                    }
                    myTitle._text = title;
                    // A plain text leaves l10nKey null, so Localize will not overwrite it later.
                    l10nKey = body.IsL10NKey() ? body : null;
                    // Sets the ok label from the design text; it becomes null when click_ok or its
                    // text data is missing.
                    clickOk._text = clickOkData?.myTextData?.myText;
                    CalculateText(body);
                    Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex) {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void hide()
        {
            try {
                Visibility = Visibility.Hidden;
                // Clears the slice offsets and the confirm callback together with removing the
                // popup, so no stale delegate stays attached.
                sliceList.Clear();
                myOnConfirm = null;
                if (displayCanvas != null && displayCanvas.Children.Contains(this)) {
                    displayCanvas.Children.Remove(this);
                }
            }
            catch (Exception ex) {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void Localize()
        {
            // Runs only after the element is initialized and only when the shown body was a
            // localization key; the title is not re-translated here.
            if (IsInitialized && !String.IsNullOrEmpty(l10nKey)) {
                CalculateText(l10nKey);
            }
        }

        // privat methods
        private void CalculateText(String body)
        {
            // Translates the body, keeps at most 1000 characters and resets the slicing state,
            // with sliceList always starting at offset 0. Slicing starts only when there are at
            // least two body controls, because the measuring alternates between controls 0 and 1.
            sliceList.Clear();
            String value = CTranslate.translate(body);
            if (value.Length <= 1000) {
                bodyValue = value;
            } else {
                // For example, a 1200-character translation leaves bodyValue with characters 0 to
                // 999.
                bodyValue = value.Substring(0, 1000);
            }
            bodyPos = 0;
            bodyCase = 0;
            sliceList.Add(0);
            if (myBodyList.Count > 1) {
                // Each pass hands at most 80 characters to a control, and the callback receives
                // the text that was taken.
                myBodyList[0].setMultilineText(bodyValue.Substring(0, Math.Min(80, bodyValue.Length)), new CText.DelegateOnLineComplete(onSliceComplete));
            }
        }
        // callback von CText requests max 80 chars per line(_text) 
        private void onSliceComplete(String _text)
        {
            try {
                bool isFinish = true;
                if (_text.Length > 0) {
                    // The returned text is looked up in the remainder from bodyPos on, and the
                    // position moves past it. Example: bodyValue has 150 characters and the first
                    // pass returns 70 characters found at offset 0, so bodyPos becomes 70 and
                    // sliceList is [0, 70].
                    int offset = bodyValue.Substring(bodyPos).IndexOf(_text);
                    bodyPos += offset + _text.Length;
                    sliceList.Add(bodyPos);
                    if (bodyPos < bodyValue.Length) {
                        isFinish = false;
                        // Math.Abs(bodyCase - 1) maps 0 to 1 and 1 to 0, so the next pass measures
                        // in the other control. Continuing the example, control 1 gets characters
                        // 70 to 149; if it returns all 80, bodyPos reaches 150, sliceList becomes
                        // [0, 70, 150] and the page is shown.
                        bodyCase = Math.Abs(bodyCase - 1);
                        myBodyList[bodyCase].setMultilineText(bodyValue.Substring(
                                bodyPos, Math.Min(80, bodyValue.Length - bodyPos)), new CText.DelegateOnLineComplete(onSliceComplete));
                    }
                }
                // An empty returned text also ends slicing, so the passes never repeat at the same
                // position.
                if (isFinish) {
                    showPage();
                }
            }
            catch (Exception ex) {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        private void showPage()
        {
            try {
                // Control i shows the span from sliceList[i] to sliceList[i+1], and controls
                // without a following offset are emptied. With sliceList [0, 70, 150] and three
                // controls, the third gets an empty string. A null callback makes this a plain
                // display with no further measuring.
                for (int i = 0; i < myBodyList.Count; i++) {
                    String text = "";
                    if (i < sliceList.Count - 1) {
                        text = bodyValue.Substring(sliceList[i], sliceList[i + 1] - sliceList[i]);
                    }
                    myBodyList[i].setMultilineText(text, null);
                }
            }
            catch (Exception ex) {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        // callback functions
        private void onOk()
        {
            // Calls the confirm delegate without hiding the popup; hide has to be called
            // separately.
            if (myOnConfirm != null) {
                myOnConfirm();
            }
        }

        // IPopupBase-KeyListener
        public void onKeyDown(int _key, Boolean _isPrimary)
        {
        }

        public void onKeyUp(int _key, Boolean _isPrimary)
        {
            // Only the release of the primary ok key confirms; onKeyDown ignores every key.
            if (_isPrimary && _key == EButtonId.ok) {
                onOk();
            }
        }

        private void this_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //do nothing
        }

        private void this_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //do nothing
        }

        private void this_MouseLeave(object sender, EventArgs e)
        {
            //do nothing
        }  
    } // end of class CAlphaPopupError
} // end of namespace
