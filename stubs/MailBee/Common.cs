/*
 * STAND-IN for MailBee.NET (a commercial mail library that no registry serves here): the members
 * that the e-mail tile (012) calls, in MailBee's namespaces. MailBee's POP3 and IMAP clients need a
 * licence key, which this stand-in cannot validate: it always refuses the licence, so creating a
 * Pop3 or Imap client throws a MailBeeLicenseException whatever LicenseKey holds, and their other
 * members refuse the same way. What only a client hands out (its session log, messages, envelopes,
 * addresses) is therefore never made and keeps just its shape: properties nothing sets, methods that
 * refuse the licence too. What the tile makes itself works: the HTML processor and its rule set
 * (applied only to a message's HTML), the message list, the parser options and the enums.
 */
using System;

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
    /// The session log of a client: only a client hands one out, so none is ever made.
    /// </summary>
    public sealed class Logger
    {
        public bool Enabled { get; set; }
        public string Filename { get; set; }

        public void Clear() => throw new MailBeeLicenseException();

        public void WriteLine(string text) => throw new MailBeeLicenseException();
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
