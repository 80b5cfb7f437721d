/*
 * Holds the protocol choice and the per-message data that CMailClient keeps in each account's item
 * list.
 */
using System;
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
