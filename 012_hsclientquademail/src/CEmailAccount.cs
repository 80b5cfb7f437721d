/*
 * Holds the protocol choice and the per-message data that CMailClient keeps in each account's item
 * list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using dalnetix;
using MailBee.Mime;
using MailBee.ImapMail;


namespace hs_client_quad_email
{
    class ServerProtocol
    {
        public ServerProtocolType type = ServerProtocolType.POP3;

        /// <summary>
        /// Any text other than exactly "IMAP", including null or lowercase, gives POP3.
        /// </summary>
        public static ServerProtocolType Parse(string strg)
        {
            if (strg == "IMAP") return ServerProtocolType.IMAP;
            return ServerProtocolType.POP3;
        }

        public override string ToString()
        {
            if (type == ServerProtocolType.IMAP) return "IMAP";
            return "POP3";
        }

    }

    class CEmailItem
    {
        public string UID;
        public string Sender;
        public string Subject;
        public string Body;
        public string HtmlBody;
        public DateTime ReceiveDate = DateTime.MinValue;
        public bool HasAttachment = false;
        public bool IsNewEmail = true;
        /// <summary>
        /// Set to request deletion; the next poll deletes the message on the server and drops the
        /// item.
        /// </summary>
        public bool DeleteFlag = false;
        /// <summary>
        /// Set by the IMAP path only when the server accepted the delete.
        /// </summary>
        public bool DeletePerformed = false;
        public bool RemovedFromServer = false;
    }
}

namespace hs_client_quad_email
{
    /// <summary>
    /// A mail account of the e-mail tile: its server settings (from the project data, or from the
    /// user's data when the user defines the accounts), its state of the last polls, and the list
    /// of messages (newest first) that CMailClient keeps up to date. Project data and user data
    /// hold one element per account:
    /// &lt;account accountname server port protocol="POP3|IMAP" ssl login password pin dpt
    /// removefromserver active/&gt;.
    /// </summary>
    class CEmailAccount
    {
        public static string iconNewMail;
        public static string iconNewMailAttachment;
        public static string iconAttachment;

        /// <summary>
        /// Taken by CMailClient while it polls the account.
        /// </summary>
        public readonly object Locker = new object();
        public List<CEmailItem> myItemList = new List<CEmailItem>();
        /// <summary>
        /// The messages as they were downloaded.
        /// </summary>
        public MailMessageCollection MailMessages = new MailMessageCollection();

        public string AccountName = string.Empty;
        public string Server = string.Empty;
        public int Port = 110;
        public ServerProtocolType Protocol = ServerProtocolType.POP3;
        public bool SSL;
        public string Login = string.Empty;
        public string Password = string.Empty;
        public string PIN = string.Empty;
        /// <summary>
        /// Tag that shows whether the account has new mail (project-defined accounts); -1: none.
        /// </summary>
        public int DPT = -1;
        public bool RemoveFromServer;
        public bool Active = true;

        /// <summary>
        /// Position in the account list; picks the user tag when the user defines the accounts.
        /// </summary>
        public int Index = -1;
        /// <summary>
        /// Set while the account is polled.
        /// </summary>
        public bool Lock;
        public string LastUID;
        public int CountLastReceive;
        public bool lastConnectionFailed;
        public DateTime LastIncoming = DateTime.MinValue;
        public DateTime LastVisit = DateTime.MinValue;
        public int LastDPTState = -1;
        /// <summary>
        /// The account is to be removed (the user deleted it in the setup dialog).
        /// </summary>
        public bool DeleteFlag;
        /// <summary>
        /// While the user's data is read: the account is not in it.
        /// </summary>
        public bool KillFlag;
        /// <summary>
        /// The account's line in the shown account list, if any.
        /// </summary>
        public CAccountFrame Frame;

        /// <summary>
        /// True when mail came in after the user last looked at the account.
        /// </summary>
        public bool HasNewMail()
        {
            return LastIncoming > LastVisit;
        }

        public void onProjectData(XmlReader xml, string l10nPrefix)
        {
            ReadSettings(xml);
        }

        /// <summary>
        /// The user's data of the account: all of its settings when the user defines the accounts,
        /// else only the user's own login and password.
        /// </summary>
        public void onUserDefData(XmlReader xml, bool userDefine)
        {
            if (userDefine)
            {
                ReadSettings(xml);
                return;
            }
            if (xml.GetAttribute("login") != null) Login = xml.GetAttribute("login");
            if (xml.GetAttribute("password") != null) Password = xml.GetAttribute("password");
        }

        public void WriteUserDefData(XmlWriter xml, bool userDefine)
        {
            xml.WriteStartElement("account");
            xml.WriteAttributeString("accountname", AccountName);
            if (userDefine)
            {
                xml.WriteAttributeString("server", Server);
                xml.WriteAttributeString("port", Port.ToString(CultureInfo.InvariantCulture));
                xml.WriteAttributeString("protocol", new ServerProtocol { type = Protocol }.ToString());
                xml.WriteAttributeString("ssl", SSL.ToString());
                xml.WriteAttributeString("removefromserver", RemoveFromServer.ToString());
                xml.WriteAttributeString("active", Active.ToString());
            }
            xml.WriteAttributeString("login", Login);
            xml.WriteAttributeString("password", Password);
            xml.WriteEndElement();
        }

        /// <summary>
        /// Takes the settings of another account (the same account, read again).
        /// </summary>
        public void UpdateSettings(CEmailAccount other)
        {
            Server = other.Server;
            Port = other.Port;
            Protocol = other.Protocol;
            SSL = other.SSL;
            Login = other.Login;
            Password = other.Password;
            PIN = other.PIN;
            DPT = other.DPT;
            RemoveFromServer = other.RemoveFromServer;
            Active = other.Active;
        }

        /// <summary>
        /// The lines of the account's message list: date and sender, subject, and the icon of a
        /// new message and of one with attachments. Messages marked for deletion are left out.
        /// </summary>
        public List<CListeDataItem> getDisplayList()
        {
            var list = new List<CListeDataItem>(myItemList.Count);
            foreach (CEmailItem item in myItemList)
            {
                if (item.DeleteFlag) continue;
                string icon = item.IsNewEmail
                    ? (item.HasAttachment ? iconNewMailAttachment : iconNewMail)
                    : (item.HasAttachment ? iconAttachment : null);
                list.Add(new CListeDataItem
                {
                    myText1 = (item.ReceiveDate == DateTime.MinValue ? string.Empty : item.ReceiveDate.ToString("g") + "  ") + item.Sender,
                    myText2 = item.Subject,
                    myIcon = icon,
                    isHighlighted = item.IsNewEmail,
                    Tag = item
                });
            }
            return list;
        }

        private void ReadSettings(XmlReader xml)
        {
            AccountName = xml.GetAttribute("accountname") ?? string.Empty;
            Server = xml.GetAttribute("server") ?? string.Empty;
            int.TryParse(xml.GetAttribute("port"), out Port);
            Protocol = ServerProtocol.Parse(xml.GetAttribute("protocol"));
            bool.TryParse(xml.GetAttribute("ssl"), out SSL);
            Login = xml.GetAttribute("login") ?? string.Empty;
            Password = xml.GetAttribute("password") ?? string.Empty;
            PIN = xml.GetAttribute("pin") ?? string.Empty;
            if (!int.TryParse(xml.GetAttribute("dpt"), out DPT)) DPT = -1;
            bool.TryParse(xml.GetAttribute("removefromserver"), out RemoveFromServer);
            if (!bool.TryParse(xml.GetAttribute("active"), out Active)) Active = true;
        }
    }
}
