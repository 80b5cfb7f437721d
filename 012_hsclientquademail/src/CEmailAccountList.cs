using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;
using dalnetix;

namespace hs_client_quad_email
{
    /// <summary>
    /// The accounts of the e-mail tile (at most five). It polls them on a background thread with
    /// one CMailClient, one scan at a time, and shows them as a list of account lines.
    /// </summary>
    class CEmailAccountList
    {
        public const int MaxAccounts = 5;

        public static string iconHasNewMail;
        public static string iconDefault;
        public static string iconPassive;
        public static string iconSetup;
        public static string iconSetupNew;

        public List<CEmailAccount> myItemList = new List<CEmailAccount>();
        /// <summary>
        /// Tags that show new mail of the first to fifth account when the user defines the
        /// accounts; -1: none.
        /// </summary>
        public int[] myUserDPT = { -1, -1, -1, -1, -1 };
        public bool UserDefine;

        public DelegateOnAccountEvent myOnMailChanged;
        public DelegateOnAccountEvent myOnBeforeReceive;
        public DelegateOnAccountEvent myOnAfterReceive;

        private readonly CMailClient mailClient = new CMailClient();
        private readonly List<CAccountFrame> frames = new List<CAccountFrame>();

        public Thread ScanThread { get; private set; }

        public CEmailAccount GetAccount(int pos)
        {
            return pos >= 0 && pos < myItemList.Count ? myItemList[pos] : null;
        }

        public CEmailAccount GetAccount(string accountName)
        {
            return myItemList.Find(account => account.AccountName == accountName);
        }

        /// <summary>
        /// Polls every active account, after the delay (ms), on the scan thread.
        /// </summary>
        public void ScanAll(int delay)
        {
            StartScan(myItemList.ToArray(), delay);
        }

        public void Scan(CEmailAccount account, int delay)
        {
            if (account != null) StartScan(new[] { account }, delay);
        }

        /// <summary>
        /// Polls the accounts one after the other on the calling thread.
        /// </summary>
        public void Receive(IEnumerable<CEmailAccount> accounts)
        {
            foreach (CEmailAccount account in accounts)
            {
                if (!account.Active || account.DeleteFlag) continue;
                account.Lock = true;
                mailClient.ReceiveMail(account, OnMailChanged, OnBeforeReceive, OnAfterReceive);
            }
        }

        /// <summary>
        /// Shows a line per account on the display: its button (key = its position) and, when
        /// onRefresh is given, its refresh button. In setup mode an extra line adds an account
        /// while there are fewer than five.
        /// </summary>
        public void Show(Canvas display, CAccountFrameData data, bool isSetup, CButton.DelegateOnClickKey onClick, CButton.DelegateOnClickKey onRefresh)
        {
            UpdateIndexes();
            for (int i = 0; i < myItemList.Count; i++)
            {
                var frame = new CAccountFrame(display, data, i, onClick, isSetup ? null : onRefresh);
                myItemList[i].Frame = frame;
                if (frame.RefreshButton != null) frame.RefreshButton._active = !myItemList[i].Lock;
                frames.Add(frame);
            }
            if (isSetup && myItemList.Count < MaxAccounts)
            {
                frames.Add(new CAccountFrame(display, data, myItemList.Count, onClick, null));
            }
            UpdateStatusIcon(isSetup);
            Localize();
        }

        public void Clear(Canvas display)
        {
            foreach (var frame in frames) frame.clear();
            frames.Clear();
            foreach (var account in myItemList) account.Frame = null;
        }

        /// <summary>
        /// Sets the icon of each account line: new mail, normal, inactive (or the setup icons).
        /// </summary>
        public void UpdateStatusIcon()
        {
            UpdateStatusIcon(false);
        }

        public void Localize()
        {
            for (int i = 0; i < frames.Count; i++)
            {
                frames[i].AccountButton._text = i < myItemList.Count ? CTranslate.translate(myItemList[i].AccountName) : CTranslate.translate("#email.account.new");
            }
        }

        private void UpdateStatusIcon(bool isSetup)
        {
            for (int i = 0; i < frames.Count; i++)
            {
                string icon;
                if (i >= myItemList.Count) icon = iconSetupNew;
                else if (isSetup) icon = iconSetup;
                else if (!myItemList[i].Active) icon = iconPassive;
                else icon = myItemList[i].HasNewMail() ? iconHasNewMail : iconDefault;
                if (!string.IsNullOrEmpty(icon)) frames[i].AccountButton.SetIcons(icon);
            }
        }

        private void StartScan(CEmailAccount[] accounts, int delay)
        {
            if (ScanThread != null && ScanThread.IsAlive) return;
            UpdateIndexes();
            ScanThread = new Thread(() =>
            {
                try
                {
                    Thread.Sleep(delay);
                    Receive(accounts);
                }
                catch (ThreadAbortException) { }
                catch (Exception ex)
                {
                    CLog.logError(GetType().FullName, ex);
                }
            });
            ScanThread.IsBackground = true;
            ScanThread.Name = "email scan";
            ScanThread.Start();
        }

        private void UpdateIndexes()
        {
            for (int i = 0; i < myItemList.Count; i++) myItemList[i].Index = i;
        }

        private void OnMailChanged(CEmailAccount account) { myOnMailChanged?.Invoke(account); }

        private void OnBeforeReceive(CEmailAccount account) { myOnBeforeReceive?.Invoke(account); }

        private void OnAfterReceive(CEmailAccount account) { myOnAfterReceive?.Invoke(account); }
    }
}
