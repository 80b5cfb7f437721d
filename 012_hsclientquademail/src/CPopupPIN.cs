/*
 * Shows a PIN-entry popup on the main canvas and reports through a callback whether the typed PIN
 * matched the expected one. onDesignData must run first to load the size, background icon, texts,
 * display, title and click areas from XML. run then builds the visuals centered over the given
 * display canvas and creates the CPIN entry buffer. Each show resets the buffer, stores the
 * expected PIN and the close callback, and makes the popup visible, while onKeyDown edits the
 * buffer and refreshes the display. Closing through OK or abort invokes the callback and then
 * hides and detaches the popup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Windows.Input;
using dalnetix;

namespace hs_client_quad_email
{
    internal class CPopupPIN : Canvas, IPopupBase
    {
        /// <summary>
        /// Single shared instance, created lazily by _item on first access.
        /// </summary>
        private static CPopupPIN        myItem;
        public int                      myWidth;
        public int                      myHeight;
        public List<CPopupClickArea>    listClick;
        public List<CPopupClickAreaData>                  listClickData;
        public List<CTextData>          myStack;
        private Canvas                  baseCanvas;
        private CIconVector             bgIcon;
        private DelegateOnClose         myOnClosePopup;
        private Canvas                  displayCanvas;
        private CTextData               myTitleData;
        private CText                   myTitle;
        private CTextData               myDisplayData;
        private CText                   myDisplay;
        /// <summary>
        /// Click area whose key is 16; its secondary state tracks whether the PIN is still
        /// incomplete.
        /// </summary>
        private CPopupClickArea         myOkClick;
        /// <summary>
        /// Entry buffer created in run, so show, key handling and displayValue all depend on run
        /// having been called.
        /// </summary>
        private CPIN                    myPIN;
        /// <summary>
        /// Expected PIN for the current show; endOk and onCheckPIN compare the entered pin against
        /// it.
        /// </summary>
        private String                  myMasterPIN = "";
        public String                   myBgIcon = "";

        public static CPopupPIN         _item
        {
            get
            {
                if (myItem == null)
                {
                    myItem = new CPopupPIN();
                }
                return myItem;
            }
        }

        public CPopupPIN()
        {
            listClick = new List<CPopupClickArea>();
            listClickData = new List<CPopupClickAreaData>();
            myStack = new List<CTextData>();

            // Starts hidden; run adds the popup to the canvas tree, but only show makes it
            // visible.
            Visibility = Visibility.Hidden;
        }

        public void show(
            String                      _pin, 
            DelegateOnClose             onClosePopup
            )
        {
            try
            {
                // Throws if run has not created myPIN yet; the exception is caught and logged
                // below before the master PIN or callback is stored.
                myPIN.Clear();
                myMasterPIN = _pin;
                myOnClosePopup = onClosePopup;

                if (displayCanvas != null)
                {
                    if (myTitle != null)
                    {
                        // Resets the title text on every show.
                        myTitle._text = "#pin_request";
                    }
                    // Refreshes the display from the cleared buffer and updates the OK area's
                    // secondary state.
                    displayValue();

                    // run already adds the popup, and a WPF element can have only one parent, so
                    // it is re-added only after hide has removed it.
                    if (!CQuadEnvironment._item.mainCanvas.Children.Contains(this))
                    {
                        CQuadEnvironment._item.mainCanvas.Children.Add(this);
                    }
                    Visibility = Visibility.Visible;
                }
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        public void hide()
        {
            try
           {
                // Hidden first, then detached, so show's Contains check adds it back next time.
                Visibility = Visibility.Hidden;
                if (displayCanvas != null)
                {
                    if (CQuadEnvironment._item.mainCanvas.Children.Contains(this))
                    {
                        CQuadEnvironment._item.mainCanvas.Children.Remove(this);
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        public void onDesignData(XmlReader _xml)
        {
            // Int32.Parse throws when the attribute is missing, because GetAttribute then returns
            // null.
            myWidth      = Int32.Parse(_xml.GetAttribute("width"));
            myHeight     = Int32.Parse(_xml.GetAttribute("height"));
            myBgIcon = Convert.ToString(_xml.GetAttribute("ico"));


            // Reads child elements until the end tag of the element the reader started on; unknown
            // element names are skipped.
            if (!_xml.IsEmptyElement)
            {
                String nodeName = _xml.Name;
                while (_xml.Read())
                {
                    if ((_xml.NodeType == XmlNodeType.EndElement) && (_xml.Name == nodeName))
                    {
                        break;
                    }

                    if (_xml.NodeType == XmlNodeType.Element)
                    {
                        String nodeName2 = _xml.Name;
                        switch (nodeName2)
                        {
                            case "click":
                                {
                                    CPopupClickAreaData click = new CPopupClickAreaData(
                                        _xml
                                        );
                                    listClickData.Add(click);
                                }
                                break;
                            case "text":
                                {
                                    CTextData item = new CTextData(
                                        _xml
                                        );
                                    myStack.Add(item);
                                }
                                break;
                            // A later display or title element replaces an earlier one, while
                            // click and text elements accumulate in their lists.
                            case "display":
                                myDisplayData = new CTextData(
                                _xml
                                );
                                break;
                            case "title":
                                myTitleData = new CTextData(
                                _xml
                                );
                                break;
                            default :
                                break;
                        }
                    }
                }
            }
        }

        private void clearDigit()
        {
            myPIN.Delete();
            displayValue();
        }

        private void clearAll()
        {
            myPIN.Clear();
            displayValue();
        }

        private void onHasAllDigits()
        {
            endOk();
        }

        private void addDigit(String _digit)
        {
            myPIN.AddDigit(_digit);
            displayValue();
        }

        /// <summary>
        /// Shows the buffer's text and sets the OK area's secondary state exactly while the PIN is
        /// incomplete.
        /// </summary>
        private void displayValue()
        {
            myDisplay._text = myPIN.ToString();

            if (myOkClick != null)
            {
                myOkClick._secState = !myPIN.IsComplete();
            }

        }

        /// <summary>
        /// Only primary key events act. Keys 1 to 9 add that digit and key 11 adds 0. Key 13 clears
        /// all, 14 deletes one digit, 15 aborts and 16 confirms; every other key is ignored.
        /// </summary>
        public void onKeyDown(int _key, bool _isPrimary )
        {
            if (_isPrimary)
            {
                switch (_key)
                {
                    case 1:
                        addDigit("1");
                        break;
                    case 2:
                        addDigit("2");
                        break;
                    case 3:
                        addDigit("3");
                        break;
                    case 4:
                        addDigit("4");
                        break;
                    case 5:
                        addDigit("5");
                        break;
                    case 6:
                        addDigit("6");
                        break;
                    case 7:
                        addDigit("7");
                        break;
                    case 8:
                        addDigit("8");
                        break;
                    case 9:
                        addDigit("9");
                        break;
                    case 11:
                        addDigit("0");
                        break;
                    case 13:
                        clearAll();
                        break;
                    case 14:
                        clearDigit();
                        break;
                    case 15:
                        endAbort();
                        break;
                    case 16:
                        endOk();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reports failure; hide runs only when a callback is set, so without one the popup stays
        /// open.
        /// </summary>
        private void endAbort()
        {
            if (myOnClosePopup != null)
            {
                myOnClosePopup(
                    false
                    );

                hide();
            }
        }

        /// <summary>
        /// Passes whether the entered pin equals the expected PIN, so confirming a wrong or partial
        /// PIN still closes the popup, with false.
        /// </summary>
        private void endOk()
        {
            if (myOnClosePopup != null)
            {
                myOnClosePopup(myPIN.pin == myMasterPIN);

                hide();
            }
        }

        /// <summary>
        /// Callback handed to CPIN in run; it closes with success only on a match and otherwise
        /// leaves the popup open.
        /// </summary>
        private void onCheckPIN(String pin)
        {
            if (myPIN.pin == myMasterPIN)
            {
                endOk();
            }
        }

        public void onKeyUp(int _key, bool _isPrimary )
        {
        }

        /// <summary>
        /// Must follow onDesignData, since every visual and click area is built from the loaded
        /// design data.
        /// </summary>
        public void run(Canvas _displayCanvas)
        {
            try
            {
                displayCanvas = _displayCanvas;

                // Covers the whole main canvas so the background set below spans it.
                Width  = CQuadEnvironment._item.mainCanvas.Width;
                Height = CQuadEnvironment._item.mainCanvas.Height;

                this.SetValue(Canvas.TopProperty, 0.0);
                this.SetValue(Canvas.LeftProperty, 0.0);

                // A fully transparent but non-null brush is hit-testable in WPF, so clicks outside
                // the popup land on this overlay instead of on controls beneath it.
                this.Background = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(0, 0, 0, 0)
                    );

                // Centers the popup on displayCanvas, offset by its parent's position, so the
                // parent must be a Canvas. Example: parent left 100, display width 800 and popup
                // width 400 give 100 + (800 - 400) / 2 = 300.
                double left = Canvas.GetLeft(
                    (Canvas)displayCanvas.Parent
                    ) + ((displayCanvas.Width - myWidth) / 2.0);
                double top = Canvas.GetTop(
                    (Canvas)displayCanvas.Parent
                    ) + ((displayCanvas.Height - myHeight) / 2.0);

                baseCanvas = new Canvas();

                baseCanvas.Width = myWidth;
                baseCanvas.Height = myHeight;

                baseCanvas.SetValue(Canvas.TopProperty, top);
                baseCanvas.SetValue(Canvas.LeftProperty, left);

                bgIcon = CIconVector.create(
                    myBgIcon,
                    myWidth,
                    myHeight,
                    baseCanvas
                    );

                // The attached handlers have empty bodies.
                MouseLeftButtonDown += this_MouseLeftButtonDown;
                MouseLeftButtonUp   += this_MouseLeftButtonUp;
                MouseLeave          += this_MouseLeave;

                foreach (CTextData text in myStack)
                {
                    CText.create(
                        text,
                        baseCanvas
                        );
                }

                // Kept in fields so displayValue and show can update the display and title later.
                myDisplay = CText.create(
                    myDisplayData,
                    baseCanvas
                    );
                myTitle = CText.create(
                    myTitleData,
                    baseCanvas
                    );

                foreach (CPopupClickAreaData click in listClickData)
                {
                    CPopupClickArea itemClick = new CPopupClickArea(this, click);
                    listClick.Add(itemClick);

                    itemClick.run(baseCanvas);

                    // Keys 10 and 12 have no case in onKeyDown; their click areas are put into the
                    // secondary state here.
                    if (itemClick._key == 10)
                    {
                        itemClick._secState = true;
                    }
                    if (itemClick._key == 12)
                    {
                        itemClick._secState = true;
                    }
                    // If no click area uses key 16, myOkClick stays null and displayValue skips
                    // it.
                    if (itemClick._key == 16)
                    {
                        myOkClick = itemClick;
                    }
                }

                // The buffer gets onCheckPIN as its callback.
                myPIN = new CPIN(onCheckPIN);

                Children.Add(baseCanvas);

                // Added while still hidden, since the constructor set Visibility to Hidden; show
                // makes it visible.
                CQuadEnvironment._item.mainCanvas.Children.Add(this);
            }
            catch (Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Receives true only when the entered PIN matched, and false on a mismatch or abort.
        /// </summary>
        public delegate void DelegateOnClose( bool _valid );

        public void this_MouseLeftButtonDown(object sender, MouseEventArgs e )
        {
        }

        public void this_MouseLeftButtonUp(object sender, MouseEventArgs e )
        {
        }

        public void this_MouseLeave(object sender, EventArgs e)
        {
        }

    }
}
