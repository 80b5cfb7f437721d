/*
 * Drives an email quad on a canvas. It loads design, project and user-defined XML, keeps a list of
 * email accounts that are scanned on a timer, and switches the display between the account list,
 * one account's mail list, a single mail frame, and the configuration and setup views. State
 * changes set flags and call RefreshDisplay, which runs onRefreshDisplay on the UI dispatcher;
 * that method picks a mode, clears the views and rebuilds only the one that mode needs. run must
 * come before show, clear or any display rebuild, because it creates the close timer they use.
 * Changes in an account's mail state reach the host as tag writes through SendDPT, and a tag is
 * written only when that state changes.
 */
using Selsatia.Common.L10N;
using dalnetix;
using dalnetix.UI.Extension;
using hs_client_quad_email.UI;
using MailBee.Mime;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml;
using System.Text.RegularExpressions;

namespace hs_client_quad_email
{
    internal class CQuadEmail : ILocalizableQuadContent
    {
        private Canvas myDisplay;
        private Canvas listPanel;

        // quad properties
        private string myTitel;
        private int myId;
        private bool myUserDefine = false; // false - project def, true - user def

        // quad state
        private bool myConfigState = false;
        private bool myQuadVisible = false;
        private bool mySetupMode = false;
        enum DisplayMode { None, AccountList, Account, Config, Setup};
        /// <summary>
        /// Holds the mode last chosen by onRefreshDisplay. OnCultureChanged and
        /// onAccountMailChanged read it to decide what to update.
        /// </summary>
        private DisplayMode myDisplayMode = DisplayMode.AccountList;
        private bool myAccountVisible = false;
        private bool myPinVisible = false;

        // design data
        private static CAccountFrameData myAccountFrameData = null;
        private static CButtonData btnRefreshData = null;
        private static CIconVectorData bgListHeaderData = null;
        private static CIconVectorData bgAccountListData = null;
        private static CButtonData btnListBackData = null;
        private CButton btnListBack = null;
        private static CTextData txtListHeaderData = null;
        private CText txtListHeader = null;
        private static CButtonData btnConfigData = null;
        private CButton btnConfig = null;
        private CIconVector bgListHeader = null;
        private CIconVector bgAccountList = null;

        /// <summary>
        /// Scan period in minutes, taken from project data. A value of 0 or below means no periodic
        /// scan timer is created.
        /// </summary>
        private int scanInterval = 0;
        private CEmailAccountList myAccountList;
        private CQuadListe lstAccount = null;
        private CEmailAccount selectedAccount = null;
        /// <summary>
        /// Passes the account to onRefreshAccountState through this field, because the dispatcher
        /// delegate takes no arguments.
        /// </summary>
        private CEmailAccount myRefreshAccount = null;

        /// <summary>
        /// Created in run but not started there. It starts while one account's mail list is shown
        /// and stops on the list view or while a mail is open.
        /// </summary>
        private System.Timers.Timer closeAccountTimer = null;
        private System.Timers.Timer scanAccountTimer = null;
        /// <summary>
        /// Top line of the mail list at the moment a mail was opened, so the list can be rebuilt at
        /// the same scroll position.
        /// </summary>
        private int lastTopLine = 0;

        private CMailItemFrame frameEmail = null;

        private CPopupPIN popupPIN = null;

        private CConfigEmailAccountDialog popupConfig = null;

        public static CQuadSubControlData controlData;

        private string l10nPrefix;

        public CQuadEmail()
        {
            // Hooks the account list's mail-changed and receive events. The handlers do their
            // display work through the dispatcher.
            myAccountList = new CEmailAccountList();
            myAccountList.myOnMailChanged = new DelegateOnAccountEvent(onAccountMailChanged);
            myAccountList.myOnBeforeReceive = new DelegateOnAccountEvent(onBeforeReceive);
            myAccountList.myOnAfterReceive = new DelegateOnAccountEvent(onAfterReceive);
        }

