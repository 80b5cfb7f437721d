/*
 * Shows a single message box with a title, a paged body and OK and escape click areas, built from
 * a design XML element. onDesignData must run first to read the geometry and child element data.
 * run then builds the overlay and its children once, and after that show and hide can be called
 * repeatedly. show lays out the body by handing up to 80 characters at a time to alternating body
 * texts and recording where each measured piece ends. onSliceComplete repeats this until the body
 * is used up, and showPage then fills the body texts from the recorded boundaries.
 */
using System;

using System.Xml;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using System.Collections.Generic;

namespace dalnetix
{
    public class CMessageBox : Canvas, IPopupBase
    {
        /// <summary>
        /// Receives true when the OK area (key 1) is released and false for the escape area (key
        /// 2).
        /// </summary>
        public delegate void dlgOnConfirm(bool _ok);

        /// <summary>
        /// Icon name read from the ico attribute; XmlReader.GetAttribute gives null when the
        /// attribute is absent.
        /// </summary>
        public string myBgIcon = "";

        /// <summary>
        /// Position and size of the inner box within the overlay, read from the design XML.
        /// </summary>
        public int myTop;
        public int myLeft;
        public int myWidth;
        public int myHeight;

        /// <summary>
        /// Shared instance, created on the first read of _item.
        /// </summary>
        private static CMessageBox myItem;
        public static CMessageBox _item
        {
            get
            {
                if (myItem == null)
                {
                    myItem = new CMessageBox();
                }
                return myItem;
            }
        }

        /// <summary>
        /// Inner box holding the background icon, title, body texts and click areas; it is placed
        /// at myTop/myLeft on the full-size overlay.
        /// </summary>
        private Canvas baseCanvas;
        private CIconVector bgIcon;

        private CPopupClickAreaData clickOkData;
        private CPopupClickArea clickOk;

        private CPopupClickAreaData clickEscData;
        private CPopupClickArea clickEsc;

        private CTextData titleData;
        private CText myTitle;

        /// <summary>
        /// Design data for every body element in XML order, and the texts created from it in run;
        /// entries 0 and 1 are also used to measure slices.
        /// </summary>
        private List<CTextData> myBodyListData;
        private List<CText> myBodyList;

        /// <summary>
        /// Character offsets into bodyValue where each body text starts; entries i and i+1 bound
        /// the slice shown by body text i. Example: [0, 60, 115, 150] gives three slices.
        /// </summary>
        private List<int> sliceList;

        private Canvas displayCanvas;

        /// <summary>
        /// Offset in bodyValue where the next measurement starts, which body text (0 or 1) is
        /// measuring, and the translated body capped at 1000 characters.
        /// </summary>
        private int bodyPos;
        private int bodyCase;
        private string bodyValue;

        private dlgOnConfirm myOnConfirm;

        public CMessageBox()
        {
            myBodyListData = new List<CTextData>();
            myBodyList = new List<CText>();
            sliceList = new List<int>();
        }

