/*
 * A plain serializable pair of a phone number and message text.
 */
using System;

namespace DorroFen.Helpers
{
    /// <summary>
    /// A container for an SMS message. Either outgoing or incoming
    /// </summary>
    [Serializable]
    public class SMSMessage
    {
        public string Number { get; set; }
        public string Text { get;set; }
    }
}
