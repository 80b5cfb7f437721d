/*
 * Extends an SMS message with a direction label and a timestamp for a message log.
 */
#region using directives
using System;
#endregion

namespace DorroFen.Helpers
{
    /// <summary>
    /// A container for an SMS message. Either outgoing or incoming
    /// </summary>
    [Serializable]
    public class SMSMessageLog : SMSMessage
    {
        public SMSMessageLog(bool isIncoming, SMSMessage sms)
        {
            // The direction is stored as the text "In" or "Out", and the time as local time in the
            // current culture's "G" format.
            InOut = isIncoming ? "In" : "Out";
            MessageDateTime = DateTime.Now.ToString("G");
            Number = sms.Number;
            Text = sms.Text;
        }

        public SMSMessageLog()
        {

        }

        public string InOut { get; set; }
        public string MessageDateTime { get; set; }
    }
}