        public void init(int _id, string _titel)
        {
            myId = _id;
            myTitel = _titel;
            // Strips a trailing "title" to form the prefix for account localization keys, so
            // "quad_emailtitle" becomes "quad_email". A title without that ending is kept whole.
            // myTitel must already be set, because _title reads it.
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

        public void onBroadcast(string _msg, string _value) { }

        /// <summary>
        /// Aborts a running scan thread and stops the periodic scan, so no scan callback runs after
        /// the plugin halts.
        /// </summary>
        public void onHaltPlugin()
        {
            if (myAccountList.ScanThread != null)
            {
                myAccountList.ScanThread.Abort();
            }
            StopScanAccountTimer();
        }

        private void StopScanAccountTimer()
        {
            // Also nulls the field, so onScanAccountTimer, which compares the firing timer with
            // this field, will not restart the old timer.
            if (scanAccountTimer != null)
            {
                scanAccountTimer.Stop();
                scanAccountTimer.Dispose();
                scanAccountTimer = null;
            }
        }

        /// <summary>
        /// Reads the root's child elements until the root's end tag, filling the static design
        /// data, the logging settings and the icon names; unknown elements are skipped. A malformed
        /// boolean in the logging element makes bool.Parse throw out of this method.
        /// </summary>
        public void onDesignData(byte[] _data)
        {
            XmlReader xReader = XmlReader.Create(new MemoryStream(_data));
            xReader.MoveToContent();
            string value = null;
            if (!xReader.IsEmptyElement)
            {
                string parentElement = xReader.Name;
                while (xReader.Read())
                {
                    if ((xReader.NodeType == XmlNodeType.EndElement)
                        && (xReader.Name == parentElement)) break;
                    if (xReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xReader.Name)
                        {
                            case "logging":
                                value = xReader.GetAttribute("enable");
                                if (value != null) CMailClient.logEnable = bool.Parse(value);
                                value = xReader.GetAttribute("path");
                                if (value != null) CMailClient.logPath = value;
                                value = xReader.GetAttribute("email");
                                if (value != null) CMailClient.logEmail = bool.Parse(value);
                                break;
                            case "list_btn_back":
                                btnListBackData = new CButtonData(xReader);
                                break;
                            case "list_bg_header":
                                bgListHeaderData = new CIconVectorData(xReader);
                                break;
                            case "list_txt_header":
                                txtListHeaderData = new CTextData(xReader);
                                break;
                            case "btn_config":
                                btnConfigData = new CButtonData(xReader);
                                break;
                            case "accountlist_bg":
                                bgAccountListData = new CIconVectorData(xReader);
                                break;
                            case "account_frame":
                                myAccountFrameData = new CAccountFrameData(xReader);
                                break;
                            case "email":
                                CEmailAccount.iconNewMail = xReader.GetAttribute("icon_new");
                                CEmailAccount.iconNewMailAttachment = xReader.GetAttribute("icon_new_attachment");
                                CEmailAccount.iconAttachment = xReader.GetAttribute("icon_attachment");
                                break;
                            case "account":
                                CEmailAccountList.iconHasNewMail = xReader.GetAttribute("icon_new");
                                CEmailAccountList.iconDefault = xReader.GetAttribute("icon_default");
                                CEmailAccountList.iconPassive = xReader.GetAttribute("icon_passive");
                                CEmailAccountList.iconSetup = xReader.GetAttribute("icon_setup");
                                CEmailAccountList.iconSetupNew = xReader.GetAttribute("icon_setupnew");
                                break;
                            case "refresh_btn":
                                btnRefreshData = new CButtonData(xReader);
                                break;
                            case "frame_mail":
                                // ReadSubtree confines the frame loader to this element, so the
                                // outer loop resumes after it.
                                using (var subtree = xReader.ReadSubtree())
                                {
                                    CMailItemFrame.LoadDesignData(subtree);
                                }
                                break;
                            case "popup_pin":
                                // The PIN popup exists only when the design data contains this
                                // element. run, onSetConfigState and onSetupAbort check it for
                                // null.
                                popupPIN = new CPopupPIN();
                                popupPIN.onDesignData(xReader);
                                break;
                            case "popup_server":
                                CConfigEmailAccountDialog.loadXmlData(xReader);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null or empty data leaves every setting unchanged. Root attributes set the user-define
        /// switch, the scan interval in minutes and up to five user tag numbers, with dpt1 to dpt5
        /// going into slots 0 to 4. A non-numeric value makes int.Parse throw out of this method.
        /// </summary>
        public void onProjectData(byte[] _data)
        {
            if ((_data != null) && (_data.Length > 0))
            {
                XmlReader xReader = XmlReader.Create(new MemoryStream(_data));
                xReader.MoveToContent();
                string value = null;
                value = xReader.GetAttribute("userdefine");
                if (value != null)
                {
                    myUserDefine = bool.Parse(value);
                    myAccountList.UserDefine = myUserDefine;
                }
                value = xReader.GetAttribute("interval");
                if (value != null)
                {
                    scanInterval = int.Parse(value);
                }
                value = xReader.GetAttribute("dpt1");
                if (value != null)
                {
                    myAccountList.myUserDPT[0] = int.Parse(value);
                }
                value = xReader.GetAttribute("dpt2");
                if (value != null)
                {
                    myAccountList.myUserDPT[1] = int.Parse(value);
                }
                value = xReader.GetAttribute("dpt3");
                if (value != null)
                {
                    myAccountList.myUserDPT[2] = int.Parse(value);
                }
                value = xReader.GetAttribute("dpt4");
                if (value != null)
                {
                    myAccountList.myUserDPT[3] = int.Parse(value);
                }
                value = xReader.GetAttribute("dpt5");
                if (value != null)
                {
                    myAccountList.myUserDPT[4] = int.Parse(value);
                }

                if (!xReader.IsEmptyElement)
                {
                    string parentElement = xReader.Name;
                    while (xReader.Read())
                    {
                        if ((xReader.NodeType == XmlNodeType.EndElement)
                            && (xReader.Name == parentElement)) break;
                        if (xReader.NodeType == XmlNodeType.Element)
                        {
                            switch (xReader.Name)
                            {
                                case "account":
                                    // Project accounts are loaded only when accounts are not
                                    // user-defined. An account that fails to load is logged and
                                    // skipped, and the loop goes on.
                                    if (!myUserDefine)
                                    {
                                        try
                                        {
                                            CEmailAccount tmpAccount = new CEmailAccount();
                                            tmpAccount.onProjectData(xReader, l10nPrefix);
                                            myAccountList.myItemList.Add(tmpAccount);
                                        }
                                        catch
                                        {
                                            CLog.logError("QuadEmail/LoadProject: Can't create account!");
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With user-defined accounts this works as mark and sweep. Every account is first marked
        /// for removal. Each account element then either updates the existing account of the same
        /// name and unmarks it, or is appended. The marks that remain become DeleteFlag. Without
        /// user-defined accounts, an element only updates the project account of the same name, and
        /// unknown names are ignored. Any error is logged and not rethrown.
        /// </summary>
        public void onUserDefData(byte[] _data)
        {
            try
            {
                if (myUserDefine)
                {
                    foreach (CEmailAccount tmpAcc in myAccountList.myItemList)
                    {
                        tmpAcc.KillFlag = true;
                    }
                }

                if ((_data != null) && (_data.Length > 0))
                {
                    XmlReader xReader = XmlReader.Create(new MemoryStream(_data));
                    xReader.MoveToContent();

                    if (!xReader.IsEmptyElement)
                    {
                        string parentElement = xReader.Name;
                        while (xReader.Read())
                        {
                            if ((xReader.NodeType == XmlNodeType.EndElement)
                                && (xReader.Name == parentElement)) break;
                            if (xReader.NodeType == XmlNodeType.Element)
                            {
                                switch (xReader.Name)
                                {
                                    case "account":
                                        if (myUserDefine)
                                        {
                                            try
                                            {
                                                CEmailAccount tmpAccount = new CEmailAccount();
                                                tmpAccount.onUserDefData(xReader, true);
                                                // found stays true only when no existing account has
                                                // this name, and only then is the new account
                                                // appended. Example: existing accounts A and B with
                                                // data naming B and C leave B updated, C appended
                                                // and A still marked.
                                                bool found = true;
                                                foreach (CEmailAccount emailAcc in myAccountList.myItemList)
                                                {
                                                    if (emailAcc.AccountName == tmpAccount.AccountName)
                                                    {
                                                        emailAcc.UpdateSettings(tmpAccount);
                                                        found = false;
                                                        emailAcc.KillFlag = false;
                                                    }
                                                }
                                                if (found)
                                                {
                                                    myAccountList.myItemList.Add(tmpAccount);
                                                }
                                            }
                                            catch
                                            {
                                                CLog.logError("Email-Client/Userdef: Can't create account!");
                                            }
                                        }
                                        else
                                        {
                                            if (myAccountList.GetAccount(xReader.GetAttribute("accountname")) != null)
                                            {
                                                myAccountList.GetAccount(xReader.GetAttribute("accountname")).onUserDefData(xReader, false);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                // Null or empty data also reaches this step, so in that case every user-defined
                // account ends with DeleteFlag set.
                if (myUserDefine)
                {
                    foreach (CEmailAccount tmpAcc in myAccountList.myItemList)
                    {
                        tmpAcc.DeleteFlag = tmpAcc.KillFlag;
                    }
                }
            }
            catch (System.Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// Serializes every account under a userdef root and uploads the bytes under this quad's
        /// id. Write or upload errors are only logged.
        /// </summary>
        private void writeUserDefData()
        {
            try
            {
                MemoryStream mStream = new MemoryStream();
                XmlWriter xWriter = XmlWriter.Create(mStream);
                xWriter.WriteStartDocument();
                xWriter.WriteStartElement("userdef");
                foreach (CEmailAccount acc in myAccountList.myItemList)
                {
                    acc.WriteUserDefData(xWriter, myUserDefine);
                }
                xWriter.WriteEndElement();
                xWriter.WriteEndDocument();
                // The writer is closed before ToArray so its buffered output is flushed into the
                // stream.
                xWriter.Close();
                CQuadEnvironment._item.uploadUserDef(myId, mStream.ToArray());
            }
            catch (System.Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// Attaches the PIN popup to the canvas, scans all accounts once, replaces any earlier scan
        /// timer and creates the close timer. The mode stays None until show or a rebuild picks
        /// another.
        /// </summary>
        public void run(Canvas _display)
        {
            myDisplay = _display;
            myDisplayMode = DisplayMode.None;

            if (popupPIN != null)
            {
                popupPIN.run(myDisplay);
            }

            myAccountList.ScanAll(200);
            StopScanAccountTimer();
            if (scanInterval > 0)
            {
                // The interval is in minutes, so 5 gives 300000 ms. AutoReset is off, so the timer
                // fires once and is then restarted by onScanAccountTimer or by the list view.
                scanAccountTimer = new System.Timers.Timer(scanInterval * 60000);
                scanAccountTimer.AutoReset = false;
                scanAccountTimer.Elapsed += onScanAccountTimer;
                scanAccountTimer.Start();
            }
            // 120000 ms is two minutes. That long after one account's mail list is shown,
            // onCloseAccountTimer returns to the account list.
            closeAccountTimer = new System.Timers.Timer(120000);
            closeAccountTimer.AutoReset = false;
            closeAccountTimer.Elapsed += onCloseAccountTimer;
        }

        public void onSetConfigState(bool _state)
        {
            // Entering config state closes an open mail frame. In both directions the PIN popup,
            // the account view and setup mode are reset before the display is rebuilt.
            if ((_state == true) && (frameEmail != null)) ClearFrame();
            popupPIN?.hide();
            myPinVisible = false;
            myConfigState = _state;
            myAccountVisible = false;
            mySetupMode = false;
            RefreshDisplay();
        }

        private void onConfigureAccount()
        {
            mySetupMode = true;
            RefreshDisplay();
        }

        /// <summary>
        /// Runs on a timer thread; RefreshDisplay moves the rebuild onto the UI dispatcher.
        /// </summary>
        private void onCloseAccountTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            myAccountVisible = false;
            RefreshDisplay();
        }

        delegate void dlgOnRefreshAccountState();

        private void RefreshAccountState(CEmailAccount _acc)
        {
            myRefreshAccount = _acc;
            // Invoke blocks the caller until the UI thread has run onRefreshAccountState.
            CQuadEnvironment._item.mainCanvas.Dispatcher.Invoke(DispatcherPriority.Normal, new dlgOnRefreshAccountState(onRefreshAccountState));
        }

        /// <summary>
        /// While an account is locked its refresh button is disabled. Once it is unlocked the
        /// button is enabled again and the tag state is re-sent. The inner catches ignore an
        /// account that has no frame or button.
        /// </summary>
        private void onRefreshAccountState()
        {
            try
            {
                if (myRefreshAccount.Lock)
                {
                    try
                    {
                        myRefreshAccount.Frame.RefreshButton._active = false;
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        myRefreshAccount.Frame.RefreshButton._active = true;
                    }
                    catch { }
                }
                if (!myRefreshAccount.Lock)
                {
                    SendDPT(myRefreshAccount);
                }
            }
            catch (System.IndexOutOfRangeException ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
            catch (System.Exception ex)
            {
                CLog.logError(ex.Message);
            }
        }

        private delegate void dlgOnRefreshDisplay();

        private void RefreshDisplay()
        {
            // All display changes pass through here so that onRefreshDisplay runs on the UI
            // thread; Invoke waits until it has finished.
            CQuadEnvironment._item.mainCanvas.Dispatcher.Invoke(DispatcherPriority.Normal, new dlgOnRefreshDisplay(onRefreshDisplay));
        }

        /// <summary>
        /// Writes the account's tag only when its mail state changes, with the last written state
        /// kept in LastDPTState. With new mail and LastDPTState 0 it writes 1 once; later calls
        /// with new mail write nothing until the mail is no longer new. Accounts with a negative
        /// Index are ignored.
        /// </summary>
        public void SendDPT(CEmailAccount _acc)
        {
            if (_acc != null)
            {
                if (_acc.Index >= 0)
                {
                    int dpt = -1;
                    // With user-defined accounts the tag comes from the project's dpt slot at the
                    // account's index; otherwise it comes from the account itself. A tag below 0
                    // is logged but not written, and LastDPTState is still updated.
                    if (myAccountList.UserDefine)
                    {
                        dpt = myAccountList.myUserDPT[_acc.Index];
                    }
                    else
                    {
                        dpt = _acc.DPT;
                    }

                    if (_acc.HasNewMail())
                    {
                        if (_acc.LastDPTState != 1)
                        {
                            CLog.logInfo("EMAIL: write TAG: " + dpt.ToString() + " = 1");
                            if (dpt >= 0)
                            {
                                CQuadEnvironment._item.writeTagNum(dpt, 1);
                            }
                            _acc.LastDPTState = 1;
                        }
                    }
                    else
                    {
                        if (_acc.LastDPTState != 0)
                        {
                            CLog.logInfo("EMAIL: write TAG: " + dpt.ToString() + " = 0");
                            if (dpt >= 0)
                            {
                                CQuadEnvironment._item.writeTagNum(dpt, 0);
                            }
                            _acc.LastDPTState = 0;
                        }
                    }
                }
            }
        }

        public void onAbortAction()
        {
            // Hides the dialog, the on-screen keyboard and the PIN popup. The PIN popup is reached
            // through CPopupPIN._item here, not through popupPIN.
            if (popupConfig != null) popupConfig.hide();
            CTastatur._item.hide();
            CPopupPIN._item.hide();
        }

        /// <summary>
        /// Each call to show creates and runs a fresh configuration dialog. If that fails, the
        /// error is logged and clear undoes the visible state.
        /// </summary>
        public void show(int _pos)
        {
            myQuadVisible = true;
            myDisplayMode = DisplayMode.AccountList;
            mySetupMode = false;
            try
            {
                popupConfig = new CConfigEmailAccountDialog();
                popupConfig.run(myUserDefine);
                RefreshDisplay();
            }
            catch (System.Exception ex)
            {
                CLog.logError(ex.ToString());
                clear();
            }
        }

        /// <summary>
        /// Needs run to have created closeAccountTimer. It releases the configuration dialog and
        /// rebuilds the display with the quad hidden.
        /// </summary>
        public void clear()
        {
            closeAccountTimer.Stop();
            myQuadVisible = false;
            mySetupMode = false;
            myAccountVisible = false;

            if (popupConfig != null)
            {
                popupConfig.clear();
                popupConfig = null;
            }

            myPinVisible = false;

            RefreshDisplay();
        }

        /// <summary>
        /// Both parameters are ignored; the call only returns to the account list.
        /// </summary>
        public void onShowAccountList(int _topLine, int _dir)
        {
            myAccountVisible = false;
            RefreshDisplay();
        }

        private void onEmailListBack()
        {
            myAccountVisible = false;
            RefreshDisplay();
        }

        /// <summary>
        /// Scan errors are logged. The finally block restarts the timer only if it is still the one
        /// stored in scanAccountTimer, so a timer that StopScanAccountTimer stopped and nulled
        /// stays stopped.
        /// </summary>
        private void onScanAccountTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                myAccountList.ScanAll(200);
            }
            catch (System.Exception ex)
            {
                CLog.logError(ex.ToString());
            }
            finally
            {
                System.Timers.Timer timer = scanAccountTimer;
                if (timer != null && timer == source) timer.Start();
            }
        }

        private void onScanAccount(int _topLine, int _dir)
        {
            myAccountList.ScanAll(200);
        }

        private void onScanAccount(int _pos)
        {
            // Scans only the account at the clicked position.
            myAccountList.Scan(myAccountList.GetAccount(_pos), 200);
        }

        /// <summary>
        /// Mail changes redraw the display only while the account list is shown, so an open mail
        /// list or config view is not rebuilt under the user.
        /// </summary>
        private void onAccountMailChanged(CEmailAccount acc)
        {
            if (myDisplayMode == DisplayMode.AccountList)
                RefreshDisplay();
        }

        /// <summary>
        /// Before and after receiving, the account's lock state and refresh button are brought up
        /// to date on the UI thread.
        /// </summary>
        private void onBeforeReceive(CEmailAccount acc)
        {
            RefreshAccountState(acc);
        }

        private void onAfterReceive(CEmailAccount acc)
        {
            RefreshAccountState(acc);
        }

        /// <summary>
        /// In setup mode, clicks go to onSetupAccount and no scan handler is passed. Otherwise a
        /// click opens the account and the scan button rescans it. A missing design element simply
        /// shows nothing.
        /// </summary>
        private void ShowAccountListNew(bool _isSetup)
        {
            if (bgAccountListData != null)
            {
                bgAccountList = new CIconVector(bgAccountListData);
                bgAccountList.run(myDisplay);
            }
            if (myAccountFrameData != null)
            {
                if (_isSetup)
                {
                    myAccountList.Show(myDisplay, myAccountFrameData, true, new CButton.DelegateOnClickKey(onSetupAccount), null);
                }
                else
                {
                    myAccountList.Show(myDisplay, myAccountFrameData, false, new CButton.DelegateOnClickKey(onShowAccount), new CButton.DelegateOnClickKey(onScanAccount));
                }
            }
        }

        private void ClearAccountListNew()
        {
            if (bgAccountList != null)
            {
                bgAccountList.clear();
                bgAccountList = null;
            }
            myAccountList.Clear(myDisplay);
        }

        /// <summary>
        /// Only an existing, active account opens, and the PIN check decides whether it opens at
        /// once.
        /// </summary>
        public void onShowAccount(int _pos)
        {
            if ((_pos < myAccountList.myItemList.Count) && myAccountList.GetAccount(_pos).Active)
            {
                selectedAccount = myAccountList.GetAccount(_pos);
                CheckPIN_ShowAccount(selectedAccount);
            }
        }

        /// <summary>
        /// Stamps LastVisit with the current time, and sends the tag if that changes HasNewMail.
        /// The status icons are updated before the view switches to the account.
        /// </summary>
        private void ShowAccount()
        {
            bool hadNewMail = selectedAccount.HasNewMail();

            selectedAccount.LastVisit = System.DateTime.Now;

            if (hadNewMail != selectedAccount.HasNewMail())
            {
                SendDPT(selectedAccount);
            }
            myAccountList.UpdateStatusIcon();
            myAccountVisible = true;
            RefreshDisplay();
        }

        /// <summary>
        /// All mail-list controls sit on their own listPanel canvas, so ClearEmailList can remove
        /// them together. The list starts at lastTopLine, and clicks go to onDisplayEmail.
        /// </summary>
        private void ShowEmailList(CEmailAccount acc)
        {
            listPanel = new Canvas();
            myDisplay.Children.Add(listPanel);

            if (bgListHeaderData != null)
            {
                bgListHeader = new CIconVector(bgListHeaderData);
                bgListHeader.run(listPanel);
            }
            if (txtListHeaderData != null)
            {
                txtListHeader = new CText(txtListHeaderData);
                txtListHeader.run(listPanel);
                txtListHeader._text = acc.AccountName;
            }
            lstAccount = new CQuadListe();
            lstAccount.show(listPanel, false, null, false, true);
            lstAccount.setDataList(acc.getDisplayList(), lastTopLine, new CQuadListe.DelegateOnClickCallback(onDisplayEmail), null, true);
        }

        /// <summary>
        /// An open mail frame is cleared before listPanel leaves the display. Each control is
        /// nulled, so a second call does nothing.
        /// </summary>
        private void ClearEmailList()
        {
            if (bgListHeader != null)
            {
                bgListHeader.clear();
                bgListHeader = null;
            }

            if (txtListHeader != null)
            {
                txtListHeader.clear();
                txtListHeader = null;
            }

            if (btnListBack != null)
            {
                btnListBack.clear();
                btnListBack = null;
            }

            if (lstAccount != null)
            {
                lstAccount.clear(listPanel);
                lstAccount = null;
            }

            if (frameEmail != null)
            {
                ClearFrame();
            }

            if (listPanel != null)
            {
                listPanel.Disable();
                myDisplay.Children.Remove(listPanel);
                listPanel = null;
            }
        }

        private void ShowConfigTouch()
        {
            if ((btnConfigData != null) && (myConfigState == true))
            {
                btnConfig = new CButton(btnConfigData);
                btnConfig.run(myDisplay, new CButton.DelegateOnClick(onConfigureAccount));
            }
        }

        private void ClearConfigTouch()
        {
            if (btnConfig != null)
            {
                btnConfig.clear();
                btnConfig = null;
            }
        }

        /// <summary>
        /// Nothing is rebuilt while the PIN popup is open. Otherwise the flags pick one mode: a
        /// hidden quad gives None, config state gives Setup or Config depending on setup mode, an
        /// open account gives Account, and anything else gives AccountList. All views are cleared
        /// first, then only the chosen one is built.
        /// </summary>
        private void onRefreshDisplay()
        {
            if (myPinVisible) return;
            myDisplayMode = DisplayMode.AccountList;

            if (myQuadVisible == true)
            {
                if (myConfigState == true)
                {
                    if (mySetupMode == true)
                    {
                        myDisplayMode = DisplayMode.Setup;
                    }
                    else
                    {
                        myDisplayMode = DisplayMode.Config;
                    }
                }
                else if (myAccountVisible == true)
                {
                    myDisplayMode = DisplayMode.Account;
                }
                else
                {
                    myDisplayMode = DisplayMode.AccountList;
                }
            }
            else
            {
                myDisplayMode = DisplayMode.None;
            }

            ClearAccountListNew();
            ClearEmailList();
            ClearConfigTouch();

            switch (myDisplayMode)
            {
                case DisplayMode.AccountList:
                    // The list view stops the close timer and restarts periodic scanning.
                    closeAccountTimer.Stop();
                    if (scanAccountTimer != null)
                    {
                        scanAccountTimer.Start();
                    }
                    ShowAccountListNew(false);
                    break;
                case DisplayMode.Account:
                    // Starts the two-minute close timer while one account's mails are shown.
                    closeAccountTimer.Start();
                    ShowEmailList(selectedAccount);
                    break;
                case DisplayMode.Config:
                    // Config mode stops periodic scanning while accounts are being edited.
                    if (scanAccountTimer != null)
                    {
                        scanAccountTimer.Stop();
                    }
                    ShowAccountListNew(false);
                    ShowConfigTouch();
                    break;
                case DisplayMode.Setup:
                    ShowAccountListNew(true);
                    break;
            }
        }

        private void onSetupAccount(int _topLine, int _clickLine)
        {
            // The list's two-argument callback passes on only the clicked line.
            onSetupAccount(_clickLine);
        }

        private void onSetupAccount(int _clickLine)
        {
            if (_clickLine <= myAccountList.myItemList.Count)
            {
                if ((_clickLine == myAccountList.myItemList.Count) && (myAccountList.myItemList.Count < CEmailAccountList.MaxAccounts))
                {
                    selectedAccount = new CEmailAccount();
                    popupConfig.AccountState = 1;
                }
                else
                {
                    selectedAccount = myAccountList.GetAccount(_clickLine);
                    popupConfig.AccountState = 0;
                }

                if (!selectedAccount.Lock)
                {
                    popupConfig._onOk = new CConfigEmailAccountDialog.dlgOnAction(onSetupOk);
                    popupConfig._onAbort = new CConfigEmailAccountDialog.dlgOnAction(onSetupAbort);
                    popupConfig.storeData(selectedAccount);
                    CTastatur._item.show();
                    popupConfig.show();
                }
                else
                {
                    RefreshDisplay();
                }
            }
        }

        /// <summary>
        /// A new account is added only now, on confirmation, and an account marked for deletion
        /// that is not locked is removed. The result is uploaded as user data before setup mode
        /// ends.
        /// </summary>
        public void onSetupOk()
        {
            popupConfig.hide();
            CTastatur._item.hide();
            if (popupConfig.AccountState == 1)
            {
                myAccountList.myItemList.Add(selectedAccount);
            }

            if (selectedAccount.DeleteFlag && !selectedAccount.Lock)
            {
                myAccountList.myItemList.Remove(selectedAccount);
            }
            writeUserDefData();
            mySetupMode = false;
            RefreshDisplay();
        }

        /// <summary>
        /// Discards the edit: nothing is added or written, and the display leaves setup mode.
        /// </summary>
        public void onSetupAbort()
        {
            popupConfig.hide();
            CTastatur._item.hide();
            popupPIN?.hide();
            myPinVisible = false;
            mySetupMode = false;
            RefreshDisplay();
        }

        // callbacks

        private void onDisplayEmail(int _topLine, int _clickLine)
        {
            // Line -1 leaves the account's mail list. Any other line opens that mail, keeps the
            // scroll position and stops the close timer while the mail is read.
            if (_clickLine == -1)
            {
                myAccountVisible = false;
                RefreshDisplay();
                return;
            }

            lastTopLine = _topLine;
            closeAccountTimer.Stop();
            ShowFrame(_clickLine);
        }

        /// <summary>
        /// Hides the list without removing it, so OnFinish can enable it again. No frame opens for
        /// an account without mails.
        /// </summary>
        private void ShowFrame(int position)
        {
            listPanel.Collapse();

            List<CEmailItem> dataList = selectedAccount.myItemList;
            if (dataList != null && dataList.Count > 0)
            {
                frameEmail = new CMailItemFrame();
                myDisplay.Children.Add(frameEmail);
                frameEmail.run(OnFinish);
                frameEmail.Show(dataList, position);
            }
        }

        /// <summary>
        /// When the frame closes, the display is rebuilt and the two-minute close timer starts
        /// again.
        /// </summary>
        private void OnFinish()
        {
            ClearFrame();
            listPanel.Enable();
            RefreshDisplay();
            closeAccountTimer.Start();
        }

        /// <summary>
        /// Needs an open frame, which is hidden, disabled, cleared and taken off the canvas.
        /// </summary>
        private void ClearFrame()
        {
            frameEmail.Hide();
            frameEmail.Disable();
            frameEmail.clear();
            myDisplay.Children.Remove(frameEmail);
            frameEmail = null;
        }

        /// <summary>
        /// While the PIN popup is open, myPinVisible blocks display rebuilds. onCloseCheckPIN lifts
        /// the block and opens the account only when the PIN was valid.
        /// </summary>
        private void CheckPIN_ShowAccount(CEmailAccount _acc)
        {
            if (_acc.PIN == "") ShowAccount();
            else
            {
                myPinVisible = true;
                popupPIN.show(_acc.PIN, new CPopupPIN.DelegateOnClose(onCloseCheckPIN));
            }
        }

        private void onCloseCheckPIN(bool _valid)
        {
            myPinVisible = false;
            if (_valid == true)
            {
                ShowAccount();
            }
        }

        /// <summary>
        /// Only the current view is localized again: the account list on the list view, or the mail
        /// list rebuilt at its last top line. Other modes are left as they are.
        /// </summary>
        public void OnCultureChanged(CultureEventArgs args)
        {
            switch (myDisplayMode)
            {
                case DisplayMode.AccountList:
                    myAccountList?.Localize();
                    break;
                case DisplayMode.Account:
                    lstAccount?.setDataList(
                        selectedAccount?.getDisplayList(),
                        lastTopLine,
                        new CQuadListe.DelegateOnClickCallback(onDisplayEmail),
                        null,
                        true);
                    break;
                default:
                    break;
            }
        }
    }
}
