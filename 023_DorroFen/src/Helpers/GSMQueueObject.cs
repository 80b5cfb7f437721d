/*
 * Wraps a modem command as an acknowledged queue item. The request is sent as ASCII bytes ending
 * in CR LF, optionally tied to the SMS it carries, and has an acknowledgement timeout of 5000.
 */
using BOSCommon.Drivers.Common;
using System.Text;

namespace DorroFen.Helpers
{
    public class GSMQueueObject : QueueItemAck
    {
        public override double AckTimeout => 5000;

        public SMSMessage SMSObject;

        public GSMQueueObject(string name, string request, SMSMessage smsObject)
        {
            Name = name;
            // Encoding.ASCII turns any non-ASCII character in the request into '?'.
            Data = Encoding.ASCII.GetBytes(request + "\r\n");
            SMSObject = smsObject;
        }

        public GSMQueueObject(string name, string request)
        {
            Name = name;
            Data = Encoding.ASCII.GetBytes(request + "\r\n");
            SMSObject = null;
        }

        public override void OnAckTimeout()
        {
            // An item named "MakeCall" treats a timeout as an acknowledgement, so it never takes
            // the base timeout handling.
            if (Name == "MakeCall")
            {
                OnAck();
            }
            else
            {
                base.OnAckTimeout();
            }
        }
    }
}
