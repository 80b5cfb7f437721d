/*
 * STAND-IN for MailBee.NET (a commercial mail library that no registry serves here): the members
 * that the e-mail tile (012) calls, in MailBee's namespaces. MailBee's POP3 and IMAP clients need a
 * licence key, which this stand-in cannot validate: it always refuses the licence, so creating a
 * Pop3 or Imap client throws a MailBeeLicenseException whatever LicenseKey holds, and their other
 * members refuse the same way. What the tile uses besides them (MIME messages on MimeKit, the HTML
 * processor, the session log, the enums) works.
 */
using System;
using System.IO;

namespace MailBee
{
    public class MailBeeException : Exception
    {
        public MailBeeException(string message) : base(message) { }
    }

    /// <summary>
    /// The licence key is not valid: this stand-in cannot validate MailBee licence keys, so every
    /// client refuses with this.
    /// </summary>
    public class MailBeeLicenseException : MailBeeException
    {
        public MailBeeLicenseException() : base("The MailBee licence key is not valid: this stand-in cannot validate MailBee licence keys.") { }
    }

    public enum AuthenticationMethods
    {
        Auto = 0
    }

    /// <summary>
    /// The session log of a client: while Enabled, each line is appended to Filename.
    /// </summary>
    public sealed class Logger
    {
        public bool Enabled { get; set; }
        public string Filename { get; set; }

        public void Clear()
        {
            if (!string.IsNullOrEmpty(Filename) && File.Exists(Filename)) File.Delete(Filename);
        }

        public void WriteLine(string text)
        {
            if (!Enabled || string.IsNullOrEmpty(Filename)) return;
            string folder = Path.GetDirectoryName(Filename);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            File.AppendAllText(Filename, DateTime.Now.ToString("HH:mm:ss.fff") + " " + text + Environment.NewLine);
        }
    }
}

namespace MailBee.Security
{
    /// <summary>
    /// When TLS starts: right on connecting, or not at all (Manual).
    /// </summary>
    public enum SslStartupMode
    {
        Manual = 0,
        OnConnect = 1
    }
}
