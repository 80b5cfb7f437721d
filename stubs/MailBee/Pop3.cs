/*
 * STAND-IN for MailBee.NET's POP3 client (see Common.cs), on MailKit's Pop3Client. Messages are
 * numbered from 1, as POP3 does; a deletion takes effect when the session ends (Disconnect).
 */
using System;
using System.Linq;
using MailBee.Mime;
using MailBee.Security;
using MailKit.Net.Pop3;

namespace MailBee.Pop3Mail
{
    public enum Pop3InboxPreloadOptions
    {
        None = 0,
        Uidl = 1
    }

    public class Pop3
    {
        private readonly Pop3Client client = new Pop3Client();

        public Pop3()
        {
            Log = new Logger();
            LastDownloadedMessages = new MailMessageCollection();
        }

        public static string LicenseKey { get; set; }

        public Logger Log { get; private set; }
        public Pop3InboxPreloadOptions InboxPreloadOptions { get; set; }
        public bool EnableLastDownloaded { get; set; }
        public MailMessageCollection LastDownloadedMessages { get; private set; }
        public SslStartupMode SslMode { get; set; }
        public bool IsConnected { get { return client.IsConnected; } }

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

        /// <summary>
        /// The unique ids of the messages; index 0 belongs to message number 1.
        /// </summary>
        public string[] GetMessageUids()
        {
            return MailBeeException.Run(() => client.GetMessageUids().ToArray());
        }

        public bool DeleteMessage(int messageNumber)
        {
            MailBeeException.Run(() => client.DeleteMessage(messageNumber - 1));
            return true;
        }

        /// <summary>
        /// Downloads count messages from startIndex on (a count of -1: up to the last message).
        /// </summary>
        public MailMessageCollection DownloadEntireMessages(int startIndex, int count)
        {
            var result = new MailMessageCollection();
            MailBeeException.Run(() =>
            {
                int last = count < 0 ? client.Count : Math.Min(client.Count, startIndex + count - 1);
                for (int number = Math.Max(1, startIndex); number <= last; number++)
                {
                    result.Add(new MailMessage(client.GetMessage(number - 1), client.GetMessageUid(number - 1)));
                }
            });
            if (EnableLastDownloaded) LastDownloadedMessages.Add(result);
            return result;
        }

        public bool Disconnect()
        {
            MailBeeException.Run(() => client.Disconnect(true));
            return true;
        }
    }
}
