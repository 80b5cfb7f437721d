/*
 * STAND-IN for MailBee.NET's MIME classes (see Common.cs): the shapes of a downloaded message and its
 * parts, and the message list. No message is ever made, as the clients always refuse the licence.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MailBee.Mime
{
    public enum HtmlToPlainAutoConvert
    {
        Never = 0
    }

    [Flags]
    public enum HtmlToPlainConvertOptions
    {
        BreakOnFlowingTags = 1
    }

    public sealed class MessageParserConfig
    {
        public HtmlToPlainAutoConvert HtmlToPlainMode { get; set; }
        public HtmlToPlainConvertOptions HtmlToPlainOptions { get; set; }
    }

    public sealed class EmailAddress
    {
        public string DisplayName { get; }
        public string AsString { get; }

        public override string ToString() { return AsString; }
    }

    /// <summary>
    /// A message downloaded from a server: only a licensed client makes one, so none is ever made.
    /// </summary>
    public sealed class MailMessage
    {
        public object UidOnServer { get; }
        public MessageParserConfig Parser { get; }
        public EmailAddress From { get; }
        public string Subject { get; }
        public DateTime Date { get; }
        public bool HasAttachments { get; }
        public string ContentType { get; }
        public string BodyHtmlText { get; set; }
        public string BodyPlainText { get; }

        public bool IsBodyAvail(string contentType, bool includeAttachments) => throw new MailBeeLicenseException();

        public void MakePlainBodyFromHtmlBody() => throw new MailBeeLicenseException();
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
