/*
 * STAND-IN for MailBee.NET's MIME classes (see Common.cs): a downloaded message, read by MimeKit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MimeKit;
using System.Net;
using System.Text.RegularExpressions;

namespace MailBee.Mime
{
    public enum HtmlToPlainAutoConvert
    {
        Never = 0,
        IfNoPlain = 1
    }

    [Flags]
    public enum HtmlToPlainConvertOptions
    {
        None = 0,
        BreakOnFlowingTags = 1
    }

    /// <summary>
    /// How a message's bodies are read: with IfNoPlain an HTML-only message gets a plain body made
    /// from its HTML.
    /// </summary>
    public sealed class MessageParserConfig
    {
        public HtmlToPlainAutoConvert HtmlToPlainMode { get; set; } = HtmlToPlainAutoConvert.IfNoPlain;
        public HtmlToPlainConvertOptions HtmlToPlainOptions { get; set; }
    }

    public sealed class EmailAddress
    {
        public string DisplayName { get; private set; }
        public string AsString { get; private set; }

        public override string ToString() { return AsString; }
    }

    /// <summary>
    /// A message downloaded from a server, with the server's identifier of it.
    /// </summary>
    public sealed class MailMessage
    {
        private readonly MimeMessage message;
        private string plainText;

        public object UidOnServer { get; private set; }
        public MessageParserConfig Parser { get; private set; }
        public EmailAddress From { get; private set; }
        public string Subject { get { return message.Subject ?? string.Empty; } }
        public DateTime Date { get { return message.Date.LocalDateTime; } }
        public bool HasAttachments { get { return message.Attachments.Any(); } }
        public string ContentType { get { return message.Body == null ? "text/plain" : message.Body.ContentType.MimeType.ToLowerInvariant(); } }
        public string BodyHtmlText { get { return message.HtmlBody ?? string.Empty; } }

        public string BodyPlainText
        {
            get
            {
                if (plainText != null) return plainText;
                if (message.TextBody != null) return message.TextBody;
                if (message.HtmlBody != null && Parser.HtmlToPlainMode != HtmlToPlainAutoConvert.Never) return ToPlain(message.HtmlBody);
                return string.Empty;
            }
        }

        public bool IsBodyAvail(string contentType, bool includeAttachments)
        {
            string type = contentType.ToLowerInvariant();
            if (type == "text/html") return message.HtmlBody != null;
            if (type == "text/plain") return message.TextBody != null;
            return message.BodyParts.Any(part => part.ContentType.MimeType.Equals(type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Replaces the plain body with text made from the HTML body.
        /// </summary>
        public void MakePlainBodyFromHtmlBody()
        {
            plainText = ToPlain(BodyHtmlText);
        }

        /// <summary>
        /// Text of an HTML body: script and style are dropped, tags removed and entities decoded;
        /// with BreakOnFlowingTags a line break, paragraph, list item, table row or heading ends a
        /// line, else the text is one line.
        /// </summary>
        private string ToPlain(string html)
        {
            string text = Regex.Replace(html ?? string.Empty, @"<(script|style)\b.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            bool breaks = (Parser.HtmlToPlainOptions & HtmlToPlainConvertOptions.BreakOnFlowingTags) != 0;
            text = Regex.Replace(text, @"<(br|/p|/div|/li|/tr|/h[1-6])\b[^>]*>", breaks ? "\n" : " ", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            var lines = text.Split('\n').Select(line => Regex.Replace(line, @"[ \t\r\f\v]+", " ").Trim()).Where(line => line.Length > 0);
            return string.Join(breaks ? Environment.NewLine : " ", lines);
        }
    }

    public sealed class MailMessageCollection : IEnumerable<MailMessage>
    {
        private readonly List<MailMessage> messages = new List<MailMessage>();

        public int Count { get { return messages.Count; } }

        public MailMessage this[int index] { get { return messages[index]; } }

        public void Add(MailMessageCollection other) { messages.AddRange(other.messages); }

        public void RemoveAt(int index) { messages.RemoveAt(index); }

        public void Clear() { messages.Clear(); }

        public IEnumerator<MailMessage> GetEnumerator() { return messages.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
