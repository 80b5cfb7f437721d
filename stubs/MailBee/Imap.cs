/*
 * STAND-IN for MailBee.NET's IMAP client (see Common.cs): the licence is always refused, so the
 * constructor and every member the tile calls throw a MailBeeLicenseException, and no envelope is
 * ever made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MailBee.Mime;
using MailBee.Security;

namespace MailBee.ImapMail
{
    [Flags]
    public enum EnvelopeParts
    {
        None = 0
    }

    public sealed class Envelope
    {
        public long Uid { get; }
    }

    public sealed class EnvelopeCollection : IEnumerable<Envelope>
    {
        private readonly List<Envelope> envelopes = new List<Envelope>();

        public IEnumerator<Envelope> GetEnumerator() { return envelopes.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Imap
    {
        public Imap()
        {
            throw new MailBeeLicenseException();
        }

        public static string LicenseKey { get; set; }

        public Logger Log => throw new MailBeeLicenseException();
        public SslStartupMode SslMode { get => throw new MailBeeLicenseException(); set => throw new MailBeeLicenseException(); }
        public bool IsConnected => throw new MailBeeLicenseException();
        public int MessageCount => throw new MailBeeLicenseException();

        public bool Connect(string serverName, int port) => throw new MailBeeLicenseException();

        public bool Login(string accountName, string password, AuthenticationMethods authMethods) => throw new MailBeeLicenseException();

        public bool SelectFolder(string folderName) => throw new MailBeeLicenseException();

        public bool DeleteMessages(string messageIndexSet, bool indexIsUid) => throw new MailBeeLicenseException();

        public bool Close(bool expungeDeleted) => throw new MailBeeLicenseException();

        public bool Close() => throw new MailBeeLicenseException();

        public EnvelopeCollection DownloadEnvelopes(string messageIndexSet, bool indexIsUid, EnvelopeParts parts, int bodyPreviewSize) => throw new MailBeeLicenseException();

        public MailMessageCollection DownloadEntireMessages(string messageIndexSet, bool indexIsUid) => throw new MailBeeLicenseException();

        public bool Disconnect() => throw new MailBeeLicenseException();
    }
}
