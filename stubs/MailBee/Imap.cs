/*
 * STAND-IN for MailBee.NET's IMAP client (see Common.cs), on MailKit's ImapClient. Message sets are
 * IMAP sets ("1:*", "5:*", "7", "3,4") of sequence numbers or, with indexIsUid, of UIDs; as in IMAP,
 * "n:*" always takes in the highest message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MailBee.Mime;
using MailBee.Security;
using MailKit;
using MailKit.Net.Imap;

namespace MailBee.ImapMail
{
    [Flags]
    public enum EnvelopeParts
    {
        None = 0
    }

    public sealed class Envelope
    {
        internal Envelope(long uid, int messageNumber)
        {
            Uid = uid;
            MessageNumber = messageNumber;
        }

        public long Uid { get; private set; }
        public int MessageNumber { get; private set; }
    }

    public sealed class EnvelopeCollection : IEnumerable<Envelope>
    {
        private readonly List<Envelope> envelopes = new List<Envelope>();

        public int Count { get { return envelopes.Count; } }

        public Envelope this[int index] { get { return envelopes[index]; } }

        internal void Add(Envelope envelope) { envelopes.Add(envelope); }

        public IEnumerator<Envelope> GetEnumerator() { return envelopes.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Imap
    {
        private readonly ImapClient client = new ImapClient();
        private IMailFolder folder;

        public Imap()
        {
            Log = new Logger();
        }

        public static string LicenseKey { get; set; }

        public Logger Log { get; private set; }
        public SslStartupMode SslMode { get; set; }
        public bool IsConnected { get { return client.IsConnected; } }
        public int MessageCount { get { return folder == null ? 0 : folder.Count; } }

        public bool Connect(string serverName, int port)
        {
            MailBeeException.Connect(client, SslMode, serverName, port, Log);
            return true;
        }

        public bool Login(string accountName, string password, AuthenticationMethods authMethods)
        {
            MailBeeException.Run(() => client.Authenticate(accountName, password));
            return true;
        }

        public bool SelectFolder(string folderName)
        {
            return MailBeeException.Run(() =>
            {
                folder = folderName.Equals("Inbox", StringComparison.OrdinalIgnoreCase) ? client.Inbox : client.GetFolder(folderName);
                folder.Open(FolderAccess.ReadWrite);
                return true;
            });
        }

        /// <summary>
        /// Marks the messages of the set as deleted; Close(true) removes them.
        /// </summary>
        public bool DeleteMessages(string messageIndexSet, bool indexIsUid)
        {
            return MailBeeException.Run(() =>
            {
                var uids = Resolve(messageIndexSet, indexIsUid).Select(pair => pair.Value).ToList();
                if (uids.Count > 0) folder.AddFlags(uids, MessageFlags.Deleted, true);
                return uids.Count > 0;
            });
        }

        public bool Close(bool expungeDeleted)
        {
            if (folder == null || !folder.IsOpen) return false;
            MailBeeException.Run(() => folder.Close(expungeDeleted));
            return true;
        }

        public bool Close()
        {
            return Close(false);
        }

        public EnvelopeCollection DownloadEnvelopes(string messageIndexSet, bool indexIsUid, EnvelopeParts parts, int bodyPreviewSize)
        {
            var envelopes = new EnvelopeCollection();
            MailBeeException.Run(() =>
            {
                foreach (var pair in Resolve(messageIndexSet, indexIsUid)) envelopes.Add(new Envelope(pair.Value.Id, pair.Key + 1));
            });
            return envelopes;
        }

        public MailMessageCollection DownloadEntireMessages(string messageIndexSet, bool indexIsUid)
        {
            var messages = new MailMessageCollection();
            MailBeeException.Run(() =>
            {
                foreach (var pair in Resolve(messageIndexSet, indexIsUid))
                {
                    messages.Add(new MailMessage(folder.GetMessage(pair.Value), (long)pair.Value.Id));
                }
            });
            return messages;
        }

        public bool Disconnect()
        {
            MailBeeException.Run(() => client.Disconnect(true));
            folder = null;
            return true;
        }

        /// <summary>
        /// The messages of the open folder that the set names, as (index, UID) pairs in order.
        /// </summary>
        private List<KeyValuePair<int, UniqueId>> Resolve(string set, bool isUid)
        {
            var all = folder.Fetch(0, -1, MessageSummaryItems.UniqueId)
                .Select(summary => new KeyValuePair<int, UniqueId>(summary.Index, summary.UniqueId))
                .OrderBy(pair => pair.Key).ToList();
            var result = new List<KeyValuePair<int, UniqueId>>();
            if (all.Count == 0) return result;
            foreach (string part in set.Split(','))
            {
                string[] bounds = part.Trim().Split(':');
                long highest = isUid ? all.Max(pair => (long)pair.Value.Id) : all.Count;
                long first = bounds[0] == "*" ? highest : long.Parse(bounds[0]);
                long last = bounds.Length < 2 ? first : (bounds[1] == "*" ? highest : long.Parse(bounds[1]));
                if (first > last) { long swap = first; first = last; last = swap; }
                foreach (var pair in all)
                {
                    long key = isUid ? pair.Value.Id : pair.Key + 1;
                    if (key >= first && key <= last && !result.Contains(pair)) result.Add(pair);
                }
            }
            return result;
        }
    }
}
