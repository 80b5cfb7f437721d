/*
 * Drives a GSM modem over a serial port with AT commands. Start queues an initialisation sequence,
 * OnReceive splits incoming bytes into lines, and ProcessCommand interprets each line,
 * acknowledges the last sent packet and raises events on the Messaging node. SMS and voice calls
 * share the modem: while a call runs, new SMS wait in mSmsQueue. Numbers to dial wait in
 * mCallingQueue, with one id per MakeCall request. A call ends on OK, on BUSY or when the 30 s
 * calling timer sends ATH, and CheckQueues then flushes waiting SMS or dials the next number.
 */
using BOSCommon;
using BOSCommon.Drivers;
using BOSCommon.Drivers.Common;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;
using DorroFen.Drivers.Common;
using DorroFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Timers;

namespace DorroFen.Drivers
{
    public sealed class GSMModemDriver : BOSSerialClient
    {
        private bool mSmsSendingFlag;
        private string mSendText = "";
        private bool mSmsTextSendingFlag;
        /// <summary>
        /// Messaging node that supplies the serial and modem settings and receives every event.
        /// </summary>
        private readonly Messaging mDevice;
        /// <summary>
        /// One-shot 30 s timer that polls signal strength; any received data restarts it.
        /// </summary>
        private Timer mPingTimer;
        /// <summary>
        /// One-shot 30 s timer per dialled number; on expiry it queues a hang-up.
        /// </summary>
        private Timer mCallingTimer;
        /// <summary>
        /// Id of the request whose number is being dialled; EndCallsForThisEvent drops every
        /// remaining entry with this id.
        /// </summary>
        private string mCallingGuid;
        private string mDequeueString = "dequeue";
        /// <summary>
        /// Set after a +CMGR header so the next line is taken as the message body.
        /// </summary>
        private bool mReceiveFlag;
        /// <summary>
        /// One instance reused for every incoming SMS; its fields are cleared after delivery.
        /// </summary>
        private readonly SMSMessage mIncomingMessage;
        /// <summary>
        /// Each entry is a one-pair dictionary of request id to phone number; entries from one
        /// MakeCall share the id.
        /// </summary>
        private List<Dictionary<string, string>> mCallingQueue = new List<Dictionary<string, string>>();
        private bool mCallingInProgress;
        /// <summary>
        /// SMS parked while a call is in progress, sent by SendSmsQueue when calling stops.
        /// </summary>
        private List<SMSMessage> mSmsQueue = new List<SMSMessage>();

        /// <summary>
        /// Line assembly buffer; mBufferIndex is the next write position and returns to 0 after
        /// each complete line.
        /// </summary>
        private readonly byte[] mBuf = new byte[65536];
        private int mBufferIndex;
        /// <summary>
        /// Last received character other than '\n' or ' ', used to spot the "\r\n" and "&gt; " line
        /// ends.
        /// </summary>
        private char mLastCharInBuffer;
        /// <summary>
        /// Log of sent and received SMS, exposed by GetMessageLog.
        /// </summary>
        private List<SMSMessageLog> mMessages = new List<SMSMessageLog>();

        public override DebugType DebugEncoding => DebugType.ASCII;
        public override int WriteDelay => 250;

