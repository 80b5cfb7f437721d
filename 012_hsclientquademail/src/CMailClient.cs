/*
 * Fetches mail for one account at a time over POP3 or IMAP, using MailBee clients that are created
 * once per instance and reused across calls. ReceiveMail takes the account's lock, runs the before
 * hook, picks the path by protocol, then runs the after hook. Each path logs in, deletes messages
 * the user flagged, drops local items whose UID is no longer in the inbox, downloads messages
 * newer than the last known one, and turns each into a CEmailItem. HTML bodies go through a shared
 * Processor and RuleSet before plain text is built from them. Between runs the item list is
 * newest-first and capped at 200, and onMailChanged reports new mail and connection failures.
 */
using System;
using System.IO;
using MailBee;
using MailBee.Pop3Mail;
using MailBee.Mime;
using MailBee.ImapMail;
using MailBee.Html;

namespace hs_client_quad_email
{
    class CMailClient
    {
        #region FIELDS

        /// <summary>
        /// Static, so every instance shares it; each receive run copies it into the session log's
        /// Enabled flag.
        /// </summary>
        public static bool logEnable = false;
        /// <summary>
        /// When true, each downloaded message is also written to its own text file under logPath,
        /// followed by a character-by-character dump of its plain body.
        /// </summary>
        public static bool logEmail = false;
        /// <summary>
        /// Must end with a backslash, because subfolders and file names are appended by plain
        /// string concatenation, e.g. c:\temp\ + POP3\ + log_pop.txt.
        /// </summary>
        public static string logPath = @"c:\temp\";
        /// <summary>
        /// Signature shared by the change, before-receive and after-receive callbacks; each gets
        /// the account being polled.
        /// </summary>
        internal delegate void DelegateOnMailChanged(CEmailAccount _account);

        #endregion

        #region VARIABLES

        /// <summary>
        /// Created once in InitializeMailBee and reused for every account this instance polls;
        /// Connect is skipped when a connection is still open.
        /// </summary>
        private Pop3 popClient = null;
        private Imap imapClient = null;
        /// <summary>
        /// One HtmlDom processor for every HTML message; ProcessMessage overwrites its Dom each
        /// time.
        /// </summary>
        private Processor processor;
        /// <summary>
        /// Built once in CreateProcessor and applied in ProcessMessage.
        /// </summary>
        private RuleSet rules;

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// The client options below are set only when both clients were created, while the HTML
        /// processor is always built.
        /// </summary>
        public CMailClient()
        {
            if (InitializeMailBee())
            {
               // EnableLastDownloaded makes the component keep the messages from the latest
               // download in LastDownloadedMessages, which POP3_ReceiveMail reads after
               // DownloadEntireMessages.
               popClient.InboxPreloadOptions = Pop3InboxPreloadOptions.Uidl;
                popClient.EnableLastDownloaded = true;
                // Both logs start out cleared of earlier content.
                popClient.Log.Clear();
                imapClient.Log.Clear();
            }
            CreateProcessor();
        }
        #endregion

        #region PROPERTIES
        #endregion
        
        #region METHODES

        /// <summary>
        /// Writes to the POP3 client's log whatever protocol the caller uses, so the text only
        /// reaches a file when POP3 logging is enabled.
        /// </summary>
        public void Log(string msg)
        {
            popClient.Log.WriteLine(msg);
        }


        /// <summary>
        /// Linear search that compares each message's server UID, as text, with the item's UID;
        /// returns the first match or null.
        /// </summary>
        private MailMessage FindMessage(MailMessageCollection msgs, CEmailItem email)
        {
            foreach (MailMessage message in msgs)
            {
                if (message.UidOnServer.ToString() == email.UID) return message;
            }
            return null;
        }