        /// <summary>
        /// Reads the top, left, width, height and ico attributes, then walks the element's children
        /// until its own end tag, keeping title, click_ok, click_esc and each body element. A parse
        /// failure is logged and stops reading, so fields set before it keep their values and later
        /// ones stay unset.
        /// </summary>
        public void onDesignData(XmlReader _xml)
        {
            try
            {
                myTop = int.Parse(_xml.GetAttribute("top"));
                myLeft = int.Parse(_xml.GetAttribute("left"));
                myWidth = int.Parse(_xml.GetAttribute("width"));
                myHeight = int.Parse(_xml.GetAttribute("height"));
                myBgIcon = _xml.GetAttribute("ico");

                if (!_xml.IsEmptyElement)
                {
                    string name = _xml.Name;

                    // Comparing the end tag's name with the starting element's name ends the loop
                    // at this element's closing tag rather than at a nested end tag of another
                    // name.
                    while (_xml.Read())
                    {
                        if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == name)
                        {
                            break;
                        }

                        if (_xml.NodeType == XmlNodeType.Element)
                        {
                            string txEleName = _xml.Name;
                            switch (txEleName)
                            {
                            case "title":
                                {
                                    titleData = new CTextData(_xml);
                                }
                                break;
                            case "click_ok":
                                {
                                    clickOkData = new CPopupClickAreaData(_xml);
                                }
                                break;
                            case "click_esc":
                                {
                                    clickEscData = new CPopupClickAreaData(_xml);
                                }
                                break;
                            // Body elements may repeat; each one becomes one more line slot of the
                            // page.
                            case "body":
                                {
                                    CTextData textData = new CTextData(_xml);
                                    myBodyListData.Add(textData);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Builds the visuals; myBodyList is appended to, so each call adds its own set of body
        /// texts.
        /// </summary>
        public void run(Canvas _displayCanvas, int _baseWidth, int _baseHeight)
        {
            try
            {
                displayCanvas = _displayCanvas;

                // The box itself covers the whole base area at 0,0. Its fully transparent brush
                // makes that area hit-testable in WPF, so clicks outside the inner box land on the
                // overlay instead of on what lies beneath.
                this.Width = _baseWidth;
                this.Height = _baseHeight;
                this.SetValue(Canvas.TopProperty, (double)0);
                this.SetValue(Canvas.LeftProperty, (double)0);
                this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                baseCanvas = new Canvas();
                baseCanvas.Width = myWidth;
                baseCanvas.Height = myHeight;
                baseCanvas.SetValue(Canvas.TopProperty, (double)myTop);
                baseCanvas.SetValue(Canvas.LeftProperty, (double)myLeft);

                bgIcon = CIconVector.create(myBgIcon, myWidth, myHeight, baseCanvas);

                myTitle = CText.create(titleData, baseCanvas);

                foreach (CTextData td in myBodyListData)
                {
                    CText b = CText.create(td, baseCanvas);
                    myBodyList.Add(b);
                }

                // Keys 1 and 2 are what onKeyUp maps to OK and abort; create returns null when the
                // design had no matching element.
                clickOk = CPopupClickArea.create(this, clickOkData, baseCanvas, 1);

                clickEsc = CPopupClickArea.create(this, clickEscData, baseCanvas, 2);

                this.Children.Add(baseCanvas);

                this.MouseLeftButtonDown += new MouseButtonEventHandler(this_MouseLeftButtonDown);
                this.MouseLeftButtonUp += new MouseButtonEventHandler(this_MouseLeftButtonUp);
                this.MouseLeave += new MouseEventHandler(this_MouseLeave);

            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Does nothing until run has set displayCanvas. _hasEscape is not read here.
        /// </summary>
        public void show(string _title, string _body, dlgOnConfirm _onConfirm, bool _hasEscape)
        {
            try
            {
                myOnConfirm = _onConfirm;
                if (displayCanvas != null)
                {
                    if (!displayCanvas.Children.Contains(this))
                    {
                        displayCanvas.Children.Add(this);
                    }

                    myTitle._text = _title;

                    sliceList.Clear();

                    // The body is translated first, then cut to its first 1000 characters.
                    string tmp = CTranslate.translate(_body);
                    if (tmp.Length <= 1000)
                    {
                        bodyValue = tmp;
                    }
                    else
                    {
                        bodyValue = tmp.Substring(0, 1000);
                    }

                    bodyPos = 0;
                    bodyCase = 0;
                    // Slicing restarts at offset 0, with body text 0 measuring the first 80
                    // characters. With fewer than two body texts no measurement starts, and the
                    // body texts keep their previous content.
                    sliceList.Add(0);

                    if (myBodyList.Count > 1)
                    {
                        myBodyList[0].setMultilineText(bodyValue.Substring(0, Math.Min(80, bodyValue.Length)),
                            new CText.DelegateOnLineComplete(onSliceComplete));
                    }

                    this.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Callback from CText after a measurement. The returned string is located in the unread
        /// rest of bodyValue and bodyPos moves past it, so any characters before the match are
        /// counted too. Example: with bodyPos 0, a 58-character text found at index 2 gives bodyPos
        /// 60. An empty string, or reaching the end of bodyValue, ends slicing and shows the page.
        /// </summary>
        public void onSliceComplete(string _text)
        {
            try
            {
                bool last = true;

                if (_text.Length > 0)
                {
                    int textLength = bodyValue.Substring(bodyPos).IndexOf(_text);
                    bodyPos += textLength + _text.Length;
                    sliceList.Add(bodyPos);
                    if (bodyPos < bodyValue.Length)
                    {
                        last = false;
                        // Alternates between body texts 0 and 1 (0 becomes 1, 1 becomes 0), so
                        // only these two measure, however many slots there are.
                        bodyCase = Math.Abs(bodyCase - 1);
                        myBodyList[bodyCase].setMultilineText(bodyValue.Substring(bodyPos, Math.Min(80, bodyValue.Length - bodyPos)),
                            new CText.DelegateOnLineComplete(onSliceComplete));
                    }
                }

                if (last)
                {
                    showPage();
                }

            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Fills each body text with its slice. Slots past the last recorded slice get an empty
        /// string, and slices beyond the number of slots are not shown. Passing null as the
        /// callback means this assignment does not call onSliceComplete again.
        /// </summary>
        private void showPage()
        {
            try
            {
                for (int i = 0; i < myBodyList.Count; i++)
                {
                    string tmp = "";

                    if (i < sliceList.Count-1)
                    {
                        tmp = bodyValue.Substring(sliceList[i], sliceList[i + 1] - sliceList[i]);
                    }

                    myBodyList[i].setMultilineText(tmp, null);
                }
            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Resets the slices and the delegate so a later show starts fresh; the box is both hidden
        /// and removed from the display canvas.
        /// </summary>
        public void hide()
        {
            try
            {
                this.Visibility = System.Windows.Visibility.Hidden;
                sliceList.Clear();
                myOnConfirm = null;
                if (displayCanvas != null && displayCanvas.Children.Contains(this))
                {
                    displayCanvas.Children.Remove(this);
                }
            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        private void onOk()
        {
            if (myOnConfirm != null) myOnConfirm(true);
        }

        private void onAbort()
        {
            if (myOnConfirm != null) myOnConfirm(false);
        }

        /// <summary>
        /// Presses are ignored; the result is decided on release.
        /// </summary>
        public void onKeyDown(int _key, bool _isPrimary)
        {

        }

        /// <summary>
        /// Only releases from click areas in their primary state count; key 1 confirms and key 2
        /// aborts. The box stays shown and the delegate stays set until hide is called.
        /// </summary>
        public void onKeyUp(int _key, bool _isPrimary)
        {
            if (_isPrimary)
            {
                switch (_key)
                {
                case 1: //ok
                    {
                        onOk();
                    }
                    break;
                case 2: //cx
                    {
                        onAbort();
                    }
                    break;
                }
            }
        }

        #region IPopupBase member

        /// <summary>
        /// These are registered on the whole overlay in run and do nothing, so clicks on the
        /// overlay simply stop there.
        /// </summary>
        public void this_MouseLeftButtonDown(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        public void this_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
        }

        public void this_MouseLeave(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
