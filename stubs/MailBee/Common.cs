/*
 * STAND-IN for MailBee.NET (a commercial mail library that no registry serves here): the members
 * that the e-mail tile (012) calls, in MailBee's namespaces. The POP3 and IMAP work is handed on to
 * MailKit/MimeKit. Every network or protocol error of MailKit comes out as a MailBeeException, as
 * the tile expects. The library's licence key is kept but not checked: the work is done by MailKit,
 * which needs none.
 */
using System;
using System.IO;

namespace MailBee
{
    public class MailBeeException : Exception
    {
        public MailBeeException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Runs a MailKit call; its errors become MailBeeExceptions.
        /// </summary>
        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex) when (!(ex is MailBeeException))
            {
                throw new MailBeeException(ex.Message, ex);
            }
        }

        internal static void Run(Action call)
        {
            Run(() => { call(); return true; });
        }

        /// <summary>
        /// Connects a MailKit client, with TLS from the start when the SSL mode asks for it.
        /// </summary>
        internal static void Connect(MailKit.MailService client, Security.SslStartupMode mode, string serverName, int port, Logger log)
        {
            var options = mode == Security.SslStartupMode.OnConnect ? MailKit.Security.SecureSocketOptions.SslOnConnect : MailKit.Security.SecureSocketOptions.None;
            Run(() => client.Connect(serverName, port, options));
            log.WriteLine("Connected to " + serverName + ":" + port);
        }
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