        /// <summary>
        /// Same comparison as FindMessage, searched in the other direction: returns the first local
        /// item whose UID matches the message, or null.
        /// </summary>
        private CEmailItem FindEmail(CEmailAccount account, MailMessage msg)
        {
            foreach (CEmailItem email in account.myItemList)
            {
                if (email.UID == msg.UidOnServer.ToString()) return email;
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive string match; the POP3 path uses it to test local UIDs against the
        /// server's UID list.
        /// </summary>
        private bool IsInArray(string[] strgs, string strg)
        {
            foreach (string uid in strgs)
            {
                if (uid == strg) return true;
            }
            return false;
        }

        /// <summary>
        /// Compares each envelope's UID as text. An empty collection gives false for every uid, so
        /// every local item would be marked as removed.
        /// </summary>
        private bool IsInEnvelopes(EnvelopeCollection envs, string uid)
        {
            foreach (Envelope env in envs)
            {
                if (env.Uid.ToString() == uid) return true;
            }
            return false;
        }

        /// <summary>
        /// The IMAP path uses this to discard downloaded messages that already have a local item.
        /// </summary>
        private bool IsInAccount(CEmailAccount acc, string uid)
        {
            foreach (CEmailItem item in acc.myItemList)
            {
                if (item.UID == uid) return true;
            }
            return false;
        }


        /// <summary>
        /// Polls one account and returns the path's result. The lock is per account, so two threads
        /// can't update the same item list at once, while the MailBee clients belong to this
        /// instance.
        /// </summary>
        public bool ReceiveMail(CEmailAccount account, DelegateOnMailChanged onMailChanged,
                   DelegateOnMailChanged onBeforeReceive, DelegateOnMailChanged onAfterReceive)
        {
            lock (account.Locker)
            {
                // The before hook runs inside the lock, before any connection attempt.
                if (onBeforeReceive != null) onBeforeReceive(account);
                bool result = false;
                // Any protocol other than POP3 takes the IMAP path.
                if (account.Protocol == ServerProtocolType.POP3) 
                    result = POP3_ReceiveMail(account, onMailChanged);
                else 
                    result = IMAP_ReceiveMail(account, onMailChanged);
                // Cleared after every run, whether it succeeded or failed, before the after hook
                // sees the account.
                account.Lock = false;
                if (onAfterReceive != null) onAfterReceive(account);
                // True only when login succeeded and the run finished; a failed login, a missing
                // client or a caught MailBeeException gives false.
                return result;
            }
        }


        /// <summary>
        /// One POP3 session: finds which local items are gone from the server, deletes flagged
        /// messages, downloads everything after the newest known message, rebuilds items and
        /// notifies. Server messages are addressed by message number, so positions in the UID list
        /// matter here.
        /// </summary>
        private bool POP3_ReceiveMail(CEmailAccount account, DelegateOnMailChanged onMailChanged)
        {
            bool changed = false;
            bool reversed = false;
            CEmailItem item = null;
            bool result = false;


            if (popClient != null)
            {
                // The log file path is set again on every run, so changes to logPath take effect
                // on the next poll.
                popClient.Log.Filename = logPath + "POP3\\" + "log_pop.txt";
                popClient.Log.Enabled = logEnable;
                // Empties the previous run's downloads so only this run's messages are read below.
                if (popClient.LastDownloadedMessages != null) popClient.LastDownloadedMessages.Clear();

                try
                {
                    // OnConnect starts TLS as soon as the connection opens; Manual connects
                    // without it.
                    if (account.SSL)
                        popClient.SslMode = MailBee.Security.SslStartupMode.OnConnect;
                    else
                        popClient.SslMode = MailBee.Security.SslStartupMode.Manual;
                    if (!popClient.IsConnected)
                        popClient.Connect(account.Server, account.Port);

                    if (popClient.Login(account.Login, account.Password, MailBee.AuthenticationMethods.Auto))
                    {
                        // Stored lists are newest-first; reversing makes them oldest-first, so the
                        // last entry is the newest known message and new items can be appended at
                        // the end.
                        if (account.myItemList.Count > 0) account.myItemList.Reverse();
                        reversed = true;

                        // Liste der UIDS laden
                        popClient.Log.WriteLine("Liste der UIDS laden");
                        // UIDs in message-number order: index 0 belongs to message number 1.
                        string[] uids = popClient.GetMessageUids();

                        #region REMOVEDFROMSERVER
                        // jetzt alle Items prüfen, ob sie noch im Einganskorb vorhanden sind
                        foreach (CEmailItem item2 in account.myItemList)
                        {
                            // Items flagged for deletion keep their earlier RemovedFromServer
                            // value; all others count as removed when their UID is missing from
                            // the server list.
                            if (!item2.DeleteFlag) item2.RemovedFromServer = !IsInArray(uids, item2.UID);
                            popClient.Log.WriteLine("UID der Email : " + item2.UID +
                                "RemovedFromServer = " + item2.RemovedFromServer.ToString());
                        }
                        // Walks backwards so RemoveAt does not shift items that have not been
                        // visited yet.
                        for (int i = account.myItemList.Count - 1; i >= 0; i--)
                        {
                            if (account.myItemList[i].RemovedFromServer)
                            { account.myItemList.RemoveAt(i); changed = true; }
                        }
                        #endregion

                        #region REMOVE REQUESTED ITEMS
                        // DeleteFlag == true sind alle die jetzt entfernt werden sollen
                        if (account.RemoveFromServer)
                        {
                            // The message number comes from the position of the item's UID in
                            // the server UID list: the UID at index 0 is deleted as message 1 and
                            // the one at index 4 as message 5.
                            for (int j = 0; j <= account.myItemList.Count - 1; j++)
                            {
                                int pos = Array.IndexOf(uids, account.myItemList[j].UID) + 1;
                                if (account.myItemList[j].DeleteFlag && pos > 0)
                                {
                                    popClient.Log.WriteLine("...ich möchte folgende mail löschen: " +
                                        account.myItemList[j].UID + " Pos=" + pos.ToString());
                                    // POP3 only marks the message here; the server removes it when
                                    // the session ends at Disconnect, and message numbers stay the
                                    // same until then.
                                    popClient.DeleteMessage(pos);
                                }
                            }

                            // Flagged items leave the local list right away, while the server
                            // deletion completes at disconnect.
                            for (int j = account.myItemList.Count - 1; j >= 0; j--)
                            {
                                if (account.myItemList[j].DeleteFlag)
                                {
                                    account.myItemList.RemoveAt(j);
                                    changed = true;
                                }
                            }
                        }
                        #endregion

                        #region NEW ITEMS
                        popClient.Log.WriteLine("letzte bekannte Position ermitteln");
                        // nur die neuen Emails werden geladen.
                        int LastMessageNo = 1;
                        string UID_ = null;
                        if (account.myItemList.Count > 0)
                            UID_ = account.myItemList[account.myItemList.Count - 1].UID;
                        
                        // Counts server UIDs up to and including the newest known one to find its
                        // message number. Example: UIDs a, b, c, d with b newest known stops with
                        // LastMessageNo 2, so messages 3 and 4 are fetched. If the UID isn't
                        // found, or the list is empty and UID_ is null, the count ends at
                        // uids.Length + 1.
                        foreach (string u in uids)
                        { 
                            popClient.Log.WriteLine("UID auf dem Server: " + u);
                            if (u == UID_) break;
                            LastMessageNo++;
                        }
                        // 0 means no known UID was found on the server, so the download below
                        // starts at message 1 and fetches the whole inbox.
                        if (LastMessageNo > uids.Length) LastMessageNo = 0;
                        account.CountLastReceive = 0;
                        popClient.Log.WriteLine("LastMessageNo = " + LastMessageNo.ToString() +
                            " / UIDS.Length = " + uids.Length.ToString());

                        // Equal values mean the newest known message is the last one on the
                        // server, so nothing is fetched. A count of -1 fetches through the last
                        // message.
                        if (LastMessageNo < uids.Length)
                        { 
                            // neue Messages laden
                            popClient.DownloadEntireMessages(LastMessageNo + 1, -1);
                            account.MailMessages.Add(popClient.LastDownloadedMessages);
                            account.CountLastReceive = popClient.LastDownloadedMessages.Count;
                            // The last downloaded message is the newest, so its server UID becomes
                            // LastUID.
                            account.LastUID = (string)popClient.LastDownloadedMessages[
                                popClient.LastDownloadedMessages.Count - 1].UidOnServer;

                            if (account.LastUID != null) popClient.Log.WriteLine("UID_= " + account.LastUID);

                            // neue Messages dem Account hinzufügen
                            int n = 1;
                            foreach (MailMessage message in popClient.LastDownloadedMessages)
                            {
                                try
                                {
                                    // Keeps the library from converting HTML to plain text on its
                                    // own, so plain text comes either from the message's own text
                                    // part or from ProcessMessage.
                                    ConfigureParser(message.Parser);
                                    item = new CEmailItem();
                                    if (message.HasAttachments) item.HasAttachment = true;
                                    item.Sender = message.From.DisplayName;
                                    // Falls back to the full From text when the display name is
                                    // empty.
                                    if (item.Sender == "") item.Sender = message.From.AsString;
                                    item.Subject = message.Subject;
                                    // A Date that throws leaves ReceiveDate at DateTime.MinValue
                                    // and is only logged.
                                    try { item.ReceiveDate = message.Date; }
                                    catch { popClient.Log.WriteLine("??? Datum nicht korrekt ???"); }

                                    // Any message with an HTML part gets its plain body rebuilt
                                    // from that HTML by ProcessMessage before Body is read below.
                                    if (message.ContentType.Equals("text/html") || message.IsBodyAvail("text/html", true))
                                    {
                                        ProcessMessage(message);
                                        item.HtmlBody = message.BodyHtmlText;
                                    }
                                    item.Body = message.BodyPlainText;
                                    item.UID = message.UidOnServer.ToString();

                                    if (logEmail)
                                    {
                                        try
                                        {
                                            if (!Directory.Exists(logPath + "POP3\\"))
                                                Directory.CreateDirectory(logPath + "POP3\\");
                                            // Files are numbered from 1 on each run, then the
                                            // short date with dots replaced by underscores. A
                                            // later run with the same number and date overwrites
                                            // the earlier file.
                                            StreamWriter file = new StreamWriter(logPath + "POP3\\"
                                               + n++.ToString()
                                               + "_" + item.ReceiveDate.ToShortDateString().Replace('.', '_') + ".txt");

                                            // The using block closes the writer even when a write
                                            // throws, and the catch below only logs the error.
                                            using (file)
                                            {
                                                file.WriteLine(message.UidOnServer.ToString());
                                                file.WriteLine(message.Date.ToString());
                                                file.WriteLine(message.From);
                                                file.WriteLine(message.Subject);
                                                file.WriteLine("-------------------\r\n");
                                                file.Write(message.BodyPlainText);
                                                file.WriteLine("\r\n===================");
                                                // Dumps each body character: letters and digits as
                                                // they are, anything else as its numeric code in
                                                // brackets. CR and LF are also written literally, so
                                                // the dump keeps the body's line breaks. Example: "a
                                                // b" becomes a[32] b.
                                                for (int i = 0; i < message.BodyPlainText.Length; i++)
                                                {
                                                    if (Char.IsLetterOrDigit(message.BodyPlainText[i]))
                                                        file.Write(message.BodyPlainText[i]);
                                                    else
                                                    {
                                                        if (message.BodyPlainText[i] == '\r') file.Write('\r');
                                                        if (message.BodyPlainText[i] == '\n') file.Write('\n');
                                                        file.Write("[");
                                                        // A character above 32767 makes Convert.ToInt16
                                                        // throw; the catch below logs it, the rest of the
                                                        // dump is lost, and the item is still added.
                                                        file.Write(Convert.ToInt16(message.BodyPlainText[i]).ToString());
                                                        file.Write("] ");
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            popClient.Log.WriteLine("Exception on write file: " + ex.ToString());
                                        }
                                    }

                                    // Appended at the end, so the list stays oldest-first until it
                                    // is reversed back.
                                    account.myItemList.Add(item);

                                }
                                catch (Exception ex)
                                {
                                    // A failing message is logged and skipped while the others are
                                    // still processed, though it still counts in CountLastReceive.
                                    popClient.Log.WriteLine("Exception on add item: " + ex.ToString());
                                }
                            }
                        }
                        #endregion NEW ITEMS
                        // Back to newest-first. The 200-item trim below relies on this, because it
                        // cuts from the end and so keeps the newest.
                        account.myItemList.Reverse();
                        reversed = false;
                        // Ending the session makes the server apply the deletions marked with
                        // DeleteMessage.
                        popClient.Disconnect();

                        // jetzt sind uns bis zu 200 Email-Items bekannt
                        // alle die älter sind bzw. nicht im account aufgelistet sind werden nicht geprüft
                        // damit retten wir postpac-Sendungen die wir noch nicht abgeholt haben
                        for (int i = account.myItemList.Count - 1; i >= 200; i--)
                        {
                            // Example: 205 items lose indices 204 down to 200, the five oldest.
                            account.myItemList.RemoveAt(i);
                        }
                        
                        // The first successful run after a failure always notifies, so the caller
                        // can clear its failure display.
                        if (account.lastConnectionFailed)
                            changed = true;
                        account.lastConnectionFailed = false;

                        if (account.CountLastReceive > 0) changed = true;
                        // client informieren
                        if (changed && (onMailChanged != null))
                        {
                            // LastIncoming is updated only when this run brought new messages, not
                            // for removals or recovery.
                            if (account.CountLastReceive > 0)
                                account.LastIncoming = DateTime.Now;
                            onMailChanged(account);
                        }
                        result = true;
                    }
                }
                catch (MailBeeException ex)
                {
                    // Connection, login and protocol errors land here. lastConnectionFailed makes
                    // onMailChanged fire once per run of failures rather than on every failing
                    // poll.
                    account.Lock = false;
                    if (reversed) account.myItemList.Reverse();
                    popClient.Log.WriteLine(ex.Message);
                    // Disconnect errors are logged and swallowed so the failure handling below
                    // still runs.
                    if (popClient.IsConnected)
                    {
                        try { popClient.Disconnect(); }
                        catch (MailBeeException disconnectError) { popClient.Log.WriteLine(disconnectError.Message); }
                    }
                    if (!account.lastConnectionFailed)
                    {
                        account.lastConnectionFailed = true;
                        if (onMailChanged != null) onMailChanged(account);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// IMAP version of the same run, with the same trim and notification rules. Here deletion
        /// goes by UID and is confirmed by an expunge, and new mail is chosen by UID range, not by
        /// message number.
        /// </summary>
        private bool IMAP_ReceiveMail(CEmailAccount account, DelegateOnMailChanged onMailChanged)
        {
            CEmailItem item = null;
            bool changed = false;
            bool reversed = false;
            bool result = false;

            if (imapClient != null)
            {
                // Reset on every run, like the POP3 log path.
                imapClient.Log.Filename = logPath + "IMAP\\" + "log_imap.txt";
                imapClient.Log.Enabled = logEnable;

                try
                {
                    if (account.SSL)
                        imapClient.SslMode = MailBee.Security.SslStartupMode.OnConnect;
                    else
                        imapClient.SslMode = MailBee.Security.SslStartupMode.Manual;
                    if (!imapClient.IsConnected)
                        imapClient.Connect(account.Server, account.Port);

                    if (imapClient.Login(account.Login, account.Password, MailBee.AuthenticationMethods.Auto))
                    {
                        #region REMOVE REQUESTED ITEMS
                        // DeleteFlag == true sind alle die jetzt entfernt werden sollen
                        if (account.RemoveFromServer
                            && (imapClient.SelectFolder("Inbox")))
                        {
                            // Each flagged item is deleted by UID. DeletePerformed records whether
                            // the server accepted the delete, so only confirmed items are dropped
                            // later.
                            foreach (CEmailItem item2 in account.myItemList)
                            {
                                if (item2.DeleteFlag)
                                {
                                    imapClient.Log.WriteLine("... IMAP: ich möchte folgende mail löschen: " + item2.UID);
                                    item2.DeletePerformed = imapClient.DeleteMessages(item2.UID, true);
                                }
                            }

                            // Close(true) expunges the messages marked as deleted. Only when that
                            // succeeds are the flagged items removed locally; otherwise the folder
                            // closes without expunging and the items stay flagged for the next
                            // run.
                            if (imapClient.Close(true))
                            {
                                imapClient.Log.WriteLine("close = true ==> emails aus Liste entfernen");
                                for (int j = account.myItemList.Count - 1; j >= 0; j--)
                                {
                                    if (account.myItemList[j].DeleteFlag
                                    && account.myItemList[j].DeletePerformed)
                                    {
                                        account.myItemList.RemoveAt(j);
                                        changed = true;
                                    }
                                }
                            }
                            else imapClient.Close();
                        }
                        #endregion


                        // The inbox must be selected again after the Close above. When the inbox
                        // is empty this block is skipped, with no removal check and no download.
                        if (imapClient.SelectFolder("Inbox")
                            && (imapClient.MessageCount > 0))
                        {
                            if (account.myItemList.Count > 0) account.myItemList.Reverse();
                            reversed = true;

                            // Headers holen!
                            imapClient.Log.WriteLine("IMAP: Liste der UIDS laden");
                            // Fetches an envelope for every message by sequence range 1:* with no
                            // extra parts; only their UIDs are used.
                            EnvelopeCollection envelopes = imapClient.DownloadEnvelopes("1:*", false, EnvelopeParts.None, 0);

                            #region REMOVEDFROMSERVER
                            // jetzt alle Items prüfen, ob sie noch im Einganskorb vorhanden sind
                            foreach (CEmailItem item2 in account.myItemList)
                            {
                                // Same rule as the POP3 path: flagged items keep their earlier
                                // state, and the others count as removed when no envelope has
                                // their UID.
                                if (!item2.DeleteFlag) item2.RemovedFromServer = !IsInEnvelopes(envelopes, item2.UID);
                                imapClient.Log.WriteLine("UID der Email : " + item2.UID);
                            }
                            // Unlike the POP3 path, removals here do not set changed.
                            for (int i = account.myItemList.Count - 1; i >= 0; i--)
                            {
                                if (account.myItemList[i].RemovedFromServer)
                                    account.myItemList.RemoveAt(i);
                            }
                            #endregion


                            #region NEW ITEMS

                            // DownloadEntireMessages nachdem holen
                            string dateOrUID = null;
                            // Without a known LastUID every message is fetched. Otherwise the UID
                            // range LastUID:* includes the last known message itself, and an IMAP
                            // range ending in * always includes the highest-UID message, so at
                            // least one already-known message comes back and is filtered out
                            // below.
                            if (account.LastUID == null)
                                dateOrUID = "1:*";
                            else
                                dateOrUID = account.LastUID + ":*";
                            imapClient.Log.WriteLine("alle emails ab der folgenden UID laden: " + dateOrUID);
                            // true makes the library read the range as UIDs, not sequence numbers.
                            MailMessageCollection messages = imapClient.DownloadEntireMessages(dateOrUID, true);
                            // Taken from the last message before duplicates are filtered, so
                            // LastUID keeps pointing at the newest message on the server.
                            account.LastUID = messages[messages.Count - 1].UidOnServer.ToString();
                            imapClient.Log.WriteLine("folgende LastUID wurde ermittelt: " + account.LastUID);
                            account.CountLastReceive = 0;

                            imapClient.Log.WriteLine(" Anzahl der neuen mails: " + messages.Count.ToString());
                            // Walks backwards so RemoveAt does not skip entries; what remains are
                            // messages that have no local item yet.
                            for (int i = messages.Count - 1; i >= 0; i--)
                            {
                                if (IsInAccount(account, messages[i].UidOnServer.ToString()))
                                    messages.RemoveAt(i);
                            }
                            imapClient.Log.WriteLine(" Anzahl jetzt: " + messages.Count.ToString());

                            // Only messages that are really new are added to the account and
                            // counted.
                            if (messages.Count >= 1)
                            {
                                account.MailMessages.Add(messages);
                                account.CountLastReceive = messages.Count;
                                int n = 1;

                                // neue Messages dem Account hinzufügen
                                foreach (MailMessage message in messages)
                                {
                                    try
                                    {
                                        ConfigureParser(message.Parser);
                                        item = new CEmailItem();
                                        if (message.HasAttachments) item.HasAttachment = true;
                                        item.Sender = message.From.DisplayName;
                                        if (item.Sender == "") item.Sender = message.From.AsString;
                                        item.Subject = message.Subject;
                                        // Date errors here, and the item and file errors further
                                        // down, are written to the POP3 client's log.
                                        try { item.ReceiveDate = message.Date; }
                                        catch { popClient.Log.WriteLine("??? Datum nicht korrekt ???"); }

                                        if (message.ContentType.Equals("text/html") || message.IsBodyAvail("text/html", true))
                                        {
                                            ProcessMessage(message);
                                            item.HtmlBody = message.BodyHtmlText;
                                        }
                                        item.Body = message.BodyPlainText;
                                        item.UID = message.UidOnServer.ToString();

                                        if (logEmail)
                                        {
                                            try
                                            {
                                                if (!Directory.Exists(logPath + "IMAP\\"))
                                                    Directory.CreateDirectory(logPath + "IMAP\\");
                                                // Same naming as the POP3 dump, in the IMAP
                                                // subfolder, so the same overwrite rule applies.
                                                StreamWriter file = new StreamWriter(logPath + "IMAP\\"
                                                   + n++.ToString()
                                                   + "_" + item.ReceiveDate.ToShortDateString().Replace('.', '_') + ".txt");

                                                using (file)
                                                {
                                                    file.WriteLine(message.UidOnServer.ToString());
                                                    file.WriteLine(message.Date.ToString());
                                                    file.WriteLine(message.From);
                                                    file.WriteLine(message.Subject);
                                                    file.WriteLine("-------------------\r\n");
                                                    file.Write(message.BodyPlainText);
                                                    file.WriteLine("\r\n===================");
                                                    for (int i = 0; i < message.BodyPlainText.Length; i++)
                                                    {
                                                        if (Char.IsLetterOrDigit(message.BodyPlainText[i]))
                                                            file.Write(message.BodyPlainText[i]);
                                                        else
                                                        {
                                                            if (message.BodyPlainText[i] == '\r') file.Write('\r');
                                                            if (message.BodyPlainText[i] == '\n') file.Write('\n');
                                                            file.Write("[");
                                                            file.Write(Convert.ToInt16(message.BodyPlainText[i]).ToString());
                                                            file.Write("] ");
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                popClient.Log.WriteLine("Exception on write file: " + ex.ToString());
                                            }
                                        }



                                        account.myItemList.Add(item);

                                    }
                                    catch (Exception ex)
                                    {
                                        popClient.Log.WriteLine("Exception on add item: " + ex.ToString());
                                    }
                                }
                            }
                            // Closes the inbox without expunging before the session ends.
                            imapClient.Close();
                        }
                        #endregion NEW ITEMS
                        // Back to newest-first before the 200-item trim.
                        if (reversed) account.myItemList.Reverse();
                        reversed = false;
                        imapClient.Disconnect();

                        // jetzt sind uns bis zu 200 Email-Items bekannt
                        // alle die älter sind bzw. nicht im account aufgelistet sind werden nicht geprüft
                        // damit retten wir postpac-Sendungen die wir noch nicht abgeholt haben
                        for (int i = account.myItemList.Count - 1; i >= 200; i--)
                        {
                            account.myItemList.RemoveAt(i);
                        }

                        if (account.lastConnectionFailed)
                            changed = true;
                        account.lastConnectionFailed = false;

                        if (account.CountLastReceive > 0) changed = true;
                        // client informieren
                        if (changed && (onMailChanged != null))
                        {
                            if (account.CountLastReceive > 0)
                                account.LastIncoming = DateTime.Now;
                            onMailChanged(account);
                        }
                        result = true;
                    }
                }
                catch (MailBeeException ex)
                {
                    // Same once-per-failure notification as the POP3 path.
                    account.Lock = false;
                    if (reversed) account.myItemList.Reverse();
                    imapClient.Log.WriteLine(ex.Message);
                    if (imapClient.IsConnected)
                    {
                        try { imapClient.Disconnect(); }
                        catch (MailBeeException disconnectError) { imapClient.Log.WriteLine(disconnectError.Message); }
                    }
                    if (!account.lastConnectionFailed)
                    {
                        account.lastConnectionFailed = true;
                        if (onMailChanged != null) onMailChanged(account);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Applied to each message before its body is read; MakePlainBodyFromHtmlBody in
        /// ProcessMessage uses these options when it builds plain text.
        /// </summary>
        private void ConfigureParser(MessageParserConfig parser)
        {
            parser.HtmlToPlainMode = HtmlToPlainAutoConvert.Never;

            parser.HtmlToPlainOptions =
               HtmlToPlainConvertOptions.BreakOnFlowingTags;
        }


        /// <summary>
        /// Every message and account polled by this instance goes through the one processor and
        /// rule set.
        /// </summary>
        private void ProcessMessage(MailMessage message)
        {
            // This method lets HtmlDom process the message and convert its HTML body to plain text.

            processor.Dom.OuterHtml = message.BodyHtmlText;
            // Applies the rule set to the DOM just loaded from the message's HTML body.
            processor.Dom.Process(rules, null);
            message.BodyHtmlText = processor.Dom.OuterHtml;
            // Replaces BodyPlainText with text built from the HTML body, using the parser options
            // set by ConfigureParser.
            message.MakePlainBodyFromHtmlBody();
        }


        /// <summary>
        /// Starts from the library's predefined HTML rule set and adds a removal rule for a tags.
        /// </summary>
        private void CreateProcessor()
        {
            processor = new Processor();
            rules = RuleSet.GetSafeHtmlRules();
            rules.AddTagRemovalRule("a", null);

        }


        /// <summary>
        /// Creates each client only if it is missing. Returns false as soon as one cannot be
        /// created and leaves that client null; an IMAP failure still leaves an already created
        /// POP3 client in place.
        /// </summary>
        private bool InitializeMailBee()
        {
           if (popClient == null)
            {
                try
                {
                    // The static LicenseKey is set before the constructor runs.
                    MailBee.Pop3Mail.Pop3.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
                    popClient = new Pop3();
                }
                catch 
                {
                    popClient = null;
                    return false;
                }
            }
            if (imapClient == null)
            {
                try
                {
                    MailBee.ImapMail.Imap.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
                    imapClient = new Imap();
                }
                catch 
                {
                    imapClient = null;
                    return false;
                }
            }
            return true;
        }
        #endregion METHODES

    }
}