        /// <summary>
        /// All serial port settings are read from the Messaging node.
        /// </summary>
        public GSMModemDriver(Messaging device) :
            base(device, device.COMPort, device.BaudRate, device.DataBits, device.Parity, device.StopBits, device.Handshake)
        {
            mDevice = device;
            mIncomingMessage = new SMSMessage { Number = string.Empty, Text = string.Empty };
        }
        public override void Start()
        {
            mReceiveFlag = false;
            // Created stopped; it first runs when ResetPingTimer or EnableTextMode starts it.
            mPingTimer = new Timer(30000) { AutoReset = false };
            mPingTimer.Elapsed += OnPingTimerElapsed;

            // Sent in queue order; the last reply, "+CPIN: READY", is what ProcessCommand takes as
            // the connection being established.
            EnqueueCommand(new GSMQueueObject("Flush", "ATZ"));
            EnqueueCommand(new GSMQueueObject("EchoOff", "ATE0"));
            EnqueueCommand(new GSMQueueObject("SaveSettings", "AT&W"));
            EnqueueCommand(new GSMQueueObject("WakeUp", "AT+CFUN=1"));
            EnqueueCommand(new GSMQueueObject("TextMode", "AT+CMGF=1"));
            EnqueueCommand(new GSMQueueObject("ExtendedError", "AT+CMEE=1"));
            EnqueueCommand(new GSMQueueObject("CallerID", "AT+CLIP=1"));
            EnqueueCommand(new GSMQueueObject("SMS", "AT+CSMS?"));

            // "2,2" is the default; only the TwoOne and TwoThree settings change it.
            string cnmi = "2,2";

            if (mDevice.CNMI == CNMIEnum.TwoOne)
                cnmi = "2,1";
            else if (mDevice.CNMI == CNMIEnum.TwoThree)
                cnmi = "2,3";

            EnqueueCommand(new GSMQueueObject("NewMessageIndication", "AT+CNMI=" + cnmi));
            EnqueueCommand(new GSMQueueObject("MessageStore", "AT+CPMS=\"MT\",\"MT\""));

            EnqueueCommand(new GSMQueueObject("CheckCMGS", "AT+CMGS=?"));
            EnqueueCommand(new GSMQueueObject("CheckCMGL", "AT+CMGL=?"));
            EnqueueCommand(new GSMQueueObject("CheckCMGR", "AT+CMGR=?"));
            EnqueueCommand(new GSMQueueObject("CheckPIN", "AT+CPIN?"));

            GetSignalStrength();
        }

        /// <summary>
        /// The handler is detached before disposal so a pending elapse cannot poll again; the node
        /// is then told the connection dropped.
        /// </summary>
        public override void Stop()
        {
            if (mPingTimer != null)
            {
                mPingTimer.Elapsed -= OnPingTimerElapsed;
                mPingTimer.Stop();
                mPingTimer.Dispose();
                mPingTimer = null;
            }

            mDevice.ConnectionDropped();
        }

        private void EnqueueCommand(GSMQueueObject item)
        {
            Enqueue(item);
        }

        /// <summary>
        /// Polls, then rearms the one-shot timer, so polls repeat every 30 s of silence.
        /// </summary>
        private void OnPingTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            GetSignalStrength();
            ResetPingTimer();
        }

        /// <summary>
        /// Stop then Start restarts the 30 s countdown; does nothing after Stop has cleared the
        /// timer.
        /// </summary>
        private void ResetPingTimer()
        {
            if (mPingTimer == null)
                return;
            mPingTimer.Stop();
            mPingTimer.Start();
        }

        /// <summary>
        /// Detaches the handler so a replaced timer cannot queue ATH; the field keeps the disposed
        /// instance.
        /// </summary>
        private void DisposeCallingTimer()
        {
            if (mCallingTimer == null)
                return;
            mCallingTimer.Elapsed -= OnCallingTimerElapsed;
            mCallingTimer.Stop();
            mCallingTimer.Dispose();
        }

