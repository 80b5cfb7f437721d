/*
 * Builds the Messaging node: settings and live values for a serial GSM modem and for outgoing
 * email, plus entry points for SMS, calls, email and push messages. OnInit creates a
 * GSMModemDriver and a MessageSender bound to this node; OnStart connects the modem when GSM is
 * enabled and OnStop disconnects it. SMS and call requests go to the driver only while Connected
 * is true; otherwise each recipient is logged as a failure. The public On... methods and
 * ConnectionEstablished/ConnectionDropped turn modem events into published values, log entries and
 * the IncomingMessageReceived event.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.Serialization;
using BOSCommon.Log.Common;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using DorroFen.Drivers;
using DorroFen.Helpers;
using BOSCommon;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Messaging", Icon = "Messaging.svg", Info = "Messaging gateway for sending SMS and email messages.", SystemNode = true)]
    public class Messaging : NodeBase
    {
        public delegate void IncomingMessageDelegate(SMSMessage incomingMessage);

        /// <summary>
        /// Raised from OnIncomingSMS after the Users node has been notified; it is null-checked, so
        /// having no subscribers is allowed.
        /// </summary>
        public event IncomingMessageDelegate IncomingMessageReceived;

        /// <summary>
        /// Driver and sender are created anew in each OnInit; OnStart and OnStop use mGSMModem
        /// without a null check, so OnInit must have run first.
        /// </summary>
        private GSMModemDriver mGSMModem;
        private MessageSender mMessageSender;
        /// <summary>
        /// Set by the first OnSIMPresent report after each OnStart and cleared again by OnStart, so
        /// later SIM reports in the same run are ignored.
        /// </summary>
        private bool mSimPresentUpdated;

        public Messaging()
        {
        }

        public Messaging(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Defaults for a new node: serial 9600 baud, 8 data bits, no parity, one stop bit, no
        /// handshake, and SMTP on port 587 with TLS.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            COMPort = "COM1";
            BaudRate = 9600;
            DataBits = 8;
            Parity = Parity.None;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
            DisplayName = "RenriLia bOS";
            SMTPServer = "smtp.gmail.com";
            SMTPPort = 587;
            UseTLS = true;
        }

        [NodeSetting(DisplayName = "Enable SMTP Email",
            Description = "Enables/disables the operation of the email interface.")]
        public bool EnableEmail { get; set; }

        /// <summary>
        /// Hidden legacy switch; OnInit moves a true value over to EnableGSM and clears it.
        /// </summary>
        [NodeSetting(DisplayName = "Enable SMS", Hidden = true,
            Description = "Enables/disables the operation of the SMS device.")]
        public bool EnableSMS { get; set; }

        [NodeSetting(DisplayName = "Enable GSM", Description = "Enables/disables the operation of the GSM device.")]
        public bool EnableGSM { get; set; }

        [NodeSetting(DisplayName = "Enable Internal Mail",
            Description = "Enable internal mail system.")]

        public bool EnableInternalMail { get; set; }

        [NodeSetting(DisplayName = "Log Sent Messages",
                Description = "Enable logging of sent messages in system log.")]
        public bool LogSentMessages { get; set; }

        [NodeSetting(DisplayName = "COM Port", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "COM Port that the GSM modem device is connected to.",
            Validator = "Common.COMPortValidator", Editor = "General.TypeEditors.COMPortSelector")]
        public string COMPort { get; set; }

        [NodeSetting(DisplayName = "Baud Rate", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "COM port baud rate.")]
        public int BaudRate { get; set; }

        [NodeSetting(DisplayName = "Data Bits", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "COM port baud data bits.")]
        public int DataBits { get; set; }

        [NodeSetting(DisplayName = "Parity", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "COM port parity.")]
        public Parity Parity { get; set; }

        [NodeSetting(DisplayName = "Stop Bits", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "COM port stop bits.")]
        public StopBits StopBits { get; set; }

        [NodeSetting(DisplayName = "Handshake", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "COM port handshake.")]
        public Handshake Handshake { get; set; }

        [NodeSetting(DisplayName = "CNMI", Category = "GSM Settings", FilterPropertyName = "EnableGSM",
            FilterPropertyValue = true, Description = "Message receiving setting. Set AT+CNMI command parameters. The value depends on a modem and operator.")]
        public CNMIEnum CNMI { get; set; }

        [NodeSetting(DisplayName = "Display Name", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Sender's display name.")]
        public string DisplayName { get; set; }

        [NodeSetting(DisplayName = "Email Address", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Sender's email address.")]
        public string MailFrom { get; set; }

        [NodeSetting(DisplayName = "SMTP Username", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Username for outgoing (SMTP) mail server.")]
        public string SMTPUsername { get; set; }

        [NodeSetting(DisplayName = "SMTP Password", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Password for outgoing (SMTP) mail server.", PasswordField = true)]
        public string SMTPPassword { get; set; }

        [NodeSetting(DisplayName = "SMTP Server", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Outgoing (SMTP) mail server's address.")]
        public string SMTPServer { get; set; }

        [NodeSetting(DisplayName = "SMTP Port", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Outgoing (SMTP) mail server's port.")]
        public int SMTPPort { get; set; }

        [NodeSetting(DisplayName = "Use TLS", Category = "Email Settings", FilterPropertyName = "EnableEmail",
            FilterPropertyValue = true, Description = "Use TLS connection security.")]
        public bool UseTLS { get; set; }

        [NodeSetting(DisplayName = "Last Messages", ConfigControl = "General.Config.MessagingPanel",
            FilterPropertyName = "EnableGSM", FilterPropertyValue = true)]
        public string LastMessages { get; set; }

        /// <summary>
        /// Within this class it is only ever set to true, by OnMessageLogChanged.
        /// </summary>
        [NodeSetting(Hidden = true)]
        public bool MeesageLogChanged { get; set; }

        [NodeValue(DisplayName = "Connected", Description = "Connection state of the device.", Template = "Label", ReadOnly = true)]
        public bool Connected { get; private set; }

        [NodeValue(DisplayName = "Signal Strength", Description = "Current GSM signal strength (in percent).", Template = "Percent [%]",
            ReadOnly = true)]
        public int SignalStrength { get; private set; }

        [NodeValue(DisplayName = "Signal Lost", Description = "Current status of signal presence.", Template = "Alert", ReadOnly = true)]
        public bool SignalLost { get; private set; }

        [NodeValue(DisplayName = "SIM Present", Description = "SIM card presence.", Template = "Label", ReadOnly = true)]
        public bool SIMPresent { get; private set; }

        [NodeValue(DisplayName = "Last Incoming Message", ReadOnly = true)]
        public string LastIncomingMessage
        {
            get;
            set;
        }

        protected override void OnInit()
        {
            base.OnInit();

            // SIMPresent starts false and is published on every init, until OnSIMPresent reports
            // the actual state.
            SIMPresent = false;
            Host.PropertyChanged("SIMPresent", SIMPresent);

            // Reset devices
            mGSMModem = new GSMModemDriver(this);
            mMessageSender = new MessageSender(this);
            
            // The migration runs on every init but acts only once, since EnableSMS is cleared;
            // only EnableGSM is published as changed.
            if (EnableSMS) // Migrate the old SMS setting
            {
                EnableGSM = true;
                EnableSMS = false;
                Host.PropertyChanged("EnableGSM", true);
            }

        }

        protected override void OnStart()
        {
            base.OnStart();
            // Re-arms OnSIMPresent so the first SIM report of this run is applied.
            mSimPresentUpdated = false;

            if (!EnableGSM)
                Host.Message(MessageType.Info, "[GSMDisabled]");

            if (!EnableEmail)
                Host.Message(MessageType.Info, "[EmailDisabled]");

            // The modem is connected only when GSM is enabled; email needs no connection at start.
            if (EnableGSM)
                mGSMModem.Connect();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Disconnect is called even when GSM was never enabled or connected.
            mGSMModem.Disconnect();
        }

        [NodeFunction(Hidden=true, DisplayName = "Send Email", Description = "Send Email message.")]
        public void SendEmail(string mailto, string subject, string message)
        {
            // A null or empty subject falls back to "bOS".
            if(string.IsNullOrEmpty(subject)) subject = "bOS";

            // EnableEmail picks the SMTP path through mMessageSender.SendSMTP; with it off the
            // message still goes out, through mMessageSender.SendEmail instead.
            if (EnableEmail)
            {
                mMessageSender.SendSMTP(mailto, subject, message);
            }
            else
            {
                mMessageSender.SendEmail(mailto, subject, message);
            }
        }

        [NodeFunction(Hidden = true, DisplayName = "Send SMS", Description = "Send SMS message.")]
        public void SendSMS(string smsnumber, string message)
        {
            // Returns silently when GSM is off, unlike SendSMSMessage, which reports the failure;
            // the [GSMDisabled] exception therefore comes only from direct list calls or
            // SendSMSReply.
            if (!EnableGSM)
                return;

            var recipients = new List<string>(1) {smsnumber};
            SendSMSMessage(recipients, message);
        }

        [NodeFunction(Hidden = true, DisplayName = "Make Call", Description = "Call User")]
        public void MakeCall(string smsnumber)
        {
            if (!EnableGSM)
                return;

            var recipients = new List<string>(1) { smsnumber };
            MakeCall(recipients);
        }

        [NodeFunction(Hidden=true, DisplayName = "Send Android Push", Description = "Send Android push message.")]
        public void SendAndroidPush(string user, string device, string token, string message)
        {
            mMessageSender.SendAndroid(user, device, token, message);
        }

        [NodeFunction(Hidden = true, DisplayName = "Send iOS Push", Description = "Send iOS push message.")]
        public void SendIOSPush(string user, string device, string token, string message)
        {
            mMessageSender.SendiOS(user, device, token, message);
        }

        [NodeFunction(Hidden = true)]
        public List<SMSMessageLog> GetMessageLog()
        {
            // Delegates to the modem driver's own log.
            return mGSMModem.GetMessageLog();
        }
        /// <summary>
        /// Replies to the incoming message's number, going through the same enable and connection
        /// checks as any SMS.
        /// </summary>
        public void SendSMSReply(SMSMessage messageToSend)
        {
            var recipients = new List<string> {messageToSend.Number};
            SendSMSMessage(recipients, messageToSend.Text);
        }

        public void SendSMSMessage(List<string> recipients, string message)
        {
            if(!EnableGSM)
            {
                Host.Exception("[CannotSendSMS] '"+message+"'. [GSMDisabled]");
                return;
            }

            // Nothing is queued while disconnected: each recipient gets its own error entry, e.g.
            // two numbers give two [CannotSendSMS] errors.
            if (Connected)
            {
                mGSMModem.SendSMS(recipients, message);
            }
            else
            {
                foreach (var number in recipients)
                {
                    var messageToSend = new SMSMessage {Number = number, Text = message};
                    OnGSMModemErrorSendingSMS(messageToSend);
                }
            }
        }

        public void MakeCall(List<string> recipients)
        {
            if (!EnableGSM)
            {
                Host.Exception("[CannotMakeCall][SMSDisabled]");
                return;
            }

            // Same disconnected handling as SMS: one [CannotMakeCall] error per number.
            if (Connected)
            {
                mGSMModem.MakeCall(recipients);
            }
            else
            {
                foreach (var number in recipients)
                {
                    OnGSMModemErrorMakingCall(number);
                }
            }
        }

        public void OnSMSSent(SMSMessage message)
        {
            // Success is logged only when LogSentMessages is on.
            if(LogSentMessages)
                Host.Message(MessageType.Info, "[SMSMessage] >" + message.Text + "< [SuccessfullySent] " + message.Number + ".");
        }

        public void OnIncomingSMS(SMSMessage e)
        {
            // Order: log the message, hand number and text to the Users node, raise
            // IncomingMessageReceived, then store and publish the text as LastIncomingMessage.
            Host.Message(MessageType.Info, "[IncomingMessage] >" + e.Text + "< [ReceivedFrom] " + e.Number + ".");
            ((Users) Host.UsersHost.NodeObject).OnGSMModemIncomingSMS(e.Number, e.Text);

            if (IncomingMessageReceived != null)
                IncomingMessageReceived(e);

            LastIncomingMessage = e.Text;
            PropertyChanged("LastIncomingMessage", LastIncomingMessage);
        }

        public void OnIncomingCall(string number)
        {
    
                Host.Message(MessageType.Info, "[IncomingCallReceivedFrom] " + number + ".");
            
        }

        public void OnSIMPresent(bool isSIMPresent)
        {
            // Only the first report after OnStart counts, so a missing SIM raises an exception at
            // most once per run.
            if(mSimPresentUpdated) return;

            mSimPresentUpdated = true;
            SIMPresent = isSIMPresent;
            Host.PropertyChanged("SIMPresent", SIMPresent);

            if(!SIMPresent)
                Host.Exception("[SIMCard]");
        }

        public void OnGSMModemErrorSendingSMS(SMSMessage message)
        {
            // A null message still produces a generic error entry.
            if(message == null)
            {
                Host.Message(MessageType.Error, "[CannotSendSMS].");
                return;
            }
            Host.Message(MessageType.Error, "[CannotSendSMS]>" + message.Text + "< [To] " + message.Number + ".");
        }

        public void OnGSMModemErrorMakingCall(string number)
        {
            // A null or empty number logs a generic error without a recipient.
            if (string.IsNullOrEmpty(number))
            {
                Host.Message(MessageType.Error, "[CannotMakeCall].");
                return;
            }
            Host.Message(MessageType.Error, "[CannotMakeCall][To] " + number + ".");
        }

        /// <summary>
        /// A repeated value returns early. A reading of 330 marks the signal lost and is stored and
        /// published as 0; a non-zero reading clears the lost state; 0 only publishes. Trace 50,
        /// 330, 330, 60: 50 is published; 330 sets SignalLost, raises [GSMSignalLost] and stores 0;
        /// the second 330 differs from the stored 0 so it runs again, but SignalLost is already
        /// set, so no second exception; 60 clears SignalLost and logs [GSMSignalOK].
        /// </summary>
        public void OnSignalStrengthReceived(int percentValue)
        {
            if(SignalStrength == percentValue) return;

            SignalStrength = percentValue;

            if (SignalStrength == 330)
            {
                if(!SignalLost)
                {
                    SignalLost = true;
                    Host.PropertyChanged("SignalLost", SignalLost);
                    Host.Exception("[GSMSignalLost]");
                }
                SignalStrength = 0;
                Host.PropertyChanged("SignalStrength", SignalStrength);
            }
            else if (SignalStrength != 0)
            {
                if (SignalLost)
                {
                    SignalLost = false;
                    Host.PropertyChanged("SignalLost", SignalLost);
                    Host.Message(MessageType.Info, "[GSMSignalOK]");
                }
                Host.PropertyChanged("SignalStrength", SignalStrength);
            }
            else
            {
                // A 0 reading leaves SignalLost as it was.
                Host.PropertyChanged("SignalStrength", SignalStrength);
            }
        }

        public void ConnectionEstablished()
        {
            OnConnected(true);
        }

        public void ConnectionDropped()
        {
            OnConnected(false);
        }

        /// <summary>
        /// Only real state changes are published. Connecting also calls LogDeviceExceptions(true)
        /// and logs [DeviceConnected]; dropping only publishes Connected as false.
        /// </summary>
        void OnConnected(bool connected)
        {
            if(Connected != connected)
            {
                Connected = connected;
                Host.PropertyChanged("Connected", Connected);
                if (Connected)
                {
                    LogDeviceExceptions(true);
                    Host.Message(MessageType.Info, "[DeviceConnected]");
                }
            }
        }

        public void OnMessageLogChanged()
        {
            // Flags and publishes that the modem's message log changed; GetMessageLog returns its
            // contents.
            MeesageLogChanged = true;
            PropertyChanged("MeesageLogChanged", MeesageLogChanged);
        }
    }
}
