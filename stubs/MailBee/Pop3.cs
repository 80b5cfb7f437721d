/*
 * STAND-IN for MailBee.NET's POP3 client (see Common.cs): the licence is always refused, so the
 * constructor and every member the tile calls throw a MailBeeLicenseException.
 */
using MailBee.Mime;
using MailBee.Security;

namespace MailBee.Pop3Mail
{
    public enum Pop3InboxPreloadOptions
    {
        Uidl = 1
    }

    public class Pop3
    {
        public Pop3()
        {
            throw new MailBeeLicenseException();
        }

        public static string LicenseKey { get; set; }

        public Logger Log => throw new MailBeeLicenseException();
        public Pop3InboxPreloadOptions InboxPreloadOptions { get => throw new MailBeeLicenseException(); set => throw new MailBeeLicenseException(); }
        public bool EnableLastDownloaded { get => throw new MailBeeLicenseException(); set => throw new MailBeeLicenseException(); }
        public MailMessageCollection LastDownloadedMessages => throw new MailBeeLicenseException();
        public SslStartupMode SslMode { get => throw new MailBeeLicenseException(); set => throw new MailBeeLicenseException(); }
        public bool IsConnected => throw new MailBeeLicenseException();

        public bool Connect(string serverName, int port) => throw new MailBeeLicenseException();

        public bool Login(string accountName, string password, AuthenticationMethods authMethods) => throw new MailBeeLicenseException();

        public string[] GetMessageUids() => throw new MailBeeLicenseException();

        public bool DeleteMessage(int messageNumber) => throw new MailBeeLicenseException();

        public MailMessageCollection DownloadEntireMessages(int startIndex, int count) => throw new MailBeeLicenseException();

        public bool Disconnect() => throw new MailBeeLicenseException();
    }
}