        /// <summary>
        /// No ending reply within 30 s of dialling, so hang up; the OK to EndCall then resumes the
        /// queues.
        /// </summary>
        private void OnCallingTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            EnqueueCommand(new GSMQueueObject("EndCall", "ATH"));
        }

        /// <summary>
        /// Calls go first only when no SMS is waiting; otherwise text mode is restored and SMS are
        /// flushed. SendSmsQueue resumes calling afterwards. With both queues empty, this still
        /// restores text mode and restarts the ping timer.
        /// </summary>
        private void CheckQueues()
        {
            if (mSmsQueue.Count == 0 && mCallingQueue.Count > 0)
                ContinueCallingQueue();
            else
            {
                EnableTextMode();
                if (mSmsQueue.Count>0)
                    SendSmsQueue();
            }
        }

        /// <summary>
        /// Example: MakeCall with A, B and C queues three entries under id X; after A is dialled,
        /// an OK or BUSY removes B and C too, while entries from a later request keep their own id.
        /// </summary>
        private void EndCallsForThisEvent()
        {
            mCallingInProgress = false;
            mCallingTimer?.Stop();
            mCallingTimer?.Dispose();
            var dict = mCallingQueue.Where(x => x.First().Key == mCallingGuid).ToList();
            mCallingGuid = null;
            if (dict.Count() > 0)
            {
                foreach (var x in dict)
                {
                    mCallingQueue.Remove(x);
                }
            }
            CheckQueues();
        }

        /// <summary>
        /// Each SMS becomes two commands: AT+CMGS with the number, then the text ended by character
        /// 26 (Ctrl+Z), which closes the message at the "&gt; " prompt.
        /// </summary>
        private void SendSmsQueue()
        {
            foreach (var sms in mSmsQueue)
            {
                EnqueueCommand(new GSMQueueObject("SendSMS", "AT+CMGS=\"" + sms.Number + "\"", sms));
                EnqueueCommand(new GSMQueueObject("Ctrl+Z", sms.Text + (char)26, sms));
                AddMessageToLog(new SMSMessageLog(false, sms));
            }
            mSmsQueue.Clear();

            if (mCallingQueue.Count > 0)
                ContinueCallingQueue();
        }

        private void ContinueCallingQueue()
        {
            if (!mCallingInProgress)
                CallFirstNumberFromQueue();
        }

        /// <summary>
        /// AT+CMGF=1 undoes the AT+CMGF=0 that MakeCall sends, and the ping timer paused for
        /// calling starts again.
        /// </summary>
        private void EnableTextMode()
        {
            mCallingInProgress = false;
            mCallingGuid = null;
            EnqueueCommand(new GSMQueueObject("TextMode", "AT+CMGF=1"));
            mPingTimer?.Start();
        }

        /// <summary>
        /// Every recipient of one request gets the same fresh id, so the whole request can later be
        /// dropped at once.
        /// </summary>
        private List<Dictionary<string,string>> CreateCallingList(List<string> recipients)
        {
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();

            string randGuid = GenerateRandomId();
            foreach (string x in recipients)
            {
                Dictionary<string, string> kvp = new Dictionary<string, string>();
                kvp.Add(randGuid, x);

                result.Add(kvp);
            }
            return result;
        }

        private string GenerateRandomId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Requires a non-empty mCallingQueue, since First throws otherwise. The number is removed
        /// from the queue as it is dialled, and the ping timer stays paused until EnableTextMode.
        /// </summary>
        private void CallFirstNumberFromQueue()
        {
            mCallingInProgress = true;
            mPingTimer?.Stop();
            DisposeCallingTimer();
            mCallingTimer = new Timer(30000) { AutoReset = false };
            mCallingTimer.Elapsed += OnCallingTimerElapsed;
            var phoneNumber = (mCallingQueue.First()).First().Value;
            mCallingGuid = (mCallingQueue.First()).First().Key;
            // The trailing ";" in an ATD command asks for a voice call.
            EnqueueCommand(new GSMQueueObject("MakeCall", "ATD" + phoneNumber + ";"));
            mCallingQueue.RemoveAt(0);
            mCallingTimer.Start();
        }
        public void GetSignalStrength()
        {
            EnqueueCommand(new GSMQueueObject("Signal", "AT+CSQ"));
        }

        /// <summary>
        /// Trailing CR and LF are trimmed only when the message ends in "\r\n". Text of 160 or more
        /// characters is cut into 159-character parts: 159 gives one part, 160 gives 159 plus 1,
        /// and 318 gives 159 plus 159. Every recipient gets every part, in order.
        /// </summary>
        public void SendSMS(List<string> recipients, string message)
        {
            string text = message.EndsWith("\r\n") ? message.TrimEnd(new char[] { '\r', '\n' }) : message;
            List<string> result = new List<string>();

            if(text.Length < 160)
                result.Add(text);
            else
            {
                while(text.Length >= 160)
                {
                    string part = text.Substring(0, 159);
                    result.Add(part);
                    text = text.Remove(0,159);
                }
                result.Add(text);
            }

            foreach (var recipient in recipients)
            {
                foreach (var msg in result)
                {
                    // During a call, parts are parked and sent later by SendSmsQueue.
                    if (!mCallingInProgress)
                    {
                        SMSMessage sms = new SMSMessage { Number = recipient, Text = msg };
                        EnqueueCommand(new GSMQueueObject("SendSMS", "AT+CMGS=\"" + recipient + "\"", sms));
                        EnqueueCommand(new GSMQueueObject("Ctrl+Z", msg + (char)26, sms));
                        AddMessageToLog(new SMSMessageLog(false, sms));
                    }
                    else
                    {
                        SMSMessage sms = new SMSMessage { Number = recipient, Text = msg };
                        mSmsQueue.Add(sms);
                    }
                }
            }
        }

        /// <summary>
        /// Text mode is switched off even when recipients is empty. With no call running, the queue
        /// is replaced by this request and dialling starts. During a call, the numbers are appended
        /// under a new id.
        /// </summary>
        public void MakeCall(List<string> recipients)
        {
            EnqueueCommand(new GSMQueueObject("TextMode", "AT+CMGF=0"));
            if (!mCallingInProgress)
            {
                if (recipients.Count == 0)
                    return;

                mCallingQueue = CreateCallingList(recipients);
                CallFirstNumberFromQueue();
            }
            else
            {
                var listToAdd = CreateCallingList(recipients);
                mCallingQueue.AddRange(listToAdd);
            }           
        }

        /// <summary>
        /// Read is queued before delete, so the message is fetched before its storage slot at that
        /// index is freed.
        /// </summary>
        private void ReadNewMessage(int index)
        {
            EnqueueCommand(new GSMQueueObject("ReadMessage", "AT+CMGR=" + index));
            EnqueueCommand(new GSMQueueObject("DeleteMessage", "AT+CMGD=" + index));
        }

        /// <summary>
        /// Example: "OK\r\n" ends at the '\n' because the last significant character was '\r'. The
        /// prompt "&gt; " ends at the space after '&gt;'. Because '\n' and ' ' never update
        /// mLastCharInBuffer, "\r \n" also ends a line. Blank "\r\n" lines and echoed "ATE\r\r\n"
        /// are dropped before ProcessCommand.
        /// </summary>
        public override void OnReceive(byte[] data)
        {
            try
            {
                // Any received data counts as a sign of life and postpones the next signal poll.
                ResetPingTimer();

                bool resendTemp = true;
                foreach (byte b in data)
                {
                    mBuf[mBufferIndex] = b;
                    // Each byte is decoded on its own as ASCII.
                    char receivedChar = Encoding.ASCII.GetString(new byte[] { mBuf[mBufferIndex] })[0];
                    switch (receivedChar)
                    {
                        case '\n':
                        case ' ':
                            break;
                        default:
                            mLastCharInBuffer = receivedChar;
                            break;
                    }

                    if ((mLastCharInBuffer == '\r' && receivedChar == '\n') || (mLastCharInBuffer == '>' && receivedChar == ' '))
                    {
                        byte[] resendBuf = new byte[mBufferIndex + 1];
                        for (int index = 0; index < mBufferIndex + 1; index++)
                        {
                            resendBuf[index] = mBuf[index];
                        }
                        resendTemp = false;

                        var resultString = Encoding.ASCII.GetString(resendBuf);
                        if(resultString!= "\r\n" && resultString !="ATE\r\r\n")
                        {
                            mDevice.WriteDebug(DebugLogSourceType.Ascii, "Receive", resultString);
                            ProcessCommand(resultString);
                        }
                    }

                    if (resendTemp)
                    {
                        if (mBufferIndex < mBuf.Length)
                            mBufferIndex++;
                        else
                            mBufferIndex = 0;
                    }
                    else
                    {
                        mBufferIndex = 0;
                        resendTemp = true;
                    }
                }
            }
            catch (Exception ex)
            {
                NodeObject.DeviceException("[ErrorReceivingMessages] " + ex.Message);
            }
        }

        public void ProcessCommand(string command)
        {
            try
            {
                // Plain acknowledgements of the last sent packet, including the "> " prompt that
                // lets the SMS text follow.
                if (command == "OK\r\n" || command.Contains("ATZ\r") ||
                    command == "ATE0\r\r\n" || command == "AT\r\r\n" ||
                    command.Contains("+CPMS") || command.Contains("+CMGL") ||
                    command.Contains("CSMS") || command == "OK\r\n" ||
                    command.Contains("RING") || command == "> ")
                {
                    // OK to a dial ends the whole request, dropping its other queued numbers.
                    if ((LastPacket as GSMQueueObject)?.Name == "MakeCall" && command == "OK\r\n")
                    {
                        (LastPacket as GSMQueueObject)?.OnAck();
                        mCallingTimer.Stop();
                        EndCallsForThisEvent();
                        return;
                    }
                    // OK to a hang-up clears the call state and lets CheckQueues flush SMS or dial
                    // the next number.
                    if((LastPacket as GSMQueueObject)?.Name == "EndCall" && command == "OK\r\n")
                    {
                        (LastPacket as GSMQueueObject)?.OnAck();
                        mCallingInProgress = false;
                        CheckQueues();
                        return;
                    }
                    (LastPacket as GSMQueueObject)?.OnAck();
                }
                else if (command == "+CPIN: READY\r\n")
                {
                    ConnectionEstablished();
                    mDevice.ConnectionEstablished();
                    (LastPacket as GSMQueueObject)?.OnAck();
                }
                else if (command.Contains("ERROR"))
                {
                    // A failed packet that carried an SMS is reported to the node as an SMS send
                    // error.
                    GSMQueueObject errorPacket = LastPacket as GSMQueueObject;
                    if (errorPacket != null)
                        if (errorPacket.SMSObject != null)
                            mDevice.OnGSMModemErrorSendingSMS(errorPacket.SMSObject);

                    // Reads the three characters before the closing "\r\n": "+CMS ERROR: 500\r\n"
                    // gives 500, "+CME ERROR: 10\r\n" gives " 10", parsed as 10. A bare
                    // "ERROR\r\n" gives "ROR", so errorId stays 0 and the default branch runs.
                    int.TryParse(command.Substring(command.Length - 5, 3), out int errorId);
                    switch (errorId)
                    {
                        case 500:
                            (LastPacket as GSMQueueObject)?.OnAck();
                            break;
                        case 10:
                            (LastPacket as GSMQueueObject)?.OnAck();
                            mDevice.OnSIMPresent(false);
                            Reconnect("SIM not present.", 30000);
                            break;
                        case 302:
                            (LastPacket as GSMQueueObject)?.OnAck();
                            break;
                        case 515:
                            (LastPacket as GSMQueueObject)?.OnAck();
                            break;
                        default:
                            // Unlisted codes empty the command queue and reconnect with the
                            // shorter 3000 delay.
                            ClearQueue();
                            Reconnect("ERROR", 3000);
                            break;
                    }
                }
                else if (command.Contains("BUSY"))
                {
                    (LastPacket as GSMQueueObject)?.OnAck();
                    // BUSY ends the current request the same way an OK to the dial does.
                    EndCallsForThisEvent();
                }
                else if (command.Contains("+CMGS:"))
                {
                    GSMQueueObject busyPacket = LastPacket as GSMQueueObject;
                    if (busyPacket != null)
                        if (busyPacket.SMSObject != null)
                            mDevice.OnSMSSent(busyPacket.SMSObject);
                }
                else if (command.Contains("+CMGW:"))
                {
                    // "+CMGW: 3\r\n" gives "3\r\n" from position 7, and int.Parse allows the
                    // trailing whitespace, so AT+CMSS=3 is sent.
                    int index = int.Parse(command.Substring(7));
                    EnqueueCommand(new GSMQueueObject("+CMGW:", "AT+CMSS=" + index));
                }
                else if (command.Contains("+CMTI: "))
                {
                    // The storage index follows the comma, as in "+CMTI: \"MT\",4\r\n", which
                    // gives 4.
                    int messageIndex = int.Parse(command.Split(',')[1]);
                    ReadNewMessage(messageIndex);
                }
                else if (command.Contains("+CSQ:"))
                {
                    string[] fields = command.Split(',');
                    // Example: "+CSQ: 21,99\r\n" gives 21 after the "+CSQ: " prefix, and 21 / 30 *
                    // 100 rounds to 70.
                    int signal = (int)Math.Round((double.Parse(fields[0].Substring(6, fields[0].Length - 6)) / 30) * 100);
                    mDevice.OnSignalStrengthReceived(signal);
                }
                else if (command.Contains("+CMGR:"))
                {
                    string[] fields = command.Split(',');
                    // The second comma field with its surrounding quotes removed is the sender;
                    // the following line is the body.
                    mIncomingMessage.Number = fields[1].Substring(1, fields[1].Length - 2);
                    mIncomingMessage.Text = string.Empty;
                    mReceiveFlag = true;
                }
                else if (command.Contains("+CLIP"))
                {
                    // Incoming calls are hung up at once. The caller is the first quoted part;
                    // without quotes the hang-up is still queued but no event fires.
                    EnqueueCommand(new GSMQueueObject("HangUp", "ATH"));
                    var quotedParts = command.Split('"');
                    string number;
                    if (quotedParts.Length > 1)
                    {
                        number = quotedParts[1];
                    }
                    else return;
                    mDevice.OnIncomingCall(number);
                }
                else if (mReceiveFlag)
                {
                    // Strips the closing "\r\n". If number or text is empty, the flag stays set
                    // and the next line replaces the text.
                    mIncomingMessage.Text = command.Substring(0, command.Length - 2);

                    if (mIncomingMessage.Number != string.Empty && mIncomingMessage.Text != string.Empty)
                    {
                        mDevice.OnIncomingSMS(mIncomingMessage);
                        AddMessageToLog(new SMSMessageLog(true, mIncomingMessage));
                        mReceiveFlag = false;
                        mIncomingMessage.Number = string.Empty;
                        mIncomingMessage.Text = string.Empty;
                    }
                }
                else
                {
                    // Any other line counts as a failure for a pending SMS packet, and the packet
                    // is then acknowledged anyway.
                    GSMQueueObject errorPacket = LastPacket as GSMQueueObject;
                    if (errorPacket != null)
                        if (errorPacket.SMSObject != null)
                            mDevice.OnGSMModemErrorSendingSMS(errorPacket.SMSObject);
                    if (!command.Contains("AT+") && !command.Contains("=") && !command.Contains(mSendText))
                        mDevice.DeviceException("Error processing received command.");
                    (LastPacket as GSMQueueObject)?.OnAck();
                }
            }
            catch (Exception ex)
            {
                NodeObject.DeviceException("[ErrorProcessingMessages] " + ex.Message);
            }
        }
        public void AddMessageToLog(SMSMessageLog sms)
        {
            mMessages.Add(sms);
            mDevice.OnMessageLogChanged();
        }
        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public List<SMSMessageLog> GetMessageLog() => mMessages;
    }
}
